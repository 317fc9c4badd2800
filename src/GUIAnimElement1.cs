/*
 * Shows a short-lived GUI label or image. Update advances Life, blends scale and color from their
 * start values to their end values, and moves the object by Velocity. OnGUI draws the background
 * texture and shadowed text using those values. The object destroys itself once Life reaches
 * LifeTime.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUIAnimElement1 : MonoBehaviour 
{
	public Texture Background;

	public string Text = string.Empty;

	public float LifeTime = 2.0f;
	public float Life;
	
	
	public Vector2 StartSize = new Vector2(0.2f, 0.1f);
	public float FontSize = 0.04f;

	public float StartScale = 1.0f;
	public float EndScale = 1.0f;

	public Color StartTextColor = Color.white;
	public Color EndTextColor = Color.white;

	public Vector3 Velocity = Vector3.zero;

	private float Scale;
	private Color TextColor;
	
	void Start()
	{
		Life = 0.0f;
	}
	
	void Update ()
	{
		Life += Time.deltaTime;

		if (Life >= LifeTime)
		{
			Destroy(gameObject);
		}
		
		// t goes from 0 to 1 over the lifetime. With LifeTime 2 and Life 0.5, t is 0.25, so Scale
		// sits a quarter of the way from StartScale to EndScale.
		float t = Life / LifeTime;
		Scale = Mathf.Lerp(StartScale, EndScale, t);
		TextColor = Color.Lerp(StartTextColor, EndTextColor, t);

		transform.position += Time.deltaTime * Velocity;
	}
	
	void OnGUI()
	{
		GUI.depth = 10;
		
		if (GlobalContent.MainGlobalContent != null)
		{
			GUI.skin = GlobalContent.MainGlobalContent.Skin1;
		}
		
		GUI.skin.label.fontSize = (int)(Scale * FontSize * Screen.width);
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;			

        if (Background != null)
		{
			GUI.color = TextColor;
			GeneralHelper.DrawCenterTextureFactor(transform.position, Scale * transform.localScale, Background);
		}
		

		if (Text != null && Text != string.Empty)
		{

           GeneralHelper.DrawShadowTextFactor(transform.position - (0.5f * transform.localScale), transform.localScale, Text, TextColor);

		}
	}
};
