/*
 * Spins its object every frame about RotateAxis, at RotateSpeed degrees per second scaled by the
 * axis length.
 */
using UnityEngine;

public class BladeA : MonoBehaviour
	{

	public Vector3 RotateAxis;
	public float RotateSpeed;
	void Start ()
		{

		}
		
	void Update ()
		{
		transform.Rotate(Time.deltaTime*RotateSpeed*RotateAxis);
		}
	}
