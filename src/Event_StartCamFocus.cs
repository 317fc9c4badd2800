/*
 * Positions this object as a camera viewpoint and hands it to the main camera. StartEvent first
 * moves it TargetDistance back along its own forward axis from the target, then starts the camera
 * focus and sets how long it stays.
 */
using UnityEngine;

public class Event_StartCamFocus : MonoBehaviour {
	public Transform target;
	public float SlideSpeed = 1.0f;
	public float StayTime = 2.0f;
	public float TargetDistance = 6;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void StartEvent()
	{
		if( target != null)
			transform.position = target.position - TargetDistance * transform.forward;
		CameraControl.MainCamera.StartFocus( transform, SlideSpeed);
		CameraControl.MainCamera.StateWaitTime = StayTime;
	}
}
