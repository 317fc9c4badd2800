using UnityEngine;
using SoundGallery;

public class DesertBeastA : MonoBehaviour
{

	void Start()
	{
		
	}
	
	void Update()
	{

	}
}
