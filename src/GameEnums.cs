//the states and indices the game's scripts share

public enum GameStates { LevelStart, GameOver }

public enum CharacterStates
{
    Stand, Run, Bored, Rise, Fall, Land, Attack, Attack1, Attack2, AttackWpn1, PreAttack1, PreAttack2,
    AimDager, ThrowDager, AimObject, ThrowObject, AirStomp, AirStompWpn, AirStompLand, AirStompWpnLand,
    Damage, Dead, OnGround, ThrownBack, Drop, GetUp, DeathFall, Rest, Shout
}

public enum AIStates
{
    idle_wait, idle_job, idle_walk, idle_follow_path, alert_alert, alert_attack, alert_backof, alert_change_attack_dir,
    alert_chase, alert_get_close, alert_move_to_radius, alert_random, alert_rest, alert_stay_in_radius, alert_wait, alert_wait_to_attack
}

public enum CameraStates { FollowPlayer, FocusOnPoint, WaitOnPoint, FollowTwo, StayOnPoint, ChasePlayer_LookOther }

public enum DamageTypes { None, Force }

public enum DoorStates { Close, Opening, Open }

public enum ButtonStates { Normal }

public enum EventStates { }

//index of each pack in GlobalContent.StorePacks
public enum Packss { Extra = 0, Forest = 1, Armor = 2, All = 3 }

//index in Inventory.ItemCount
public enum Items { GoldCoin = 0, Meat = 1 }

//index in Inventory.Upgrades
public enum UpgradeType { LifeUpgrade = 0, AirStompUpgrage = 3 }

//index in ChallengeControl.ChallengeCounts
public enum ChallengeTypes { MeadPick = 0, GoldThrow = 1 }

//index in GlobalContent.WeaponPrefabs, the forest pack brings 3, 4, 5, 6 and 8
public enum Weapons { CopperSword = 0, SteelAxe = 3, MithrilSword = 4, MithrilHammer = 5, MithrilTwin = 6, MithrilAxe = 8 }
