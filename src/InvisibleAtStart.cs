using UnityEngine;

public class InvisibleAtStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		renderer.enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
