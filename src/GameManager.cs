/*
 * Central per-scene MonoBehaviour that holds the shared UI references, timers, spawn points,
 * object pools and player stats the rest of the game reads and writes through its public fields,
 * properties and events. Unity runs Awake before Start. Awake loads resources, lifts every active
 * red and blue spawn point to 2 units above the ground found by a downward raycast, builds the
 * deathmatch score pool and a fixed bullet-hole pool, and hides the HUD in multiplayer. Start
 * loads the saved time played, shows or hides HUD elements for single or multiplayer, and loads
 * inventory data. Health, Mana and Experience clamp what they store, and TimeSpent and Timer carry
 * seconds over into minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    //COMMON
    #region comon variables
    private CharacterData charData;
    private UnityEngine.Transform HudParent;

    //qucik creates
    private Transform spnlNeutralTeam;
    private Transform spnlRedTeam;
    private Transform spnlBlueTeam;
    private Transform spnlDeathMatch;
    private Transform spnlScoreRed;
    private Transform spnlScoreBlue;

    //scrollbars
    private Transform barRed;
    private Transform barBlue;
    private Transform barDM;

    private List<GameObject> deathMatchScorePool;
    private List<GameObject> redScorePool;
    private List<GameObject> blueScorePool;
    private UnityEngine.GameObject lblPName;

    // get time from database
    public event GetTimeReceived onTimeReceived;

    // give data from initgameserver to subscribers
    public event DataReceivedFromServer onServerDataReceived;

    private bool joinedGame = false;

    private SetGunsModule scrollerGuns;    
    private GameObject pnlScrollerGuns;

    [HideInInspector]
    public CameraAudio cAudio;
    private SpinAround sAround;    

    //gui hud save statistic
    private bool guiHudActivated = true;
    private string playerName = string.Empty;
    private int timesDied = 0;

    //flag for game logic
    private bool isGameFinished = false;
    public bool iAmDead = false;    

    //gamePlay area
    [HideInInspector]
    public Transform pnlGameOver;
    private GameObject hud;    

    private GameObject pnlOptions;    
    private Transform pnlMenuOptions;
    private UnityEngine.UI.Text player;
    private Transform playerTeam;    

    //hits
    private Transform pnlHitFlash;
    private Transform pnlDeathEffects;

    //died and reinicarnation
    private BGTween iDied;
    private BGTween iReincarnate;
    private UnityEngine.UI.RawImage questChick;
    private BGTweenQueue chickShow;

    //loading panel screen 
    private UnityEngine.Transform pnlLoading;

    //player's control system
    [HideInInspector]
    public bool paused = false;
    [HideInInspector]
    public bool inShop = false;
    [HideInInspector]
    public bool inCoins = false;
    //coins in shop //ShopCoins.cs
    private UnityEngine.Transform pnlCoins;
    private GridChildrenScaler pnlCoinsScroller;
    private GridChildrenScaler pnlGunScroller;
    [HideInInspector]
    public bool joined = false;//player registration
    private bool inScore = false;
    [HideInInspector]
    public bool inChat = false;
    private bool canRelease = true;

    //for is it pc or mobile
    public UnityEngine.Transform pnlJoystick;
    private UnityEngine.UI.Button btnShoot;
    private UnityEngine.UI.Button btnJump;
    private UnityEngine.UI.Button btnScore;
    private UnityEngine.UI.Button btnMenu;
    private UnityEngine.UI.Button btnShop;
    private UnityEngine.UI.Button btnSwitchCamera;
    private UnityEngine.UI.Button btnAim;
    private UnityEngine.UI.Button btnSniper;
    private UnityEngine.UI.Button btnReload;
    private UnityEngine.UI.Button btnFacebook;

    //chat in menu
    private UnityEngine.Transform ChatInMenuOptions;
    [HideInInspector]
    public UnityEngine.UI.InputField tbChat;
    private UnityEngine.UI.Button btnChatShowHide;
    private UnityEngine.UI.Button btnSend;
    private UnityEngine.Transform pnlChat;
    private UnityEngine.Transform pnlMessages;

    //pnl options button control system
    private UnityEngine.UI.Text lblControls;
    private UnityEngine.Transform pnlConfirmExit;
    private UnityEngine.Transform pnlOptionsMenuOptions;
    private UnityEngine.Transform pnlMenuItems;
    private UnityEngine.Transform pnlSoundEffect;
    private UnityEngine.Transform pnlMusicVolume;
    private UnityEngine.Transform pnlSensitivity;

    //team registration for new coming guys, what team he belongs to
    private GameObject pnlTeam;
    private GameObject pnlDeathMatch;
    private GameObject lblPNameDM;
    private Transform playerInTeam;
    private UnityEngine.UI.Button bntJoinDMGame;
    private UnityEngine.UI.Button bntRestartDMGame;  
    private UnityEngine.UI.Button btnResumeGame;


    //weapons button
    private UnityEngine.Transform spnlWeapons;
    private UnityEngine.UI.Scrollbar sbWeapons;
    private UnityEngine.UI.ScrollRect srWeapons;
    private UnityEngine.Transform pnlFirst;
    [HideInInspector]
    public bool weaponsActive = false;

    //warining dialog
    private UnityEngine.UI.Text lblWarningText;
    private UnityEngine.UI.Text lblWarningTitle;
    private UnityEngine.Transform pnlWarning;
    //gift from server
    private UnityEngine.UI.Image giftSprite;

    //panel global notification
    private UnityEngine.Transform pnlGlobalNotification;
    private UnityEngine.UI.Text lblGNotificationText;

    // name of current rank, precentage of exp to go to next level, coin background image
    private UnityEngine.UI.Text lblRankName;
    private UnityEngine.UI.RawImage txtSpriteBackground;

    //score title Red, Blue, DM
    private UnityEngine.UI.Text lblScoreTitle;

    //hud
    [HideInInspector]
    public UnityEngine.Transform pnlHud;

    //shop
    public UnityEngine.Transform pnlShop;

    private UnityEngine.UI.Button btnBack;
    private UnityEngine.UI.Button btnCoins;
    private UnityEngine.UI.Button btnBackHudFromCoins;
    private UnityEngine.UI.Button btnBackShopFromCoins;

    //images for VIP
    public UnityEngine.UI.Button btnVision;
    public UnityEngine.UI.Button btnVisionOff;
    public UnityEngine.UI.Button btnThermalVision;
    public UnityEngine.UI.Button btnNightVision;
    public UnityEngine.UI.Button btnThermalUGUI;
    public UnityEngine.UI.Button btnNightVisionUGUI;

    private GameObject pnlVisions;

    //bottom right  corner buttons
    [HideInInspector]
    public UnityEngine.UI.Button btnFullAmmo;
    [HideInInspector]
    public UnityEngine.UI.Button btnFullHP;

    //active GUN name
    [HideInInspector]
    public UnityEngine.UI.Text lblItemName;

    //players health
    [HideInInspector]
    public UnityEngine.UI.Text lblHealth;

    [HideInInspector]
    public GameObject progressBar;
    public UnityEngine.UI.Slider playerProgressBar;
    //monsters array
    public GameObject[] monsters;
    //supplements array
    public GameObject[] suplements;
    private bool Connected;

    //shooter object
    [HideInInspector]
    public GameObject shooter;
    [HideInInspector]
    public CharConnector character;
    //if pickups destroyed, it will be respawned
    private GameObject bulletSupplement;

    //spawn positions array
    private List<Transform> redSpawns;
    private List<Transform> blueSpawns;
    [HideInInspector]
    public Transform supplementSpawns;

    //for sniper object
    [HideInInspector]
    public Transform sniperPositions;

    //change avatars skin
    [HideInInspector]
    public Material hitedSkin;
    /// <summary>
    /// Starts as a three-slot array, but Awake replaces it with every Material found under
    /// Resources "AvatarSkins", so its length is the number of those assets, not 3.
    /// </summary>
    public Material[] skinMaterial = new Material[3];

    //change textures
    [HideInInspector]
    public Material visionSkin;

    //input system
    [HideInInspector]
    public JoystickUGUI joystick;

    //for radar
    [HideInInspector]
    public RadarMain radarMain;
    public RadarUGUI myRadar;

    //progress bar
    public GameObject[] bars;

    // how much player supposed to gain with one point
    private int myMana;
    /// <summary>
    /// Upper bound for the Mana setter and the value SetMaxMana refills to.
    /// </summary>
    private int maxMana = 100;
    private int myExperience;

    //if I shoot someone else
    [HideInInspector]
    public Transform pnlHitted;

    //when small cover(from firearms), we do not to shoot
    [HideInInspector]
    public UnityEngine.UI.Text textLabel;

    //my camera, always update me self withm which camera I am right now
    private UnityEngine.Camera mainCamera;

    //camera opition
    [HideInInspector]
    public CameraOptions camOptions;

    /// <summary>
    /// Health starts full, equal to maxHealth below.
    /// </summary>
    private int myHealth = 100;
    private int maxHealth = 100;
    //monster killed
    [HideInInspector]
    public UnityEngine.UI.Text lblMonstersKilled;
    [HideInInspector]
    public UnityEngine.UI.Image sprtMonsters;
    //server response
    private bool hadResponse = false;

    //interacting with player name
    private bool loggedIn = false;
    /// <summary>
    /// Default chat name colour; Awake replaces it with the result of getRandColor().
    /// </summary>
    private string colorChatName = "#FFF";

    //spawning monster variable
    private int tempMonstersKilled = 0;
    private int monstersKilled = 0;
    private int playerKilled = 0;

    //tdm timer variable
    [HideInInspector]
    public float tdmTimer = -1;

    //timer in each match. how much time you played.
    private void ResetTimer()
    {
        // Sets the flag that the TimeSpent and Timer setters check. The next assignment to either
        // of them discards the value passed and zeroes its counters.
        timeReset = true;
        lblTime.text = "00:00:00";
    }
    /// <summary>
    /// Seconds of the current minute, kept as a float so fractional frame time can accumulate.
    /// Paired with minGui and hourGui, and with the zero-padded strings that build lblTime.
    /// </summary>
    private float secGui;
    private string seconds = "00";
    private int minGui;
    private string minutes = "00";
    private int hourGui;
    private string hours = "00";
    /// <summary>
    /// The setter stores the new seconds value, pads it to two digits, and at 60 or more whole
    /// seconds bumps minGui and returns secGui to 0. Because the getter returns secGui, a caller
    /// that adds to TimeSpent counts again from 0 after each rollover.
    /// </summary>
    public float TimeSpent
    {
        get { return secGui; }
        set
        {
            secGui = value;

            // While timeReset is set, the incoming value is thrown away and all three counters and
            // strings go back to zero before formatting.
            if (timeReset)
            {
                secGui = 0;
                seconds = "00";
                minGui = 0;
                minutes = "00";
                hourGui = 0;
                hours = "00";
            }

            int wholeSeconds = (int)secGui;

            // Two-digit padding: 7.4 gives wholeSeconds 7 and the string "07", while 42.9 gives
            // "42".
            if (wholeSeconds < 10)
            {
                seconds = "0" + wholeSeconds;
            }
            else
            {
                seconds = wholeSeconds.ToString();
            }
            if (wholeSeconds >= 60)
            {
                minGui++;
                // An hour is counted when minGui reaches 60. For example, minGui at 59 plus one
                // rollover gives 60, so hourGui goes from 0 to 1, hours becomes "01" and minGui
                // goes back to 0.
                if (minGui >= 60)
                {
                    hourGui++;
                    // Hours are padded only below 10. Hour 12 prints as "12", and hour 100 prints
                    // all three digits.
                    if (hourGui < 10)
                    {
                        hours = "0" + hourGui;
                    }
                    else
                    {
                        hours = hourGui.ToString();
                    }
                    minGui = 0;
                }
                if (minGui < 10)
                {
                    minutes = "0" + minGui;
                }
                else
                {
                    minutes = minGui.ToString();
                }

                secGui = 0;
            }

            // The label is written only in single player; Start hides lblTime in multiplayer.
            if (Constants.IS_SINGLE_PLAYER)
            {
                lblTime.text = hours + ":" + minutes + ":" + seconds;
            }
        }
    }

    /// <summary>
    /// Counters behind the Timer property. They are kept apart from the TimeSpent counters, so each
    /// clock rolls over on its own.
    /// </summary>
    private float sec;
    private int min;
    private bool timeReset = false;
    private float offset = 0;
    [HideInInspector]
    public bool timerRunning;
    public UnityEngine.UI.Text lblTime;
    public UnityEngine.UI.Image sprtTime;
    private System.Collections.IEnumerator timerCoroutine;
    /// <summary>
    /// Stays -1 until Start reads "myBuildItScore" from PlayerPrefs, or stores 0 there when the key
    /// is absent.
    /// </summary>
    private float timePlayed = -1f;
    private List<RemainingTimer> tmpStartupTimers = new List<RemainingTimer>();
    /// <summary>
    /// Same carry as TimeSpent, but with minutes only: min is never wrapped into hours and no label
    /// is updated. Setting 61.3 adds one to min and puts sec back to 0.
    /// </summary>
    public float Timer
    {
        get { return sec; }
        set
        {
            sec = value;
            if (timeReset)
            {
                sec = 0;
                min = 0;
            }

            int wholeSeconds = (int)sec;
            if (wholeSeconds >= 60)
            {
                min++;
                sec = 0;
            }
        }
    }

    //server control
    private ServerControl serverCtrl;

    //active Gums (shooting)
    private ActiveGuns aGuns;

    //inventory and quick bar
    public List<InventoryItem> allQuickBarSlots;
    /// <summary>
    /// Keyed by string. The value type is InventoryItemHelper.
    /// </summary>
    public Dictionary<string, InventoryItemHelper> invetoryGuns = new Dictionary<string, InventoryItemHelper>();
    private Dictionary<int, int> weaponKillsPerMatch = new Dictionary<int, int>();
    private List<UnityEngine.UI.Text> allCoinsFromGame = new List<UnityEngine.UI.Text>();

    //gun xp reward panel
    private GameObject pnlGunXPReward;
    private UnityEngine.UI.Button btnCloseXPRewardPanel;
    private BGTween xpGunPanelTween;
    private UnityEngine.UI.RawImage xpGunImage;
    private UnityEngine.UI.Text xpGunName;
    private UnityEngine.UI.Slider xpGunSlider;
    private UnityEngine.UI.Text xpGunXPText;
    private UnityEngine.UI.Text xpGunRandomAmmount;
    private float preLerpValue;
    private float postLerpValue;

    //achievements
    private float timerForAchievementStart;
    private UnityEngine.UI.Slider pnlAchievementDisplay;
    private UnityEngine.UI.Text txtAchievementDisplayName;
    private UnityEngine.UI.Text txtAchievementDisplayDescription;
    private UnityEngine.UI.RawImage imgAchievementDisplay;
    private UnityEngine.UI.Text txtAchievementDisplayPoints;
    private PlayerDatabase pDatabase;

    //damage display
    private GameObject damageDisplayPrefab;
    private Transform damageDisplayParent;
    private List<GameObject> damageDisplayPool = new List<GameObject>();

    //crosshair and sniper
    [HideInInspector]
    public UnityEngine.UI.Image cross;
    public CanvasGroup hitCross;
    [HideInInspector]
    public Transform pnlCrossSniper;
    [HideInInspector]
    public UnityEngine.UI.Image sniper;
    private bool sniperClicked;
    private GunClass gunSelected;
    private float accuracyIncrementor;
    private bool accuracyOn;
    private bool accDirection;
    private bool throwBomb;
    private CanvasGroup hitDirectionRotator;

    //bullet holes
    private GameObject[] bulletHolePool;
    #endregion

    #region dinosaurs variables
    private Sprite[] trophySprites;

   private Transform dinoInfoPanel;
   private GameObject dinoInfoButton;
   private Transform dinoButtonParent;
   private Transform panelDino;

   private UnityEngine.UI.Image imgDinoDetails;
   private UnityEngine.UI.Text m_nameDinoDetails;
   private UnityEngine.UI.Text descDinoDetails;

    private bool isInitTrophy;
    private Transform trophyPanelContainer;
    public Transform trophyPanelContainerCatched;
    private GameObject trophyPanelPrefab;
    private GameObject trophyTimerLblPrefab;
    public Transform trophyTimerLblParent;

    //false when we pick up some growth supplement
    public bool lootPicked;

    public List<Transform> trophyPanelList = new List<Transform>();
    private List<Transform> trophyCatchedPanelList = new List<Transform>();

    //for timer label
    private List<GameObject> trophyTimerLbls = new List<GameObject>();

    // Dictionary storage for trophy - amount of trophies we have of each trophy
    private Dictionary<int, int> trophy = new Dictionary<int, int>();

    public bool IsSeeker;
    public Transform tmpTrackedPlayer;
    #endregion

    #region bomberman variables
    public List<CollectableSuplements> collSuplementsList = new List<CollectableSuplements>();

    // get Blow Up Bomb and Smoke Bomb", calling from trowBonus() method
    private List<Supplement> allSupplementsInGame = new List<Supplement>();
    public List<SupplementHelper> allSupplementsDroppedEver = new List<SupplementHelper>();
    public List<Material> allMaterialForEggs = new List<Material>();

    //pool for suplements
    int indexOfSuplement = 1;
    public bool isInitSupplement = false;
    public bool poolIsCreated;
    #endregion

    #region slaughter variables
    // it will show who is in team Red
    private List<string> allRedPlayers = new List<string>();
    // it will show who is in team Blue
    private List<string> allBluePlayers = new List<string>();

    public Dictionary<string, GameObject> allPlayers = new Dictionary<string, GameObject>();
    private List<GameObject> enemies = new List<GameObject>();

    private GameObject killStatsPrefab;
    private Transform killStatsParent;
    private List<GameObject> statsPool = new List<GameObject>();

    #endregion

    #region events

    public event ShootEnabled shootEnabled;
    public event GameIsFinished onGameIsFinished;
    /// <summary>
    /// The setter calls GameStopStart with the new value on every assignment, even when the value
    /// is unchanged. Assigning true twice therefore runs it twice.
    /// </summary>
    public bool IsGameFinished
    {
        get { return isGameFinished; }
        set
        {
            isGameFinished = value;
            GameStopStart(isGameFinished);
        }
    }

    public event ShooterCreated shooterCreated;

    //hits event handler
    public event HitEventHandler HitEvent;
    //new enemy arrived
    public event NewEnemyArived enemyArrived;
    //enemy disconnected
    public event EnemyDisconnected enemyDisconnected;

    public event InventoryDataLoaded onInventoryDataLoaded;
    public event TeamChanged onTeamChanged;


    /// <summary>
    /// No check is done here. Health clamps against whatever MaxHealth is when Health is next
    /// assigned, so lowering MaxHealth leaves a larger current health until that happens.
    /// </summary>
    public int MaxHealth
    {
        get { return maxHealth; }
        set { maxHealth = value; }
    }
    public int Health
    {
        get { return myHealth; }
        set
        {
            // The new value is clamped to at most MaxHealth and at least 0. With MaxHealth 100,
            // setting 70 gives 70, setting 130 gives 100, and setting -5 gives 0.
            myHealth = Mathf.Max(0, Mathf.Min(MaxHealth, value));
            SetHealthSlider();
        }
    }
    /// <summary>
    /// Refills health by writing the field directly, skipping the clamp, then refreshes the health
    /// slider just as the Health setter does.
    /// </summary>
    public void SetMaxHealth()
    {
        myHealth = MaxHealth;
        SetHealthSlider();
    }
    public int Mana
    {
        get { return myMana; }
        // Works like Health: mana is clamped to at most maxMana and at least 0. SetMaxMana
        // refills it to maxMana.
        set { myMana = Mathf.Max(0, Mathf.Min(maxMana, value)); }
    }
    /// <summary>
    /// Refills mana only. Unlike SetMaxHealth, no UI is refreshed here.
    /// </summary>
    public void SetMaxMana()
    {
        myMana = maxMana;
    }
    private Characters charContainer;
    public int Experience
    {
        get { return myExperience; }
        // Experience has no upper limit here; it never drops below zero.
        set { myExperience = Mathf.Max(0, value); }
    }

    /// <summary>
    /// The getter returns false when character is null. The setter tests shooter but writes through
    /// character, so character must be assigned whenever shooter is non-null.
    /// </summary>
    public bool Jump
    {
        get { return character == null ? false : character.Jump; }
        set { if (shooter != null) { character.Jump = value; } }
    }

    public UnityEngine.Camera MainCamera
    {
        get { return mainCamera; }
        set { mainCamera = value; }
    }
    public CameraAudio CameraAudio
    {
        get { return cAudio; }
        set { cAudio = value; }
    }
    public GameObject Hud
    {
        get { return hud; }
        set { hud = value; }
    }
    /// <summary>
    /// The setter appends rather than replaces: each assignment adds the value and " \n" to
    /// textLabel, then moves the label's RectTransform back to anchored zero. The getter returns
    /// the whole accumulated text.
    /// </summary>
    public string MessageBox
    {
        get { return textLabel.text; }
        set
        {
            textLabel.text += value + " \n";
            textLabel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
    }
    /// <summary>
    /// The getter re-reads PlayerPrefs "LoggedIn" on every call and overwrites the field. Only a
    /// stored 1 counts as logged in, and a value assigned through the setter is not what the next
    /// get returns.
    /// </summary>
    public bool LoggedIn
    {
        get
        {
            if (PlayerPrefs.GetInt("LoggedIn") == 1)
            {
                loggedIn = true;
            }
            else
            {
                loggedIn = false;
            }

            return loggedIn;
        }
        set { loggedIn = value; }
    }

    /// <summary>
    /// Kept in PlayerPrefs under "TimesDied", so the count survives restarts. The getter reads 0
    /// when the key is missing, and the setter saves on every assignment.
    /// </summary>
    public int TimesDied
    {
        get
        {
            if (PlayerPrefs.HasKey("TimesDied"))
            {
                timesDied = PlayerPrefs.GetInt("TimesDied");
            }
            else
            {
                timesDied = 0;
            }
            return timesDied;
        }
        set
        {
            timesDied = value;
            PlayerPrefs.SetInt("TimesDied", value);
        }
    }
    /// <summary>
    /// The setter copies the count into lblMonstersKilled, so that label must be assigned before
    /// any kill is recorded.
    /// </summary>
    public int TempMonsterKills
    {
        get { return tempMonstersKilled; }
        set
        {
            tempMonstersKilled = value;
            lblMonstersKilled.text = tempMonstersKilled.ToString();
        }
    }
    #endregion

    //Monster bonus without gun (Egg)
	public Dictionary<string, RaidLoot> lootList = new Dictionary<string, RaidLoot>();
    
    #region before and after
    /// <summary>
    /// Runs once before Start. Later steps here read fields such as hud, pnlOptions and lblPNameDM,
    /// so calls that set them up must stay ahead of those steps.
    /// </summary>
    private void Awake()
    {
        FindAllCoins();      
        // Cast of the "charactersData" asset. A missing asset leaves charContainer null, and an
        // asset of another type throws InvalidCastException.
        this.charContainer = (Characters)Resources.Load("charactersData");
        Initialize();
        SetKillInfos();
        SetupDamageDisplay();

        GetAllQuickBarSlots();

        SetLoadingPnlImageFromDataContainer();

        #region create spawn portals for slaughter and tdm gameplay
        redSpawns = new List<Transform>();
        // The scene must contain a "SpawnPos" object with a "red" child, or the transform access
        // throws.
        Transform redSpawnPointRead = GameObject.Find("SpawnPos").transform.FindChild("red");

        for (int i = 0; i < redSpawnPointRead.childCount; i++)
        {
            Transform t = redSpawnPointRead.GetChild(i);
            // Inactive spawn points are skipped and never reach redSpawns.
            if (t.gameObject.activeInHierarchy)
            {
                RaycastHit hit;
                // look down 100m away, to find out what is below my gameObject
                if (Physics.Raycast(t.position, -Vector3.up, out hit, 100f))
                {
                    //set new transform
                    if (t.position.y - hit.point.y != 2.0f)
                    {
                        // Places the point exactly 2 units above the ground hit. A point at y 5.3
                        // over ground at y 1.0 moves to y 3.0, with x and z unchanged.
                        redSpawnPointRead.GetChild(i).position = new Vector3(t.position.x, hit.point.y + 2.0f, t.position.z);
                    }
                    
                    // Every active point with ground within 100 units is added, whether or not it
                    // had to be moved. Points with no ground below are only logged.
                    redSpawns.Add(redSpawnPointRead.GetChild(i));
                }
                else { Debug.Log("nothing was below your gameObject within 10m. RED " + t.name); }
            }
        }

        // Blue spawns follow the same steps as red, under the "blue" child of "SpawnPos".
        blueSpawns = new List<Transform>();
        Transform blueSpawnPointRead = GameObject.Find("SpawnPos").transform.FindChild("blue");
        for (int i = 0; i < blueSpawnPointRead.childCount; i++)
        {
            if (blueSpawnPointRead.GetChild(i).gameObject.activeInHierarchy)
            {
                Transform t = blueSpawnPointRead.GetChild(i);
                RaycastHit hit;
                // look down 100m away, to find out what is below my gameObject
                if (Physics.Raycast(t.position, -Vector3.up, out hit, 100f))
                {
                    //set new transform
                    if (t.position.y - hit.point.y != 2.0f)
                    {
                        blueSpawnPointRead.GetChild(i).position = new Vector3(t.position.x, hit.point.y + 2.0f, t.position.z);
                    }
                    blueSpawns.Add(blueSpawnPointRead.GetChild(i));
                }
                else { Debug.Log("nothing was below your gameObject within 10m. BLUE" + t.name); }
            }
        }
        // The deathmatch score row prefab is loaded just before PoolScores, which runs next.
        lblPNameDM = (GameObject)Resources.Load("UGUIPrefabs/dmScoreUGUI", typeof(GameObject));
                
        PoolScores();//For Deathmatch

        #endregion

        if (!Constants.IS_SINGLE_PLAYER)
        {
            // In multiplayer the scene must contain an object named "SniperPos". Single-player
            // scenes skip this lookup.
            sniperPositions = GameObject.Find("SniperPos").transform;
        }

        CheckIfItIsPC();

        // Loads every Material under Resources "AvatarSkins" and replaces the inspector array.
        skinMaterial = Resources.LoadAll("AvatarSkins", typeof(Material)).Cast<Material>().ToArray();

        //AvatarHitedSkin
        if (hitedSkin == null)
        {
            // The hit and vision materials are loaded from Resources only when the inspector left
            // them empty, so a material set in the inspector wins.
            hitedSkin = (Material)Resources.Load("AvatarHitedSkin/skinHited", typeof(Material));
        }
        if (visionSkin == null)
        {
            visionSkin = (Material)Resources.Load("AvatarVisionSkin/VisionSkin", typeof(Material));
        }
        playerName = PlayerPrefs.GetString("playerName");

        // Requires an object named "QuestPicoka" with a RawImage component.
        questChick = GameObject.Find("QuestPicoka").GetComponent<UnityEngine.UI.RawImage>();
        
        if (!Constants.IS_SINGLE_PLAYER)
        {
            pnlOptions.SetActive(false);
            hud.SetActive(false);
            // In multiplayer, shooting is turned off through the shared Constants.CAN_SHOOT flag,
            // and the options panel and HUD start hidden.
            Constants.CAN_SHOOT = false;

            ShootOver();
        }

        #region BulletHole
        // The pool is fixed at 35 bullet holes. Each is created inactive under a new empty parent,
        // so the pool never grows past that size.
        bulletHolePool = new GameObject[35];
        GameObject bhParent = new GameObject();
        GameObject bulletHolePrefab = (GameObject)Resources.Load("Weapons/BulletHole", typeof(GameObject));

        for (int i = 0; i < bulletHolePool.Length; i++)
        {
            GameObject bulletHole = Instantiate(bulletHolePrefab, Vector3.zero, Quaternion.identity);
            bulletHole.transform.parent = bhParent.transform;
            bulletHole.SetActive(false);
            bulletHolePool[i] = bulletHole;
        }
        #endregion

        if (Constants.IS_SINGLE_PLAYER)
        {
            // The survival setup runs only in single player.
            SetupSurvivalGame();
        }

        // Left null when the scene has no SpinAround, because the "as" cast yields null.
        sAround = FindObjectOfType(typeof(SpinAround)) as SpinAround;

        colorChatName = getRandColor();

        SetSecretsOnTheMap();

        // Load Trpphies
        if (Constants.HUNTER)
        {
            // The trophy timer label prefab and trophy sprites are loaded only in hunter mode.
            // Start builds the timer labels under the same flag.
            trophyTimerLblPrefab = (GameObject)Resources.Load("Trophies/Prefabs/timerlbl", typeof(GameObject));
            LoadAllTrophySprites();
        }
    }

    /// <summary>
    /// Runs after Awake, once the spawn lists, pools and skins exist.
    /// </summary>
    private void Start()
    {
        if (PlayerPrefs.HasKey("myBuildItScore"))
        {
            // "myBuildItScore" holds the accumulated time played. When the key is missing it is
            // created with 0, so later reads find it.
            timePlayed = PlayerPrefs.GetFloat("myBuildItScore");
        }
        else
        {
            timePlayed = 0;
            PlayerPrefs.SetFloat("myBuildItScore", timePlayed);
        }
        // Time counting starts only after timePlayed holds the saved value.
        StartCountingTimePlayed();
        // Time.time at startup; Time.time minus this value gives how long this session has run.
        timerForAchievementStart = Time.time;

        if (Constants.IS_SINGLE_PLAYER)
        {
            timerRunning = true;
            // Single player hides the score button and the menu chat and keeps the monster counter
            // and time label. Multiplayer does the opposite. timerRunning is set to true in both
            // branches.
            btnScore.gameObject.SetActive(false);
            ChatInMenuOptions.gameObject.SetActive(false);
        }
        else
        {
            ChatInMenuOptions.gameObject.SetActive(true);
            lblMonstersKilled.gameObject.SetActive(false);
            sprtMonsters.gameObject.SetActive(false);
            lblTime.gameObject.SetActive(false);
            sprtTime.gameObject.SetActive(false);
            timerRunning = true;
            btnScore.gameObject.SetActive(true);
        }

        // FindObjectOfType returns null when no ActiveGuns is present in the scene.
        aGuns = FindObjectOfType<ActiveGuns>();
        DeserializeInventoryData();
        TurnOffUnsusedPanels();
        RefreshGunsAmmoInfo();

        if (Constants.HUNTER)
        {
            // Built only in hunter mode, matching the prefab that Awake loads under the same flag.
            CreateTrophyTimerLabels();
        }
    }
    #endregion
}
