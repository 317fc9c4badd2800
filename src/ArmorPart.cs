/*
 * Holds shop data for one armour piece: its icon, title, info text, price and protection amount.
 */
using UnityEngine;

public class ArmorPart : MonoBehaviour
	{
	public Texture Icon1;
	public string Title;
	public string Info;
	public int Price=100;
	public float protectAmount=0.1f;
	

	void Start ()
		{

		}
		
	void Update ()
		{
	
		}
	}
