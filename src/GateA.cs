/*
 * Runs a gate through three states. Open starts a slow opening animation, but only from Close.
 * Update switches to a frozen open pose 10 seconds later.
 */
using UnityEngine;

public class GateA : MonoBehaviour 
{
	[HideInInspector]
	public DoorStates state = DoorStates.Close;
	[HideInInspector]
	public float StateStartTime;


	
	void Start ()
	{
		animation.Play("GateClose1");
		// A speed of 0 holds the closing clip still on the frame where Play starts it.
		animation["GateClose1"].speed = 0;
	}
	
	// Update is called once per frame
	
	
	void Update()
	{
		switch (state) 
		{
		case DoorStates.Close:
			break;
			
		case DoorStates.Opening:
			if (Time.time > StateStartTime + 10.0f)
			{
				state = DoorStates.Open;
				animation.Play("GateOpen1");
				animation["GateOpen1"].speed = 0.0f;	
			};
			break;
			
			
		case DoorStates.Open:
			break;
		}
	}
	
	public void Open()
	{
		if (state == DoorStates.Close)
		{
			state = DoorStates.Opening;
			StateStartTime = Time.time;
			animation.Play("GateOpening1");
			animation["GateOpening1"].speed = 0.01f;	
		} 	
	}
	
};
