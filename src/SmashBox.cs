/*
 * Registers the object as an aim target and, once its DamageControl reports it dead, replaces it
 * with a matching particle effect.
 */
using UnityEngine;

public class SmashBox : MonoBehaviour {

	protected DamageControl damage;

	public GameObject SmashParticle1;
	
	// Use this for initialization
	void Start () {
		damage = GetComponent<DamageControl> ();
		damage.Damaged += GetDamage;
		GameControl.MainGameControl.AimTargets.Add (this.transform);

		// Puts a physics-driven body to sleep so it rests until something disturbs it.
		if (rigidbody != null && rigidbody.isKinematic != true) {
			rigidbody.Sleep ();
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (damage.Dead == true) 
		{
			// Any component on this object with DropItems runs first; none is required.
			SendMessage ("DropItems", SendMessageOptions.DontRequireReceiver);
			
			GameObject part = (GameObject) Instantiate(SmashParticle1);
			part.transform.position = transform.position;
			part.transform.forward = transform.forward;
			part.transform.localScale = transform.localScale;
			Destroy (part, 4f);
				
			Destroy (gameObject);
		}
			
	}
	
	public void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		
	}
	
}
