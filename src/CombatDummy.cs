/*
 * Target dummy that tilts briefly about an axis across each hit's direction and breaks apart once
 * dead. Awake hooks GetDamage to the DamageControl event. On death, Update counts a challenge,
 * spawns a smash effect, drops items and destroys the object.
 */
using UnityEngine;

public class CombatDummy : MonoBehaviour
{
	[HideInInspector()]
	public DamageControl damage;

	public GameObject SmashParticle1;

	private float DamageBendTimer;
	private Vector3 DamageBendAxis = Vector3.right;

	private Quaternion InitRotation;

	// Use this for initialization
	void Awake()
	{
		damage = GetComponent<DamageControl>();

		damage.Damaged += GetDamage;
	}

	void Start()
	{
		DamageBendAxis = transform.right;

		InitRotation = transform.rotation;

		GameControl.MainGameControl.AimTargets.Add(transform);
	}

	// Update is called once per frame
	void Update()
	{

		DamageBendTimer -= Time.deltaTime;

		if(DamageBendTimer <= 0)
		{
			DamageBendTimer = 0;
		}

		// The tilt peaks at 20 degrees just after a hit (0.2 × 100) and returns upright over 0.2
		// seconds.
		transform.rotation = Quaternion.AngleAxis(-DamageBendTimer*100f, DamageBendAxis)*InitRotation;

		if(damage.Dead)
		{
			ChallengeControl.MainChallengeControl.ChallengeCounts[5]++;

			GameObject NewPart = (GameObject)Instantiate(SmashParticle1);

			NewPart.transform.position = transform.position;

			Destroy(NewPart, 2f);

			SendMessage("DropItems");
			Destroy (gameObject);
		}
	}

	public void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		DamageBendTimer = 0.2f;

		DamageBendAxis = Vector3.Cross(dir, Vector3.up);

	}
}
