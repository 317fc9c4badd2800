/*
 * Hurts whatever with a DamageControl collides with this blade. The target takes 4 force damage
 * and is sent a ForceShock message, a spark appears at the first contact point and a cut sound
 * plays. Colliders without a DamageControl are ignored.
 */
using UnityEngine;

public class BladeDamage : MonoBehaviour
	{

	void Start ()
		{

		}
		
	void Update ()
		{
	
		}
		void OnCollisionEnter (Collision collision) {
		DamageControl damageControl=collision.gameObject.GetComponent<DamageControl>();
		if(damageControl!=null){

damageControl.ApplyDamage(4f, transform.position,Vector3.zero, DamageTypes.Force);
				collision.gameObject.SendMessage("ForceShock", SendMessageOptions.DontRequireReceiver);
				if(collision.contacts.Length>0){
						GameObject spark1=(GameObject)Instantiate(GlobalContent.MainGlobalContent.HitSparkPrefab1);
						spark1.transform.position=collision.contacts[0].point;
				}
				audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["BladeCut3"]);
		}
		}

	}
