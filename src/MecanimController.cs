/*
 * Drives a character's Animator parameters and carries out its weapon actions: gunfire, the pooled
 * grenade launcher, thrown and particle bombs, melee and head-shot raycasts, and explosion damage
 * applied through HealthAndDamage. For bots it also runs a Chase/Shoot/Wait state machine on a
 * NavMeshAgent. Setup enters through StartFromCharConnector or SetAnimsOnAvatar, which store the
 * connector and call Initialize; Update does nothing until the initialized flag is set. Initialize
 * subscribes handlers to GameManager events, and OnDestroy removes them. Firing raises the
 * animator bools "fire" and "layerSpecial" and layer 1's weight; EndShoot, ResetHitAnim, ResetAnim
 * and ShootOver lower them again, often after Invoke or coroutine delays that also move bots
 * between states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Reaches almost everything through CharConnector (weapon, audio, cameras, network calls) and
/// through GameManager, taken from connector.gManager, for targets, notifications and game-state
/// events.
/// </summary>
public class MecanimController : MonoBehaviour, IAnimConnector
{
    #region Connector fields
    /// <summary>
    /// Assigned by StartFromCharConnector or SetAnimsOnAvatar; if it is still null, Initialize
    /// falls back to the CharConnector on this object.
    /// </summary>
    CharConnector connector;
    /// <summary>
    /// Distance of the last melee ray hit, written by HitByMelee and compared there against
    /// maxDistance.
    /// </summary>
    float distance;
    bool jumping;
    /// <summary>
    /// Found once in Start; ParticleShoot draws every thrown bomb from this pool.
    /// </summary>
    BombPool allBombs;
    /// <summary>
    /// Melee reach in HitByMelee: a hit is found up to attackToDealDmg away, but it only does
    /// damage when it is closer than this value.
    /// </summary>
    private float maxDistance = 2;
    #endregion

    #region Animation fields
    enum CharacterState:int
    {
        //Generic state for idle, two locomotion blendtrees, and maneuvering (takeoff, landing, airborne)
        Idle = 0, Attack1 = 1, Attack2 = 2, Attack3 = 3, Attack4 = 4, Attack5 = 5, Attack6 = 6, Attack7 = 7, Attack8 = 8, Attack9 = 9, Attack10 = 10, Locomotion = 12, BattleIdle = 30,  
        //Attacks while grounded
        Magic = 20, StabSpiders = 21, 
        //The three strikes of the Unarmed Attack combo
        Combo1 = 41, Combo2 = 42, Combo3 = 43,
        Death = 15
    }

    /// <summary>
    /// Bot behaviour in Update: Chase steers the agent, Shoot attacks, and Wait does nothing until
    /// an Invoke or coroutine sets another state.
    /// </summary>
    enum State : int
    {
        Chase = 0, Shoot = 1, Wait = 2
    }
    
    /// <summary>
    /// Starts as Chase, the enum's zero value, until Initialize sets it for bots.
    /// </summary>
    private State state;
    private CharacterState _characterState;
    /// <summary>
    /// Written to the avatar's localPosition on every ReturnToRunOthers call, so the model stays at
    /// this fixed offset under the root.
    /// </summary>
    private Vector3 defaultPosition = new Vector3(0f, -0.75f, 0f);
    /// <summary>
    /// When true, Update aims the head at targetHeadLooking, which must then be assigned, and eases
    /// lookWeight toward 1.
    /// </summary>
    public bool rotateHead = false;
	//----------------------------------HASHES-------------------------------------------------

	private float animSpeed = 1.5f;

	private int jumpHash = Animator.StringToHash("Jump");
	private int runStateHash = Animator.StringToHash("Base Layer.Run"); //Mecanim state generated with same name
	private int shootType1StateHash = Animator.StringToHash("UpperBody.Fire");

    /// <summary>
    /// Set by SetAnimsOnAvatar from the avatar's Animator; StartFromCharConnector leaves it as it
    /// is.
    /// </summary>
    [HideInInspector]
    public Animator anim;
    
    private AnimatorStateInfo currentBaseState;
    private AnimatorStateInfo type1Layer;
    
    public SkinnedMeshRenderer[] avatarMeshes;
    private GameManager gManager;
    
    public GameObject weaponGameObject;
    /// <summary>
    /// Loaded from Resources the first time the grenade launcher (animType 8) fires.
    /// </summary>
    private GameObject rocketPrefab;
    /// <summary>
    /// Grenade pool; an empty array makes the next animType 8 shot build ten grenades, after which
    /// they are reused.
    /// </summary>
    public GameObject[] rocket;
    /// <summary>
    /// Launch point for pooled grenades, taken from the Grenade_Launcher child's WeaponPos.vrh when
    /// the pool is built.
    /// </summary>
    private Transform roketTransform;
    
    #region Boolean values
    /// <summary>
    /// Set by Die and cleared 3.5 s later; while it is true, Update skips locomotion updates for a
    /// remote human player.
    /// </summary>
    public bool iAmOtherAndDead = false;
    /// <summary>
    /// Update starts CheckIfPlayerInMyWay only while this is false and sets it true first, so only
    /// one re-check runs at a time; the coroutine clears it after 0.2 s.
    /// </summary>
    private bool isEnemyInWay = false;
    /// <summary>
    /// True while AIShootOnEnemy is aiming at a target; ChangeSniperTarget picks a new target only
    /// when it is false.
    /// </summary>
    private bool inRotation = false;
    /// <summary>
    /// Gate for the bot's thunder-sword attack (type 18); ShootControllerForTesla reopens it after
    /// a random delay.
    /// </summary>
    private bool canShootForTesla = true;
    private bool destinationRun;
    #endregion
    
    #region Vector3
    private Vector3 oldPos = Vector3.zero;
    private Vector3 lastPos = Vector3.zero;
    private Vector3 moveDirection = Vector3.zero;
    /// <summary>
    /// Target handed to the NavMeshAgent. Arrival checks in Update treat anything within 1.2 units
    /// of it as reached.
    /// </summary>
    private Vector3 destinationPoint = new Vector3();
    #endregion
    
    #region Replace with keyInput manager
    /// <summary>
    /// True from MovePlayerToStartingPos until RespawnPlayer ends; while it is set, the bot's chase
    /// and attack logic and MakeDamageWithDamage do nothing.
    /// </summary>
    public bool destroyed;
    #endregion
    
    #region GameObject components
    /// <summary>
    /// Loaded in Initialize only for characters this client owns (connector.isMine).
    /// </summary>
    private GameObject bulletPrefab;
    private GameObject bulletSpawn { get { return connector.bulletSpawn; } } // the tip of the weapon in hand, as the connector keeps it
    /// <summary>
    /// This character's own health component from the connector; its myTeam keeps team games from
    /// damaging teammates.
    /// </summary>
    private HealthAndDamage hDamage;
    #endregion
    
    private float lookAtDistance = 25.0f; 
    /// <summary>
    /// Bot range used for the Shoot/Chase switches and as the radius of SetRandomPositionNearMe.
    /// SetParams sets it per difficulty, ApplyDamage adds 4, and the Chase state sets it to 100
    /// whenever a target exists.
    /// </summary>
    private float chaseRange = 8.0f;
    private CharacterMotorCS charMotor;
    /// <summary>
    /// Movement for bots; Initialize disables it for remote copies and, in multiplayer, for human
    /// players.
    /// </summary>
    private NavMeshAgent agent;
    /// <summary>
    /// Shared hit output for DidIHitEnemy, ShootRay and AIShootOnEnemy; each call overwrites it.
    /// </summary>
    private RaycastHit hit;
    #endregion

    #region MulitForce AI
    private float moveSpeed = 8.0f;
    /// <summary>
    /// LookAt's Slerp rate: with damping 10 at 0.02 s per frame, each frame closes 20% of the
    /// remaining turn.
    /// </summary>
    private float damping = 2.0f;
    /// <summary>
    /// Distance under which Update treats the target as in melee range; SetParams sets 2, 3 or 1
    /// depending on animType.
    /// </summary>
    private float attackFromMeleeDistance = 2.0f;
    private float attackFromRangeDistance = 11.0f;
    /// <summary>
    /// Cooldown Attack uses for weapon types that have no case of their own.
    /// </summary>
    private float meleeAttackRepeatTimeMin = 0.8f;
    private float meleeAttackRepeatTimeMax = 1.1f;
    /// <summary>
    /// Cooldown after ranged and blade attacks, and the wait in ShootAI before inAnimation clears.
    /// </summary>
    private float rangeAttackRepeatTime = 1.0f;
    /// <summary>
    /// Longer cooldown for the ice sickle (17) and chainsaw (20) attacks in Attack.
    /// </summary>
    private float rangeElementalAttackRepeatTime = 2.2f;
    /// <summary>
    /// Used as a ray length, not a damage amount: HitByMelee, ShootRay and AIShootOnEnemy cast this
    /// far, and SetParams sets it to 100 for easy snipers.
    /// </summary>
    public float attackToDealDmg = 3.0f;
    /// <summary>
    /// The current target for bots and the aim point for ParticleShoot on non-local shooters; most
    /// code reaches it through the Player property.
    /// </summary>
    public Transform player;
    #endregion

    #region Coroutine fields
    /// <summary>
    /// Update runs the chase body only while this is false. Attack sets it true and then false
    /// within the same call, and ShootAI clears it after rangeAttackRepeatTime.
    /// </summary>
    private bool inAnimation = false;
    private int locationCounter = 0;
    #endregion

    #region Public fields
    public Transform Player { get { return player; } set { player = value; } }
    /// <summary>
    /// Refreshed each frame in Update only for an owned bot with a target; CheckIfPlayerInMyWay and
    /// ReturnToRunOthers read the last value.
    /// </summary>
    public float distancePlayer;
    #endregion

    #region Private fields
    /// <summary>
    /// Attack fires only once Time.time has passed this value; each attack moves it forward by that
    /// weapon's cooldown.
    /// </summary>
    private float attackTime;
    private float distanceToDestination;
    #endregion

    #region IK
    /// <summary>
    /// Last input from Move; h feeds the damped "Direction" parameter in ReturnToRun and
    /// ReturnToRunOthers.
    /// </summary>
    private float v = 0, h = 0;
	private float lookSmoother = 3.0f;
	/// <summary>
	/// Eased toward 1 or 0 at lookSmoother per second, so at 0.02 s per frame each step covers 6%
	/// of the remaining gap.
	/// </summary>
	private float lookWeight = 0;	//0 - 1

	private Transform targetHeadLooking; //assign this to the object the character will focus on if any
	#endregion
    /// <summary>
    /// Index into gManager.allMaterialForEggs for the egg throwable; ParticleShoot re-rolls it
    /// after each egg throw.
    /// </summary>
    private int EggRandomSkinIndex;

    /// <summary>
    /// Update does nothing until StartFromCharConnector or SetAnimsOnAvatar sets this.
    /// </summary>
    private bool initialized;

    private void Start()
    {
        // ParticleShoot relies on a BombPool being present in the scene by the time the first
        // particle weapon fires.
        allBombs = FindObjectOfType<BombPool>();
    }
    #region Animation events

    private void AnimationEvent(AnimEnum animEnum)
    {        
        switch (animEnum)
        {
            case AnimEnum.Shoot:
                break;
            case AnimEnum.Reload:
                break;
            case AnimEnum.walk:
                break;
            case AnimEnum.idle:
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// Entry point when the avatar's Animator is already assigned; it marks the controller live and
    /// runs Initialize.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon)
    {
        initialized = true;
        connector = cCon;
        Initialize();
    }

    // Use this for initialization
    private void Initialize()
    {
        // A connector passed in by the caller takes precedence; the lookup only covers a null one.
        if (connector == null)
        {
            connector = transform.GetComponent<CharConnector>();
        }
        agent = transform.GetComponent<NavMeshAgent>();
        
        gManager = connector.gManager;
        
        hDamage = connector.hDamage;

        // The handler is added before the IsGameFinished check, so a finish that comes later
        // reaches StartStopMe, and one that has already happened is applied right away.
        gManager.onGameIsFinished += StartStopMe;

        if(gManager.IsGameFinished)
        {
            StartStopMe(true);
        }


        #region Control type dependent]
        // Human-controlled character: shootEnabled drives ShootOver, which ends the fire animation
        // when the button is released.
        if (!connector.isAI) //player
        {
            gManager.shootEnabled += ShootOver;

            // In multiplayer, human movement does not go through the agent.
            if (!Constants.IS_SINGLE_PLAYER)
            {
                agent.enabled = false;
            }
            if (connector.isMine)
            {
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
            }
        }
        else
        {
            if (!Constants.IS_SINGLE_PLAYER)
            {    //for multiplayer AI
                agent = transform.GetComponent<NavMeshAgent>();
            }
            // A bot owned by another client only mirrors its animation; Wait keeps its state
            // machine idle and the agent stays off.
            if (!connector.isMine) //if not mine, wait
            {
                state = State.Wait;
                agent.enabled = false;
            }
            else
            {
                agent.enabled = true;
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
            }
            // Only the owning client runs the bot's AI, so only it starts in Chase.
            if (connector.isMine)
            {
                state = State.Chase;
            }
        }

        #endregion
        // Bot setup: difficulty parameters, targeting when enemies join or leave, and a first
        // target.
        if(connector.isAI)//izmene AI
        {
            // Time.deltaTime is a small number here, so the first Attack call already passes the
            // Time.time > attackTime check.
            attackTime = Time.deltaTime;
            SetParams();
            gManager.enemyArrived += EnemyJoined;
            gManager.enemyDisconnected += EnemyLeaved;
            SetMyGuardingTarget();
        }
    }

    // A fighter that leaves drops the manager's handlers it added in Initialize.
    private void OnDestroy()
    {
        // Every handler is removed regardless of which branch added it; in C#, removing a delegate
        // that was never added leaves the event unchanged.
        if (gManager != null)
        {
            gManager.onGameIsFinished -= StartStopMe;
            gManager.shootEnabled -= ShootOver;
            gManager.enemyArrived -= EnemyJoined;
            gManager.enemyDisconnected -= EnemyLeaved;
        }
    }

    /// <summary>
    /// Only fills an empty target; the manager is asked for an enemy while excluding this
    /// transform, MyGuardCharConnector and hDamage.myTeam.
    /// </summary>
    public void SetMyGuardingTarget()
    {
        if (Player == null)
        {            
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }
    #region Shooting

    /// <summary>
    /// Every call first raises the fire layer with MecanimFire; the switch then adds per-weapon
    /// effects for connector.animType, and types with no case get only the animation.
    /// </summary>
    public void Shoot()
    {
        MecanimFire();

        switch (connector.animType)
        {
            case 1://Hybrid
                #region
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();

                connector.sparcleEffect.SetActive(true);
                // StopSparcleEffect hides the muzzle flash 0.15 s later and cancels any other
                // pending call, so rapid shots share one flash that ends 0.15 s after a shot.
                Invoke("StopSparcleEffect", 0.15f);

                // The weapon's legacy Animation plays "Shoot" only when it has such a clip.
                if (connector.animWeapon.GetClip("Shoot") != null)
                {
                    connector.animWeapon.Play("Shoot");
                }
                Debug.Log("Pucam iz blastera");
                #endregion
                break;
            case 2:
                #region
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();

                connector.sparcleEffect.SetActive(true);
                Invoke("StopSparcleEffect", 0.15f);
                #endregion
                break;
            case 3:
                #region
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();

                connector.sparcleEffect.SetActive(true);
                Invoke("StopSparcleEffect", 0.15f);

                #endregion
                break;
            case 4:
                #region
                
                    connector.ShootOverNetwork();
                    connector.WeaponAudio.StartShooting();
                    anim.SetBool("fire", true);
                // The sniper's flash is skipped while gManager reports the sniper as visible for
                // sparkle.
                if (!gManager.IsSniperVisibleForSparkle())
                {
                    connector.sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                }
                // For these two gun names the manager hides the sniper view; other guns of this
                // type reopen shooting through CallCanShootFromCharacter.
                if (connector.gunSelected.NameStatic == "AWP" || connector.gunSelected.NameStatic == "SniperX")
                {
                    gManager.HideSniper();
                }
                else
                {
                    gManager.CallCanShootFromCharacter();
                }
                #endregion
                break;
            case 6:
                #region

                anim.SetBool("fire", true);

                #endregion
                break;
            case 7://Bow
                #region
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();

                connector.sparcleEffect.SetActive(true);
                Invoke("StopSparcleEffect", 0.15f);
                #endregion
                break;
            case 8:
                #region
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                // The pool is built once: ten inactive grenades under a new empty parent. The
                // fixed name matters because ExplosionPosition picks a blast radius of 4 by the
                // name "Grenade_AMO", and Instantiate would otherwise append "(Clone)".
                if (rocket.Length == 0)
                {
                    GameObject rocketParent = new GameObject();
                    if (rocketPrefab == null)
                    {
                        rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
                    }
                    roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
                    rocket = new GameObject[10];
                    for (int i = 0; i < 10; i++)
                    {
                        rocket[i] = Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
                        rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
                        rocket[i].transform.parent = rocketParent.transform;
                        rocket[i].SetActive(false);
                        rocket[i].name = "Grenade_AMO";
                    }
                }
                // Scans for the first inactive grenade. If all 10 are in flight, freeRocket is
                // reset to -1 and the loop ends with nothing fired. For example, with slots 0–9 all
                // active, freeRocket reaches 9 and becomes -1, so the freeRocket >= 0 check skips
                // the throw.
                int freeRocket = -1;
                bool foundOne = false;
                do
                {
                    freeRocket++;
                    if (rocket[freeRocket].activeInHierarchy == false)
                    {
                        foundOne = true;
                    }
                    if (freeRocket == 9 && foundOne == false)
                    {
                        foundOne = true;
                        freeRocket = -1;
                    }
                } while (foundOne == false);
                if (freeRocket >= 0)
                {
                    // A reused grenade is moved back to the launch point, and its velocity is
                    // zeroed before the force is applied, so leftover motion from its last flight
                    // does not add to the throw.
                    rocket[freeRocket].transform.position = roketTransform.position;
                    rocket[freeRocket].transform.rotation = roketTransform.rotation;

                    rocket[freeRocket].SetActive(true);
                    rocket[freeRocket].GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    rocket[freeRocket].GetComponent<Rigidbody>().AddForce(roketTransform.forward * 1000f);
                }
                gManager.AutomaticShootFromCharacter();

                #endregion
                break;
            case 10://Knife
                #region
                // relaxState is cleared for the knife swing; ResetHitAnimCoroutine lowers fire and
                // the layer after 1 s but does not restore relaxState, which EndShoot sets again.
                anim.SetBool("relaxState", false);
                connector.ShootOverNetwork();

                StartCoroutine(ResetHitAnimCoroutine(1f));
                #endregion
                break;
            case 11://Flaming katana
                #region
                connector.ShootOverNetwork();
                gManager.AutomaticShootFromCharacter();

                anim.SetBool("fire", true);

                Debug.Log("Pucam iz sake");
                #endregion
                break;
            case 15://Tesla gun
                #region
                // Tesla, lightning and thunder-sword weapons leave both the network call and the
                // effects to the connector.
                connector.ShootTesla();
                #endregion
                break;
            case 16://Lightning gun
                #region
                connector.ShootLightning();
                #endregion
                break;
            case 17://Icesickle
                #region
                connector.ShootOverNetwork();

                anim.SetBool("fire", true);

                #endregion
                break;
            case 18://ThunderSword
                #region
                connector.ShootThunderSword();
                #endregion
                break;
            // Chainsaw and sword share the fire animation and looping weapon audio; EndShoot stops
            // both.
            case 20://Chainsaw
            case 21://Sword
                #region
                anim.SetBool("fire", true);
                connector.WeaponAudio.StartShooting();
                #endregion
                break;
        }
    }

    /// <summary>
    /// Throws a copy of the held object at bulletSpawn and hides the held one; EndShoot shows it
    /// again for type 6 when bullets remain.
    /// </summary>
    public void BombShoot()
    {
        GameObject thrownCopy = Instantiate(bulletSpawn, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
        // Layer 0 is Unity's Default layer, so the thrown copy's tip can be hit by raycasts again.
        thrownCopy.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
        bulletSpawn.SetActive(false);
        // Removes the seven characters of the "(Clone)" suffix, so "Frag_Grenade(Clone)" becomes
        // "Frag_Grenade" and ExplosionPosition gives it a radius of 5.
        thrownCopy.name = thrownCopy.name.Remove(thrownCopy.name.Length - 7);
        thrownCopy.SetActive(true);
        thrownCopy.GetComponent<WeaponBehaviour>().enabled = true;
        thrownCopy.GetComponent<WeaponBehaviour>().SetAnimController(connector);

        // The Rigidbody is added only at throw time, so the object in hand does not fall; it then
        // gets a 900-unit push along its forward axis.
        thrownCopy.AddComponent<Rigidbody>();
        thrownCopy.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        thrownCopy.GetComponent<Rigidbody>().AddForce(thrownCopy.transform.forward * 900f);      

        // Shooting is reopened as soon as the throw leaves the hand.
        gManager.CallCanShootFromCharacter();
    }
    /// <summary>
    /// Fires a pooled bomb. The spawn point is the connector's bulletSpawn, and the orientation and
    /// aim point come from the camera for the local shooter or from Player for everyone else.
    /// </summary>
    public void ParticleShoot()
    {
        Ray ray;
        RaycastHit rayHit;
        int layerMask = 1 << 2;
        // Inverting 1 << 2 casts against every layer except layer 2, Unity's Ignore Raycast layer.
        layerMask = ~layerMask;

        Vector3 eulerCastOrientation = Vector3.zero;
        Vector3 finalDestinationOrientation = Vector3.zero;

        bool aimAtTarget = false;
        // The local shooter aims through the screen centre in FPS view, or through gManager's
        // accuracy spot on the Camera_TPS child in TPS view.
        if (gameObject == Helpers.GetShooter())
        {
            if (!Constants.TPS_CAMERA) //FPS camera
            {
                GameObject mainCam = Helpers.GetMainCameraGO();
                ray = mainCam.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2,
                                          Screen.height / 2));
            }
            else //TPS camera - mini game rifla
            {

                Camera playerCam = Helpers.GetMainCameraGO().transform.Find("Camera_TPS").GetComponent<Camera>();

                ray = playerCam.ScreenPointToRay(gManager.GetSpotByAccuracy()); //Spetial for gun accuracy
            }
        }
        else
        {
            // Any other shooter, such as a bot, aims at Player.position and takes its orientation
            // from its own rotation.
            ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
            aimAtTarget = true;
        }
        if (!aimAtTarget)
        {
            if (Physics.Raycast(ray, out rayHit, 1000f, layerMask))
            {
                // Only a tagged hit other than "Elemental Bullet" becomes the aim point; otherwise
                // finalDestinationOrientation stays Vector3.zero.
                if (rayHit.transform.tag != "Untagged" && rayHit.transform.tag != "Elemental Bullet")
                {
                    finalDestinationOrientation = rayHit.point;
                }
            }
            eulerCastOrientation = Helpers.GetMainCameraGO().transform.eulerAngles;
        }
        else
        {
            finalDestinationOrientation = player.position;
            eulerCastOrientation = transform.eulerAngles;
        }
        string netID = GetComponent<NetworkView>().viewID.ToString();
        // For the egg, the held mesh shows the current EggRandomSkinIndex material before and
        // after the pool is asked for a bomb, so the thrown egg and the one in hand match.
        GameObject heldWeapon = connector.CheckHand(connector.gunSelected.NameStatic);
        if (heldWeapon != null && connector.gunSelected.NameStatic == "Egg")
        {
            heldWeapon.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        GameObject goBomb = allBombs.GetBomb(allBombs.GetThrowableID(connector.gunSelected.ID), connector.bulletSpawn.transform.position, eulerCastOrientation, finalDestinationOrientation, netID, EggRandomSkinIndex);
        if (heldWeapon != null && connector.gunSelected.NameStatic == "Egg")
        {
            heldWeapon.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
        if (goBomb != null)
        {
            WeaponBehaviour bombBehaviour = goBomb.GetComponent<WeaponBehaviour>();
            // SetEnviroLocal runs only for bombs whose WeaponBehaviour.force is false, and
            // receives whether this client owns the character.
            allBombs.SetupAndShootLocal(goBomb, (int)bombBehaviour.weaponType, EggRandomSkinIndex, connector);
            if (!bombBehaviour.force)
            {
                bombBehaviour.SetEnviroLocal(connector.isMine);
            }
        }
        connector.WeaponAudio.StartShooting();

        if (heldWeapon != null && connector.gunSelected.NameStatic == "Egg")
        {
            // Random.Range with int arguments excludes the upper bound, so the new index is always
            // a valid position in allMaterialForEggs when it is not empty; the held egg switches
            // to it for the next throw.
            EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);
            heldWeapon.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
        }
    }
    /// <summary>
    /// A melee strike: the ray goes through gManager's accuracy spot for up to attackToDealDmg, and
    /// damage lands only if the hit is closer than maxDistance. With attackToDealDmg 3, a hit at
    /// 2.5 is found but does nothing.
    /// </summary>
    public void HitByMelee()
    {
        RaycastHit rayHit;
        Ray ray;
        ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());

        if (Physics.Raycast(ray, out rayHit, attackToDealDmg))
        {
            // Enemy-tagged objects take damage through SendMessage("GetDamaged"), with no team
            // check.
            if (rayHit.transform.tag == "Enemy")
            {
                distance = rayHit.distance;

                if (distance < maxDistance)
                {
					rayHit.transform.SendMessage("GetDamaged", connector.gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (rayHit.transform.tag == "Player" && rayHit.transform.gameObject != this.gameObject)
            {
                distance = rayHit.distance;

                if (distance < maxDistance)
                {
                    HealthAndDamage HDscript = rayHit.transform.GetComponent<HealthAndDamage>();
                    // In team modes only the other team is hit; in deathmatch anyone is. With a
                    // guard set, the guard is never damaged and is told to defend before the hit
                    // lands.
                    if (!Constants.DEATHMACH)
                    {
                        if (HDscript.myTeam != hDamage.myTeam)
                        {
                            if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                            {                                
                                if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                    else
                    {
                        if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                        {
                            if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                            {
                                connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                        else
                        {
                            HDscript.myAttacker = transform.name;
                            HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                }
            }
            else if (rayHit.transform.tag == "TemeColider" && rayHit.transform.parent.gameObject != this.gameObject)
            {
                distance = rayHit.distance;

                if (distance < maxDistance)
                {
                    HealthAndDamage HDscript = rayHit.transform.parent.GetComponent<HealthAndDamage>();
                    if (!Constants.DEATHMACH)
                    {

                        if (HDscript.myTeam != hDamage.myTeam)
                        {
                            if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                            {
                                if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = transform.name;
                                    // Head hits do 1.3× damage, truncated by the int cast: 25
                                    // becomes 32.5, then 32.
                                    HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                    else
                    {
                        if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                        {
                            if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                            {
                                connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                        else
                        {
                            HDscript.myAttacker = transform.name;
                            HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, rayHit.transform), GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    // The notice is raised for any head hit within reach, including one the team
                    // check kept from doing damage.
                    gManager.ChickNotification("Head Shot!");
                }
            }
        }
    }
    /// <summary>
    /// Ends any firing, weapon-change or special-layer animation and returns to relaxState.
    /// </summary>
    public void EndShoot()
    {
        anim.SetBool("fire", false);
        anim.SetBool("ChangeWeapon", false);
        anim.SetBool("layerSpecial", false);
        anim.SetLayerWeight(1, 0);
        anim.SetBool("relaxState", true);
        Debug.Log("EndShoot");
        // Shows the held throwable again, the one BombShoot hid, for type 6 when bullets remain.
        if (connector.gunSelected.Type == 6 && connector.gunSelected.BulletsNow > 0)
        {
            bulletSpawn.SetActive(true);
        }

        connector.WeaponAudio.StopShooting();
    }
    /// <summary>
    /// Cancels every pending call of itself, so overlapping Invokes from several shots end in a
    /// single hide.
    /// </summary>
    private void StopSparcleEffect()
    {
        CancelInvoke("StopSparcleEffect");
        connector.sparcleEffect.SetActive(false);
    }
    /// <summary>
    /// Plays the reload on layer 1; while Constants.CAN_SHOOT is false, Update skips ReturnToRun
    /// for the local player. ResetReloadAnim lowers the layer after 2.12 s.
    /// </summary>
    public void ReloadWeapon()
    {
        Constants.CAN_SHOOT = false;
        anim.SetLayerWeight(1, 1);
        anim.SetBool("fire", false);
        anim.SetBool("layerSpecial", true);
        anim.SetBool("reload", true);
        Debug.Log("reload");

        StartCoroutine(EndReloadAnimCoroutine());
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        if(initialized)
        { 
            // Human characters: the local one updates locomotion only while shooting is allowed,
            // and remote ones mirror movement unless they are in the dead window.
            if (!connector.isAI)
            {
                #region Player
                anim.speed = animSpeed;

                if (rotateHead == true)
                {
                    anim.SetLookAtPosition(targetHeadLooking.position);
                    lookWeight = Mathf.Lerp(lookWeight, 1, Time.deltaTime * lookSmoother);
                }
                else
                {
                    lookWeight = Mathf.Lerp(lookWeight, 0, Time.deltaTime * lookSmoother);
                }

                if (connector.isMine)
                {
                    if (Constants.CAN_SHOOT)
                    {
                        ReturnToRun();
                    }
                }
                else if (!iAmOtherAndDead)
                {
                    ReturnToRunOthers();
                }
                #endregion
            }
            else
            {
                #region AI
                // Every bot copy, owned or remote, derives its walk animation from how far it
                // moved.
                ReturnToRunOthers(); //for all pc characters
                // Decisions are made only on the owning client, only while the game runs and only
                // with a target.
                if (connector.isMine && !gManager.IsGameFinished && Player != null)//If master client sinhrinozit EVERYTHING
                {
                    distancePlayer = Vector3.Distance(Player.position, transform.position);
                    switch (state)
                    {
                        case State.Chase:
                            agent.Resume();//holla
                            // Player is already known to be non-null here, so entering Chase
                            // always raises chaseRange to 100, replacing the SetParams value for
                            // the range checks below.
                            if (Player != null)
                            {
                                chaseRange = 100;
                            }
                            LookAt();
                            if (destroyed == false)
                            {
                                if (inAnimation == false)
                                {
                                    // Starts at most one target re-check; CheckIfPlayerInMyWay
                                    // clears the flag after 0.2 s, so a new check can start on a
                                    // later frame.
                                    if (isEnemyInWay == false)
                                    {
                                        isEnemyInWay = true;
                                        StartCoroutine(CheckIfPlayerInMyWay());
                                    }
                                    Chase();

                                    if (DidIHitEnemy())
                                    {
                                        // Inside melee range: blade bots (10) strike at once, and
                                        // other non-snipers wait 0.4–1 s for
                                        // ChangeWeaponToKnifeDelay to switch to Shoot. Snipers (4)
                                        // either start the sniper-target loop when the target is
                                        // tagged "sniper" or take weapons[0], then go straight to
                                        // Shoot.
                                        if (distancePlayer < attackFromMeleeDistance)
                                        {
                                            if (connector.animType == 10)
                                            {
                                                Attack();
                                            }
                                            if (connector.animType != 4)
                                            {
                                                if (connector.animType != 10)
                                                {
                                                    state = State.Wait; //waiting for animation to finish melee attack
                                                    Invoke("ChangeWeaponToKnifeDelay", UnityEngine.Random.Range(0.4f, 1f));
                                                }
                                            }
                                            else
                                            {
                                                if (Player.tag == "sniper")
                                                {
                                                    MecanimFire();//pri napadu na sniper-a, ugasi idle lag
                                                    StartCoroutine("ChangeSniperTarget");
                                                }
                                                else
                                                {
                                                    ChangeWeapon(connector.weapons[0]);
                                                }
                                                state = State.Shoot;
                                            }
                                            // Unless it is now shooting, a bot that has reached
                                            // its point (within 1.2 units) picks a new one: around
                                            // the target in melee range, around itself within
                                            // chaseRange.
                                            if (state != State.Shoot)
                                            {
                                                distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                                if (distanceToDestination <= 1.2f)
                                                {
                                                    if (distancePlayer < attackFromMeleeDistance)
                                                    {
                                                        SetRandomPositionNearEnemy();
                                                    }
                                                    else if (distancePlayer < chaseRange)
                                                    {
                                                        SetRandomPositionNearMe();
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {//Ako je sa pistoljem na horizontu
                                            // In sight but outside melee range and within
                                            // chaseRange, the bot stops where it stands and
                                            // switches to Shoot.
                                            if (distancePlayer < chaseRange)
                                            {
                                                state = State.Shoot;

                                                destinationPoint = transform.position;
                                                agent.SetDestination(destinationPoint);
                                                agent.Stop();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Out of sight: once the current point is reached, the bot
                                        // circles nearby, or heads straight for the target when it
                                        // is beyond chaseRange.
                                        distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                        if (distanceToDestination <= 1.2f)
                                        {
                                            //pri promeni weapona selecetuj Player kao target
                                            if (distancePlayer < attackFromMeleeDistance)
                                            {
                                                SetRandomPositionNearEnemy();
                                            }
                                            else if (distancePlayer < chaseRange)
                                            {
                                                SetRandomPositionNearMe();
                                            }
                                            else
                                            {
                                                destinationPoint = Player.position;
                                                agent.SetDestination(destinationPoint);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // The bot stays in Shoot only while it can see the target; losing sight
                        // sends it back to Chase.
                        case State.Shoot:
                            //-----------------------------------------------------------------
                            if (DidIHitEnemy())
                            {
                                LookAt();
                                if (destroyed == false)
                                {
                                    //en garde
                                    if (connector.animType == 10 && distancePlayer > attackFromMeleeDistance + 1)//da udje u napad samo ako je od njega veca razdaljina za 1
                                    {//izmena if-a, battle royal idle ...ostavi
                                        Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.1f, 1f));
                                        state = State.Chase;
                                    }
                                    else if (connector.animType != 4
                                        && distancePlayer > chaseRange + 3)//da udje u napad samo ako je od njega veca razdaljina za 1
                                    {//izmena if-a, battle royal idle ...ostavi
                                        Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.3f, 1f));
                                        state = State.Chase;
                                    }
                                    else if (connector.animType != 4)
                                    {//motion idle
                                        distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
                                        if (distanceToDestination <= 1.2f)
                                        {
                                            if (distancePlayer < attackFromMeleeDistance)
                                            {
                                                SetRandomPositionNearEnemy();
                                            }
                                            else if (distancePlayer < chaseRange)
                                            {
                                                SetRandomPositionNearMe();
                                            }
                                        }
                                        Chase();
                                        LookAt();
                                        Attack();
                                    }

                                    
                                }
                            }
                            else
                            {
                                state = State.Chase;
                            }
                            break;
                        case State.Wait:
                            break;
                    }
                }

                // A finished game halts the agent even when Update's bot logic above was skipped.
                if (gManager.IsGameFinished && agent.enabled)
                {
                    agent.Stop(true);//holla
                }
                #endregion
            
            }
        }
    }
    
    /// <summary>
    /// True when a ray of up to 100 units from this pivot toward Player, skipping layer 2, first
    /// hits Player's own transform. Player must be non-null.
    /// </summary>
    private bool DidIHitEnemy()
    {//za ai

        int layerMask = 1 << 2;
        layerMask = ~layerMask;
        Vector3 forwardedDirection = (Player.position - transform.position);
        if (Physics.Raycast(transform.position, forwardedDirection, out hit, 100f, layerMask))
        {
            if (hit.transform == Player)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Random.Range(0, 100) yields 0–99, so the switch to weapons[0] happens for 71–99, a 29%
    /// chance; the state becomes Shoot either way.
    /// </summary>
    private void ChangeWeaponToKnifeDelay()
    {
        int ranWeaponNum = UnityEngine.Random.Range(0, 100);
        if (ranWeaponNum > 70)
        {
            ChangeWeapon(connector.weapons[0]);
        }
        state = State.Shoot; //start attack
    }
    /// <summary>
    /// Same 29% split: weapons[2] for 71–99, otherwise weapons[1]; the bot then resumes shooting.
    /// </summary>
    private void ChangeWeaponToDistanceWeaponDelay()
    {
        int ranWeaponNum = UnityEngine.Random.Range(0, 100);
        if (ranWeaponNum > 70)
        {
            ChangeWeapon(connector.weapons[2]);
        }
        else
        {
            ChangeWeapon(connector.weapons[1]);
        }
        state = State.Shoot;
    }
    private void ShootAIAnimation()
    {
        MecanimFire();
    }
    /// <summary>
    /// A point exactly 2 units from the target in a random 3D direction, so its height can differ
    /// from the target's by up to 2.
    /// </summary>
    private void SetRandomPositionNearEnemy()
    {
        destinationPoint = UnityEngine.Random.onUnitSphere * 2f + Player.position;
        agent.SetDestination(destinationPoint);
    }
    /// <summary>
    /// Non-snipers pick a point in a disc of radius chaseRange around their own x/z at their own
    /// height. For example, at (10, 0, 5) with an offset of (3, -4), the point is (13, 0, 1).
    /// </summary>
    private void SetRandomPositionNearMe()
    {
        if (connector.animType != 4)
        {
            UnityEngine.Vector2 circle = UnityEngine.Random.insideUnitCircle * chaseRange + new UnityEngine.Vector2(transform.position.x, transform.position.z);
            destinationPoint = new UnityEngine.Vector3(circle.x, transform.position.y, circle.y);
            agent.SetDestination(destinationPoint);
        }
        else if (Player.tag != "sniper")
        {
            destinationPoint = Player.position;
            agent.SetDestination(destinationPoint);
        }
        else //ako je iza sniper-a i moj target, zavrsi movement, sacekaj da te sparklovanje ubije
        {
            destinationPoint = transform.position;
            agent.SetDestination(destinationPoint);
            agent.Stop();
            state = State.Wait;//wait for sniper to kill me, kill him only if sparkling is off
            MecanimFire();
            StartCoroutine("ChangeSniperTarget");
        }
    }
    /// <summary>
    /// One check per start: it asks the manager for an enemy in front of cameraFPS (filtered by
    /// team outside deathmatch) and takes it when it is closer than distancePlayer. After 0.2 s the
    /// flag clears and the loop ends.
    /// </summary>
    IEnumerator CheckIfPlayerInMyWay()
    {
        while (isEnemyInWay == true)
        {
            GameObject enemyInFront;
            if (Constants.DEATHMACH)
            {
                enemyInFront = gManager.GetMeEnemyInFront(connector.cameraFPS.gameObject);
            }
            else
            {
                enemyInFront = gManager.GetMeEnemyInFrontTeam(connector.cameraFPS.gameObject, hDamage.myTeam);
            }
            if (enemyInFront != null && Vector3.Distance(transform.position, enemyInFront.transform.position) < distancePlayer)
            {
                Player = enemyInFront.transform;
            }

            yield return new WaitForSeconds(0.2f); //causing problems with emeny in way
            isEnemyInWay = false;
        }
    }
    /// <summary>
    /// Owner-only reaction to being hit. Non-sniper bots retarget to the attacker unless they are
    /// shooting. Sniper bots switch to weapons[1] and chase the attacker, or, while shooting, only
    /// swap the target.
    /// </summary>
    public void ChangeWeaponWhenHit(string attackerNetViewID)
    {
        if (connector.isMine)
        {
            if (connector.animType != 4)
            {
                if (state != State.Shoot)
                {
                    Transform goDamageDealer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                    if (goDamageDealer != null && goDamageDealer != Player)
                    {
                        Player = goDamageDealer;
                        destinationPoint = Player.position;
                        agent.SetDestination(destinationPoint);
                    }
                }
            }
            else
            {
                Transform goDamageDealer = gManager.GetPlayerFromNetViewID(attackerNetViewID);
                if (goDamageDealer != null && goDamageDealer != Player)
                {
                    if (state != State.Shoot)
                    {
                        ChangeWeapon(connector.weapons[1]);
                        Player = goDamageDealer;
                        destinationPoint = Player.position;
                        agent.SetDestination(destinationPoint);
                        state = State.Chase;
                        // While this stays true, Update does not start another
                        // CheckIfPlayerInMyWay.
                        isEnemyInWay = true; //counter wa player in way, causing recalculation for target
                    }
                    else
                    {
                        Player = goDamageDealer;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts the reload animation after a weapon swap, for blades in hand or for bows and blades
    /// when the hand is empty. Bots then reload their parameters, and a sniper bot is sent to a
    /// sniper position.
    /// </summary>
    public void ChangeWeaponReflection()
    {
        if (connector.weaponInHand != null)
        {
            if (connector.gunSelected.Type == 10) //Blade
            {
                if (!connector.isAI)
                {
                    if (anim != null)
                    {
                        anim.SetBool("reload", true);
                    }
                }
                else
                {
                    anim.SetBool("reload", true);
                }
            }
            
        }
        else
        {
            #region
            switch (connector.gunSelected.Type)
            {
                case 6://Bow
                    // countReload starts at 0, so unless BulletsInClip is negative the second
                    // branch runs and sets both BulletsNow and BulletsMax to 0.
                    int countReload = 0;
                    if (countReload > connector.gunSelected.BulletsInClip)
                    {
                        connector.gunSelected.BulletsNow = connector.gunSelected.BulletsInClip;
                        connector.gunSelected.BulletsMax = countReload - connector.gunSelected.BulletsInClip;
                    }
                    else
                    {
                        connector.gunSelected.BulletsNow = countReload;
                        connector.gunSelected.BulletsMax = 0;
                    }
                    anim.SetBool("reload",true);
                    break;
                case 10://SwordBreaker
                    anim.SetBool("reload", true);
                    break;
                default:
                    break;
            }
            #endregion
        }
        if (connector.isAI) //ako je bot onda kada predje na sniper weapon bira random poziciju snajpera
        {
            SetParams();
            if (connector.gunSelected.Type == 4)
            {
                // The target becomes a sniper position from the manager rather than an enemy, and
                // the bot walks there.
                Player = gManager.GetSniperPosition();//random pozicija snajpera
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
        }
    }


    /// <summary>
    /// Stores the input and passes it to the animator; "move" is false only when both axes are
    /// exactly 0.
    /// </summary>
    public void Move(float hmove, float vmove) 
    {
        h = hmove;
        v = vmove;
        anim.SetFloat("Speed", v);
        anim.SetFloat("Direction", h);
        if (h == v && h == 0)
        {
            anim.SetBool("move", false);
        }
        else
        {
            anim.SetBool("move", true);
        }
    }
    #region Animations
    /// <summary>
    /// Local human locomotion: damped Direction and footstep audio follow CharacterMotorCS's moving
    /// flag, fetched on first use.
    /// </summary>
    private void ReturnToRun()
    {//za pc
        if (Constants.CAN_SHOOT)
        {
            if (charMotor == null)
            {
                charMotor = GetComponent<CharacterMotorCS>();
            }
            bool animate = charMotor.GetisMovingForAnimationController();

            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);

            connector.cameraAudio.WalkOrStop(animate);
        }
    }
    /// <summary>
    /// Infers walking from displacement since the last call, which is a per-frame distance: above
    /// 0.001 units per frame counts as moving, which at 60 fps is 0.06 units per second.
    /// </summary>
    private void ReturnToRunOthers()
    {//za pc
        bool animate = false;
        float vel = Vector3.Distance(oldPos, transform.position);

        anim.SetFloat("deltaPos",vel);
        if (vel > 0.001f)
        {
            animate = true;
        }
        oldPos = transform.position;
        connector.avatar.transform.localPosition = defaultPosition;
        anim.SetBool("move", animate);
        // An owned bot in Chase that did not move this frame gets a new destination, so it does
        // not stay stuck in place.
        if (animate == false && state == State.Chase && connector.isMine)
        {
            if (distancePlayer < attackFromMeleeDistance)
            {
                SetRandomPositionNearMe();
            }
            else
            {
                locationCounter++;
                if (distancePlayer < chaseRange)
                {
                    SetRandomPositionNearEnemy();
                    locationCounter = 0;
                }
                else
                {
                    destinationPoint = player.position;
                    agent.SetDestination(destinationPoint);
                    locationCounter = 0;
                }
                if (locationCounter > 10)
                {
                    destinationPoint = player.position;
                    agent.SetDestination(destinationPoint);
                    locationCounter = 0;
                }
            }
        }
        else
        {//traljav if, da bi era AI isao unstrafe
            // Moving or not chasing: only the Direction blend and footstep audio are updated.
            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);
            connector.cameraAudio.WalkOrStop(animate);
        }
    }
   
    /// <summary>
    /// The gun is swapped at once, but the animator shows weaponType -1 and, for the local player,
    /// CAN_SHOOT stays false until ResetAnim runs 0.8 s later.
    /// </summary>
    public void ChangeWeapon(GunClass gundef)//ovde pozove Weapon(), t atdeta pozove prefab da se zameni u ruci, i vrati type oruzja
    {
        if (!connector.isAI && connector.isMine) Constants.CAN_SHOOT = false; // the local player's flag, not a bot's
        connector.gunSelected = gundef;
        // weaponType -1 together with ChangeWeapon holds the animator in the swap animation. Each
        // call starts its own 0.8 s coroutine, so two quick swaps run ResetAnim twice, both with
        // the latest gunSelected.
        anim.SetInteger("weaponType",-1);
        anim.SetLayerWeight(1, 1);
        anim.SetBool("fire", false);
        anim.SetBool("layerSpecial", true);
        anim.SetBool("ChangeWeapon", true);
        StartCoroutine(ResetAnimCoroutine());
    }

    private IEnumerator ResetAnimCoroutine()
    {
        yield return new WaitForSeconds(0.8f);
        ResetAnim();
    }
    /// <summary>
    /// Poziva se kada veapon state dodje u locomotion, kada zavrsi change animaciju.
    /// </summary>
    public void ResetAnim()
    {
        anim.SetBool("layerSpecial", false);
        anim.SetBool("ChangeWeapon", false);
        anim.SetLayerWeight(1, 0);
        // Reads gunSelected at the moment it runs, then lets the connector swap the held model to
        // match.
        anim.SetInteger("weaponType", connector.gunSelected.Type);
        connector.ChangeWeapon(connector.gunSelected);
        if (!connector.isAI && connector.isMine) Constants.CAN_SHOOT = true;
    }
    /// <summary>
    /// Reload length; ReloadWeapon's layer flags are lowered afterwards.
    /// </summary>
    private IEnumerator EndReloadAnimCoroutine()
    {
        yield return new WaitForSeconds(2.12f);
        ResetReloadAnim();
    }
    /// <summary>
    /// Lowers the reload layer; it does not change "fire" or Constants.CAN_SHOOT.
    /// </summary>
    public void ResetReloadAnim()
    {
        Debug.Log("ResetReloadAnim");
        anim.SetBool("layerSpecial", false);
        anim.SetBool("reload", false);
        Debug.Log("ResetReloadAnim");
        anim.SetLayerWeight(1, 0);
    }
    /// <summary>
    /// Explosion damage around goHitPoz. The radius comes from the object's name: 5 for
    /// "rocket_BMFG" and "Frag_Grenade", 4 for "Grenade_AMO", otherwise 2. Each "Enemy"-tagged
    /// object within that distance, inclusive, except this one, takes damage.
    /// </summary>
    public void ExplosionPosition(GameObject goHitPoz)
    {
        float blastRadius = 2f;
        switch (goHitPoz.name)
        {
            case "rocket_BMFG":
                blastRadius = 5;
                break;
            case "Grenade_AMO":
                blastRadius = 4;
                break;
            case "Frag_Grenade":
                blastRadius = 5;
                break;
        }
        GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in allEnemies)
        {
            if (Vector3.Distance(enemy.transform.position, goHitPoz.transform.position) <= blastRadius && enemy != this.gameObject)
            {
                // Single player uses SendMessage with no team rules; multiplayer applies the same
                // team and guard rules as melee, names the local shooter as the attacker, and
                // calls CallReceiveExplosionHit once per enemy in range.
                if (Constants.IS_SINGLE_PLAYER)
                {
					enemy.transform.SendMessage("GetDamaged", connector.gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }
                else//multiplayer
                {
                    HealthAndDamage HDscript = enemy.transform.GetComponent<HealthAndDamage>();
                    if (!Constants.DEATHMACH)
                    {
                        if (HDscript.myTeam != hDamage.myTeam)
                        {
                            if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                            {
                                if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = Helpers.GetShooter().name;//this bude gazda eksplozije
                                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = Helpers.GetShooter().name;//this bude gazda eksplozije
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                            }
                        }
                    }
                    else
                    {
                        if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                        {
                            if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                            {
                                connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                HDscript.myAttacker = Helpers.GetShooter().name;//this bude gazda eksplozije
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                            }
                        }
                        else
                        {
                            HDscript.myAttacker = Helpers.GetShooter().name;//this bude gazda eksplozije
                            HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                        }
                    }
                    connector.CallReceiveExplosionHit(goHitPoz);
                }
            }
        }
    }
    
    /// <summary>
    /// Plays the death animation and keeps the dead flag for 3.5 s.
    /// </summary>
    public void Die()
    {
        iAmOtherAndDead = true;
        anim.SetBool("Death", true);

        Invoke("IAmOtherAndNotDead", 3.5f);
    }
    private void IAmOtherAndNotDead()
    {
        iAmOtherAndDead = false;
    }
    /// <summary>
    /// Muzzle flash only, for remote copies of weapon types 1–4, 7 and 8; types 5 and 6 and any
    /// others show nothing.
    /// </summary>
    private void AnimShootOthers()
    {
        if (connector.gunSelected != null)
        {
            switch (connector.gunSelected.Type)
            {
                case 1:
                    #region
                    connector.sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    #endregion
                    break;
                case 2:
                    #region
                    connector.sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    #endregion
                    break;
                case 3:
                    #region
                    connector.sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    #endregion
                    break;
                case 4:
                    #region
                    connector.sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    #endregion
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    #region
                    connector.sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    #endregion
                    break;
                case 8:
                    #region
                    connector.sparcleEffect.SetActive(true);
                    Invoke("StopSparcleEffect", 0.15f);
                    #endregion
                    break;
            }
        }
    }
    #endregion
    #region AI methods

    /// <summary>
    /// Turns toward Player about the vertical axis only: zeroing the quaternion's x and z leaves a
    /// yaw-only rotation. It returns early with no target or a zero offset, where LookRotation has
    /// no direction.
    /// </summary>
    private void LookAt()//holla
    {
        var rotation = Vector3.zero;
        if (Player)
        {
            rotation = (Player.position - transform.position);
        }
        if (rotation == Vector3.zero)
        {
            return;
        }
        var direction = Quaternion.LookRotation(rotation);
        direction.x = 0; direction.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, direction, Time.deltaTime * damping);
    }

    private void Chase()
    {
        // Update has already run ReturnToRunOthers this frame; a second run would see no movement.
        if (inAnimation == true)
        {
            inAnimation = false;
        }
        // The agent is given destinationPoint again on every call, so any code that changes
        // destinationPoint takes effect the next time Chase runs.
        agent.SetDestination(destinationPoint);
    }

    private void Attack()
    {
        // The cooldown depends on the weapon: type 4 attacking at Time.time 10 with
        // rangeAttackRepeatTime 1 may attack again after 11. Types 10, 11, 17 and 21 attack, and
        // reset the cooldown, only within their range.
        if (Time.time > attackTime)
        {
            inAnimation = true;
            switch (connector.gunSelected.Type)//Kada igrac uzme pistol ili snajper AI prelazi na automatskiww
            {
                case 4:
                    StartCoroutine(ShootAI());
                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;

                case 1://Hybrid range change weapon to sniper/bomb/futuristicpistol
                    StartCoroutine(ShootAI());
                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case 9://Volt cannon
                    MecanimFire();
                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case 10://Swordbreaker
                    if (distancePlayer < attackFromMeleeDistance)
                    {
                        MecanimFire();
                        attackTime = Time.time + rangeAttackRepeatTime;
                    }
                    break;
                case 11://Flaming KAtana
                    if (distancePlayer < attackFromMeleeDistance)
                    {
                        MecanimFire();
                        attackTime = Time.time + rangeAttackRepeatTime;
                    }
                    break;
                case 17://Ice sickle
                    if (distancePlayer < 40f)
                    {
                        MecanimFire();
                        attackTime = Time.time + rangeElementalAttackRepeatTime;
                        ParticleShoot();
                    }
                    break;
                case 18://Thunder Sword
                    // The thunder sword ignores attackTime; only canShootForTesla limits it.
                    if (canShootForTesla)
                    {
                        canShootForTesla = false;
                        connector.ShootThunderSwordBot();
                        float cooldown = UnityEngine.Random.Range(3f, 8f);
                        float waittimer = UnityEngine.Random.Range(0.25f, 1f);
                        // Blocks further thunder-sword shots for 0.25–1 s plus 3–8 s.
                        StartCoroutine(ShootControllerForTesla(cooldown, waittimer));
                    }
                    break;
                case 20://Chainsaw
                    MecanimFire();
                    attackTime = Time.time + rangeElementalAttackRepeatTime;
                    ParticleShoot();
                    break;
                case 21://SpiderStab
                    if (distancePlayer < 15f)
                    {
                        attackTime = Time.time + rangeAttackRepeatTime;
                        ParticleShoot();
                    }
                    break;
                default:
                    StartCoroutine(ShootAI());
                    attackTime = Time.time + meleeAttackRepeatTimeMin;
                    break;
            }
            inAnimation = false;
        }
    }

    /// <summary>
    /// A ray toward Player of length attackToDealDmg. A body or head hit on anyone but this
    /// character then damages the current Player's HealthAndDamage, not the collider that was hit.
    /// </summary>
    private void ShootRay()
    {
        int layerMask = 1 << 2;
        layerMask = ~layerMask;
        Vector3 forwardedDirection = (Player.position - transform.position);
        if (Physics.Raycast(transform.position, forwardedDirection, out hit, this.attackToDealDmg, layerMask))
        {
            if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject)
            {
                HitEnemy();
            }
            else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject)
            {
                HitEnemyHeadShot();
            }            
        }
    }
    /// <summary>
    /// Ranged bot hit on Player, with the same team and guard rules as the melee path.
    /// </summary>
    public void HitEnemy()
    {
        if (Player != null)
        {
            connector.ShootOverNetwork();

            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
            if (!Constants.DEATHMACH)
            {
                if (HDscript.myTeam != hDamage.myTeam)
                {
                    if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                    {
                        if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                        {
                            connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                            HDscript.myAttacker = transform.name;
                            HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else
                    {
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
            }
            else
            {
                if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                {
                    if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                    {
                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else
                {
                    HDscript.myAttacker = transform.name;
                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                }
            }
        }
        else //ovde je nekim slucajem umro player wiith AI
        {
            gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }
    /// <summary>
    /// Poziva u case 4, kada AI gadja u glavu.
    /// </summary>
    public void HitEnemyHeadShot()
    {
        if (Player != null)
        {
            connector.sparcleEffect.SetActive(true);
            connector.ShootOverNetwork();
            Invoke("StopSparcleEffect", 0.15f);

            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
            if (!Constants.DEATHMACH)
            {
                if (HDscript.myTeam != hDamage.myTeam)
                {
                    if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                    {
                        if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                        {
                            connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                            HDscript.myAttacker = transform.name;
                            HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else
                    {
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
            }
            else
            {
                if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                {
                    if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                    {
                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                        HDscript.myAttacker = transform.name;
                        HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else
                {
                    HDscript.myAttacker = transform.name;
                    HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                }
            }

            gManager.ChickNotification(transform.name + " accomplished head shot");
        }
        else
        {
            gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }

    /// <summary>
    /// Each call makes the bot faster and widens its range: chaseRange 8 becomes 12, then 16.
    /// </summary>
    public void ApplyDamage()
    {
        moveSpeed += 0.2f;
        lookAtDistance = 25.0f;
        chaseRange += 4f;
    }

    /// <summary>
    /// Stops the legacy Animation component on this object and clears the bot's destroyed and
    /// animation flags.
    /// </summary>
    public void ResetMe()
    {
        GetComponent<Animation>().Stop();
        destroyed = false;
        moveSpeed = 5.0f;
        inAnimation = false;
    }
    /// <summary>
    /// A MonoBehaviour method named Reset is also called by the Unity editor when the component is
    /// added or reset.
    /// </summary>
    public void Reset()
    {
        moveSpeed = 5.0f;
        inAnimation = false;
    }

    /// <summary>
    /// One ranged attack: ray, fire animation, weapon audio; inAnimation clears again after
    /// rangeAttackRepeatTime.
    /// </summary>
    private IEnumerator ShootAI()
    {
        this.ShootRay();
        ShootAIAnimation();
        connector.WeaponAudio.StartShooting();

        yield return new WaitForSeconds(rangeAttackRepeatTime);
        inAnimation = false;
    }
    /// <summary>
    /// Poziva se sa animacije u pojedinacnim mashapcima. Podesen field: attackToDealDmg
    /// </summary>
    public void MakeDamageWithDamage()
    {
        // Runs only on the owning client and only while the bot is alive and has a target; any
        // exception, such as a target without HealthAndDamage, is logged and swallowed.
        if (connector.isMine) //promenjeno na master client
        {
            if (destroyed == false)
            {
                if (Player != null)
                {
                    try
                    {
                        HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
                        if (!Constants.DEATHMACH)
                        {
                            if (HDscript.myTeam != hDamage.myTeam)
                            {
                                if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                                {
                                    if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                                    {
                                        connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                        HDscript.myAttacker = transform.name;
                                        HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                    }
                                }
                                else
                                {
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                        }
                        else
                        {
                            if (connector.MyGuardCharConnector) //ovde se zove promena target za sniper bota i ostale botove
                            {
                                if (HDscript.connector != connector.MyGuardCharConnector) //ne mozes sebe da napadnes
                                {
                                    connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.Log("greska" + e.Message);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Melee plays one of four clips picked by Random.Range(0, 4), which yields 0–3; ranged attacks
    /// load the weapon's own audio path. Either way the clip plays as a one-shot.
    /// </summary>
    private void AttackSound(bool melee)
    {
        if (melee)
        {
            int soundIndex = UnityEngine.Random.Range(0, 4);
            switch (soundIndex)
            {
                case 0:
                    GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
                    break;
                case 1:
                    GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip));
                    break;
                case 2:
                    GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip));
                    break;
                case 3:
                    GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip));
                    break;

                default:
                    GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
                    break;
            }
        }
        else
        {
            GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.gunSelected.PathToWeaponAudio, typeof(AudioClip));
        }
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
    }
    #endregion
    /// <summary>
    /// Bot tuning by difficulty: 1 covers animTypes 1, 2, 3, 4, 7, 8, 10, 11, 15 and 16, and 2
    /// covers types 1 and 2. Any other combination keeps the current values.
    /// </summary>
    private void SetParams()
    {//kako se postavljaju parametri za role
        switch (Constants.DIFICULTY)
        {
            case 1://easy
                #region
                switch (connector.animType)
                {
                    case 1: //hibrid
                        #region
                        chaseRange = 6f;
                        moveSpeed = 12.0f;
                        damping = 10.0f;
                        attackToDealDmg = 50.0f;

                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1.0f;
                        lookAtDistance = 25.0f;
                        #endregion
                        break;
                    case 2:
                    case 3:
                    case 7:
                    case 8:
                        #region blaster, mega tron, bow.rifle
                        chaseRange = 15f;
                        moveSpeed = 12.0f;
                        damping = 10.0f;
                        attackToDealDmg = 50.0f;

                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1.0f;
                        lookAtDistance = 25.0f;
                        #endregion
                        break;
                    case 4:
                        #region Sniper
                        // A chaseRange of 0 keeps an easy sniper from ever being within chaseRange
                        // until Chase raises it to 100.
                        chaseRange = 0f;
                        moveSpeed = 12.0f;
                        damping = 10.0f;
                        attackToDealDmg = 100.0f;

                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1.0f;
                        lookAtDistance = 25.0f;
                        #endregion
                        break;
                    case 10://Swordbreaker
                    case 11://Katana
                        #region
                        chaseRange = 2f;
                        moveSpeed = 12.0f;
                        damping = 10.0f;
                        attackToDealDmg = 3.0f;

                        attackFromMeleeDistance = 3.0f;
                        attackFromRangeDistance = 2.0f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1.0f;
                        lookAtDistance = 25.0f;
                        #endregion
                        break;
                    case 15://Tesla gun
                    case 16://LightningGun
                        #region
                        chaseRange = 2f;
                        moveSpeed = 12.0f;
                        damping = 10.0f;
                        attackToDealDmg = 10.0f;
                        meleeAttackRepeatTimeMin = 1f;
                        attackFromMeleeDistance = 1.0f;
                        attackFromRangeDistance = 11.0f;
                        rangeAttackRepeatTime = 1.0f;
                        lookAtDistance = 25.0f;
                        #endregion
                        break;
                    default:
                        break;
                }
                #endregion
                break;
            case 2://hard
                #region
                switch (connector.animType)
                {
                    case 1://hibrid
                        #region
                        lookAtDistance = 25.0f;
                        chaseRange = 8f;
                        moveSpeed = 8.0f;
                        damping = 6.0f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1.0f;
                        #endregion
                        break;
                    case 2:
                        #region
                        lookAtDistance = 25.0f;
                        chaseRange = 8f;
                        moveSpeed = 8.0f;
                        damping = 6.0f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11.0f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1.0f;
                        #endregion //rifle
                        break;
                }
                #endregion
                break;
        }
    }
    /// <summary>
    /// Targets the local shooter.
    /// </summary>
    public void SetShooter()
    {
        Player = Helpers.GetShooter().transform;
    }
    /// <summary>
    /// Called from spetial collider under sniper - so all targeted, chose new and kill sniper.
    /// </summary>
    public void SniperColides(Transform sniperCollider)
    {
        // Reacts only when the collider belongs to the current target: the bot stops, holds Shoot
        // and starts the sniper-target loop.
        if (Player == sniperCollider)
        {
            destinationPoint = transform.position;
            agent.SetDestination(destinationPoint);
            agent.Stop();
            state = State.Shoot;

            MecanimFire();//pri napadu na sniper-a, ugasi idle lag
            // Started by name so MovePlayerToStartingPos can stop it by name; each start adds
            // another loop.
            StartCoroutine("ChangeSniperTarget");
        }
    }
    /// <summary>
    /// Every 1.5 s, unless in the shop, paused or without an agent, and only when not already
    /// aiming, asks for a sniper-visible enemy and starts aiming at it.
    /// </summary>
    private IEnumerator ChangeSniperTarget()
    {
        while (true)
        {
            if (gManager.inShop || gManager.paused || agent == null)
            {

            }
            else if (inRotation == false)
            {
                GameObject enemy = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
                if (enemy != null)
                {
                    //holla
                    Player = enemy.transform;
                    inRotation = true;
                    StartCoroutine(AIShootOnEnemy());
                }
            }

            yield return new WaitForSeconds(1.5f);
            
        }
    }
    /// <summary>
    /// Uvek proverava ugao sniper igraca i protivnika, kad je manji od 10 puca.
    /// </summary>
    private IEnumerator AIShootOnEnemy()
    {
        // Re-checked at each end of frame: once the facing error is under 10°, it casts from
        // cameraFPS toward the target's "Teme" child. A hit whose parent is Player deals damage,
        // and any other hit ends the aim; no hit keeps aiming.
        while (inRotation)
        {
            if (Player != null)
            {
                LookAt();
                float angle = Vector3.Angle(Player.position - transform.position, transform.forward);
                if (angle < 10)
                {
                    int layerMask = 1 << 2;
                    layerMask = ~layerMask;
                    Ray ray = new Ray(connector.cameraFPS.transform.position, (Player.transform.FindChild("Teme").transform.position - connector.cameraFPS.transform.position).normalized);
                    Debug.DrawRay(connector.cameraFPS.transform.position, ((Player.transform.position - connector.cameraFPS.transform.position)) * 50, Color.blue);
                    if (Physics.Raycast(ray, out hit, this.attackToDealDmg, layerMask))
                    {
                        if (hit.transform.parent == Player)
                        {
                            connector.sparcleEffect.SetActive(true);
                            connector.ShootOverNetwork();
                            Invoke("StopSparcleEffect", 0.15f);

                            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
                            // No guard handling here: outside deathmatch only enemies of another
                            // team are damaged.
                            if (!Constants.DEATHMACH)
                            {
                                if (HDscript.myTeam != hDamage.myTeam)
                                {
                                    HDscript.myAttacker = transform.name;
                                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(transform, Player.transform), GetComponent<NetworkView>().viewID.ToString());
                            }
                            inRotation = false;
                        }
                        else//igrac se pomerio, nema sta da se puca
                        {
                            inRotation = false;
                        }
                    }
                }
            }
            else
            {
                inRotation = false;
            }

            yield return new WaitForEndOfFrame();
        }
    }
    #region Spawning

    //----------------------------------SPANWING------------------------------------------------

    public void RespawnPlayer()
    {
        foreach (SkinnedMeshRenderer smr in connector.avatarMeshes)
        {
            smr.enabled = true;
        }
        GameObject heldWeapon = connector.CheckHand(connector.gunSelected.NameStatic);
        if (heldWeapon != null)
        {
            heldWeapon.SetActive(true);
        }
        isEnemyInWay = false;

        hDamage.SetMaxHealth();

        connector.weapons[2] = GunDefinition.ShooseAIWepon();
        ChangeWeapon(connector.weapons[2]);
        if (connector.animType != 4)
        {
            // Sniper bots keep their current target; others pick a new enemy.
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
        if (connector.isMine)
        {
            state = State.Chase;
        }

        if (Player != null)
        {
            destinationPoint = Player.position;
            agent.SetDestination(destinationPoint);
        }
        destroyed = false;
    }

    /// <summary>
    /// Hides the bot, marks it destroyed, stops its movement and sniper loop, and moves it to the
    /// farthest spawn point the manager finds.
    /// </summary>
    public void MovePlayerToStartingPos()
    {
        foreach (SkinnedMeshRenderer smr in connector.avatarMeshes)
        {
            smr.enabled = false;
        }
        GameObject heldWeapon = connector.CheckHand(connector.gunSelected.NameStatic);
        if (heldWeapon != null)
        {
            heldWeapon.SetActive(false);
        }
        destroyed = true;
        destinationPoint = transform.position;
        agent.SetDestination(destinationPoint);
        inRotation = false;
        StopCoroutine("ChangeSniperTarget");
        transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);

        // The respawn is only scheduled while there are fewer than 7 network connections.
        if (Network.connections.Length < 7)
        {
            Invoke("RespawnPlayer", 1.5f);
        }
    }
    /// <summary>
    /// A joining enemy becomes the target only when there is none.
    /// </summary>
    public void EnemyJoined(Transform enemy)
    {
        if (Player == null)
        {
            Player = enemy;
        }
    }
    /// <summary>
    /// Retargets only when the leaving enemy was the current target.
    /// </summary>
    public void EnemyLeaved(Transform enemy)
    {
        if (Player == enemy)
        {
            Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }
    /// <summary>
    /// The replacement search excludes the dead player's transform, passed as the first argument,
    /// rather than this one. The kill feed reports a suicide when the attacker and victim names
    /// match.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker)
    {
        Transform deadPlayer = gManager.GetPlayerFromNetViewID(netviewId);
        if (deadPlayer == Player)
        {
            Player = gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector, hDamage.myTeam);
            isEnemyInWay = false;
        }

        if (destroyedPlayer == attacker)
        {
            gManager.GlobalNotification(destroyedPlayer + " suicide", true);
        }
        else
        {
            gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
        }
    }
    #endregion

    #region IAnimConnector implementation methods
    /// <summary>
    /// Clones the UI camera and splits the screen: the original covers the left half and the clone
    /// starts at the horizontal middle.
    /// </summary>
    private void CreateVRCamera()//ovu funkciju poziva coroutina NewVRCam
    {
        Camera ui_camera = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
        GameObject cloneObject = Instantiate(ui_camera.gameObject);//kloniraj ui kameru
        cloneObject.transform.parent = ui_camera.transform.parent;
        cloneObject.transform.position = ui_camera.gameObject.transform.position;
        Camera cloneCamera = cloneObject.GetComponent<Camera>();

        cloneCamera.CopyFrom(ui_camera);

        ui_camera.rect = new Rect(0, 0, 0.5f, 1);
        cloneCamera.rect = new Rect(0.5f, 0, 1, 1);
    }
    /// <summary>
    /// Builds the VR camera pair at once if the HUD's parent is active, otherwise polls at each end
    /// of frame until it is.
    /// </summary>
    private IEnumerator NewVRCam()
    {
        GameObject hudParent = gManager.pnlHud.transform.parent.gameObject;
        if (hudParent.activeInHierarchy)
        {
            CreateVRCamera();
        }
        else
        {
            while (!hudParent.activeInHierarchy)
            {
                yield return new WaitForEndOfFrame();
            }
            CreateVRCamera();
        }
    }

    /// <summary>
    /// Entry point that also supplies the avatar, taking the Animator from it before running
    /// Initialize.
    /// </summary>
    public void SetAnimsOnAvatar(GameObject goAvatar,CharConnector con)//Loadanje prefaba i inicijalizacija anim-a
    {
        anim = goAvatar.GetComponent<Animator>();
        initialized = true;
        connector = con;
        Initialize();
    }
    public void PlayAnimation()
    {

    }

    public void CameraFPSOnOff(bool cameraOn)
    {
        connector.cameraFPS.enabled = cameraOn;
    }

    /// <summary>
    /// Started by name, so it can be stopped the same way.
    /// </summary>
    private void CreateVRCameraOrWait()
    {
        StartCoroutine("NewVRCam");
    }

    public Transform GetPlayer()
    {
        return Player;
    }

    #endregion

    #region Mega metode, napadi, reloadovi...
    /// <summary>
    /// Common start of every fire animation; EndShoot, ResetHitAnim and ShootOver undo these three
    /// settings.
    /// </summary>
    private void MecanimFire()
    {        
        anim.SetLayerWeight(1, 1);
        anim.SetBool("fire", true);
        anim.SetBool("layerSpecial", true);
    }

    /// <summary>
    /// Handler for gManager.shootEnabled on human characters; false means the button was released,
    /// which stops the fire layer unless the current animation must finish.
    /// </summary>
    public void ShootOver(bool shootOver)
    {
        if (shootOver == false)
        {
            if (CanInteruptAnimationWhenButtonIsReleased())
            {
                anim.SetBool("fire", false);

                anim.SetBool("layerSpecial", false);
                anim.SetLayerWeight(1, 0);
            }
        }
    }


    /// <summary>
    /// Svi njegovi animatori, mogu se ispuniti
    /// </summary>
    /// <returns></returns>
    private bool CanInteruptAnimationWhenButtonIsReleased()
    {
        // True only when neither a reload nor a weapon swap is playing and the animType is not a
        // blade (10) or a bow (6).
        if (anim.GetBool("reload") == false && anim.GetBool("ChangeWeapon") == false //da se ne pokvari animacija za promenu male ili reload blade
            && connector.animType != 10 //blade se ne prekida iz strem-a , kad se preseca nunchak i switch, ostali se mogu uvek poremetiti
            && connector.animType != 6 //bow se ne prekida u stream-u, ostali se mogu
            )
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Used for Knife, Katana, Bow at the moment. Diff value for each one.
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator ResetHitAnimCoroutine(float time)
    {
        yield return new WaitForSeconds(time);

        ResetHitAnim();
    }
    public void ResetHitAnim()
    {
        anim.SetBool("fire", false);
        anim.SetBool("layerSpecial", false);
        anim.SetLayerWeight(1, 0);
    }
    #endregion

    /// <summary>
    /// Disabling the component stops Update; coroutines started on it keep running, since Unity
    /// stops them only when the GameObject is deactivated.
    /// </summary>
    public void StopMonster()
    {
        this.enabled = false;
    }

    /// <summary>
    /// Keeps the thunder sword closed for waitTimer and then timer seconds, e.g. 0.5 s plus 5 s,
    /// then reopens it.
    /// </summary>
    private IEnumerator ShootControllerForTesla(float timer, float waitTimer)
    {
        yield return new WaitForSeconds(waitTimer);
        canShootForTesla = false;
        yield return new WaitForSeconds(timer);
        canShootForTesla = true;
    }

    /// <summary>
    /// Game-state switch: stop disables this component and the agent; resume re-enables the
    /// component and gives the agent back only to bots this client owns.
    /// </summary>
    private void StartStopMe(bool stop)
    {
        if(stop)
        {
            enabled = false;
            agent.Stop();
            agent.enabled = false;
        }
        else
        {
            enabled = true;
            if(connector.isMine && connector.isAI)
            {
                agent.enabled = true;
            }
        }
    }
}
