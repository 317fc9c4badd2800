/*
 * Draws a screen-space button with immediate-mode GUI and turns mouse or touch input over it into
 * a click event. The transform's position is read as a fraction of the screen, its local scale as
 * the button's size, and Origin as the pivot inside that rectangle. Update rebuilds the hit
 * rectangle each frame, sets Hover and Clicked, and invokes the ButtonClicked subscribers. OnGUI
 * reads those flags to pick a background, then draws the image, the text and a second image on
 * top. SlideDeltaPosition is a shared offset that Update eases toward zero and Reset restores, so
 * the button slides into place.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Button : MonoBehaviour {
	
	[HideInInspector]
	public bool Selected = false;
	
	public Texture Background;
	public Texture BackgroundSelected;
	public Texture BackgroundClicked;
	public Texture Image;
	public Texture Image2;
	/// <summary>
	/// Pivot as a fraction of the button size; 0.5,0.5 centres the rectangle on the transform
	/// position.
	/// </summary>
	public Vector2 Origin = new Vector2( 0.5f, 0.5f);
	public Vector2 ImageOffset = Vector2.zero;
	public Vector2 ImageSize = Vector2.one;
	
	float Aspect = 0;
	public int Depth = 10;
	
	public Color ImageColor = Color.white;
	
	[HideInInspector]
	public bool Hover = false;
	
	[HideInInspector]
	public bool PreHover = false;
	
	/// <summary>
	/// Scales the drawn rectangles and the font in OnGUI, while the hit rectangle in Update uses
	/// the unscaled local scale; Reset sets it back to 1.
	/// </summary>
	private float OverallSize = 1.0f;
	
	[HideInInspector]
	public bool Clicked = false;
	
	[HideInInspector]
	public ButtonStates State = ButtonStates.Normal;
	
	public bool ClickOnGrow = false;
	public bool Clickable = true;
	public bool InActive = false;
	public bool Visible = true;
	
	public AudioClip ClickSound;
	
	public bool SlideIn = false;
	public Vector2 SlideInitPosition = Vector2.zero;
	private Vector2 SlideDeltaPosition = Vector2.zero;
	public float SlideSpeed = 4;
	
	public string Text;
	public float FontSize = 0.02f;
	public Vector2 TextBoxScale = Vector2.one;
	public Vector2 TextOffsetPos = Vector2.zero;
	public TextAnchor TextAlign = TextAnchor.MiddleCenter;
	public GUISkin Skin;
	
	public delegate void ButtonEvent();
	
	[HideInInspector]
	public Menu MotherMenu;
	
	ButtonEvent e;
	public event ButtonEvent ButtonClicked
	{
		add{ e += value;}
		remove { e -= value;}
	}
	
	public Button()
	{
		// The backing delegate starts with an empty handler, so e() never runs on a null delegate
		// even when nobody has subscribed.
		e += this.Test;			
	}
	
	public void Test()
	{
	}
	
	// Use this for initialization
	void Start () {
		Hover = false;
		Aspect = Screen.width / Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		
		if( SlideIn)
		{
			// Exponential ease: each frame the offset loses SlideSpeed*dt of its size, e.g. speed
			// 4 at 60 fps removes about 6.7% per frame, approaching zero without reaching it
			// exactly.
			SlideDeltaPosition = SlideDeltaPosition + ( Vector2.zero - SlideDeltaPosition) * SlideSpeed * dt;
		}
		
		// Example: on a 1000 px wide screen with position x 0.5, scale x 0.2 and Origin x 0.5,
		// left = 500 - 100 = 400 and the width is 200.
		float left = (transform.position.x + SlideDeltaPosition.x) * Screen.width - Origin.x * transform.localScale.x * Screen.width;
		float top = (transform.position.y + SlideDeltaPosition.y) * Screen.height  - Origin.y * transform.localScale.y * Screen.height;
		Rect r = new Rect( 
						left, 
						top, 
						transform.localScale.x * Screen.width, 
						transform.localScale.y * Screen.height);
		// Clicked stays true only during the frame in which the click fires.
		Clicked = false;
		if( Clickable && !InActive)
		{
			if( Application.platform == RuntimePlatform.Android)
			{
				if( Input.touchCount == 1)
				{
					Vector2 mousePos = Input.touches[0].position;
					// Touch and mouse positions count y up from the bottom, but GUI rectangles
					// count down from the top, so y is flipped.
					mousePos.y = Screen.height - mousePos.y;
					Hover = false;
					if( r.Contains( mousePos))
					{
						Hover = true;
					}
				}
				else if( Hover)
				{
					// With no single touch down after hovering (the finger lifted or a second one
					// landed), the click fires once and Hover is cleared so it does not repeat.
					Clicked = true;
					e();
					Hover = false;
				}
			}
			else
			{
				// On other platforms the click fires on the frame the left mouse button goes down
				// while the pointer is over the rectangle.
				Vector2 mousePos = Input.mousePosition;
				mousePos.y = Screen.height - mousePos.y;
				
				Hover = false;

				if( r.Contains( mousePos))
				{
					Hover = true;
					
					// click
					if( Input.GetMouseButtonDown( 0))
					{
						Clicked = true;	
						e();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Clears all interaction state and, with SlideIn, puts the offset back at SlideInitPosition so
	/// the button slides in again.
	/// </summary>
	public void Reset(){
		Clicked = false;
		Hover = false;
		PreHover = false;
		OverallSize = 1.0f;
		State = ButtonStates.Normal;
		Selected = false;
		if( SlideIn)
			SlideDeltaPosition = SlideInitPosition;
		
	}
		
	void OnGUI()
	{
		GUI.depth = Depth;
		
		if( Skin != null)
			GUI.skin = Skin;
		
		// Font size follows screen width: FontSize 0.02 on a 1000 px wide screen gives 20 px.
		GUI.skin.label.fontSize = (int)(OverallSize * FontSize * Screen.width);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		
		if( Visible)
		{
			Vector2 os = OverallSize * transform.localScale;
			float left = (transform.position.x + SlideDeltaPosition.x) * Screen.width - Origin.x * os.x * Screen.width;
			float top = (transform.position.y + SlideDeltaPosition.y) * Screen.height  - Origin.y * os.y * Screen.height;
			Rect r = new Rect( 
							left, 
							top,
							os.x * Screen.width, 
							os.y * Screen.height);
			
			GUI.color = Color.white;
			
			// Inactive buttons draw their background at 70% of ImageColor.
			if( InActive)
				GUI.color = ImageColor * 0.7f;
				
			Texture source = Background;
			
			if( Selected)
				source = BackgroundSelected;
			
			// Hover takes priority over Selected when choosing the background.
			if( !InActive && Hover)
				source = BackgroundClicked;
			
			if( source != null)
				GUI.DrawTexture( r, source);
			
			GUI.color = ImageColor;
			if( InActive)
				GUI.color = ImageColor * 0.7f;
			
			if( Image != null)
			{		
				// The image rectangle is ImageSize times the button size, pivoted on the same
				// Origin.
				left = (transform.position.x + SlideDeltaPosition.x) * Screen.width - Origin.x * ImageSize.x * os.x * Screen.width;
				top = (transform.position.y + SlideDeltaPosition.y) * Screen.height  - Origin.y * ImageSize.y * os.y * Screen.height;
				r = new Rect( 
							( left), 
							top, 
							os.x * ImageSize.x * Screen.width, 
							os.y * ImageSize.y * Screen.height);
				GUI.DrawTexture( r, Image);
			}
			
			// The text box is based on r, which is the image rectangle when Image is set and the
			// background rectangle otherwise.
			if( Text != null && Text != string.Empty)
			{
				GUI.skin.label.alignment = TextAlign;
				GeneralHelper.DrawShadowText( new Rect( r.x + TextOffsetPos.x * Screen.width, r.y + TextOffsetPos.y * Screen.height, TextBoxScale.x * r.width, TextBoxScale.y * r.height), Text, GUI.color);
			}
			
			GUI.color = Color.white;				
			// Image2 uses the same rectangle as Image, is drawn untinted, and lands on top of the
			// text.
			if( Image2 != null)
			{
				left = (transform.position.x + SlideDeltaPosition.x) * Screen.width - Origin.x * ImageSize.x * os.x * Screen.width;
				top = (transform.position.y + SlideDeltaPosition.y) * Screen.height  - Origin.y * ImageSize.y * os.y * Screen.height;
				r = new Rect( 
							left,
							top, 
							os.x * ImageSize.x * Screen.width, 
							os.y * ImageSize.y * Screen.height );
				GUI.DrawTexture( r, Image2);
			}
		}
	}
	
	public void DestroyUIElement()
	{
		// Disabling first stops further Update and OnGUI calls, since Destroy only takes effect at
		// the end of the frame.
		enabled = false;
		Destroy( gameObject);
	}

	public void Disable()
	{
		gameObject.SetActive( false);
	}
	void OnDrawGizmos()
	{
		
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere( transform.position, 0.05f);
	}
}
