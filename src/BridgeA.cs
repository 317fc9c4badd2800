/*
 * Moves a bridge through the Close, Opening and Open states. Start freezes it in the closed pose.
 * Open only acts from Close and plays the opening animation at 2% speed. Five seconds later Update
 * snaps the bridge to the frozen open pose and plays a lever sound.
 */
using UnityEngine;

public class BridgeA : MonoBehaviour
	{
	[HideInInspector]
	public float StateStartTime;
	[HideInInspector]
	public DoorStates state=DoorStates.Close;

	void Start ()
		{
		animation.Play("BridgeClose1");
		animation["BridgeClose1"].speed=0;
		}
		
	void Update ()
		{
		switch(state){
			case DoorStates.Close:
				break;
			case DoorStates.Opening:
				if(Time.time>StateStartTime+5f){
				state=DoorStates.Open;
				animation.Play("BridgeOpen1");
					animation["BridgeOpen1"].speed=0;
audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Lever1"]);
				}
				break;
			case DoorStates.Open:
				break;


				
			}
		}

	public void Open(){
	if(state==DoorStates.Close){
		state=DoorStates.Opening;
			StateStartTime=Time.time;	
			animation.Play("BridgeOpening1");
			animation["BridgeOpening1"].speed=0.02f;
		}
	}
	}
