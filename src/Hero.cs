/*
 * Player character. Awake registers the instance as MainHero and finds the weapon bones. Start
 * builds health, armor, weapon and power from the player's inventory. Each frame Update clears all
 * commands, copies them from input while ControlEnable is set, handles box pushing, and runs
 * UpdateStates. GetDamage applies knockback, drops any held object and reports death to
 * GameControl.
 */
using UnityEngine;

public class Hero : CharacterBase
{
	public static Hero MainHero;

	private string[] ArmorBoneNames = new string[]{"Root/Upper/Bone008/Bone009",
													"Root/Upper/Bone008",
													"Root/Upper/Bone008/Bone010",
													"Root/Upper/Bone008/Bone010(mirrored)",
													"Root/Upper/Bone008"};

	void Awake()
	{
		MainHero = this;

		CharacterInit();

		RightWpnBone = transform.Find("Root/Upper/Bone008/Bone010(mirrored)/Bone011(mirrored)/Bone012(mirrored)/LHand(mirrored)/WpnRight");
		LeftWpnBone = transform.Find("Root/Upper/Bone008/Bone010/Bone011/Bone012/LHand/WpnLeft");
		BackWpnBone = transform.Find("Root/Upper/Bone008/WpnBack");
	}

	public void TestEvent()
	{
		Destroy(gameObject);
	}

	void Start()
	{
		AnimPack.CopyClips(animation);

		// Health is 10, plus 2 per life upgrade, plus 1 per equipped armor part, and it starts
		// full. For example, 2 upgrades and 3 parts give 17.
		damage.MaxDamage = 10f+2*Inventory.PlayerInventory.Upgrades[(int)UpgradeType.LifeUpgrade];

		for(int i = 0; i < 5; i++)
		{
			if(Inventory.PlayerInventory.ArmorParts[i])
			{

				GameObject NewPart = (GameObject)Instantiate(GlobalContent.MainGlobalContent.ArmorPartPrefabs[i].gameObject);

				// Armor part i is parented to the bone at ArmorBoneNames[i]; entries 1 and 4 name
				// the same bone.
				Transform FndBone = transform.Find(ArmorBoneNames[i]);

				NewPart.transform.position = FndBone.position;
				NewPart.transform.rotation = transform.rotation;
				NewPart.transform.parent = FndBone;
				
				damage.MaxDamage += 1;
			}
		}
		
		damage.Damage = damage.MaxDamage;

		StartAnimationUp("RostamPushObj1", 0.3f, 0.1f);
		StartAnimationUp("RostamHoldObj1", 0.3f, 0.1f);
		
		StartState(CharacterStates.Stand);
		
		CurrentWeaponID = Inventory.PlayerInventory.CurrentWeapon;

		if(CurrentWeaponID != -1)
		{
			ChangeCurrentWeapon();
		}
		
		MaxPowerAmount = 5f+2*Inventory.PlayerInventory.Upgrades[(int)UpgradeType.AirStompUpgrage];
		PowerAmount = MaxPowerAmount;

		// Fist damage rises by 0.2 per level in upgrade slot 1.
		FistDamage = 1f+0.2f*Inventory.PlayerInventory.Upgrades[1];
	}

	// Update is called once per frame
	void Update()
	{
		// Keypad1 cycles the weapon ID through 0 to 9.
		if(Input.GetKeyDown(KeyCode.Keypad1))
		{
			CurrentWeaponID++;

			if(CurrentWeaponID > 9)
				CurrentWeaponID = 0;

			ChangeCurrentWeapon();
		}
		
		CmdAttack = false;
		CmdAttackHold = false;
		CmdAttack2 = false;
		CmdJump = false;
		CmdThrow = false;
		CmdUse = false;
		Pushing = false;
		
 		if(ControlEnable)
 		{
			character.MoveDirection = InputControl.MainInputControl.MoveDirection;

			// Pushing needs empty hands and a PushBox-tagged object within 1 unit of the raised
			// front probe.
			if(!GrabObject && character.FrontObject != null && character.FrontDistance <= 1.0f &&character.FrontObject.tag == "PushBox")
			{
				if(!character.FrontObject.rigidbody.isKinematic)
				{

					Vector3 FrontNormal = character.FrontNormal;
					
					FrontNormal.y = 0;
					
					Pushing = true;
					
					// Only input within 60 degrees of straight into the face pushes. The hero then
					// faces and moves along the flattened inverted normal, and the box's velocity
					// grows by 500 per second in that direction.
					if(Vector3.Angle(-FrontNormal, character.MoveDirection) <= 60)
					{
						character.LookDirection = -FrontNormal;
						
						character.MoveDirection = -FrontNormal;
						
						character.FrontObject.rigidbody.velocity += 500f*Time.deltaTime*character.MoveDirection;
					}
					
				}
			}
			else
			{
				// Only leaving the push condition stops the push animation; a kinematic box in
				// front does not stop it.
				StopAnimation("RostamPushObj1");
			}
			
			CmdAttack = InputControl.MainInputControl.Attack;
			CmdAttackHold = InputControl.MainInputControl.AttackHold;
			CmdAttack2 = InputControl.MainInputControl.Attack2;
			CmdJump = InputControl.MainInputControl.Jump;
			CmdThrow = InputControl.MainInputControl.Throw;
			CmdUse = InputControl.MainInputControl.Interact;
			
		}

		
		UpdateStates();

	}

	public override void GetDamage(float d, Vector3 point, Vector3 dir, DamageTypes dType)
	{
		if(dType == DamageTypes.Force)
		{
			rigidbody.velocity += 2f*dir;
		}
		
	    if(GrabObject)
		{
			GrabObject = false;
			
			GrabedObject.collider.enabled = true;
			GrabedObject.rigidbody.isKinematic = false;
			// A held object is released with its collider and physics restored, then tossed at 3
			// forward and 2 up.
			GrabedObject.rigidbody.velocity = 3f*transform.forward +new Vector3(0f,2f,0f);
		}
		
		if(damage.Dead)
		{
			StartState(CharacterStates.ThrownBack);
			GameControl.MainGameControl.KillPlayer();
		}
	}
	
	public override void ChangeWeapon(int wpn)
	{
		
		base.ChangeWeapon(wpn);
		

		// Storing the choice in the inventory lets Start equip the same weapon again.
		Inventory.PlayerInventory.CurrentWeapon = wpn;
	}

	public void GiveItem(int id, int amount)
	{

	}
}
