/*
 * Handles a trigger volume that objects can fall into. A collider tagged Player is put into the
 * death-fall state and killed through the game control. A collider tagged Enemy is sent Kill, and
 * a missing handler is tolerated.
 */
using UnityEngine;

public class FallArea : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter( Collider coll)
	{
		if( coll.gameObject.tag == "Player")
		{
			Vector3 pos = coll.transform.position;
			pos.y = transform.position.y + 0.1f;
			// The hero's state is set before the kill call.
			Hero.MainHero.StartState( CharacterStates.DeathFall);
			GameControl.MainGameControl.KillPlayer();
		}
		else if( coll.gameObject.tag == "Enemy")
		{
			Vector3 pos = coll.transform.position;
			pos.y = transform.position.y + 0.1f;
			coll.gameObject.SendMessage( "Kill", SendMessageOptions.DontRequireReceiver);
		}
	}
}
