/*
 * An object the hero can throw. Throw turns off gravity and sets Thrown, and while Thrown is set,
 * Update spins the object every frame. On its next collision a thrown object plays a hit sound,
 * deals 10 damage to itself and 2 to whatever it struck. If it is not meant to break, it then
 * drops back to normal physics.
 */
using UnityEngine;

public class GrabableObject:MonoBehaviour {

    [HideInInspector]
    public bool Thrown = false;

    public bool DestoryByHit=true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(Thrown)
        {
            transform.Rotate(Time.deltaTime * new Vector3(400, 200, 100));
        }
	}

    void OnCollisionEnter(Collision collision)
    {
        DamageControl dCon=GetComponent<DamageControl>();
        if(Thrown)
        {
            if (audio!=null)
            {
                audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList["Hit1"]);
            }

            if (dCon != null)
            {
                dCon.ApplyDamage(10, Vector3.zero, Vector3.zero,DamageTypes.None);
            }

            DamageControl hisDamage=collision.gameObject.GetComponent<DamageControl>();
            
            if (hisDamage == null)
            {
                // A struck collider without a DamageControl can pass the damage to its parent
                // through ChildCollider.
                ChildCollider child=collision.gameObject.GetComponent<ChildCollider>();
                if (child != null)
                {
                    hisDamage = child.Parent.GetComponent<DamageControl>();
                }
            }

            if (hisDamage != null)
            {
                hisDamage.ApplyDamage(2,transform.position,rigidbody.velocity,DamageTypes.None);                
            }

            if(!DestoryByHit)
            {
                // Passing false turns collision between this object and the hero back on.
                Physics.IgnoreCollision(collider, Hero.MainHero.collider, false);
                Thrown = false;
                rigidbody.useGravity = true;
            }
        }
    }

    public void Throw()
    {
        rigidbody.useGravity = false;
        Thrown = true;

        if(DestoryByHit)
        {
            // Only breakable throws count toward the GoldThrow challenge.
            ChallengeControl.MainChallengeControl.ChallengeCounts[(int)ChallengeTypes.GoldThrow]++;
        }
    }

}
