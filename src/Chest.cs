/*
 * Runs a chest through closed, opening and open states. While closed, it waits until the player
 * stands in the trigger and presses interact, then hides the trigger, plays the opening animation
 * and a sound. One second later it becomes open, marks itself Empty and asks components on the
 * same object to hand out items. Each held pose is a clip played at speed 0.
 */
using UnityEngine;

public class Chest : MonoBehaviour {
	
	[HideInInspector]
	public float StateStartTime;
	public TriggerInside trigger;
	
	[HideInInspector]
	public bool Empty = false;
	
	[HideInInspector]
	public DoorStates state = DoorStates.Close;
	
	// Use this for initialization
	void Start () {
		// Playing at speed 0 freezes the clip on its first frame, holding the closed pose.
		animation.Play( "Chest_Close");
		animation[ "Chest_Close"].speed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		switch(state)
		{
			case DoorStates.Close:
				if( trigger.PlayerIsInside && InputControl.MainInputControl.Interact)
				{
					trigger.gameObject.SetActive( false);
					state = DoorStates.Opening;
					StateStartTime = Time.time;
					
					
					animation.Play( "Chest_Opening");
					animation[ "Chest_Opening"].speed = 0.7f;
					
					audio.PlayOneShot( SoundGallery.MainSoundGallery.SoundList[ "Lever2"]);
				}
				break;
			case DoorStates.Opening:
				// The opening phase lasts a fixed one second, measured from StateStartTime.
				if( Time.time > StateStartTime + 1)
				{
					state = DoorStates.Open;
					Empty = true;
					// Reaches every component on this GameObject, and with the default options at
					// least one must handle the message.
					SendMessage( "StartGivigItems");
					
					animation.Play( "Chest_Open");
					animation[ "Chest_Open"].speed = 0;
				}
				break;
			case DoorStates.Open:
				break;
		}
	}
}
