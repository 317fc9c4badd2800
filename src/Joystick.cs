/*
 * Draws an on-screen virtual stick and turns a touch near its base into StickOffset, a direction
 * of length up to 1. Awake publishes the instance statically. Start turns the screen-relative
 * sizes into pixels. Each frame Update recomputes the knob position and offset, and OnGUI draws
 * the base and the knob. It also holds references to five JoystickButtons.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {
	public static Joystick GeneralJoystick;
	
	public Texture StickImage;
	public Texture StickBackImage;
	
	private Vector2 Size=new Vector2(0.2f,0.2f);
	private Vector2 BackSize=new Vector2(0.4f,0.4f);
	private Vector2 BackPosition=new Vector2(0.17f,0.8f);
	private Vector2 Position=new Vector2(0.17f,0.8f);
	
	private Vector2 FinalSize;
	private Vector2 FinalBackSize;
	private Vector2 FinalBackPosition;
	
	[HideInInspector]
	public Vector2 StickOffset;
	private float StickMaxRadius;
	
	public JoystickButton ButtonA;
	public JoystickButton ButtonB;
	public JoystickButton ButtonC;
	public JoystickButton ButtonD;
	public JoystickButton ButtonE;
	
	
	void Awake()
	{
		GeneralJoystick=this;
	}
	// Use this for initialization
	void Start () {
		// Both sizes scale with screen height so the stick stays square; a 1080 pixel high screen
		// gives a 216 pixel knob and a 432 pixel base.
		FinalSize=new Vector2(Size.x*Screen.height,Size.y*Screen.height);
		FinalBackSize=new Vector2(BackSize.x*Screen.height,BackSize.y*Screen.height);
		
		// Puts the base centre in the bottom left corner in GUI coordinates, where y grows
		// downward, inset from both edges by 1% of screen width.
		FinalBackPosition=new Vector2(0.5f*FinalBackSize.x+0.01f*Screen.width,Screen.height-(0.5f*FinalBackSize.y+0.01f*Screen.width));
		
		// Touches count only within 0.3 of the screen height of the base centre; this radius also
		// scales the offset.
		StickMaxRadius=0.3f*Screen.height;
		
		// Deactivating the object stops Update and OnGUI, so StickOffset stays zero.
		if(!GlobalContent.MainGlobalContent.DebugOptions.ShowJoystick)
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The reset runs every frame, so lifting the finger recentres the knob and zeroes the
		// offset.
		Position=FinalBackPosition;
		StickOffset=Vector2.zero;
		
		FinalSize=new Vector2(Size.x*Screen.height,Size.y*Screen.height);
		
		if(Input.touchCount>0)
		{
			// If several touches fall inside the circle, the last one in the list decides.
			for(int i=0;i<Input.touchCount;i++)
			{
				Touch touch=Input.touches[i];
				Vector2 point=touch.position;
				// Touch y counts upward, so it is flipped to match the GUI coordinates used for
				// the base.
				point.y=Screen.height-point.y;
				
				if(Vector2.Distance(point,FinalBackPosition)<=StickMaxRadius)
				{
			  		Vector2 delta=(point-FinalBackPosition);
					Position=FinalBackPosition+0.6f*delta;
					// The delta is divided by the radius, so on a 1080 high screen (radius 324) a
					// touch 162 pixels right gives x 0.5. Negating y makes up positive again.
					StickOffset=1.0f/(StickMaxRadius)*delta;
					StickOffset.y=-StickOffset.y;
					FinalSize=new Vector2((Size.x-0.02f)*Screen.height,(Size.y-0.02f)*Screen.height);
				}
			}
		}
	}
	
	void OnGUI()
	{	
		GUI.depth=7;
		
		GUI.DrawTexture(new Rect(FinalBackPosition.x-0.5f*FinalBackSize.x,FinalBackPosition.y-0.5f*FinalBackSize.y,FinalBackSize.x,FinalBackSize.y),StickBackImage);
		
		GUI.DrawTexture(new Rect(Position.x-0.5f*FinalSize.x,Position.y-0.5f*FinalSize.y,FinalSize.x,FinalSize.y),StickImage);
	}
}
