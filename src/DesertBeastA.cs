/*
 * Start and Update do nothing, so this component has no effect.
 */
using UnityEngine;

public class DesertBeastA : MonoBehaviour
{

	void Start()
	{
		
	}
	
	void Update()
	{

	}
}
