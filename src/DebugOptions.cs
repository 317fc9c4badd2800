using UnityEngine;

public class DebugOptions : MonoBehaviour {

	public bool ShowFps = false;
	public bool ShowAIInfo = false;
	public bool ShowJoystick = true;
	public bool ShowHud = true;
	
	public bool EnableMusic = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
