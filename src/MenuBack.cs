/*
 * Stretches one texture across the whole screen behind menus, also in edit mode; a higher Depth
 * draws it further back.
 */
using UnityEngine;

//the class which draws background for menus
[ExecuteInEditMode]
public class MenuBack : MonoBehaviour
{
	public Texture Background;
	public int Depth = 20;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	void OnGUI()
	{
		GUI.depth = Depth;

		//draw the background
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);
	}
}
