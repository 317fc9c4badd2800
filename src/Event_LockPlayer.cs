using UnityEngine;

public class Event_LockPlayer : MonoBehaviour {

	private float LockTimer = 0;
	private bool Locked = false;	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
