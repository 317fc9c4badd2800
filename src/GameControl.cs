/*
 * Runs one level scene. Awake publishes this instance through MainGameControl and loads inventory
 * and challenge data. Start builds the spawn point table, shows the in-game menu and spawns the
 * hero. Update spreads out alerted enemies, counts down slow motion, runs the game-over timeline
 * and averages fps. KillPlayer moves the game into GameOver, after which Update respawns the hero
 * at LastCheckPointID or reloads the level. Time.timeScale is written by pausing, slow motion and
 * Start alike.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    /// <summary>
    /// LastCheckPointID is an index into PlayerSpawnPoints, read by SpawnPlayer and RespawnPlayer.
    /// Start resets it to 0.
    /// </summary>
    [HideInInspector]
    public int LastCheckPointID;
    public GameStates gameState;
    /// <summary>
    /// StateStartTime holds the Time.time at which gameState last changed through StartState. The
    /// GameOver timeline measures from it.
    /// </summary>
    [HideInInspector]
    public float StateStartTime;
    public SpawnPoint[] PlayerSpawnPoints;

    [HideInInspector]
    public System.Collections.Generic.List<GameObject> AttackObjects;

	[HideInInspector]
    public System.Collections.Generic.List<AIBase> Enemies;

    [HideInInspector]
    public System.Collections.Generic.List<Transform> AimTargets;

	/*
Boxs that enemies and hero should push. (for exampte barrel or vase)
 */
    [HideInInspector]
    public System.Collections.Generic.List<PushBox> PushBoxs;

    /// <summary>
    /// HandleEnemyAI pushes the enemies in this list apart from each other every frame.
    /// </summary>
    [HideInInspector]
    public System.Collections.Generic.List<AIBase> AlertedEnemies;

    /// <summary>
    /// Update keeps this count at 0 or above, and EnoughEnemyAttacking compares it against 2.
    /// </summary>
    [HideInInspector]
    public int AttackingEnemyCount;
    public GameObject HeroPrefab;
    [HideInInspector]
    public Inventory PlayerInventory;
    [HideInInspector]
    public ChallengeControl CurrentChallengeControl;
    [HideInInspector]
    public InGameMenu inGameMenu;
    public static GameControl MainGameControl;

    //fps
    private int FpsSum;
    private int FrameCount;
    private int AvgFps;
    private float AvgDelta;
    private float DeltaSum;
    //end Fps

    //Fog
    public bool Fog;
    //End Fog

    //Pausing
    [HideInInspector]
    public bool Paused;
    //End Pausing

    //SlowMo
    float SlowMoTime;
    public bool SlowMoActive;
    //End SlowMo

    void Awake()
    {
        GameControl.MainGameControl = this;

        this.AttackObjects = new System.Collections.Generic.List<GameObject>();
        this.AlertedEnemies = new System.Collections.Generic.List<AIBase>();
        this.Enemies = new System.Collections.Generic.List<AIBase>();
        this.AimTargets = new System.Collections.Generic.List<Transform>();
        this.PushBoxs = new System.Collections.Generic.List<PushBox>();

        this.PlayerInventory = new Inventory();
        this.PlayerInventory.LoadInventory();

        this.CurrentChallengeControl = new ChallengeControl();
        this.CurrentChallengeControl.Load();
    }

    void Start()
    {

        //Fog
        if (Fog)
        {
            RenderSettings.fog = true;
        }
        //End Fog

        //Pausing
        Paused = false;
        // EndLevel sets timeScale to 0 before loading a scene, and timeScale carries over between
        // scenes, so it is restored here.
        Time.timeScale = 1.0f;
        //End Pausing
        inGameMenu = (InGameMenu)MenuControl.GeneralMenuControl.ShowMenu("InGameMenu");
        
        if (!GlobalContent.MainGlobalContent.DebugOptions.ShowHud)
		{
            inGameMenu.gameObject.SetActive(false);
		}

        //SpawnPoint
        GameObject[] FindSpawnPoints = GameObject.FindGameObjectsWithTag("RespawnPoint");

        this.PlayerSpawnPoints = new SpawnPoint[FindSpawnPoints.Length];

        for (int i = 0; i < FindSpawnPoints.Length; i++)
        {
            SpawnPoint helpSpawnPoint = FindSpawnPoints[i].GetComponent<SpawnPoint>();
            // Each point is stored at its own PointId, so the tagged points need ids 0 to n-1 with
            // no repeats. An id at or beyond the count throws, and a gap leaves a null entry.
            this.PlayerSpawnPoints[helpSpawnPoint.PointId] = helpSpawnPoint;
        }
        //End SpawnPoint

        //LastCheckPoint
        this.LastCheckPointID = 0;
        //End LastCheckPoint

        //Player
        if (Hero.MainHero == null)
        {
            // SpawnPlayer reads Hero.MainHero, so the new instance has to have set it by now. A
            // hero that already exists is not moved.
            Instantiate(this.HeroPrefab);
            this.SpawnPlayer();
        }
        FadeSystem.CurrentFadeSystem.StartFadeIn(6.0f);
        //End Player

    }
    void Update()
    {

        HandleEnemyAI();
        //SlowMo
        if (SlowMoActive)
        {
            // Time.deltaTime is scaled by timeScale. At the 0.01 set by StartSlowMo, a SlowMoTime
            // of 0.05 takes about 5 real seconds to run out.
            SlowMoTime -= Time.deltaTime;
            if (SlowMoTime <= 0f)
            {
                SlowMoTime = 0f;
                SlowMoActive = false;
                Time.timeScale = 1f;
            }
        }
        //End SlowMo

        //Pausing
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only resumes the game; pausing goes through PauseGame.
            if (Paused)
            {
                ResumeGame();
            }
        }
        //End Pausing

        //AI
        if (AttackingEnemyCount < 0)
        {
            AttackingEnemyCount = 0;
        }
        //End AI

		//HandleLevelState
		switch (this.gameState)
		{
		case GameStates.GameOver:

			// This is the timeline after KillPlayer. Between 1 and 3 seconds, StartFadeOut is
			// called every frame. After 3 seconds, play continues from the checkpoint, and
			// StartState leaves GameOver; otherwise the whole level reloads.
			if ((Time.time) > this.StateStartTime + 3.0f) 
			{	
				if (!GlobalContent.MainGlobalContent.CurrentLevel.ResetOnDeath)
				{	
					FadeSystem.CurrentFadeSystem.StartFadeIn(1.0f);
                    Joystick.GeneralJoystick.gameObject.SetActive(true);
					this.StartState(GameStates.LevelStart);
					this.RespawnPlayer();
				}
				else 
				{
					Application.LoadLevel(GlobalContent.MainGlobalContent.CurrentLevel.name);
				}
			} 
			else if ((Time.time) > this.StateStartTime + 1.0f) 
			{
				FadeSystem.CurrentFadeSystem.StartFadeOut(2.0f);	
			}
			break;

		default:
			break;
		}
		//End HandleLevelState

        //Fps, not sampled while the game is paused
        if (Time.deltaTime == 0)
            return;
        // Each frame adds its own fps, cut down to an int. The zero check above stops this from
        // dividing by zero.
        FpsSum += (int)(1.0f / Time.deltaTime);
        DeltaSum += Time.deltaTime;
        FrameCount++;

        // The averages are published every 101 frames. At a steady 0.02 s per frame each frame
        // adds 50, so AvgFps becomes 5050 / 101 = 50 and AvgDelta becomes 0.02.
        if (FrameCount > 100)
        {
            AvgFps = FpsSum / FrameCount;
            AvgDelta = DeltaSum / FrameCount;
            FpsSum = 0;
            FrameCount = 0;
            DeltaSum = 0;
        }
        //End Fps
    }
    /// <summary>
    /// Sets the state and stamps its start time; the GameOver timing in Update depends on that
    /// stamp.
    /// </summary>
    public void StartState(GameStates s)
    {
        this.gameState = s;
        this.StateStartTime = Time.time;
    }
    /// <summary>
    /// The Paused flag makes repeated calls do nothing. A timeScale of 0 also makes Time.deltaTime
    /// 0.
    /// </summary>
    public void PauseGame()
    {
        if (!Paused)
        {
            Paused = true;
            Time.timeScale = 0f;
            Joystick.GeneralJoystick.gameObject.SetActive(false);
            this.inGameMenu.gameObject.SetActive(false);
        }
    }
    public void ResumeGame()
    {
        if (Paused)
        {
            Paused = false;
            Time.timeScale = 1f;
            Joystick.GeneralJoystick.gameObject.SetActive(true);
            this.inGameMenu.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Turns off hero control and the joystick, holds the camera on its point, enters GameOver and
    /// shows an interstitial ad. Update then handles the fade and the respawn or reload.
    /// </summary>
    public void KillPlayer()
    {
        Hero.MainHero.ControlEnable = false;
        Joystick.GeneralJoystick.gameObject.SetActive(false);
        CameraControl.MainCamera.StartState(CameraStates.StayOnPoint);
        this.StartState(GameStates.GameOver);
        TaplighInterface.Instance.ShowAd("YOUR_TAPLIGH_INTERSTITIAL_UNIT_TOKEN");
    }
    /// <summary>
    /// Used for the first spawn. It turns physics, collision and control back on, clears damage,
    /// and places and turns the hero at the checkpoint. RespawnPlayer also sets the Stand state and
    /// shows the shadow, but does not set transform.forward.
    /// </summary>
    public void SpawnPlayer()
    {
        Hero.MainHero.rigidbody.isKinematic = false;
        Hero.MainHero.rigidbody.velocity = Vector3.zero;

        Hero.MainHero.collider.enabled = true;
        Hero.MainHero.ControlEnable = true;
        Hero.MainHero.damage.ResetDamage();
        
        Hero.MainHero.transform.position = PlayerSpawnPoints[LastCheckPointID].transform.position;
        Hero.MainHero.character.LookDirection = PlayerSpawnPoints[LastCheckPointID].transform.forward;
        Hero.MainHero.transform.forward = PlayerSpawnPoints[LastCheckPointID].transform.forward;

        CameraControl.MainCamera.StartState(CameraControl.MainCamera.defaultState);
    }

    public void RespawnPlayer()
    {
       
        Hero.MainHero.rigidbody.isKinematic = false;
        Hero.MainHero.rigidbody.velocity = Vector3.zero;

        Hero.MainHero.collider.enabled = true;
        Hero.MainHero.StartState(CharacterStates.Stand);
        Hero.MainHero.ControlEnable = true;
        Hero.MainHero.damage.ResetDamage();

        Hero.MainHero.transform.position = PlayerSpawnPoints[LastCheckPointID].transform.position;
        Hero.MainHero.character.LookDirection = PlayerSpawnPoints[LastCheckPointID].transform.forward;
        Hero.MainHero.character.Shadow.SetActive(true);

        CameraControl.MainCamera.StartState(CameraControl.MainCamera.defaultState);
    }

    public virtual bool EnoughEnemyAttacking()
    {        
        if (AttackingEnemyCount < 2)
            return false;
        else
            return true;
    }

    /// <summary>
    /// A shorter request never ends an active slow motion early, because SlowMoTime keeps the
    /// larger of what remains and the new time.
    /// </summary>
    public void StartSlowMo(float time)
    {
        SlowMoActive = true;
        if (time > SlowMoTime)
        {
          SlowMoTime = time;
        }

        Time.timeScale = 0.01f;
    }

    /// <summary>
    /// Every ordered pair is visited, so each pair closer than 3 units is pushed apart twice per
    /// frame. Each step moves both enemies by deltaTime times their offset; two enemies 2 units
    /// apart at deltaTime 0.02 move 0.04 each per step.
    /// </summary>
    public void HandleEnemyAI()
    {        
        foreach (AIBase ai in AlertedEnemies)
        {
            foreach (AIBase ai2 in AlertedEnemies)
            {
                if (ai == ai2)
                    continue;

                Vector3 d = ai.transform.position - ai2.transform.position;
                float m = d.magnitude;

                if (m <= 3f)
                {
                    ai.transform.position += Time.deltaTime * d;
                    ai2.transform.position -= Time.deltaTime * d;
                }

            }
        }
    }

    public void InitEndLevel()
    { 
        inGameMenu.gameObject.SetActive(false);
        this.EndLevel();        
    }
    /// <summary>
    /// Saves inventory and challenges, then picks the next scene from the stored LevelNum. A
    /// LevelNum of 17 or above goes to the ending story; anything lower advances and loads the main
    /// menu. GetInt returns 0 for a missing key.
    /// </summary>
    public void EndLevel()
	{

        TaplighInterface.Instance.ShowAd("YOUR_TAPLIGH_INTERSTITIAL_UNIT_TOKEN");
		this.PauseGame();

		Inventory.PlayerInventory.SaveInventory();
		ChallengeControl.MainChallengeControl.Save();

		int LevelNum = PlayerPrefs.GetInt("LevelNum");

		if (LevelNum >= 17) 
		{
			PlayerPrefs.SetString("CurrentStory", "Story-End");
			PlayerPrefs.Save();
			
			Application.LoadLevel("StoryViewer");
		}
		else
		{

			int LastLevelNum = PlayerPrefs.GetInt("LastLevelNum");
            
			// increase level
			LevelNum++;
            
			// LastLevelNum keeps the highest level reached, so replaying an earlier level never
			// lowers it.
			if (LevelNum > LastLevelNum)
			{
				PlayerPrefs.SetInt("LastLevelNum", LevelNum);
				PlayerPrefs.Save();
			}
            
			// The new number is stored only if StorePacks[0] is set or the number is below 6.
			// Finishing level 5 stores 6 only when StorePacks[0] is set; otherwise LevelEnded
			// becomes 0.
			if (GlobalContent.MainGlobalContent.StorePacks[0] ||
				LevelNum < 6)
			{
				PlayerPrefs.SetInt("LevelNum", LevelNum);
				PlayerPrefs.SetInt("LevelEnded", 1);
				PlayerPrefs.Save();
			}
			else
			{
				PlayerPrefs.SetInt("LevelEnded", 0);
				PlayerPrefs.Save();
			}
            
			Application.LoadLevel("MainMenu");
		}
		
	}

    void OnGUI()
    {
     
        GUI.skin.label.fontSize = (int)(0.020f * Screen.width);
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        
		
		if (GlobalContent.MainGlobalContent.DebugOptions.ShowFps)
		{
			GeneralHelper.DrawShadowTextFactor(new Rect(0.7f, 0.2f, 0.3f, 0.1f), "fps : " + AvgFps.ToString(),
			                                   Color.white);
			GeneralHelper.DrawShadowTextFactor(new Rect(0.7f, 0.24f, 0.3f, 0.1f), "delta time : " + AvgDelta.ToString(),
			                                   Color.white);
			GeneralHelper.DrawShadowTextFactor(new Rect(0.7f, 0.28f, 0.3f, 0.1f), "time : " + Time.time.ToString(),
			                                   Color.white);
        }

        if (GlobalContent.MainGlobalContent.DebugOptions.ShowAIInfo)
		{

			GeneralHelper.DrawShadowTextFactor(new Rect(0.02f, 0.2f, 0.3f, 0.1f), "Alerted : " + AlertedEnemies.Count.ToString(),
			                                   Color.white);
        }
		

    }


};
