/*
 * Tracks an object's remaining health in Damage and reacts to hits. ApplyDamage lowers it by a
 * shield-reduced amount, picks the next shake rotation and starts the shake timer, then raises the
 * Damaged event. Update decays that timer and LateUpdate applies the fading rotation to up to two
 * bones. Heal, HealFactor and ResetDamage raise health again, capped at MaxDamage.
 */
using UnityEngine;

public class DamageControl : MonoBehaviour {
	
	public delegate void DamageEvent( float d, Vector3 point, Vector3 dir, DamageTypes dType);
	
	public bool DamageReaction = true;
	public bool Invincible = false;
	/// <summary>
	/// Remaining health: hits lower it and reaching 0 marks the object dead.
	/// </summary>
	public float Damage = 100.0f;
	public float MaxDamage = 100.0f;
	
	[HideInInspector]
	public float LastDamage = 100.0f;
	
	[HideInInspector]
	public float DamageFactor = 1.0f;
	
	[HideInInspector]
	public Vector3 LastDamagePoint;
	
	[HideInInspector]
	public Vector3 LastDamageDirection;
	
	[HideInInspector]
	public Quaternion DamageMatrix = Quaternion.identity;
	public float DamageShakeFactor = 1.0f;
	/// <summary>
	/// ApplyDamage cycles through these four rotations in order, scaled by DamageShakeFactor.
	/// </summary>
	private Vector3[] DamageShakeAngles = new Vector3[]{ 
		new Vector3( 30, -10, 0), new Vector3( -30, 10, 0), new Vector3( -10, 0, 30),new Vector3( 10, 0, -30)
	};
	
	public bool Dead = false;
	
	public Transform DamageShakeBone1;
	public Transform DamageShakeBone2;
	
	[HideInInspector]
	public float DamageShakeTimer = 0.0f;
	private int DamageShakeAngleCount = 0;
	
	[HideInInspector]
	public int SheildCount = 0;
	
	[HideInInspector]
	public float SheildEffect = 0.2f;
	
	DamageControl.DamageEvent e;
	public event DamageEvent Damaged
	{
		add{ e += value;}
		remove { e -= value;}
	}
	
	// Use this for initialization
	void Awake()
	{
		// Overrides the 0.2 initializer, so hits apply in full unless something sets a shield
		// later.
		SheildEffect = 0.0f;
	}
	
	void Start () {
		// Guarantees e has a handler before ApplyDamage invokes it.
		e += this.EmptyEvent;
		LastDamage = Damage;
	}
	
	// Update is called once per frame
	void Update () {
		// Falls from 1 to 0 in 0.2 s.
		DamageShakeTimer -= 5 * Time.deltaTime;
		if( DamageShakeTimer < 0)
			DamageShakeTimer = 0;
		// ApplyDamage sets Dead itself, so this branch runs only when Damage is lowered some other
		// way.
		if( !Dead && Damage <= 0)
		{
			Dead = true;
			Damage = 0;
			Destroy( gameObject);
		}
	}
	
	void LateUpdate()
	{
		// Runs after animation, adding a rotation on top of the animated pose that blends from
		// DamageMatrix back to identity as the timer falls.
		if( DamageShakeBone1 != null)
			DamageShakeBone1.rotation = DamageShakeBone1.rotation * Quaternion.Lerp( Quaternion.identity, DamageMatrix, DamageShakeTimer);
		
		if( DamageShakeBone2 != null)
			DamageShakeBone2.rotation = DamageShakeBone2.rotation * Quaternion.Lerp( Quaternion.identity, DamageMatrix, DamageShakeTimer);
	}
	
	public void ApplyDamage( float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		if( !Dead)
		{
			LastDamagePoint = point;
			if( !Invincible)
			{
				LastDamage = Damage;
				// Shield reduces the hit: d 10 with SheildEffect 0.2 removes 8.
				Damage -= d - SheildEffect * d;
				
				// The post-increment walks indices 0 to 3, then the counter wraps back to 0.
				DamageMatrix = Quaternion.Euler( DamageShakeFactor * DamageShakeAngles[ DamageShakeAngleCount++]);
				if( DamageShakeAngleCount > 3)
					DamageShakeAngleCount = 0;
				
				DamageShakeTimer = 1;
				
				if( Damage <= 0)
				{
					Dead = true;
					Damage = 0;
				}
				// Health as a fraction, e.g. 40 of 100 gives 0.4.
				DamageFactor = Damage / MaxDamage;
			}
			// Raised even when Invincible, and with the unreduced amount.
			e( d, point, dir, dType);
		}
	}
	
	public void EmptyEvent( float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		// nothing here
	}
	
	public void Heal(float h)
	{
		Damage += h;
		if( Damage > MaxDamage)
			Damage = MaxDamage;
	}
	public void HealFactor( float h)
	{
		// h is a fraction of the maximum: 0.25 with MaxDamage 100 adds 25.
		Damage += h * MaxDamage;
		if( Damage > MaxDamage)
			Damage = MaxDamage;
	}
	
	public void ResetDamage()
	{
		Damage = MaxDamage;
		Dead = false;
	}
}
