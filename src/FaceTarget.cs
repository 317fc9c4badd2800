using UnityEngine;

[ExecuteInEditMode]
public class FaceTarget : MonoBehaviour {
	public Transform Target;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( Target != null)
			transform.forward = Target.position - transform.position;
	}
}
