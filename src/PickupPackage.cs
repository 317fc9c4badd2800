using UnityEngine;

public class PickupPackage : MonoBehaviour {
	public Pickup[] pickups;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
