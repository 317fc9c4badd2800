/*
 * Sends each entry of Messages to the GameObject at the same index in Targets. The two arrays are
 * parallel, so Messages needs at least as many entries as Targets. Delay, timer and state are not
 * read by this code.
 */
using UnityEngine;

public class EventSender : MonoBehaviour {
	
	public EventStates state;
	
	public GameObject[] Targets;
	public string[] Messages;
	public float Delay = 0;
	private float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SendEvents()
	{
		int count = Targets.Length;
		for( int i = 0; i < count; ++i)
		{
			// Null targets and empty message names are skipped, and a target without a handler is
			// tolerated.
			if( Targets[i] != null && Messages[i] != string.Empty)
				Targets[i].SendMessage( Messages[i], SendMessageOptions.DontRequireReceiver);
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
