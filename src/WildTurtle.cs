/*
 * A minimal AIBase enemy: it targets the main hero, registers as an attack object, runs only its
 * AI update each frame, and is just knocked back when damaged.
 */
using UnityEngine;

public class WildTurtle : AIBase 
{



    void Awake()
    {
        CharacterInit();
    }

	// Use this for initialization
	void Start () 
    {
        

        CurrentEnemy = Hero.MainHero;

        GameControl.MainGameControl.AttackObjects.Add(gameObject);

	}
	
	// Update is called once per frame
	void Update () 
    {
        UpdateAIStates();
	}

    public override void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType)
    {
        rigidbody.velocity += 2 * dir;
    }


    void OnDrawGizmos()
    {
        DrawGizmos();
    }
}
