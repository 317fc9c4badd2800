/*
 * Health bar for an object with a DamageControl, drawn through the immediate-mode GUI at Position
 * in screen factors. Update reads DamageFactor as the target fill and eases the displayed fill
 * toward it. OnGUI draws the background, the cropped fill and an optional name texture, unless the
 * HUD is switched off or the game is paused.
 */
using UnityEngine;

[ExecuteInEditMode()]
/// <summary>
/// Life bar on canves
/// </summary>
public class LifeBar : MonoBehaviour {
	public Vector2 Position=new Vector2(0.4f,0.3f);

	public Texture CharName;
	public Texture LifeBarBack1;

	public Texture LifeBar1;

	public Texture LifeIcon1;
	public Vector2 Size=new Vector2(0.2f,0.08f);
	
	
	public Color LifeStartColor=Color.white;//start color of life
	public Color LifeEndColor=Color.white;//color at end of life bar
	protected float TempLifeFactor=1f;
	protected float lifeFactor=1f;//Life of enemy
	[HideInInspector()]
	public DamageControl damageControl;


	// Use this for initialization
	void Start () {
	    damageControl=GetComponent<DamageControl>();
		if(damageControl!=null)
		{
			lifeFactor=1f;
			TempLifeFactor=1f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	    
	   if(damageControl!=null)
	   {
		  
	
			lifeFactor=damageControl.DamageFactor;
			// Eases toward the target at a rate of 4 per second: moving from 1 toward 0.5 in a
			// 0.02 s frame, the step is 0.08 × -0.5, which gives 0.96.
			TempLifeFactor+=4f*Time.deltaTime*(lifeFactor-TempLifeFactor);
			  
		} 
		if(damageControl!=null && damageControl.Dead)
		{
		    // Once dead, the component disables itself, which also stops its OnGUI drawing.
		    this.enabled = false;
		}
	}
	
	void OnGUI()
	{
		GUI.depth=5;
		// With no GlobalContent the bar is drawn anyway; with one, it is drawn only when its
		// ShowHud option is on.
		if(GlobalContent.MainGlobalContent==null || GlobalContent.MainGlobalContent.DebugOptions.ShowHud)
		{
		 if(GameControl.MainGameControl==null || !GameControl.MainGameControl.Paused)
		{
		
		        
			  // Position is the bar's centre; subtracting half of Size gives its top-left corner.
			  Vector2 pos=Position-0.5f*Size;
		        
			  
		        GUI.DrawTexture(new Rect(pos.x*Screen.width,pos.y*Screen.height,Size.x*Screen.width,Size.y*Screen.height),LifeBarBack1);
			    GUI.color=LifeEndColor;
			    GUI.DrawTextureWithTexCoords(new Rect(pos.x*Screen.width,pos.y*Screen.height,Size.x*TempLifeFactor*Screen.width,Size.y*Screen.height),LifeBar1,new Rect(0f,0f,TempLifeFactor,1f));
			    GUI.color=Color.white;
		        if(CharName!=null)
			    {
					GeneralHelper.DrawCenterTextureFactor(Position,new Vector2(0.12f,0.5f*Size.y),CharName);
				} 
		   
		}
		}
	}

}
