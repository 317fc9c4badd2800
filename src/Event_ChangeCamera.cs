using UnityEngine;

public class Event_ChangeCamera : MonoBehaviour {
	public CameraStates CamType;
	public float NewAngle;
	public float NewVertDis;
	public float NewDistance = 2.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartEvent()
	{
		CameraControl.MainCamera.StartState( CamType);
		CameraControl.MainCamera.DistanceFactor = NewDistance;
		CameraControl.MainCamera.HDistance = NewVertDis;
		CameraControl.MainCamera.CameraAngle = NewAngle;
	}
}
