/*
 * Draws a full-screen black overlay whose opacity fades over time. StartFadeIn goes from black to
 * clear, and StartFadeOut goes to black and stays there. Clear removes the overlay immediately.
 * Awake publishes the instance in CurrentFadeSystem, which the last instance to wake keeps.
 */
using UnityEngine;

public class FadeSystem : MonoBehaviour {
	public static FadeSystem CurrentFadeSystem;
	public Texture Image;
	
	// 0 = no effect, 1 = fading in, 2 = fading out, 3 = faded out
	private int state = 0;
	private float fadeSpeed;
	private float alpha = 0;
	void Awake()
	{
		CurrentFadeSystem = this;
		state = 0;
		alpha = 0.0f;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void StartFadeIn( float fadeL)
	{
		alpha = 1.0f;
		state = 1;
		// fadeL is the length in seconds: 0.5 gives a speed of 2 alpha per second.
		fadeSpeed = 1.0f / fadeL;
	}
	public void StartFadeOut( float fadeL)
	{
		// A fade-out starts only when idle and is ignored during a fade-in or once faded out.
		if( state == 0)
		{
			alpha = 0.0f;
			state = 2;
			fadeSpeed = 1.0f / fadeL;
		}
	}
	public void Clear()
	{
		alpha = 0.0f;
		state = 0;
	}
	
	// Update is called once per frame
	void Update () {
		switch( state)
		{
		case 0:
			// no effect
			break;
		case 1:
			alpha -= fadeSpeed * Time.deltaTime;
			// Alpha may dip just below 0, but state 0 stops drawing.
			if( alpha <= 0.0f)
			{
				state = 0;
			}
			break;
		case 2:
			alpha += fadeSpeed * Time.deltaTime;
			if( alpha >= 1.0f)
			{
				alpha = 1.0f;
				// State 3 is left unchanged by Update, so the screen stays black until Clear or
				// StartFadeIn.
				state = 3;
			}
			break;	
		}
	}
	
	void OnGUI()
	{
		if( state != 0)
		{
			// Low depth draws above GUI with higher depth, such as buttons at 10.
			GUI.depth = 1;
			// Black times alpha also scales the alpha channel, giving (0,0,0,alpha).
			GUI.color = Color.black * alpha;
			GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height), Image);
			GUI.color = Color.white;
		}
	}
}
