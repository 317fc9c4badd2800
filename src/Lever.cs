/*
 * Lever driven by a small state machine. When the player is inside its trigger and interacts, it
 * plays the opening animation. One second later it switches to a frozen open pose and fires the
 * EventSender_Open events. Update has no case for the Open state, so the lever stays open and the
 * events fire once.
 */
using UnityEngine;

public class Lever : MonoBehaviour {
	public DoorStates state=DoorStates.Close;
	public TriggerInside trigger;
	[HideInInspector]
	public float StateStartTime;
	public EventSender EventSender_Open;
	public EventSender EventSender_Toggle;
	public bool Once=true;
	
	// Use this for initialization
	void Start () {
		animation.Play("Lever_Close");
		// Speed 0 holds the clip as a still pose.
		animation["Lever_Close"].speed=0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(state)
		{
		case DoorStates.Close :
			
			if(trigger.PlayerIsInside&&InputControl.MainInputControl.Interact)
			{
				trigger.gameObject.SetActive(false);
				
				state=DoorStates.Opening;
				StateStartTime=Time.time;
				animation.Play("Lever_Opening");
				animation["Lever_Opening"].speed=0.9f;
				
				
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Lever2"]);
			}
		
			break;
		
		case DoorStates.Opening :
		
			// The opening animation is given exactly one second before the open pose replaces it.
			if(Time.time>StateStartTime+1.0f)
			{
				state=DoorStates.Open;
				animation.Play("Lever_Open");
				animation["Lever_Open"].speed=0.0f;
				
				if(EventSender_Open!=null)
				{
					EventSender_Open.SendEvents();
				}
				
			}
			break;
		}
	}
	
	/// <summary>
	/// In the editor, draws a yellow line to the object whose events the lever fires.
	/// </summary>
	void OnDrawGizmos()
	{
		if(EventSender_Open!=null)
		{
			Gizmos.color=Color.yellow;
			Gizmos.DrawLine(transform.position,EventSender_Open.transform.position);
		}
	}
	
}
