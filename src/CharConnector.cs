/*
 * Binds one fighter GameObject to its character data, its animation controller, its weapon models
 * and sounds, and the nameplate above it, for both multiplayer and single-player play. Start looks
 * up this object's player record by the string form of its NetworkView id; if the record is not
 * there yet, DataReceved or EnemyJoined repeat the lookup later. The record then leads either to
 * AwakeFromAbove, which loads the CharacterData, attaches the controller component by type name
 * and runs Initialize, or to HideMonster. Most gameplay calls (shoot, move, reload, attack, die)
 * are passed on by name through reflection to the component in AnimCtrl. Weapon changes run
 * locally through ChangeWeaponLocal and CheckHand and are repeated on other peers by legacy RPCs
 * that end in ChangeWeaponOthers and CheckHandOthers.
 */
using System.Collections;
using UnityEngine;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Xml.XPath;
using UnityEngine.UI;

public class CharConnector : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until AwakeFromAbove copies the id of the CharacterData it was given.
    /// </summary>
    public int prefabID = -1;
    /// <summary>
    /// Set by AwakeFromAbove or StopMonstersFromServer. SetAnimationVar reads its behaviour fields,
    /// so it must be assigned before AnimCtrl is first read. HideMonster also checks it for null to
    /// decide whether to wait for enemyArrived.
    /// </summary>
    public CharacterData character;
    /// <summary>
    /// Backing field for the WeaponAudio property. It is filled lazily on first read or set
    /// directly in Initialize.
    /// </summary>
    private WeaponAudio weaponAudio;
    public CameraAudio cameraAudio;
    public GunClass gunSelected;
    /// <summary>
    /// Three weapon slots. For AI characters Initialize fills index 0 with the first melee gun,
    /// index 1 with the first pistol and index 2 with GunDefinition.ShooseAIWepon, then equips
    /// index 2.
    /// </summary>
    public GunClass[] weapons = new GunClass[3];

    /// <summary>
    /// On first read the getter fetches WeaponAudio from this same transform and caches it. Later
    /// reads reuse the cached reference until the setter replaces it.
    /// </summary>
    [HideInInspector]
    public WeaponAudio WeaponAudio
    {
        get
        {
            if (weaponAudio == null)
            {
                weaponAudio = transform.GetComponent<WeaponAudio>();
            }

            return weaponAudio;
        }
        set
        {
            weaponAudio = value;
        }
    }

    [HideInInspector]
    public GameManager gManager;
    [HideInInspector]
    public HealthAndDamage hDamage;
    [HideInInspector]
    public VisionControl visionControl;

    /// <summary>
    /// True for the local human and for an AI whose NetworkView is owned here. In single player it
    /// is always true. AddBullets, AddSupplement and UnhideAvatar act on it.
    /// </summary>
    public bool isMine;
    public int myTeam;

    /// <summary>
    /// Copied from gunSelected.Type each time a weapon model is shown. SwordSound compares it with
    /// the Taser and Flamethrower types.
    /// </summary>
    public int animType;
    public bool isAI;
    /// <summary>
    /// When set, ExplosionPosition never damages this guard and makes it defend before damage is
    /// applied. The Tesla-style attacks pass it to the enemy search.
    /// </summary>
    public CharConnector MyGuardCharConnector;

    /// <summary>
    /// Set by AwakeFromAbove, so Start does nothing for an object a spawner already initialised.
    /// EnemyJoined and SetDataOnServerResponce clear it before they run AwakeFromAbove again.
    /// </summary>
    private bool initialized;
    public bool isMonster;

    /// <summary>
    /// Controller component whose type comes from the character data. Nearly every gameplay call
    /// below reaches it through MethodInfo.Invoke.
    /// </summary>
    private Component animCtrl;

    public UnityEngine.GameObject avatar;
    public UnityEngine.GameObject avatarFPS;

    /// <summary>
    /// weaponPos holds the third-person models and weaponPosFPS the first-person ones. CheckHand
    /// picks one by isAI, while CheckHandOthers always uses weaponPos.
    /// </summary>
    public UnityEngine.GameObject weaponPos;
    public UnityEngine.GameObject weaponPosFPS;

    public GameObject weaponInHand;

    [HideInInspector]
    public GameObject sparcleEffect;

    public GameObject bulletSpawn;

    /// <summary>
    /// Bolt pools for the Tesla, Lightning and ThunderSword attacks. Element 0 is the Thunderbolt
    /// found on the held weapon; later elements are disabled clones parented beside it. The pools
    /// only ever grow.
    /// </summary>
    private List<Thunderbolt> tesla;
    private List<Thunderbolt> lightning;
    private List<Thunderbolt> thunderSword;

    /// <summary>
    /// Filled in Initialize from the owner of the NetworkView and compared in
    /// ChangeWeaponOnRoomLevel.
    /// </summary>
    [HideInInspector]
    public int networkPlayerID;

    public Animation animWeapon;
    public Color32 colorGreenTeam = new Color32(0, 255, 97, 255);
    public Color32 colorRedTeam = new Color32(255, 47, 0, 255);

    public Camera cameraFPS;
    public Camera cameraFPSVR;
    public Camera cameraTPS;

    /// <summary>
    /// Renderers used by SetMySkin, HideAvatar and UnhideAvatar. Initialize fills them from
    /// AvatarCustomSkin only when Constants.MORE_CHARACTERS is false.
    /// </summary>
    public SkinnedMeshRenderer[] avatarMeshes;

    /// <summary>
    /// In HUNTER mode SomeoneDied detaches this loot, shows it and registers it in
    /// gManager.lootList under the dying player's view id.
    /// </summary>
    public RaidLoot myLoot;

    /// <summary>
    /// If the controller is still null on read, SetAnimationVar creates or finds it. A first read
    /// before character is set therefore fails inside SetAnimationVar.
    /// </summary>
    public Component AnimCtrl
    {
        get
        {
            if (animCtrl == null)
            {
                SetAnimationVar();
            }
            return animCtrl;
        }
        set { animCtrl = value; }
    }

    /// <summary>
    /// Unity entry point. It binds this object to its player record, or defers that until server
    /// data or an arriving enemy makes the record available.
    /// </summary>
    private void Start()
    {
        // Skipped when AwakeFromAbove already ran, because it sets initialized before Start
        // executes.
        if (!initialized)
        {
            // Needs a scene object named ServerCore with a PlayerDatabase. The database is also
            // stored on HealthAndDamage so that EnemyJoined can repeat the lookup later.
            GameObject serverCore = GameObject.Find("ServerCore");
            PlayerDatabase playerDatabase = serverCore.GetComponent<PlayerDatabase>();
            hDamage = transform.GetComponent<HealthAndDamage>();
            hDamage.dataScript = playerDatabase;

            // Nameplate references and the rank table must exist before the rank and name calls
            // below use them.
            FindNamePlateIndicatorReferences();

            // With more than one entry the record is looked up now. Otherwise the method
            // subscribes to onServerDataReceived and DataReceved finishes the work.
            if (playerDatabase.PlayerList.Count > 1)
            {
                // Player records are keyed by the string form of this object's NetworkView id.
                PlayerDataClass playerData = playerDatabase.FindCharacter(GetComponent<NetworkView>().viewID.ToString());
                if (playerData != null)
                {
                    gameObject.name = playerData.playerName;
                    myRank = playerData.playerRank;
                    hDamage.playerName = playerData.playerName;
                    hDamage.SetNamePlateName();

                    // Humans show their stored rank; AI players get a random rank from the table.
                    if (!playerData.isAI)
                    {
                        SetPlayerRank(playerData.playerRank);
                    }
                    else
                    {
                        SetRandomAIRank();
                    }

                    gManager = FindObjectOfType<GameManager>();
                    // The same idCharacter is read from the character table or the monster table,
                    // depending on playerData.isCharacter.
                    Characters chars = (Characters)Resources.Load("charactersData", typeof(Characters));
                    var chData = playerData.isCharacter ? chars.GetCharDataById(playerData.idCharacter) : chars.GetMonsterForID(playerData.idCharacter);

                    // Live players are initialised with isThisAI passed as true whatever
                    // playerData.isAI says, so Initialize takes its AI branch. Destroyed players
                    // are hidden and wait for enemyArrived.
                    if (!playerData.isDestroyed)
                    {
                        AwakeFromAbove(gManager, chData, true);
                    }
                    else
                    {
                        HideMonster();     
                    }

                }
                else
                {
                    Debug.LogError("gasim objekat   " + gameObject.name);
                    // No record yet: Start is scheduled again after one second. initialized is
                    // still false, so the whole lookup repeats until a record appears.
                    Invoke("Start", 1f);
                }
            }
            else
            {
                if (gManager == null)
                {
                    gManager = FindObjectOfType<GameManager>();
                }
                // DataReceved runs the same lookup once the manager raises onServerDataReceived.
                gManager.onServerDataReceived += DataReceved;
                Debug.Log("Error zakrpa ------ne valja");
            }

        }
    }

    /// <summary>
    /// Turns the object into an inert placeholder: it stops navigation, movement, the collider and
    /// the radar marker and hides the third-person avatar. The Respawn tag keeps it out of the
    /// "Player" and "Enemy" tag searches used elsewhere in this class.
    /// </summary>
    private void HideMonster()
    {
        transform.GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<MovementUpdate>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<RadarMarker>().enabled = false;
        transform.tag = "Respawn";
        avatar.SetActive(false);

        if (gManager == null)
        {
            gManager = FindObjectOfType<GameManager>();
        }

        // Only objects that were never given character data wait for enemyArrived. EnemyJoined
        // removes this handler once it finds the record.
        if (character == null)
        {
            gManager.enemyArrived += EnemyJoined;
        }
    }

    /// <summary>
    /// Handler for onServerDataReceived, subscribed in Start when the player list was too short. It
    /// repeats Start's lookup, but a missing record hides the object instead of retrying.
    /// </summary>
    private void DataReceved()
    {
        FindNamePlateIndicatorReferences();

        Debug.LogError("data received");

        GameObject serverCore = GameObject.Find("ServerCore");
        PlayerDatabase playerDatabase = serverCore.GetComponent<PlayerDatabase>();
        hDamage = transform.GetComponent<HealthAndDamage>();
        hDamage.dataScript = playerDatabase;
        PlayerDataClass playerData = playerDatabase.FindCharacter(GetComponent<NetworkView>().viewID.ToString());

        if (playerData != null)
        {
            myRank = playerData.playerRank;
            gameObject.name = playerData.playerName;
            hDamage.playerName = playerData.playerName;
            hDamage.SetNamePlateName();
            
            gManager = FindObjectOfType<GameManager>();
            Characters chars = (Characters)Resources.Load("charactersData", typeof(Characters));

            if (!playerData.isAI)
            {
                SetPlayerRank(playerData.playerRank);
            }
            else
            {
                SetRandomAIRank();
            }

            var chData = playerData.isCharacter ? chars.GetCharDataById(playerData.idCharacter) : chars.GetMonsterForID(playerData.idCharacter);


            if (!playerData.isDestroyed)
            {
                AwakeFromAbove(gManager, chData, true);
            }
            else
            {
                HideMonster();
            }
        }
        else
        {
            // Without a record the object stays hidden until an enemyArrived event lets
            // EnemyJoined try again.
            Debug.Log("ovo samo UNET popravlja!!!!");
            HideMonster();
        }
    }

    /// <summary>
    /// Wrapper for dynamically adding scripts for animation stuff
    /// </summary>
    public void SetAnimationVar()
    {
        // The enum value's name is used as a type name. Type.GetType with a bare name only finds
        // types in the calling assembly or the core library, so each enum member must match such a
        // class name exactly. In single player the survival behaviour replaces the regular one.
        var classType = Type.GetType(character.myBehaviour.ToString());
        if (Constants.IS_SINGLE_PLAYER)
        {
            classType = Type.GetType(character.mySurvivalBehaviour.ToString());
        }

        // The component is added only when missing, so repeated calls such as those from
        // AwakeFromAbove and StopMonstersFromServer reuse the same instance.
        if (!gameObject.GetComponent(classType))
        {
            gameObject.AddComponent(classType);
        }

        AnimCtrl = gameObject.GetComponent(classType);
    }

    /// <summary>
    /// Binds the fighter to its data. The order matters: character is loaded before SetAnimationVar
    /// reads its behaviour, and both happen before Initialize reads isCharacter, IsAnimator and the
    /// audio path.
    /// </summary>
    public void AwakeFromAbove(GameManager gMan, CharacterData charData, bool isThisAI)
    {
        initialized = true;

        gManager = gMan;
        character = charData;
        character.Load();
        isAI = isThisAI;

        SetAnimationVar();

        prefabID = charData.id;

        // Only the fighter returned by Helpers.GetShooter pushes its vitalityPoints into the
        // manager's MaxHealth.
        if (gameObject == Helpers.GetShooter())
        {
            gManager.MaxHealth = character.vitalityPoints;
        }

        Initialize();
    }

    /// <summary>
    /// Sets up components for one of three cases: a remote human seen from outside, the local human
    /// in first person, or an AI fighter. It ends by requesting a weapon if none is set and by
    /// handing this connector to HealthAndDamage.
    /// </summary>
    private void Initialize()
    {
        // In multiplayer, when HealthAndDamage was not yet linked, the database is attached and
        // the object is named from GetSkinForSpecifiedPlayer. In every other case only the
        // component reference is fetched.
        if (hDamage == null && !Constants.IS_SINGLE_PLAYER)
        {
            GameObject serverCore = GameObject.Find("ServerCore");
            PlayerDatabase playerDatabase = serverCore.GetComponent<PlayerDatabase>();

            PlayerDataClass playerData = playerDatabase.GetSkinForSpecifiedPlayer(GetComponent<NetworkView>().viewID.ToString());
            hDamage = transform.GetComponent<HealthAndDamage>();
            hDamage.dataScript = playerDatabase;

            if (playerData != null)
            {
                gameObject.name = playerData.playerName;
            }
        }
        else
        {
            hDamage = transform.GetComponent<HealthAndDamage>();
        }

        PlayerMotor = transform.GetComponent<CharacterMotorCS>();
        WeaponAudio = transform.GetComponent<WeaponAudio>();

        if (!Constants.IS_SINGLE_PLAYER)
        {
            // The id of the network player who owns this fighter is taken from its string form and
            // later compared in ChangeWeaponOnRoomLevel.
            networkPlayerID = int.Parse(GetComponent<NetworkView>().owner.ToString());
        }

        // Needs a direct child named "Main Camera" carrying both CameraAudio and VisionControl.
        cameraAudio = transform.FindChild("Main Camera").GetComponent<CameraAudio>();
        visionControl = transform.FindChild("Main Camera").GetComponent<VisionControl>();

        CharacterController charController = GetComponent<CharacterController>();
        BoxCollider boxColider = GetComponent<BoxCollider>();
        AudioSource charAudio = GetComponent<AudioSource>();

        // All three branches keep the box collider on as a trigger. HideMonster disables it, and
        // this re-enables it when a hidden fighter is initialised again.
        boxColider.enabled = true;
        boxColider.isTrigger = true;

        // Human branch. In single player nw stays null, so the human is always treated as the
        // local player.
        if (!isAI)
        {
            //not ai

            transform.GetComponent<NavMeshAgent>().enabled = false;
            NetworkView nw = null;
            if (!Constants.IS_SINGLE_PLAYER)
            {
                nw = GetComponent<NetworkView>();
            }

            // A NetworkView owned by another peer: only the third-person avatar is shown, and
            // cameras, motor and character controller stay off.
            if (nw != null && !nw.isMine)
            {
                //somebody else
                isMine = false;
                avatarFPS.SetActive(false);
                avatar.SetActive(true);
                cameraTPS.gameObject.SetActive(false);
                cameraFPS.gameObject.SetActive(false);
                PlayerMotor.enabled = false;
                charController.enabled = false;
                boxColider.enabled = true;

                // Meshes come from the visible third-person avatar, so skins and hiding act on
                // what others see.
                if (!Constants.MORE_CHARACTERS)
                {
                    avatarMeshes = avatar.GetComponent<AvatarCustomSkin>().avatarMesh;
                }

                // The controller must have a public SetAnimsOnAvatar(GameObject, CharConnector).
                // It receives the avatar that is visible in this branch.
                MethodInfo info = AnimCtrl.GetType().GetMethod("SetAnimsOnAvatar");
                info.Invoke(AnimCtrl, new object[2] { avatar, this });
            }
            else
            {
                //my character
                charController.enabled = true;
                PlayerMotor.enabled = true;
                isMine = true;

                // The local player's skin and hiding act on the first-person avatar meshes.
                if (!Constants.MORE_CHARACTERS)
                {
                    avatarMeshes = avatarFPS.GetComponent<AvatarCustomSkin>().avatarMesh;
                }

                avatar.SetActive(false);
                avatarFPS.SetActive(true);
                

                // Exactly one of the two cameras is left active, and Constants.TPS_CAMERA picks
                // which one.
                if (Constants.TPS_CAMERA)
                {
                    cameraFPS.gameObject.SetActive(false);
                    cameraTPS.gameObject.SetActive(true);

                }
                else
                {
                    cameraFPS.gameObject.SetActive(true);
                    cameraTPS.gameObject.SetActive(false);
                }

                MethodInfo info = AnimCtrl.GetType().GetMethod("SetAnimsOnAvatar");
                info.Invoke(AnimCtrl, new object[2] { avatarFPS, this });

            }

        }
        else
        {
            // AI branch: input, cameras, motor, controller and the AudioSource are all turned off,
            // and the third-person avatar is shown.
            if (!Constants.MORE_CHARACTERS)
            {
                avatarMeshes = avatar.GetComponent<AvatarCustomSkin>().avatarMesh;
            }

            transform.GetComponent<MobileFPSInputController>().enabled = false;

            cameraTPS.gameObject.SetActive(false);
            cameraFPS.gameObject.SetActive(false);
            cameraAudio.transform.GetComponent<Camera>().enabled = false;
            PlayerMotor.enabled = false;
            charController.enabled = false;
            charAudio.enabled = false;

            // For HUNTER monsters it tries death clips whose names end in 0 through 4 under
            // Audio/CharacterSounds/Death/ plus the character's AudioClipsPath. Missing clips are
            // skipped, so the list holds between zero and five clips.
            if (Constants.HUNTER)
            {
                if (!character.isCharacter)
                {
                    // This is the only place the list is created. PlayDeathSoundCoroutine reads
                    // it.
                    monstersDeathAudioClips = new List<AudioClip>();
                    for (int i = 0; i < 5; i++)
                    {
                        var loadedClip = Resources.Load<AudioClip>("Audio/CharacterSounds/Death/" + character.AudioClipsPath + i);
                        if (loadedClip != null)
                        {
                            monstersDeathAudioClips.Add(loadedClip);
                        }
                        
                    }
                }
            }

            // An AI counts as mine when no NetworkView is found, when this peer owns it, or in
            // single player.
            if (!Constants.IS_SINGLE_PLAYER)
            {
                if (GetComponent<NetworkView>() != null && !GetComponent<NetworkView>().isMine)
                {
                    isMine = false;
                }
                else
                {
                    isMine = true;
                }
            }
            else
            {
                isMine = true;
            }

            avatarFPS.SetActive(false);
            avatar.SetActive(true);
            // Only human-type AI gets a loadout. Monsters keep whatever weapon state they had.
            if (character.isCharacter)
                {
                weapons = new GunClass[3];

                weapons[0] = GunDefinition.FindFirstByType((int)GunType.MELEE); //mele
                weapons[1] = GunDefinition.FindFirstByType((int)GunType.Pistol); //pistol

                weapons[2] = GunDefinition.ShooseAIWepon();
                // Equips slot 2. In multiplayer this also sends ChangeWeaponOnRoomLevel to the
                // other peers.
                ChangeWeapon(weapons[2]);
            }

            MethodInfo info = AnimCtrl.GetType().GetMethod("SetAnimsOnAvatar");
            info.Invoke(AnimCtrl, new object[2] { avatar, this });
        }

        // A fighter that still has no weapon asks the server. The server's AskForMyWeapon answers
        // other peers with YourWeaponIs.
        if (!Constants.IS_SINGLE_PLAYER && gunSelected == null)
        {
            GetComponent<NetworkView>().RPC("AskForMyWeapon", RPCMode.Server, GetComponent<NetworkView>().viewID);
        }
        // Runs last, once isMine, the meshes and the weapon are in place.
        hDamage.StartFromCharConnector(this);
    }

    /// <summary>
    /// Only stores the manager reference; it does none of the setup that AwakeFromAbove does.
    /// </summary>
    public void FPS(GameManager gMan)
    {
        gManager = gMan;
    }



    /// <summary>
    /// Assigned in Initialize and disabled there for remote and AI fighters.
    /// </summary>
    public CharacterMotorCS PlayerMotor { get; set; }

    /// <summary>
    /// Passes through to the motor's jump input. It reads false and ignores writes while no motor
    /// is set.
    /// </summary>
    public bool Jump
    {
        get
        {
            return PlayerMotor == null ? false : PlayerMotor.inputJump;
        }
        set
        {
            if (PlayerMotor)
            {
                PlayerMotor.inputJump = value;
            }
        }
    }

    /// <summary>
    /// Calls the controller's public instance Shoot method, which takes no arguments.
    /// </summary>
    public void Shoot()
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("Shoot", BindingFlags.Public | BindingFlags.Instance);
        info.Invoke(AnimCtrl, null);
    }

    /// <summary>
    /// Runs the controller's ParticleShoot first and then its Shoot.
    /// </summary>
    public void ElementalShoot()
    {
        MethodInfo particleShoot = AnimCtrl.GetType().GetMethod("ParticleShoot");
        particleShoot.Invoke(AnimCtrl, null);
        MethodInfo shoot = AnimCtrl.GetType().GetMethod("Shoot", BindingFlags.Public | BindingFlags.Instance);
        shoot.Invoke(AnimCtrl, null);
    }

    public void ShootAudio()
    {
        WeaponAudio.StartShooting();
    }

    public void ReturnFromOptions()
    {
        WeaponAudio.ReturnFromOptions();
    }

    public void StopWeaponAudioFromGM()
    {
        this.WeaponAudio.StopShooting();
    }

    /// <summary>
    /// Loads the selected gun's audio path every time. Playback starts only when animType is
    /// neither Pistol_Taser nor Pistol_Flamethrower.
    /// </summary>
    public void SwordSound()
    {
        this.WeaponAudio.ChangeSound(gunSelected.PathToWeaponAudio);

        if (animType != (int)GunType.Pistol_Taser && animType != (int)GunType.Pistol_Flamethrower)
        {
            this.WeaponAudio.StartShooting();
        }
    }

    public void RefreshWeaponSound()
    {
        this.WeaponAudio.RefreshWeaponSound();
    }

    /// <summary>
    /// Switches the weapon clip to the empty-weapon sound and plays it once through StartShooting.
    /// </summary>
    public void ShootEmptyWeaponSound()
    {
        this.WeaponAudio.ChangeWeaponSound("Audio/muzika/EmptyWeapon");
        this.WeaponAudio.StartShooting();
    }

    /// <summary>
    /// Only the owning peer buys. The gun id comes from the caller, but the clip size is the
    /// selected gun's BulletsMax.
    /// </summary>
    public void AddBullets(int gunID)
    {
        if (isMine)
        {
            GunDefinition.BuyClip(gunID, gunSelected.BulletsMax);
        }
    }

    /// <summary>
    /// Area damage around a projectile. The radius depends on the projectile name: 5 for
    /// rocket_BMFG and Frag_Grenade, 4 for Grenade_AMO, 2 for anything else. Every "Enemy"-tagged
    /// object other than this one inside the radius takes gunSelected.Damage. Example: an enemy 4.5
    /// units away is hit by a rocket_BMFG but not by a Grenade_AMO.
    /// </summary>
    public void ExplosionPosition(GameObject goHitPoz)
    {
        float range = 2f;
        switch (goHitPoz.name)
        {
            case "rocket_BMFG":
                range = 5f;
                break;
            case "Grenade_AMO":
                range = 4f;
                break;
            case "Frag_Grenade":
                range = 5f;
                break;
            default:
                break;
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject enemy in enemies)
        {
            if ((Vector3.Distance(enemy.transform.position, goHitPoz.transform.position) <= range)
                && (enemy != gameObject))
            {
                // Single player uses SendMessage with RequireReceiver, so Unity reports an error
                // when the target has no GetDamaged method.
                if (Constants.IS_SINGLE_PLAYER)
                {
                    enemy.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.RequireReceiver);
                }
                else
                {
                    HealthAndDamage targetHealth = enemy.transform.GetComponent<HealthAndDamage>();
                    // Team modes only hit fighters on another team. Deathmatch hits any enemy in
                    // range with the same guard handling.
                    if (!Constants.DEATHMACH)
                    {
                        if ((targetHealth.myTeam != hDamage.myTeam))
                        {
                            // With a guard, the guard itself is never damaged. For every other
                            // target the guard first runs ExecuteDeffend with that target's view
                            // id, and then the damage is applied.
                            if (MyGuardCharConnector)
                            {
                                if (targetHealth.connector != MyGuardCharConnector)
                                {
                                    MyGuardCharConnector.ExecuteDeffend(targetHealth.networkViewID);
                                    targetHealth.myAttacker = Helpers.GetShooter().name;
                                    targetHealth.JustHited(gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                                }
                            }
                            else
                            {
                                targetHealth.myAttacker = Helpers.GetShooter().name;
                                targetHealth.JustHited(gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                            }
                        }
                    }
                    else
                    {
                        if (MyGuardCharConnector)
                        {
                            if (targetHealth.connector != MyGuardCharConnector)
                            {
                                MyGuardCharConnector.ExecuteDeffend(targetHealth.networkViewID);
                                targetHealth.myAttacker = Helpers.GetShooter().name;
                                targetHealth.JustHited(gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                            }
                        }
                        else
                        {
                            targetHealth.myAttacker = Helpers.GetShooter().name;
                            targetHealth.JustHited(gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                        }
                    }

                    // Sent once for each enemy hit, so other peers spawn one explosion effect per
                    // damaged target. Nothing is sent when no enemy is in range.
                    GetComponent<NetworkView>().RPC("ReceiveExplosionHit", RPCMode.Others, transform.name, goHitPoz.name, goHitPoz.transform.position.x, goHitPoz.transform.position.y, goHitPoz.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Only Animator-based characters pass movement on. Others ignore it.
    /// </summary>
    public void Move(float horizontal, float vertical)
    {
        if (character.IsAnimator)
        {
            MethodInfo moveInfo = AnimCtrl.GetType().GetMethod("Move");
            moveInfo.Invoke(AnimCtrl, new object[2] { horizontal, vertical });
        }
    }

    /// <summary>
    /// After 0.5 seconds EndOfGunReload tells the manager that shooting may resume, however long
    /// the controller's reload takes.
    /// </summary>
    public void ReloadWeapon()
    {
        MethodInfo reloadWeaponInfo = AnimCtrl.GetType().GetMethod("ReloadWeapon");
        reloadWeaponInfo.Invoke(AnimCtrl, null);
        Invoke("EndOfGunReload", 0.5f);
    }

    public void MakeDamageWithDamage()
    {
        MethodInfo makeDamageInfo = AnimCtrl.GetType().GetMethod("MakeDamageWithDamage");
        makeDamageInfo.Invoke(AnimCtrl, null);
    }

    /// <summary>
    /// Weapon changing stuff
    /// </summary>
    public GameObject CheckHand(string searchedWeapon)
    {
        // Walks the children of the chosen mount and compares names exactly. It shows the child
        // that matches, hides every other active child, and returns the match or null. Needs
        // gunSelected to be set, because the match reads its Type and BulletsNow.
        GameObject requestedWeapon = null;

        GameObject weaponMount;

        // Humans draw from the first-person mount and AI from the third-person mount.
        if (!isAI)
        {
            weaponMount = this.weaponPosFPS;
        }
        else
        {
            weaponMount = this.weaponPos;
        }


        for (int i = 0; i < weaponMount.transform.childCount; i++)
        {
            if (weaponMount.transform.GetChild(i).name == searchedWeapon)
            {
                requestedWeapon = weaponMount.transform.GetChild(i).gameObject;
                // A Blunt_Bat model is shown only while BulletsNow is above zero. It is still
                // returned and still updates animWeapon and animType when it stays hidden.
                if (gunSelected.Type != (int)GunType.Blunt_Bat)
                {
                    requestedWeapon.SetActive(true);
                }
                else
                {
                    if (gunSelected.BulletsNow > 0)
                    {
                        requestedWeapon.SetActive(true);
                    }
                }
                animWeapon = requestedWeapon.GetComponent<WeaponPos>().animationObj;
                animType = gunSelected.Type;
            }
            else
            {
                if (weaponMount.transform.GetChild(i).gameObject.activeInHierarchy)
                {
                    weaponMount.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        return requestedWeapon;
    }

    /// <summary>
    /// Same search as CheckHand but on the third-person mount only and without the bat rule. Used
    /// for copies of fighters controlled elsewhere.
    /// </summary>
    public GameObject CheckHandOthers(string searchedWeapon)
    {
        GameObject requestedWeapon = null;

        for (int i = 0; i < weaponPos.transform.childCount; i++)
        {
            if (weaponPos.transform.GetChild(i).name == searchedWeapon)
            {
                requestedWeapon = weaponPos.transform.GetChild(i).gameObject;
                requestedWeapon.SetActive(true);
                animWeapon = requestedWeapon.GetComponent<WeaponPos>().animationObj;
                animType = gunSelected.Type;
            }
            else
            {
                if (weaponPos.transform.GetChild(i).gameObject.activeInHierarchy)
                {
                    weaponPos.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        return requestedWeapon;
    }

    /// <summary>
    /// A null gun is ignored. Otherwise the gun is stored, shown locally and, in multiplayer,
    /// announced to the other peers.
    /// </summary>
    public void ChangeWeapon(GunClass gundef)
    {
        if (gundef == null)
        {
            return;
        }

        gunSelected = gundef;
        ChangeWeaponLocal();
        if (!Constants.IS_SINGLE_PLAYER)
        {
            // Other clients pick this up in ChangeWeaponOnRoomLevel, which acts only when the sent
            // id equals the networkPlayerID of their copy of this fighter.
            GetComponent<NetworkView>().RPC("ChangeWeaponOnRoomLevel", RPCMode.Others, gunSelected.ID, gunSelected.GunLevel, networkPlayerID);
        }
    }

    /// <summary>
    /// Non-networked weapon change
    /// </summary>
    private void ChangeWeaponLocal()
    {
        // Shows gunSelected on this fighter. If its model is already a child of the mount, that
        // model is reused. Otherwise the prefab is instantiated, placed on the right layer, given
        // the muzzle effect, and ChangeWeapon is called again so a second pass takes the reuse
        // branch.
        try
        {
            if (gunSelected == null)
            {
                Debug.Log("basa gresku");
            }
            // Models are found by the gun's NameStatic, so prefabs must be named that way once the
            // clone suffix is removed.
            weaponInHand = CheckHand(gunSelected.NameStatic);
        }
        catch (Exception)
        {


            throw;
        }
        

        // Reuse branch. It relies on sparcleEffect already existing, which the instantiate branch
        // below guarantees on its first run.
        if (weaponInHand != null)
        {
            bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;

            sparcleEffect.transform.position = bulletSpawn.transform.position;
            sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
            sparcleEffect.transform.parent = bulletSpawn.transform;

            this.WeaponAudio.ChangeSound(gunSelected.PathToWeaponAudio);
        }
        else
        {
            string gunPrefabPath = gunSelected.PathToPrefab;

            if (!isAI)
            {
                var loadedPrefab = Resources.Load<GameObject>(gunPrefabPath);
                weaponInHand = Instantiate(loadedPrefab, weaponPosFPS.transform.position, weaponPosFPS.transform.rotation);
                // Instantiate appends "(Clone)", which is seven characters. Removing them turns,
                // for example, "Pistol(Clone)" back into "Pistol", so CheckHand finds the model by
                // name next time.
                weaponInHand.name = weaponInHand.name.Remove(weaponInHand.name.Length - 7, 7);
                weaponInHand.transform.parent = weaponPosFPS.transform;
            }
            else
            {
                weaponInHand = Instantiate((GameObject)Resources.Load(gunPrefabPath, typeof(GameObject)), weaponPos.transform.position, weaponPos.transform.rotation);
                weaponInHand.name = weaponInHand.name.Remove(weaponInHand.name.Length - 7, 7);
                weaponInHand.transform.parent = weaponPos.transform;
            }



            if (!isAI)
            {
                // Local first-person weapons go on numbered layer 4 together with their spawn
                // point. AI weapons use the Default layer.
                weaponInHand.GetComponent<WeaponPos>().ObjectsLayer(4);
                weaponInHand.GetComponent<WeaponPos>().vrh.gameObject.layer = 4;
            }
            else
            {
                weaponInHand.GetComponent<WeaponPos>().ObjectsLayer(LayerMask.NameToLayer("Default"));
                weaponInHand.GetComponent<WeaponPos>().vrh.gameObject.layer = LayerMask.NameToLayer("Default");
            }



            animType = gunSelected.Type;
            bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;
            animWeapon = weaponInHand.GetComponent<WeaponPos>().animationObj;
            if (sparcleEffect == null)
            {
                GameObject sparcleEffectPrefab = (GameObject)Resources.Load("Weapons/sparcleEffect", typeof(GameObject));
                sparcleEffect = Instantiate(sparcleEffectPrefab, Vector3.zero, Quaternion.identity);
                sparcleEffect.name = "sparcleEffect";
            }

            sparcleEffect.transform.position = bulletSpawn.transform.position;
            sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
            sparcleEffect.transform.parent = bulletSpawn.transform;

            // This second pass finds the renamed child through CheckHand and takes the reuse
            // branch. In multiplayer the weapon RPC is therefore sent by both the inner and the
            // outer ChangeWeapon call.
            ChangeWeapon(gunSelected);

            // Non-bat weapons set the sound again here, after the reuse pass has already set it
            // once.
            if (gunSelected.Type != (int)GunType.Blunt_Bat)
            {
                if (this.WeaponAudio == null)
                {
                    this.WeaponAudio = transform.GetComponent<WeaponAudio>();
                }

                this.WeaponAudio.ChangeSound(gunSelected.PathToWeaponAudio);
            }
        }
    }

    /// <summary>
    /// Non-networked weapon change
    /// </summary>
    public void ChangeWeaponOthers()
    {

        // Remote-copy version of ChangeWeaponLocal. It always uses the third-person mount and the
        // Default layer, sets no sound and sends no RPC.
        weaponInHand = CheckHandOthers(gunSelected.NameStatic);

        if (weaponInHand != null)
        {
            weaponInHand.SetActive(true);
            bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;

            sparcleEffect.transform.position = bulletSpawn.transform.position;
            sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
            sparcleEffect.transform.parent = bulletSpawn.transform;
        }
        else
        {
            string gunPrefabPath = gunSelected.PathToPrefab;

            // Same name trimming as in ChangeWeaponLocal, so later CheckHandOthers calls find this
            // model.
            weaponInHand = Instantiate((GameObject)Resources.Load(gunPrefabPath, typeof(GameObject)), weaponPos.transform.position, weaponPos.transform.rotation);
            weaponInHand.name = weaponInHand.name.Remove(weaponInHand.name.Length - 7, 7);
            weaponInHand.transform.parent = weaponPos.transform;

            animType = gunSelected.Type;
            bulletSpawn = weaponInHand.GetComponent<WeaponPos>().vrh.gameObject;
            animWeapon = weaponInHand.GetComponent<WeaponPos>().animationObj;
            if (sparcleEffect == null)
            {
                GameObject sparcleEffectPrefab = (GameObject)Resources.Load("Weapons/sparcleEffect", typeof(GameObject));
                sparcleEffect = Instantiate(sparcleEffectPrefab, Vector3.zero, Quaternion.identity);
            }

            sparcleEffect.transform.position = bulletSpawn.transform.position;
            sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
            sparcleEffect.transform.parent = bulletSpawn.transform;

            weaponInHand.GetComponent<WeaponPos>().ObjectsLayer(LayerMask.NameToLayer("Default"));
            weaponInHand.GetComponent<WeaponPos>().vrh.gameObject.layer = LayerMask.NameToLayer("Default");
        }
    }

    /// <summary>
    /// Runs on the server for AskForMyWeapon. If a "Player"-tagged object has the requested view id
    /// and this connector has a weapon, it sends this connector's gun id to the other peers.
    /// </summary>
    [RPC]
    private void AskForMyWeapon(NetworkViewID netID)
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        foreach (var player in players)
        {
            if (player.GetComponent<NetworkView>().viewID == netID && gunSelected != null)
            {
                GetComponent<NetworkView>().RPC("YourWeaponIs", RPCMode.Others, netID, gunSelected.ID);
            }
        }
    }

    /// <summary>
    /// Every peer receives this call, but only the copy whose own view id matches acts on it. An
    /// unknown gun id leaves it holding nothing and returns before any model change.
    /// </summary>
    [RPC]
    private void YourWeaponIs(NetworkViewID netID, int yourWeaponId)
    {
        if (netID == GetComponent<NetworkView>().viewID)
        {
            gunSelected = GunDefinition.FindByID(yourWeaponId);
            if (gunSelected == null)
            {
                return;
            }
            ChangeWeaponOthers();
            if (gunSelected.Type != (int)GunType.Blunt_Bat)
            {
                WeaponAudio.ChangeSound(gunSelected.PathToWeaponAudio);
            }
        }
    }

    /// <summary>
    /// Acts only on the copy whose networkPlayerID equals the sender's. The level argument is not
    /// read here.
    /// </summary>
    [RPC]
    private void ChangeWeaponOnRoomLevel(int gunID, int level, int netViewID)
    {
        if (netViewID == networkPlayerID)
        {
            gunSelected = GunDefinition.FindByID(gunID);
            if (gunSelected == null)
            {
                return;
            }
            ChangeWeaponOthers();
            if (gunSelected.Type != (int)GunType.Blunt_Bat)
            {
                WeaponAudio.ChangeSound(gunSelected.PathToWeaponAudio);
            }
        }
    }

    public void CallReceiveExplosionHit(GameObject goHitPoz)
    {
        GetComponent<NetworkView>().RPC("ReceiveExplosionHit", RPCMode.Others, transform.name, goHitPoz.name, goHitPoz.transform.position.x, goHitPoz.transform.position.y, goHitPoz.transform.position.z);
    }

    /// <summary>
    /// Single player sends nothing. In multiplayer the other peers replay the shot through
    /// NetworkShoot.
    /// </summary>
    public void ShootOverNetwork()
    {
        if (!Constants.IS_SINGLE_PLAYER)
        {
            GetComponent<NetworkView>().RPC("NetworkShoot", RPCMode.Others);
        }
    }

    /// <summary>
    /// Replays a shot on another peer's copy: a muzzle flash where the type has one, and shot audio
    /// for every type except Blunt_Bat.
    /// </summary>
    [RPC]
    private void NetworkShoot()
    {
        if (gunSelected != null)
        {
            AnimShootOthers();

            if (gunSelected.Type != (int)GunType.Blunt_Bat)
            {
                WeaponAudio.StartShooting();
            }
        }
    }

    /// <summary>
    /// Pistol, the rifle types (M_16, AWP, AK_47, Tommy) and MelleElectric flash for 0.15 seconds.
    /// The other listed types show nothing here.
    /// </summary>
    private void AnimShootOthers()
    {
        if (gunSelected != null)
        {
            switch (gunSelected.Type)
            {
                case (int)GunType.Pistol:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
                case (int)GunType.Rifle_M_16:
                case (int)GunType.AWP:
                case (int)GunType.AK_47:
                case (int)GunType.Tommy:
                        sparcleEffect.SetActive(true);
                        Invoke("StopSparcleEffect", 0.15f);
                    break;
                case (int)GunType.Blunt_Bat:
                    break;
                case (int)GunType.Shotgun:
                    break;
                case (int)GunType.Pistol_Taser:
                    break;
                case (int)GunType.Pistol_Flamethrower:
                    break;
                case (int)GunType.Tesla:
                    break;
                case (int)GunType.MelleElectric:
                    sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    break;
            }
        }

    }

    /// <summary>
    /// Cancels any other pending call, so with two shots 0.1 seconds apart the flash still ends
    /// 0.15 seconds after the first shot.
    /// </summary>
    private void StopSparcleEffect()
    {
        CancelInvoke("StopSparcleEffect");
        sparcleEffect.SetActive(false);
    }

    /// <summary>
    /// Chain attack. The first call builds the pool from the Thunderbolt on the held weapon's vrh
    /// object. Each call grows the pool to the enemy count and aims bolt i at enemy i. Example: a
    /// pool of 1 and three enemies makes two clones; bolts 0 to 2 fire and three NetworkShoot RPCs
    /// go out.
    /// </summary>
    public void ShootTesla()
    {
        if (tesla == null)
        {
            tesla = new List<Thunderbolt>();

            GameObject heldWeapon = CheckHand(gunSelected.NameStatic);
            tesla.Add(heldWeapon.GetComponent<WeaponPos>().vrh.GetComponent<Thunderbolt>());
            tesla[0].gameObject.SetActive(false);
        }

        if (!Constants.IS_SINGLE_PLAYER)
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMe(this.transform, this.MyGuardCharConnector, Constants.TEAM_PLAYER);

            if (tesla.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - tesla.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation);
                    thunder.transform.parent = tesla[0].transform.parent;
                    tesla.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    // One bolt per enemy, index for index. This relies on the pool having grown to
                    // at least enemies.Count just above.
                    tesla[i].SetEnemy(enemy, gunSelected, true);

                    // Network shot and audio start once per targeted enemy, not once per trigger
                    // pull.
                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
            // In multiplayer, other peers then rebuild the bolts themselves through TeslaFollow,
            // with network relaying turned off for those bolts.
            gManager.AutomaticShootFromCharacter();
            CallTeslaFollow();
        }
        else
        {
            // Single-player version: it uses the single-player enemy search and sends no follow
            // RPC.
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(this.transform, this.MyGuardCharConnector);

            if (tesla.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - tesla.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation);
                    thunder.transform.parent = tesla[0].transform.parent;
                    tesla.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    tesla[i].SetEnemy(enemy, gunSelected, true);

                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
            gManager.AutomaticShootFromCharacter();
        }
    }

    /// <summary>
    /// Same pooling and targeting as ShootTesla, but the first bolt is searched among the tip's
    /// children and peers are told to replay through LightningFollow.
    /// </summary>
    public void ShootLightning()
    {
        if (lightning == null)
        {
            lightning = new List<Thunderbolt>();

            GameObject heldWeapon = CheckHand(gunSelected.NameStatic);
            lightning.Add(heldWeapon.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
            lightning[0].gameObject.SetActive(false);
        }

        if (!Constants.IS_SINGLE_PLAYER)
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMe(this.transform, this.MyGuardCharConnector, Constants.TEAM_PLAYER);

            if (lightning.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - lightning.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation);
                    thunder.transform.parent = lightning[0].transform.parent;
                    lightning.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    lightning[i].SetEnemy(enemy, gunSelected, true);

                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
            gManager.AutomaticShootFromCharacter();
            CallLightningFollow();
        }
        else
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(this.transform, this.MyGuardCharConnector);

            if (lightning.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - lightning.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation);
                    thunder.transform.parent = lightning[0].transform.parent;
                    lightning.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    lightning[i].SetEnemy(enemy, gunSelected, true);

                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
            gManager.AutomaticShootFromCharacter();
        }
    }

    /// <summary>
    /// Same pattern as ShootTesla with its own pool. First, every pooled bolt is moved under the
    /// held weapon model if it has another parent. In multiplayer it then asks peers to replay
    /// through TeslaFollow, which fills their tesla pool.
    /// </summary>
    public void ShootThunderSword()
    {
        if (thunderSword == null)
        {
            thunderSword = new List<Thunderbolt>();

            GameObject heldWeapon = CheckHand(gunSelected.NameStatic);
            thunderSword.Add(heldWeapon.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
            thunderSword[0].gameObject.SetActive(false);
        }

        for (int i = 0; i < thunderSword.Count; i++)
        {
            // CheckHand is called again for each bolt, and each call re-runs the show and hide
            // pass over the mount.
            if (thunderSword[i].transform.parent != CheckHand(gunSelected.NameStatic).transform)
            {
                thunderSword[i].transform.parent = CheckHand(gunSelected.NameStatic).transform;
            }
        }

        if (!Constants.IS_SINGLE_PLAYER)
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMe(this.transform, this.MyGuardCharConnector, Constants.TEAM_PLAYER);

            if (thunderSword.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - thunderSword.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(thunderSword[0], thunderSword[0].transform.position, thunderSword[0].transform.localRotation);
                    thunder.transform.parent = thunderSword[0].transform.parent;
                    thunderSword.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    thunderSword[i].SetEnemy(enemy, gunSelected, true);

                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
            gManager.AutomaticShootFromCharacter();
            CallTeslaFollow();
        }
        else
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(this.transform, this.MyGuardCharConnector);

            if (thunderSword.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - thunderSword.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(thunderSword[0], thunderSword[0].transform.position, thunderSword[0].transform.localRotation);
                    thunder.transform.parent = thunderSword[0].transform.parent;
                    thunderSword.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }
            if (enemies.Count > 0)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    thunderSword[i].SetEnemy(enemy, gunSelected, true);

                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
            gManager.AutomaticShootFromCharacter();
        }
    }

    /// <summary>
    /// Bot version of ShootThunderSword. It does not reparent bolts and does not call
    /// AutomaticShootFromCharacter. In single player it only builds the pool and fires nothing.
    /// </summary>
    public void ShootThunderSwordBot()
    {
        if (thunderSword == null)
        {
            thunderSword = new List<Thunderbolt>();

            GameObject heldWeapon = CheckHand(gunSelected.NameStatic);
            thunderSword.Add(heldWeapon.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
            thunderSword[0].gameObject.SetActive(false);
        }
        if (!Constants.IS_SINGLE_PLAYER)
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMe(this.transform, this.MyGuardCharConnector, Constants.TEAM_PLAYER);

            if (thunderSword.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - thunderSword.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(thunderSword[0], thunderSword[0].transform.position, thunderSword[0].transform.localRotation);
                    thunder.transform.parent = thunderSword[0].transform.parent;
                    thunderSword.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {
                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    thunderSword[i].SetEnemy(enemy, gunSelected, true);

                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
            GetComponent<NetworkView>().RPC("TeslaFollow", RPCMode.Others);
        }
    }

    public void CallTeslaFollow()
    {
        GetComponent<NetworkView>().RPC("TeslaFollow", RPCMode.Others);
    }

    public void CallLightningFollow()
    {
        GetComponent<NetworkView>().RPC("LightningFollow", RPCMode.Others);
    }

    /// <summary>
    /// Replay of a Tesla-style attack on a peer. The pool is built from the third-person model and
    /// bolts are aimed with network relaying off. Each bolt still calls ShootOverNetwork, so this
    /// peer also sends NetworkShoot to the others.
    /// </summary>
    [RPC]
    private void TeslaFollow()
    {

        if (tesla == null)
        {
            tesla = new List<Thunderbolt>();

            GameObject heldWeapon = CheckHandOthers(gunSelected.NameStatic);
            tesla.Add(heldWeapon.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
            tesla[0].gameObject.SetActive(false);
        }

        if (!Constants.IS_SINGLE_PLAYER)
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMe(this.transform, this.MyGuardCharConnector, Constants.TEAM_PLAYER);

            if (tesla.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - tesla.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation);
                    thunder.transform.parent = tesla[0].transform.parent;
                    tesla.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {

                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    tesla[i].SetEnemy(enemy, gunSelected, false);
                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
        }
    }

    /// <summary>
    /// Lightning replay, built the same way as TeslaFollow with its own pool.
    /// </summary>
    [RPC]
    private void LightningFollow()
    {
        if (lightning == null)
        {
            lightning = new List<Thunderbolt>();

            GameObject heldWeapon = CheckHandOthers(gunSelected.NameStatic);
            lightning.Add(heldWeapon.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
            lightning[0].gameObject.SetActive(false);
        }

        if (!Constants.IS_SINGLE_PLAYER)
        {
            List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMe(this.transform, this.MyGuardCharConnector, Constants.TEAM_PLAYER);

            if (lightning.Count < enemies.Count)
            {
                int missingBolts = enemies.Count - lightning.Count;
                for (int i = 0; i < missingBolts; i++)
                {
                    Thunderbolt thunder = Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation);
                    thunder.transform.parent = lightning[0].transform.parent;
                    lightning.Add(thunder);
                    thunder.gameObject.SetActive(false);
                }
            }

            if (enemies.Count > 0)
            {

                for (int i = 0; i < enemies.Count; i++)
                {
                    GameObject enemy = enemies[i];

                    lightning[i].SetEnemy(enemy, gunSelected, false);
                    ShootOverNetwork();
                    WeaponAudio.StartShooting();
                }
            }
        }
    }

    /// <summary>
    /// Shows the blast effect at the sent position for two seconds. Flashbang also triggers the
    /// local manager's flash, and an unknown projectile name spawns nothing.
    /// </summary>
    [RPC]
    private void ReceiveExplosionHit(string attackerName, string projectileName, float x, float y, float z)
    {
        Vector3 explosionPosition = new Vector3(x, y, z);

        switch (projectileName)
        {
            case "rocket_BMFG":
                GameObject rocketExplosionPrefab = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
                GameObject rocketExplosion = Instantiate(rocketExplosionPrefab, explosionPosition, Quaternion.identity);
                Destroy(rocketExplosion, 2f);
                break;
            case "Grenade_AMO":
                GameObject grenadeExplosionPrefab = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
                GameObject grenadeExplosion = Instantiate(grenadeExplosionPrefab, explosionPosition, Quaternion.identity);
                Destroy(grenadeExplosion, 2f);
                break;
            case "Flashbang":
                GameObject flashbangExplosionPrefab = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
                GameObject flashbangExplosion = Instantiate(flashbangExplosionPrefab, explosionPosition, Quaternion.identity);
                Destroy(flashbangExplosion, 2f);
                gManager.BombFlashbang();
                break;
            case "Frag_Grenade":
                GameObject fragGrenadeExplosionPrefab = (GameObject)Resources.Load("Weapons/Bombs/eksplozija", typeof(GameObject));
                GameObject fragGrenadeExplosion = Instantiate(fragGrenadeExplosionPrefab, explosionPosition, Quaternion.identity);
                Destroy(fragGrenadeExplosion, 2f);
                break;
            case "SmokeGrenade":
                GameObject smokeBombPrefab = (GameObject)Resources.Load("Weapons/Bombs/SmokeBomb", typeof(GameObject));
                GameObject smokeBomb = Instantiate(smokeBombPrefab, explosionPosition, Quaternion.identity);
                Destroy(smokeBomb, 2f);
                break;
        }
    }

    /// <summary>
    /// The controller must have a CameraFPSOnOff method that takes one bool.
    /// </summary>
    public void CameraOnOff(bool cameraOn)
    {
        MethodInfo cameraOnOffInfo = AnimCtrl.GetType().GetMethod("CameraFPSOnOff");
        cameraOnOffInfo.Invoke(AnimCtrl, new object[1] { cameraOn });
    }

    public GameObject GetSkinMeshFPS()
    {
        return avatarFPS;
    }

    public GameObject GetSkinMeshAvatar()
    {
        return avatar;
    }

    /// <summary>
    /// Attack runs only for a human-played character or an AI-played monster. The binding flags
    /// also find non-public Attack methods.
    /// </summary>
    public void HitByMelee()
    {
        if ((character.isCharacter && !isAI) || (!character.isCharacter && isAI))
        {
            MethodInfo info = AnimCtrl.GetType().GetMethod("Attack", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            info.Invoke(AnimCtrl, null);
        }
    }

    /// <summary>
    /// After two seconds DestroyDelay hides the avatar. The GameObject itself is kept.
    /// </summary>
    public void DieDinosaur()
    {
        Invoke("DestroyDelay",2f);
    }

    /// <summary>
    /// Hides every avatar mesh and the third-person weapon mount.
    /// </summary>
    public void HideAvatar()
    {

        foreach (var skin in avatarMeshes)
        {
            skin.enabled = false;
        }

        weaponPos.SetActive(false);
    }


    /// <summary>
    /// Only copies not owned here are shown again, so the local player never sees its own hidden
    /// meshes.
    /// </summary>
    public void UnhideAvatar()
    {
        if (!isMine)
        {
            foreach (var skin in avatarMeshes)
            {
                skin.enabled = true;
            }
            weaponPos.SetActive(true);
        }
    }

    public void SetMySkin(Material mat)
    {
        foreach (var skin in avatarMeshes)
        {
            skin.material = mat;
        }
    }

    /// <summary>
    /// Adds between two and five clips, because Random.Range with ints excludes the upper bound, to
    /// the manager's selected gun. Returns isMine to the caller either way.
    /// </summary>
    public bool AddSupplement()
    {
		if (isMine) {

			int clipCount = UnityEngine.Random.Range(2,6);
			ActiveGuns activeGuns = FindObjectOfType<ActiveGuns>();
			GunDefinition.AddKlip(gManager.GunSelected.ID, clipCount,activeGuns);
			gManager.ShowBullets ();
		}
        return isMine;
    }

    /// <summary>
    /// Same as above for an explicit gun id.
    /// </summary>
    public bool AddSupplement(int gunId)
    {
        if(isMine)
        {

            int clipCount = UnityEngine.Random.Range(2, 6);
            ActiveGuns activeGuns = FindObjectOfType<ActiveGuns>();
            GunDefinition.AddKlip(gunId, clipCount, activeGuns);
            gManager.ShowBullets();
        }
        return isMine;
    }

    public void EndOfGunReload()
    {
        gManager.CanShootAfterReload();
    }

    public void EndShoot()
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("EndShoot");
        info.Invoke(AnimCtrl, null);
    }

    public void SetShooter()
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("SetShooter");
        info.Invoke(AnimCtrl, null);
    }


    public void ChangeWeaponWhenHit(string attackerNetViewID)
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("ChangeWeaponWhenHit");
        info.Invoke(AnimCtrl, new object[1] { attackerNetViewID });
    }

    public void MovePlayerToStartingPos()
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("MovePlayerToStartingPos");
        info.Invoke(AnimCtrl, null);
    }

    /// <summary>
    /// The first three arguments go to the controller's SomeoneDied. The kill feed shows the
    /// attacker's current weapon icon and is skipped if the attacker is not found.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker, string attackerViewID)
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("SomeoneDied");
        info.Invoke(AnimCtrl, new object[3] { netviewId, destroyedPlayer, attacker });

        Transform attackerPlayerTransform = this.gManager.GetPlayerFromNetViewID(attackerViewID);
        if (attackerPlayerTransform != null)
        {
            CharConnector attackerconnector = attackerPlayerTransform.GetComponent<CharConnector>();
            Sprite loadedSprite = Resources.Load<Sprite>(attackerconnector.gunSelected.PathToIcon);
            gManager.SetNewKillInfo(attacker, loadedSprite, destroyedPlayer);
        }

        if (Constants.HUNTER)
        {
            if (this.myLoot != null)
            {
                myLoot.transform.parent = null;
                myLoot.gameObject.SetActive(true);
                myLoot.myParentViewID = netviewId;
                // Dictionary.Add throws if netviewId is already a key in lootList.
                gManager.lootList.Add(netviewId, myLoot);

                GameObject nameplateCanvas = transform.Find("pCanvas").gameObject;
                if (nameplateCanvas != null)
                {
                    nameplateCanvas.SetActive(false);
                }
            }
        }
    }

    public void BombShoot()
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("BombShoot");
        info.Invoke(AnimCtrl, null);
    }

    public void ParticleShoot()
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("ParticleShoot");
        info.Invoke(AnimCtrl, null);
    }

    /// <summary>
    /// An id of -1 selects the manager's hit skin; any other id indexes skinMaterial. Does nothing
    /// when MORE_CHARACTERS is set.
    /// </summary>
    public void SetSkinOfSpecificAvatar(int IDOfSkin)
    {
        if (!Constants.MORE_CHARACTERS)
        {
            if (IDOfSkin != -1)
            {
                SetMySkin(gManager.skinMaterial[IDOfSkin]);
            }
            else
            {
                SetMySkin(gManager.hitedSkin);
            }
        }
    }

    /// <summary>
    /// Vision on shows the vision skin. Off restores the skin at hDamage.avatarSkin.
    /// </summary>
    public void SetVisonSkin(bool isVision)
    {
        if (!Constants.MORE_CHARACTERS)
        {
            if (isVision)
            {
                SetMySkin(gManager.visionSkin);
            }
            else
            {
                SetMySkin(gManager.skinMaterial[hDamage.avatarSkin]);
            }
        }
    }

    /// <summary>
    /// Only Animator-based characters reset their animation.
    /// </summary>
    public void NowCallChangeWeapon()
    {
        if (character.IsAnimator)
        {
            MethodInfo reset = AnimCtrl.GetType().GetMethod("ResetAnim");
            reset.Invoke(AnimCtrl, null);
        }
    }

    /// <summary>
    /// Uses the controller's Deffend if it has one and otherwise falls back to ChangeWeaponWhenHit.
    /// Both must take one string argument.
    /// </summary>
    public void ExecuteDeffend(string attackerViewId)
    {
        MethodInfo info = AnimCtrl.GetType().GetMethod("Deffend") ?? AnimCtrl.GetType().GetMethod("ChangeWeaponWhenHit");
        info.Invoke(AnimCtrl, new object[1] { attackerViewId });
    }

    /// <summary>
    /// Like HideMonster, but the avatar stays visible and the NavMeshAgent is turned off only for
    /// AI. It removes the fighter from the manager's player lists before StopMonster runs on the
    /// controller.
    /// </summary>
    public void StopMonsterCharacter()
    {
        if (isAI)
        {
            transform.GetComponent<NavMeshAgent>().enabled = false;
        }
        GetComponent<MovementUpdate>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<RadarMarker>().enabled = false;
        transform.tag = "Respawn";

        if (gManager == null)
        {
            gManager = FindObjectOfType<GameManager>();
        }
        gManager.PlayerLeaved(transform);
        gManager.RefreshPlayers();

        MethodInfo info = AnimCtrl.GetType().GetMethod("StopMonster");
        info.Invoke(AnimCtrl, null);
    }

    /// <summary>
    /// Handler that HideMonster subscribes to enemyArrived. Each arriving enemy triggers another
    /// lookup; once a record is found the handler unsubscribes and either brings the object back or
    /// hides it again.
    /// </summary>
    private void EnemyJoined(Transform enemy)
    {
        FindNamePlateIndicatorReferences();
        Debug.LogError("charconnector-> EnemyJoined " + enemy.name);

        // Relies on hDamage.dataScript, which Start or DataReceved already set.
        PlayerDataClass playerData = hDamage.dataScript.FindCharacter(GetComponent<NetworkView>().viewID.ToString());

        if (playerData != null)
        {

            gManager.enemyArrived -= EnemyJoined;

            myRank = playerData.playerRank;
            gameObject.name = playerData.playerName;
            hDamage.playerName = playerData.playerName;
            hDamage.SetNamePlateName();

            gManager = FindObjectOfType<GameManager>();
            Characters chars = (Characters)Resources.Load("charactersData", typeof(Characters));

            if (!playerData.isAI)
            {
                SetPlayerRank(playerData.playerRank);
            }
            else
            {
                SetRandomAIRank();
            }

            var chData = playerData.isCharacter ? chars.GetCharDataById(playerData.idCharacter) : chars.GetMonsterForID(playerData.idCharacter);

            if (!playerData.isDestroyed)
            {
                Debug.LogError("EnemyJoined " + transform.name);
                // Clearing initialized and restoring tag, radar, audio and avatar undoes
                // HideMonster before AwakeFromAbove runs. isThisAI is passed as true here too.
                initialized = false;
                GetComponent<RadarMarker>().enabled = true;
                GetComponent<AudioSource>().enabled = true;
                transform.tag = "Player";
                avatar.SetActive(true);
                AwakeFromAbove(gManager, chData, true);
            }
            else
            {
                HideMonster();
            }
        }
    }

    /// <summary>
    /// Loads the character data first, because SetAnimationVar needs it to find the controller type
    /// that StopMonster is sent to. A null record is ignored.
    /// </summary>
    public void StopMonstersFromServer(PlayerDataClass playerData)
    {
        if (playerData != null)
        {
            gManager = FindObjectOfType<GameManager>();
            Characters chars = (Characters)Resources.Load("charactersData", typeof(Characters));

            if (playerData.isCharacter)
            {
                character = chars.GetCharDataById(playerData.idCharacter);
            }
            else
            {
                character = chars.GetMonsterForID(playerData.idCharacter);
            }

            SetAnimationVar();

            StopMonsterCharacter();
        }
    }

    /// <summary>
    /// Applies a record sent by the server. Unlike Start and EnemyJoined it passes the record's own
    /// isAI value, and it leaves rank and nameplate untouched.
    /// </summary>
    public void SetDataOnServerResponce(PlayerDataClass playerData)
    {
        if (playerData != null)
        {
            gameObject.name = playerData.playerName;
            gManager = FindObjectOfType<GameManager>();
            gManager.enemyArrived -= EnemyJoined;
            Characters chars = (Characters)Resources.Load("charactersData", typeof(Characters));

            CharacterData chData;
            if (playerData.isCharacter)
            {
                chData = chars.GetCharDataById(playerData.idCharacter);
            }
            else
            {
                chData = chars.GetMonsterForID(playerData.idCharacter);
            }

            if (!playerData.isDestroyed)
            {
                Debug.LogError("EnemyJoined " + transform.name);
                initialized = false;
                GetComponent<RadarMarker>().enabled = true;
                GetComponent<AudioSource>().enabled = true;
                transform.tag = "Player";
                avatar.SetActive(true);
                AwakeFromAbove(gManager, chData, playerData.isAI);
            }
            else
            {
                HideMonster();
            }
        }
    }

    private void SetMyRankOverNetwork(string networkViewID)
    {
    }

    /// <summary>
    /// Maps the rank strings from Constants to sprite names under Resources/Rank. It is empty until
    /// PopulateRanksToList runs from FindNamePlateIndicatorReferences.
    /// </summary>
    private Dictionary<string, string> rankList = new Dictionary<string, string>();
    public string myRank = string.Empty;
    /// <summary>
    /// Unknown ranks are ignored. A known rank sets the sprite "Rank/" plus the mapped name and the
    /// text "&lt;rank&gt;".
    /// </summary>
    public void SetPlayerRank(string rank)
    {
        if (rankList.ContainsKey(rank) && rankList.ContainsKey(rank))
        {
            myRank = rank;
            worldPlayerRankImage.sprite = Resources.Load<Sprite>("Rank/" + rankList[rank]);
            worldPlayerRank.text = "<" + rank + ">";
        }
    }

    /// <summary>
    /// Steps through the table to a random position from 0 to Count-1. With an empty table the loop
    /// never runs and nothing changes. Returns without setting a rank if either nameplate reference
    /// is missing.
    /// </summary>
    public void SetRandomAIRank()
    {
        int i = 0;
        int index = UnityEngine.Random.Range(0, rankList.Count);
        foreach (var kvp in rankList)
        {
            if (i == index)
            {
                if (this.worldPlayerRankImage == null || this.worldPlayerRank == null)
                {
                    print("...");
                    return;
                }
                this.worldPlayerRankImage.sprite = Resources.Load<Sprite>("Rank/" + kvp.Value);
                this.myRank = kvp.Key;
                this.worldPlayerRank.text = "<" + myRank + ">";
                break;
            }
            i++;
        }
    }

    /// <summary>
    /// Rebuilds the table with eleven entries. Dictionary.Add throws if two of the Constants
    /// strings are equal.
    /// </summary>
    private void PopulateRanksToList()
    {
        this.rankList = new Dictionary<string, string>();
        rankList.Add(Constants.TO_PRIVATE_STRING, "Private");
        rankList.Add(Constants.TO_PRIVATE2_STRING, "Private 2");
        rankList.Add(Constants.TO_SPECIALIST_STRING, "Specialist");
        rankList.Add(Constants.TO_CORPORAL_STRING, "Corporal");
        rankList.Add(Constants.TO_SERGEANT_STRING, "Sergeant");
        rankList.Add(Constants.TO_OFFICER_STRING, "Officer");
        rankList.Add(Constants.TO_LIEUTENANT_STRING, "Lieutenant");
        rankList.Add(Constants.TO_CAPTAIN_STRING, "Captain");
        rankList.Add(Constants.TO_MAJOR_STRING, "Major");
        rankList.Add(Constants.TO_COLONEL_STRING, "Colonel");
        rankList.Add(Constants.TO_GENERAL_STRING, "General");
    }

    /// <summary>
    /// The health bar runs from 0 to MaxHealth; for example Health 75 of 100 fills three quarters
    /// of the slider.
    /// </summary>
    public void SetMyNameplates()
    {
        FindNamePlateIndicatorReferences();
        if (hDamage == null)
        {
            hDamage = transform.GetComponent<HealthAndDamage>();
        }
        worldPlayerHealth.minValue = 0;
        worldPlayerHealth.maxValue = hDamage.MaxHealth;
        worldPlayerHealth.value = hDamage.Health;
        worldPlayerName.text = hDamage.playerName;
    }

    public Text worldPlayerRank;

    public Image worldPlayerRankImage;

    public Text worldPlayerName;

    public Slider worldPlayerHealth;

    public Image sliderColorReference;

    /// <summary>
    /// Needs pCanvas with pRank, pRankImage, pHealth and pName children, and the slider's Fill
    /// Area/Fill image. The rank table is rebuilt first so rank calls made right after it work.
    /// </summary>
    public void FindNamePlateIndicatorReferences()
    {
        PopulateRanksToList();
        worldPlayerRank = transform.Find("pCanvas/pRank").GetComponent<Text>();
        worldPlayerRankImage = transform.Find("pCanvas/pRankImage").GetComponent<Image>();
        worldPlayerHealth = transform.Find("pCanvas/pHealth").GetComponent<Slider>();
        sliderColorReference = worldPlayerHealth.transform.Find("Fill Area/Fill").GetComponent<Image>();
        worldPlayerName = transform.Find("pCanvas/pName").GetComponent<Text>();
    }

    /// <summary>
    /// The name text's parent is the pCanvas object, so the whole nameplate is hidden.
    /// </summary>
    public void DisableNameplatesForMyself()
    {
        GameObject nameplateCanvas = worldPlayerName.transform.parent.gameObject;
        nameplateCanvas.SetActive(false);
    }

    public void SetMyGuard(CharConnector myGuard)
    {
        MyGuardCharConnector = myGuard;
    }

    /// <summary>
    /// Disables the (in-game) namesplates. If any is found in game.
    /// </summary>
    public void DisableNameplates(CharConnector connector, bool disabled)
    {
        // Acts on the connector passed in, not on this one, and only in multiplayer.
        if (!Constants.IS_SINGLE_PLAYER && connector != null)
        {
            var pCanvas = connector.gameObject.transform.Find("pCanvas").gameObject;
            if (pCanvas != null)
            {
                pCanvas.SetActive(!disabled);
            }
            else
            {
                Debug.LogError("Ne mogu da nadjem nameplates canvas");
            }
        }
    }

    /// <summary>
    /// Started by name, so it can also be stopped by name.
    /// </summary>
    public void StartPlayDeathSoundCoroutine()
    {
        StartCoroutine("PlayDeathSoundCoroutine");
    }

    private IEnumerator PlayDeathSoundCoroutine()
    {
        // Needs monstersDeathAudioClips to have been created, which only Initialize does for
        // HUNTER monsters. An empty list plays nothing.
        if (monstersDeathAudioClips.Count > 0)
        {
            int clipIndex = UnityEngine.Random.Range(0, monstersDeathAudioClips.Count);
            DeathSound = monstersDeathAudioClips[clipIndex];

            AudioSource audio = GetComponent<AudioSource>();
            if (!audio.enabled)
            {
                audio.enabled = true;
            }

            float volume ;

            // Uses the stored "SoundEffects" volume, or 0.8 when none is saved.
            if (PlayerPrefs.HasKey("SoundEffects"))
            {
                volume = PlayerPrefs.GetFloat("SoundEffects");
            }
            else
            {
                volume = 0.8f;
            }
            audio.volume = volume;

            audio.clip = DeathSound;
            audio.Play();

            // Waits for the clip's length and then turns the AudioSource off again, since
            // Initialize turns it off for AI.
            yield return new WaitForSeconds(audio.clip.length);
            audio.enabled = false;
        }
    }

    public List<AudioClip> monstersDeathAudioClips;
    /// <summary>
    /// Most recently picked death clip.
    /// </summary>
    private AudioClip DeathSound;
    #region Delegates   

    /// <summary>
    /// used for finding right anims
    /// </summary>
    /// <param name="animEnum"></param>
    public delegate void AnimDelegate(AnimEnum animEnum);

    #endregion

    /// <summary>
    /// Called two seconds after DieDinosaur; it only hides the third-person avatar.
    /// </summary>
    private void DestroyDelay()
    {
        avatar.SetActive(false);
    }
}
