/*
 * A Unity ScriptableObject asset that holds the game's shared settings and runtime state in one
 * place. It covers menu canvas selection, maps, achievement step thresholds, in-app purchase
 * lists, weapon lists, feature toggles, label styling for three text groups, social sharing text
 * and scene tracking. It declares only fields and no methods, so any order of reads and writes is
 * up to the code that uses it. Its public fields of serializable types are saved with the asset,
 * while its dictionaries and private fields are not.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
public partial class DataContainer : ScriptableObject
{
	public List<string> allCanvasesMenu;
	public int selectedIndexMenu = 0;
	public GameObject selectedCanvasMenu, selectedCanvasGame;
	public Gameplay gameplay;
	public Maps allMapsForGame = new Maps();
	public List<Map> allMapsEver = new List<Map>();
	public Image icon;
	public List<string> constantsData = new List<string>();
	public List<string> constList = new List<string>();
	public GameTypes gameType;
	public List<GUIAnimationHelper> guiAnimations,guiParticles;
	public ButtonAnimationType selectedButtonAnimationType;
	public bool busy;
	public bool isGeneratingSkinTextures;
	public bool didAnaliticsPopup = false;
	/// <summary>
	/// Private and not marked for serialization, so its three entries start at zero whenever the
	/// object is loaded and are never saved to the asset.
	/// </summary>
	int[] chestID = new int[3];
	/// <summary>
	/// Unity does not serialize Dictionary fields, so this map and the other dictionaries below
	/// start empty on load and hold only what is added at run time.
	/// </summary>
	public Dictionary<int, List<int>> stepLists = new Dictionary<int, List<int>>();
	public Dictionary<int,string> achTypes = new Dictionary<int,string>();
	Dictionary<int, List<Achievement>> allAchivments = new Dictionary<int, List<Achievement>>();
	/// <summary>
	/// Each step list is in ascending order. For fields already saved in an asset, the serialized
	/// values replace these initializers, so editing the numbers here affects only newly created
	/// assets or reset fields.
	/// </summary>
	public List<int> tweaponSteps = new List<int>() { 1, 5, 50, 100, 200, 300, 500, 1000, 1500,3000 };
	public List<int> tgamePlayedSteps = new List<int>() { 1,2,5,10,20,50,100 };
	public List<int> tgameWinSteps = new List<int>() { 1,2,4,6,8,10 };
	public List<int> tkillPlayedSteps = new List<int>() { 2,5,10,25,60,100,300,500,700,1500,2000 };
	public List<int> tbulletsSteps = new List<int>() { 10, 50, 100, 300, 600, 900, 1500 };
	public List<int> tplayedMinutesSteps = new List<int>() { 4, 9, 15, 30, 45, 60, 80 };
	/// <summary>
	/// Unlike the other step lists, this one begins at 0 rather than at a positive count.
	/// </summary>
	public List<int> txpSteps = new List<int>() { 0, 300, 700, 1000, 2000, 3000, 4000, 5000, 7000, 8000, 9000};
	public List<InAppItem> inApps = new List<InAppItem>();
	public List<InAppNonConsumable> inAppNonConsumables = new List<InAppNonConsumable>();
	/// <summary>
	/// HideInInspector only hides the field in the Inspector. Because it is public, it is still
	/// serialized with the asset.
	/// </summary>
	[HideInInspector]
	public bool hasInApp=true;
	public bool useChest=true;
	[HideInInspector]
	public List<GunClass> allGuns = new List<GunClass>();
	public List<GunClass> allGunsAvailable = new List<GunClass>();
	public List<int> allDemoBrisiList = new List<int> ();
	public string GUIAddress = @"\fileserver.example/Shared folder/GameTeam/Games/Block Games/Block Strike/Buttons";
	public string skinAddress = @"Assets/FBX/Characters/Avatar/Materials/Textures/Test/";
	RawImage menuTexture, menuTextureFront;
	/// <summary>
	/// These upper-case flags are ordinary serialized booleans, not constants, so they can be
	/// changed in the asset.
	/// </summary>
	public bool BTN_RESTART_VISIBLE=true;
	public bool AUTOMATIC_RESTART = true;
	public bool setInAPPs = false;
	public bool eraseAllFunctionality=false;
	public bool useRadar=false;
	public bool useThermal=false;
	public bool useNightVision=false;
	public bool onlyOneWeapon = false;
	public bool isVR = false;
	public GunClass onlyWeapon;
	public bool changeTextColor=false;
	public Color btnLblColor,lblTitleColor,lblPlayColor, clrAchivementActive, clrAchivementInactive;
	public bool changeTextColorDrawGradient;
	public Color gradientBotomColor;
	public bool changeTextColorDrawOutline;
	public Color outlineColor;
	public bool changeTextColorDrawShadow;
	public Color shadowColor;

	/// <summary>
	/// Same gradient, outline and shadow settings as the base label group above, kept separately
	/// for the play button.
	/// </summary>
	public bool changeTextColorDrawGradientBtnPlay;
	public Color gradientBotomColorBtnPlay;
	public bool changeTextColorDrawOutlineBtnPlay;
	public Color outlineColorBtnPlay;
	public bool changeTextColorDrawShadowBtnPlay;
	public Color shadowColorBtnPlay;

	/// <summary>
	/// A third copy of the same styling settings, for the title.
	/// </summary>
	public bool changeTextColorDrawGradientTitle;
	public Color gradientBotomColorTitle;
	public bool changeTextColorDrawOutlineTitle;
	public Color outlineColorTitle;
	public bool changeTextColorDrawShadowTitle;
	public Color shadowColorTitle;
	/// <summary>
	/// The default is standard Earth gravity in metres per second squared.
	/// </summary>
	public float gravityScale = 9.81f;
	Dictionary<int, string> scenesPath = new Dictionary<int, string>();
	public OurGameCompany selectedCompany;
	public bool[] folds;
	public LoadingScreenType selectedLoadingScreenType;
	public BotPreferedType botSelectedType;
	public List<MasterNotification> allMasterNotifications;
	public bool useMasterNotifications=false;
	public RatingPlatform ratingPlatform;
	public int ratingAppleStoreID;
	public int ratingSessions;
	public bool useRateUs = false;
  
	public bool useFacebook;
	public string fbShareImageURL;
	public string fbShareLinkCaption;
	public string fbShareLinkName;
	public string fbInviteTitle;
	public string fbInviteMessage;

	/// <summary>
	/// Outline size and shadow offset for the base label group. The defaults pair a positive X
	/// offset with a negative Y offset.
	/// </summary>
	public int outlineSize=1;
	public int shadowOffsetX = 1;
	public int shadowOffsetY = -1;

	public int outlineSizeBtnPlay=1;
	public int shadowOffsetXBtnPlay = 1;
	public int shadowOffsetYBtnPlay = -1;

	public int outlineSizeTitle=1;
	public int shadowOffsetXTitle = 1;
	public int shadowOffsetYTitle = -1;
	public List<BlockGame>allOurGames=new List<BlockGame>();
	public List<BlockGame>allOurGamesEntArch=new List<BlockGame>();
	public bool hasMonsters=false;
	public bool useNameplates=true;
	public bool useHitIndicator = true;
	public bool useKillInfo = false;
	public bool useDisplayDamage = false;
	public List<CollectableSuplements> collectableSuplemetsList=new List<CollectableSuplements>();
	/// <summary>
	/// A nested map from achievement type to an int-keyed map of achievements. Like the other
	/// dictionaries, it is not saved with the asset.
	/// </summary>
	public Dictionary<Achivements.AchievementType,Dictionary<int,Achievement>>globalAchivements=new Dictionary<Achivements.AchievementType, Dictionary<int, Achievement>>();
	public Dictionary<Achivements.AchievementType,Dictionary<int,Achievement>>availableGlobalAchivements=new Dictionary<Achivements.AchievementType,Dictionary<int,Achievement>>();
	/// <summary>
	/// Starts at -2, below every non-negative ID, while the maximum starts at 0.
	/// </summary>
	public int last_scene_loaded_ID=-2;
	public int maximum_scene_ID = 0;
}
