/*
 * Holds scene-wide settings and prefab tables in one component that registers itself as
 * MainGlobalContent in Awake. Awake picks the current level from the saved level number, restores
 * the music flag, loads which of the four store packs are owned, and writes a FreeVersion marker
 * on first runs. Owned packs persist in PlayerPrefs through SaveStorePacks and LoadStorePacks.
 * Other scripts read StorePacks, so LoadStorePacks must run before anything indexes it.
 */
using UnityEngine;

public class GlobalContent:MonoBehaviour {

    public bool IsDebug=true;

    public bool IsDemo = false;

    public static GlobalContent MainGlobalContent;

    [HideInInspector]
    public bool MusicEnable=true;

    public Weapon[] WeaponPrefabs;

    public GameObject[] ThrowablePrefabs;

    public ArmorPart[] ArmorPartPrefabs;

    public Pickup[] Items;

    public LevelInfo[] LevelInfos;

    public UpgradeInfo[] UpgradeInfos;

    public ChallengeInfo[] ChallengeInfos;

    [HideInInspector]
    public LevelInfo CurrentLevel;
    public DebugOptions DebugOptions;
    public AudioClip ButtonClickSound1;

    public GameObject HitSparkPrefab1;
    public GameObject AirStompParticlePrefab1;
    public GameObject AirStompDecalPrefab1;
    public GameObject HealParticle1;
    public GameObject LandParticle1;
    public GUISkin Skin1;
    public Texture square;

    public GameObject[] PickUpPrefabs;

    [HideInInspector]
    public bool[] StorePacks=null;

    void Awake()
    {
        MainGlobalContent = this;

        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts on
        // LevelInfos[0].
        CurrentLevel = LevelInfos[PlayerPrefs.GetInt("LevelNum")]; 


        MusicEnable = true;
        // Music stays on unless a setting was saved earlier by SaveSettings.
        if (PlayerPrefs.HasKey("MusicEnable"))
        {
            MusicEnable = PlayerPrefs.GetInt("MusicEnable") == 1;
        }

        LoadStorePacks();

        // FreeVersion is written only once. If a ResetSave key is present, the first three packs
        // are granted and FreeVersion becomes 0; without that key, FreeVersion becomes 1.
        if (PlayerPrefs.HasKey("ResetSave"))
        {
            if (!PlayerPrefs.HasKey("FreeVersion"))
            {
                StorePacks[0] = true;
                StorePacks[1] = true;
                StorePacks[2] = true;
                SaveStorePacks();
                PlayerPrefs.SetInt("FreeVersion", 0);
                PlayerPrefs.Save();
            }
        }
        else
        {
            if (!PlayerPrefs.HasKey("FreeVersion"))
            {
                PlayerPrefs.SetInt("FreeVersion", 1);
                PlayerPrefs.Save();
            }
            
        }
     }

    // Use this for initialization
    void Start()
    {
           }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            // F1 toggles the frame counter at any time during play.
            DebugOptions.ShowFps = !DebugOptions.ShowFps;

        }
    }

    public void SaveSettings()
    {

        if (MusicEnable)
        {
            PlayerPrefs.SetInt("MusicEnable", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MusicEnable", 0);
        }

        PlayerPrefs.Save();


    }

    public void SaveStorePacks()
    {
        // Only owned packs are written. A false entry leaves any earlier stored 1 in place, so
        // ownership is never cleared here.
        for (int i = 0; i < 4; i++)
        {
            if (StorePacks[i])
            {
                PlayerPrefs.SetInt("StorePacks" + i, 1);
            }
        }

        if (StorePacks[0])
        {
            // Owning pack 0 also stores 17 as LastLevelNum.
            PlayerPrefs.SetInt("LastLevelNum", 17);
        }
        PlayerPrefs.Save();
    }

    public void LoadStorePacks()
    {

        // Missing keys read as 0, so a pack with no saved key counts as unowned.
        StorePacks = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            StorePacks[i] = PlayerPrefs.GetInt("StorePacks" + i) == 1;
        }
    }

 
}
