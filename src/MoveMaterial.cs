using UnityEngine;

public class MoveMaterial : MonoBehaviour {
	public Vector2 delta;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.mainTextureOffset+=Time.deltaTime*delta;
	}
}
