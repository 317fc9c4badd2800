/*
 * Activates every GameObject in Targets when StartEvent is called, and draws editor lines to each
 * one.
 */
using UnityEngine;

public class Event_Enable : MonoBehaviour {
	
	public GameObject[] Targets;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartEvent()
	{
		for( int i = 0; i < Targets.Length; ++i)
		{
			// Entries are used without the null check that OnDrawGizmos applies.
			Targets[i].SetActive( true);
		}
	}
	void OnDrawGizmos()
	{
		if( Targets != null)
		{
			int count = Targets.Length;
			for( int i = 0; i < count; ++i)
				if( Targets[i] != null)
				{
					Gizmos.color = Color.yellow;
					Gizmos.DrawLine( transform.position, Targets[i].transform.position);
				}
		}
	}
}
