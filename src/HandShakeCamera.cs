using UnityEngine;

public class HandShakeCamera:MonoBehaviour {
    [HideInInspector]
    public Vector3 InitPosition;

    float arch = 0;

    public float Speed = 1;
    public Vector3 Radius;
	// Use this for initialization
	void Start () {
        InitPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        arch += Speed*Time.deltaTime;
        transform.position = InitPosition + new Vector3(Radius.x * Mathf.Cos(arch), Radius.y * Mathf.Sin(arch), Radius.z * Mathf.Cos(arch));
	}
}
