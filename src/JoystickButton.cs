/*
 * Virtual on-screen button. Each frame it reports Hold while a touch lies inside its circle or its
 * keyboard key is down. Pressed is set only on the first frame of a hold, with PreHold remembering
 * the previous frame. Position and Size are fractions of the screen, and OnGUI draws the texture
 * shrunk while the button is held. ExecuteInEditMode makes it draw in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class JoystickButton : MonoBehaviour {
	public Texture ButtonImage;
	public Vector2 Size=new Vector2(0.18f,0.2f);
	public Vector2 Position=new Vector2(0.6f,0.79f);
	public int PositionOffset=1;
	public bool Active=true;
	
	public KeyCode KeyboardKey=KeyCode.A;
	
	private Vector2 FinalSize;
	private Vector2 FinalPosition;
	
	[HideInInspector]
	public bool Hold=false;
	[HideInInspector]
	public bool PreHold=false;
	
	[HideInInspector]
	public bool Pressed=false;
	
	// Use this for initialization
	void Start ()
	{
		FinalSize=new Vector2(Size.x*Screen.height,Size.y*Screen.height);
		FinalPosition=new Vector2(Screen.width-PositionOffset*(0.5f*FinalSize.x+0.06f*Screen.width),Screen.height-(0.5f*FinalSize.y+0.05f*Screen.height));
		Hold=false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		Hold=false;
		Pressed=false;
		
		// From here FinalSize is a screen fraction rather than the pixel size from Start; OnGUI
		// multiplies it by the screen width and height.
		FinalSize=Size;
		// On a 1920x1080 screen, Position (0.6, 0.79) puts the centre at (1152, 853.2).
		Vector2 center=new Vector2(Position.x*Screen.width,Position.y*Screen.height);
		
		if(Active)
		{
			if(Input.touchCount>0)
			{
				for(int i=0;i<Input.touchCount;i++)
				{
					Touch touch=Input.touches[i];
					Vector2 point=touch.position;
					point.y=Screen.height-point.y;
					
					// The hit radius is half the width fraction times the screen width; Size.x
					// 0.18 on a 1920 wide screen gives 172.8 pixels.
					if(Vector2.Distance(point,center)<=0.5f*FinalSize.x*Screen.width)
					{
						Hold=true;
						if(!PreHold)
						{
							Pressed=true;
							PreHold=true;
						}
			
						break;
					}
				}
			}
		}
		
		// The keyboard check runs even when Active is false.
		if(Input.GetKey(KeyboardKey))
		{
			Hold=true;
			if(!PreHold)
			{
				Pressed=true;
				PreHold=true;
			}
		}
		
		if(Hold)
		{
			FinalSize*=0.7f;
		}
		else
		{
			// PreHold clears only after a frame with no hold, so the next touch or key press sets
			// Pressed again.
			PreHold=false;
		}
	}
	
	void OnGUI()
	{
		GUI.depth=7;
		
		GUI.color=Color.white;
		if(!Active)
		{
			// Multiplying white by 0.5 also halves alpha, so an inactive button draws dim and half
			// transparent.
			GUI.color=Color.white*0.5f;
		}
		GUI.DrawTexture(new Rect((Position.x-0.5f*FinalSize.x)*Screen.width,(Position.y-0.5f*FinalSize.y)*Screen.height,FinalSize.x*Screen.width,FinalSize.y*Screen.height),ButtonImage);
	}
}
