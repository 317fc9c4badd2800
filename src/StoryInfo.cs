/*
 * Stores a story's slides and optional next scene; StoryViewer finds it by GameObject name.
 */
using UnityEngine;

//Holds story info for each level
public class StoryInfo : MonoBehaviour
{
    public Texture[] images;
	public string NextScene = string.Empty;

	// Use this for initialization
	void Start ()
    { }
	
	// Update is called once per frame
	void Update ()
    { }
}
