/*
 * Drives one networked character's Mecanim animation and weapon firing. For a bot owned by this
 * client, it also runs a chase, shoot, wait and follow state machine on a NavMeshAgent. Setup goes
 * through StartFromCharConnector or SetAnimsOnAvatar, which set initialized and call Initialize;
 * Update does nothing before that. Human characters pass input through Move, Shoot, ReloadWeapon
 * and ChangeWeapon, which set Animator parameters and call the shared CharConnector and
 * GameManager for audio, effects and network sync. Bots keep an enemy target (Player) and a
 * guarded ally (GuardingTarget), and Update moves them between states each frame, while Attack,
 * ShootAI and the sniper coroutines deal damage through HealthAndDamage.JustHited. The static
 * Constants.CAN_SHOOT flag is shared with the rest of the game and toggled around weapon swaps and
 * reloads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GuardMecanim : MonoBehaviour, IAnimConnector
{

    /// <summary>
    /// Source of gManager, hDamage, animType, gunSelected, weapons and the effect objects. It is
    /// set by the start methods, or looked up on this object in Initialize when still null.
    /// </summary>
    private CharConnector connector;
    /// <summary>
    /// Reach limit for HitByMelee. A hit deals damage only when closer than this, even if the ray
    /// length attackToDealDmg is longer.
    /// </summary>
    float maxDistance = 2.0f;

    float distance;
    bool jumping;

    /// <summary>
    /// Pool that ParticleShoot draws thrown projectiles from. It is found once in Start by a scene
    /// search.
    /// </summary>
    BombPool allBombs;

    private State state;
    private CharacterState _characterState;

    public bool rotateHead;
    /// <summary>
    /// Local offset the avatar child is snapped back to on every ReturnToRunOthers call, which
    /// undoes any drift of the model.
    /// </summary>
    private Vector3 defaultPosition = new Vector3(0, -0.75f, 0);

    [HideInInspector]
    public Animator anim;

    AnimatorStateInfo currentBaseState;
    AnimatorStateInfo type1Layer;

    public SkinnedMeshRenderer[] avatarMeshes;
    private GameManager gManager;

    public GameObject weaponGameObject;

    private GameObject rocketPrefab;
    /// <summary>
    /// Grenade pool for animType 8. Shoot builds it with ten objects while the array is empty.
    /// </summary>
    public GameObject[] rocket;

    private Transform roketTransform;

    /// <summary>
    /// Set by Die for 3.5 seconds. While it is true, Update skips movement animation for remote
    /// human characters.
    /// </summary>
    public bool iAmOtherAndDead;

    private bool isEnemyInWay;
    private bool inRotation;

    private bool destinationRun;
    /// <summary>
    /// Current NavMeshAgent goal. Many branches compare the distance to it against 1.2 units to
    /// decide the bot has arrived and needs a new point.
    /// </summary>
    private Vector3 destinationPoint;

    /// <summary>
    /// True between MovePlayerToStartingPos and RespawnPlayer. It blocks chasing, shooting and
    /// MakeDamageWithDamage.
    /// </summary>
    public bool destroyed;

    private GameObject bulletPrefab;
    private GameObject bulletSpawn;
    private HealthAndDamage hDamage;

    CharacterMotorCS charMotor;

    private NavMeshAgent agent;
    /// <summary>
    /// Scratch raycast result shared by DidIHitEnemy, ShootRay and AIShootOnEnemy; each writes it
    /// before reading it.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Current enemy target for a bot. Many methods reassign it, and Update runs the combat states
    /// only while it is non-null.
    /// </summary>
    public Transform player;

    /// <summary>
    /// Raised by Attack while an attack is issued. Chase and ShootAI clear it; Chase and the state
    /// machine skip movement while it is set.
    /// </summary>
    private bool inAnimation;

    /// <summary>
    /// Playback rate forced on the Animator each frame for human characters; 1.5 plays clips 50
    /// percent faster.
    /// </summary>
    private float animSpeed = 1.5f;
    /// <summary>
    /// Animator.StringToHash ids for a parameter and two full-path states, computed once when the
    /// component is created.
    /// </summary>
    private int jumpHash = Animator.StringToHash("Jump");
    private int runStateHash = Animator.StringToHash("Base Layer.Run");
    private int shootType1StateHash = Animator.StringToHash("UpperBody.Fire");


    /// <summary>
    /// Gate for thunder sword bots in Attack, toggled by ShootControllerForTesla.
    /// </summary>
    private bool canShootForTesla = true;

    private float v;
    private float h;
    /// <summary>
    /// Smoothed toward 1 or 0 in Update at a rate set by lookSmoother, depending on rotateHead.
    /// </summary>
    private float lookWeight;
    private float lookSmoother = 3f;
    private Transform targetHeadLooking;
    /// <summary>
    /// Index into gManager.allMaterialForEggs for the egg skin. ParticleShoot uses it for the shot
    /// and then rolls a new one.
    /// </summary>
    private int EggRandomSkinIndex;
    /// <summary>
    /// Update does nothing until a start method sets this.
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Plain wrapper over player. Assigning null makes an owned bot fall back to its guard logic in
    /// Update.
    /// </summary>
    public Transform Player
    {
        get { return player; }
        set { player = value; }
    }

    public Transform guardingTarget;

    /// <summary>
    /// Assigning a target links both sides: the target's CharConnector records this guard, and this
    /// connector stores the target's connector as MyGuardCharConnector, which the damage methods
    /// use to spare it. Assigning null only clears the field and leaves any earlier link in place.
    /// </summary>
    public Transform GuardingTarget
    {
        get { return guardingTarget; }
        set
        {
            guardingTarget = value;
            if (!guardingTarget) { return; }

            guardingTarget.GetComponent<CharConnector>().SetMyGuard(connector);
            connector.MyGuardCharConnector = guardingTarget.GetComponent<CharConnector>();
        }
    }

    /// <summary>
    /// Position at the previous ReturnToRunOthers call. It starts at the origin, so the first call
    /// measures from there and usually reports movement.
    /// </summary>
    private Vector3 oldPos = Vector3.zero;
    private Vector3 lastPos = Vector3.zero;
    private Vector3 moveDirection = Vector3.zero;
    private int locationCounter = 0;
    /// <summary>
    /// Distance to Player, refreshed each bot frame in Update (distance to GuardingTarget in
    /// Follow). Attack, CheckIfPlayerInMyWay and ReturnToRunOthers read it.
    /// </summary>
    public float distancePlayer;

    private float lookAtDistance = 25f;
    /// <summary>
    /// Radius for chase decisions and random wandering. SetParams may change it, the Chase state
    /// sets it to 100 whenever there is a target, and ApplyDamage adds 4.
    /// </summary>
    private float chaseRange = 8f;
    /// <summary>
    /// Time.time before which Attack does nothing. Each attack pushes it forward by the repeat time
    /// of the weapon type.
    /// </summary>
    private float attackTime;

    private float moveSpeed = 8f;
    /// <summary>
    /// Slerp rate for LookAt. At 2 with a 0.02 second frame, the bot turns 4 percent of the
    /// remaining angle per call.
    /// </summary>
    private float damping = 2f;
    /// <summary>
    /// Distance under which a bot counts the target as in melee reach. It decides weapon swaps,
    /// repositioning and whether types 10 and 11 may strike.
    /// </summary>
    private float attackFromMeleeDistance = 2.0f;
    private float attackFromRangeDistance = 11f;
    /// <summary>
    /// Cooldowns in seconds for Attack. The melee value is used for types without their own case,
    /// the range value for most listed types, and the elemental value for types 17 and 20.
    /// </summary>
    private float meleeAttackRepeatTimeMin = 0.8f;
    private float meleeAttackRepeatTimeMax = 1.1f;
    private float rangeAttackRepeatTime = 1f;
    private float rangeElementalAttackRepeatTime = 2.2f;
    /// <summary>
    /// Ray length for melee, ShootRay and sniper shots. On difficulty 1, SetParams sets it to 50,
    /// 100, 3 or 10 depending on the weapon.
    /// </summary>
    public float attackToDealDmg = 3f;

    private float distanceToDestination;

    /// <summary>
    /// Caches the first BombPool in the scene for ParticleShoot.
    /// </summary>
    private void Start()
    {
        this.allBombs = FindObjectOfType<BombPool>();     
    }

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


    /// <summary>
    /// One of two entry points. initialized is set before Initialize, so Update starts running on
    /// the next frame; anim is left as it is, unlike in SetAnimsOnAvatar.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon)
    {
        initialized = true;
        connector = cCon;
        Initialize();
    }

    /// <summary>
    /// Wires the component to the game manager and sets up the NavMeshAgent by role. The finished
    /// handler is subscribed before IsGameFinished is checked, so a match that already ended stops
    /// the component at once and later changes still arrive. For bots, SetMyGuardingTarget runs
    /// last and overrides the Chase or Wait set above with Follow or Wait, depending on whether a
    /// Player-tagged object exists.
    /// </summary>
    private void Initialize()
    {
        if (connector == null)
        {
            connector = transform.GetComponent<CharConnector>();
        }
        agent = transform.GetComponent<NavMeshAgent>();

        gManager = connector.gManager;
        hDamage = connector.hDamage;

        gManager.onGameIsFinished += this.StartStopMe;

        if (gManager.IsGameFinished)
        {
            this.StartStopMe(true);
        }

        // A human character listens for fire-button release through shootEnabled. In multiplayer
        // its agent is disabled, so the agent does not move it.
        if (!connector.isAI)
        {
            gManager.shootEnabled += this.ShootOver;

            if (!Constants.IS_SINGLE_PLAYER)
            {
                agent.enabled = false;
            }
            // Among human characters, only the owner's copy loads the rocket prefab.
            if (connector.isMine)
            {
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
            }
        }
        else
        {
            // init agent only if it's Multiplayer
            if (!Constants.IS_SINGLE_PLAYER)
            {
                agent = transform.GetComponent<NavMeshAgent>();
            }

            // A bot owned by another client stays passive with its agent off, so only the owner's
            // copy navigates.
            if (!connector.isMine)
            {
                state = State.Wait;
                agent.enabled = false;
            }
            else
            {
                agent.enabled = true;
                bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
            }

            if (connector.isMine)
            {
                state = State.Chase;
            }
        }

        if (connector.isAI)
        {
            // Time.deltaTime is a small value, so Time.time passes it almost at once and the first
            // Attack can fire straight away.
            attackTime = Time.deltaTime;
            SetParams();

            // These handlers, like the two above, are removed again in OnDestroy.
            gManager.enemyArrived += this.EnemyJoined;
            gManager.enemyDisconnected += this.EnemyLeaved;
            this.SetMyGuardingTarget();
        }
    }

    /// <summary>
    /// Keeps an existing GuardingTarget. Otherwise it takes the first object tagged Player, which
    /// the setter then links to this guard; with no such object the bot waits.
    /// </summary>
    public void SetMyGuardingTarget() {
        if (!GuardingTarget)
        {
            GameObject guarded = GameObject.FindGameObjectWithTag("Player");
            GuardingTarget = guarded ? guarded.transform : null;
        }
        state = (!GuardingTarget) ? State.Wait : State.Follow;
    }

    /// <summary>
    /// Fires the selected weapon for the local character. MecanimFire runs first for every type,
    /// then animType chooses the network, audio, effect and projectile work. Values with no case,
    /// such as 5, 9 or 12, get only that animation.
    /// </summary>
    public void Shoot()
    {
        MecanimFire();
        switch (connector.animType)
        {
            case 1:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                this.connector.sparcleEffect.SetActive(true);
                // StopSparcleEffect cancels every pending call when it runs. Shots at 0 and 0.1
                // seconds therefore turn the flash off at 0.15 seconds, and the call due at 0.25
                // never happens.
                this.Invoke("StopSparcleEffect", 0.15f);

                // GetClip returns null when the legacy Animation has no clip by that name, so
                // weapons without a Shoot clip skip playback.
                if (connector.animWeapon.GetClip("Shoot") != null)
                {
                    connector.animWeapon.Play("Shoot");
                }
                Debug.Log("Pucam iz blastera");
                break;
            case 2:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                this.connector.sparcleEffect.SetActive(true);
                this.Invoke("StopSparcleEffect", 0.15f);
                break;
            case 3:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                this.connector.sparcleEffect.SetActive(true);
                this.Invoke("StopSparcleEffect", 0.15f);
                break;
            case 4:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                anim.SetBool("fire", true);
                // The flash shows only while the game manager reports the sniper view as not
                // visible. The two named rifles hide the sniper view after a shot; any other
                // type-4 gun re-enables shooting through the game manager instead.
                if (!gManager.IsSniperVisibleForSparkle())
                {
                    this.connector.sparcleEffect.SetActive(true);
                    this.Invoke("StopSparcleEffect", 0.15f);
                }
                if (connector.gunSelected.NameStatic == "AWP" || connector.gunSelected.NameStatic == "SniperX")
                {
                    gManager.HideSniper();
                }
                else
                {
                    gManager.CallCanShootFromCharacter();
                }
                break;
            case 6:
                //Dual Knife
                anim.SetBool("fire", true);
                break;
            case 7:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                gManager.AutomaticShootFromCharacter();
                this.connector.sparcleEffect.SetActive(true);
                this.Invoke("StopSparcleEffect", 0.15f);
                break;
            case 8:
                connector.ShootOverNetwork();
                connector.WeaponAudio.StartShooting();
                // The grenade pool is built on the first type-8 shot: ten inactive copies under a
                // new empty holder, placed at the launcher's vrh transform.
                if (rocket.Length == 0)
                {
                    GameObject holderRoket = new GameObject();
                    if (rocketPrefab == null)
                    {
                        rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
                    }

                    roketTransform = this.connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;

                    rocket = new GameObject[10];

                    for (int i = 0; i < 10; i++)
                    {
                        rocket[i] = Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);

                        rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(this.connector);
                        rocket[i].transform.parent = holderRoket.transform;
                        rocket[i].SetActive(false);
                        rocket[i].name = "Grenade_AMO";
                    }
                }

                // Finds the first inactive grenade. j starts at -1 so the first increment checks
                // index 0. If indices 0 to 9 are all active, j is reset to -1 and nothing is
                // launched; with 0 to 2 active and 3 idle, j ends at 3.
                int j = -1;
                bool searchDone = false;

                do
                {
                    j++;
                    if (!rocket[j].activeInHierarchy)
                    {
                        searchDone = true;
                    }

                    if (j == 9 && !searchDone)
                    {
                        searchDone = true;
                        j = -1;
                    }

                } while (!searchDone);

                if (j >= 0)
                {
                    rocket[j].transform.position = roketTransform.position;
                    rocket[j].transform.rotation = roketTransform.rotation;
                    rocket[j].SetActive(true);
                    // Velocity is cleared before the push so a reused grenade keeps no speed from
                    // its last flight. The 1000 is applied as a force along the muzzle's forward
                    // axis.
                    rocket[j].GetComponent<Rigidbody>().velocity = Vector3.zero;
                    rocket[j].GetComponent<Rigidbody>().AddForce(roketTransform.forward * 1000.0f);
                }

                gManager.AutomaticShootFromCharacter();
                break;
            case 10:
                // relaxState is cleared now, and ResetHitAnimCoroutine drops the fire pose after
                // one second.
                anim.SetBool("relaxState", false);
                connector.ShootOverNetwork();
                StartCoroutine(this.ResetHitAnimCoroutine(1f));
                break;
            case 11:
                //Laser_Pulse
                connector.ShootOverNetwork();
                gManager.AutomaticShootFromCharacter();
                anim.SetBool("fire", true);
                Debug.Log("Pucam iz sake");
                break;
            case 15:
                //Tesla Gun
                connector.ShootTesla();
                break;
            case 16:
                //Lightning Gun
                connector.ShootLightning();
                break;
            case 17:
                //Element Gun
                connector.ShootOverNetwork();
                anim.SetBool("fire", true);
                break;
            case 18:
                //Arc Lightning (WeaponType 18 - ThunderSword)
                //Animation state is called in other part of the script because
                //of timer and because the attack is separate for pressing and 
                //releasing button (not the case for the other weapon types)
                connector.ShootThunderSword();
                break;
            // Both types share the fire animation and weapon audio, with no network call here.
            case 20:
            case 21:
                anim.SetBool("fire", true);
                connector.WeaponAudio.StartShooting();
                break;
        }
    }

    /// <summary>
    /// Throws a copy of bulletSpawn. The copy gets a new Rigidbody and a forward force of 900,
    /// while the held original is hidden until EndShoot shows it again for type 6 with bullets
    /// left.
    /// </summary>
    public void BombShoot()
    {
        GameObject egg = Instantiate(this.bulletSpawn, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
        
        // Layer 0 is Unity's Default layer, so the copy's vrh child leaves whatever layer the held
        // object used.
        egg.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
        bulletSpawn.SetActive(false);
        
        // Instantiate appends the seven characters (Clone) to the name, and removing the last
        // seven restores it, for example Egg(Clone) becomes Egg.
        egg.name = egg.name.Remove(egg.name.Length - 7);
        egg.SetActive(true);
        egg.GetComponent<WeaponBehaviour>().enabled = true;
        egg.GetComponent<WeaponBehaviour>().SetAnimController(connector);
        egg.AddComponent<Rigidbody>();
        egg.GetComponent<Rigidbody>().velocity = Vector3.zero;
        egg.GetComponent<Rigidbody>().AddForce(egg.transform.forward * 900.0f);

        gManager.CallCanShootFromCharacter();

    }

    /// <summary>
    /// Fires a pooled throwable. The aim comes from the camera when this object is the local
    /// shooter, and from the Player target otherwise. BombPool.GetBomb places the projectile at the
    /// connector's bullet spawn, and SetupAndShootLocal launches it. For the Egg weapon, the held
    /// egg's material is set to EggRandomSkinIndex around the shot and then rolled again for the
    /// next throw.
    /// </summary>
    public void ParticleShoot()
    {
        Ray ray;
        RaycastHit hit;
        // Mask of all layers except layer 2, Unity's built-in Ignore Raycast layer.
        int hitLayerMask = (1 << 2);
        hitLayerMask = ~hitLayerMask;

        bool dropable = false;

        Vector3 shootDirection = Vector3.zero;
        Vector3 targetPoint = Vector3.zero;

        if (this.gameObject == Helpers.GetShooter())
        {
            // The first-person view aims through the screen centre; the third-person camera aims
            // at the accuracy-spread spot supplied by the game manager.
            if (!Constants.TPS_CAMERA)
            {
                GameObject goCamera = Helpers.GetMainCameraGO();
                ray = goCamera.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
            }
            else {
                Camera tpsCamera = Helpers.GetMainCameraGO().transform.Find("Camera_TPS").GetComponent<Camera>();
                ray = tpsCamera.ScreenPointToRay(gManager.GetSpotByAccuracy());
            }
        }
        else
        {
            ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
            dropable = true;
        }

        if (!dropable)
        {
            if (Physics.Raycast(ray, out hit, 1000, hitLayerMask))
            {
                // Hits tagged Untagged or Elemental Bullet leave targetPoint at Vector3.zero, as
                // does a ray that hits nothing within 1000 units.
                if (hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet")
                {
                    targetPoint = hit.point;
                }
            }
            shootDirection = Helpers.GetMainCameraGO().transform.eulerAngles;
        }
        else
        {
            // A bot aims at its target and throws along its own facing, so player has to be set
            // when a bot reaches this line.
            targetPoint = player.position;
            shootDirection = this.transform.eulerAngles;
        }

        string idPar = this.transform.GetComponent<NetworkView>().viewID.ToString();

        GameObject bomb;

        GameObject eggPocket = connector.CheckHand(connector.gunSelected.NameStatic);
        if (eggPocket != null && connector.gunSelected.NameStatic == "Egg")
        {
            eggPocket.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(this.EggRandomSkinIndex);
        }

        bomb = this.allBombs.GetBomb(this.allBombs.GetThrowableID(connector.gunSelected.ID), connector.bulletSpawn.transform.position, shootDirection, targetPoint, idPar, this.EggRandomSkinIndex);
        if (eggPocket != null && connector.gunSelected.NameStatic == "Egg")
        {
            eggPocket.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(this.EggRandomSkinIndex);
        }
        
        // setup for local eggs (on every player)
        if (bomb != null)
        {
            WeaponBehaviour currentBehaviour = bomb.GetComponent<WeaponBehaviour>();

            // Setup runs on every client for its local copy. SetEnviroLocal applies only to bombs
            // whose behaviour has force off, and it receives whether this client owns the thrower.
            this.allBombs.SetupAndShootLocal(bomb, currentBehaviour.weaponType, this.EggRandomSkinIndex, connector);
            
            if (!currentBehaviour.force)
            {
                currentBehaviour.SetEnviroLocal(connector.isMine);
            }
        }       
        connector.WeaponAudio.StartShooting();

        if (eggPocket != null && connector.gunSelected.NameStatic == "Egg")
        {
            // Random.Range with int bounds excludes the upper bound, so with four egg materials
            // the next index is 0 to 3.
            this.EggRandomSkinIndex = UnityEngine.Random.Range(0, gManager.allMaterialForEggs.Count);

            eggPocket.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(this.EggRandomSkinIndex);
        }
    }

    //--------hit melee------
    public void HitByMelee()
    {

        // Casts from the main camera at the accuracy spot up to attackToDealDmg, but damages only
        // within maxDistance; with the defaults 3 and 2, a hit at 2.5 units does nothing. Objects
        // tagged Enemy get GetDamaged by SendMessage, while other players and TemeColider hits go
        // through HealthAndDamage.JustHited.
        RaycastHit hit;
        Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());

        if (Physics.Raycast(ray, out hit, attackToDealDmg))
        {
            if (hit.transform.tag == "Enemy")
            {
                distance = hit.distance;
                if (distance < maxDistance)
                {
                    hit.transform.SendMessage("GetDamaged", connector.gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject)
            {
                distance = hit.distance;
                if (distance < maxDistance)
                {
                    HealthAndDamage HDscript = hit.transform.GetComponent<HealthAndDamage>();

                    // Team games skip hits on the same team; in DEATHMACH every other player can
                    // be hit. With a MyGuardCharConnector, a hit on that guard does nothing, and
                    // any other hit first calls ExecuteDeffend on the guard with the victim's id.
                    // Without a guard the hit lands directly. ExplosionPosition, HitEnemy,
                    // HitEnemyHeadShot and MakeDamageWithDamage repeat this pattern.
                    if (!Constants.DEATHMACH)
                    {
                        if (HDscript.myTeam != hDamage.myTeam)
                        {
                            if (!!this.connector.MyGuardCharConnector)
                            {
                                if (HDscript.connector != this.connector.MyGuardCharConnector)
                                {
                                    this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = this.transform.name;
                                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = this.transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                    else
                    {
                        if (!!this.connector.MyGuardCharConnector)
                        {
                            if (HDscript.connector != this.connector.MyGuardCharConnector)
                            {
                                this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                HDscript.myAttacker = this.transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                        else
                        {
                            HDscript.myAttacker = this.transform.name;
                            HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                }
            }
            else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject)
            {
                distance = hit.distance;
                if (distance < maxDistance)
                {
                    HealthAndDamage HDscript = hit.transform.parent.GetComponent<HealthAndDamage>();


                    if (!Constants.DEATHMACH)
                    {
                        if (HDscript.myTeam != hDamage.myTeam)
                        {
                            if (!!this.connector.MyGuardCharConnector)
                            {
                                if (HDscript.connector != this.connector.MyGuardCharConnector)
                                {
                                    this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                    HDscript.myAttacker = this.transform.name;
                                    HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = this.transform.name;
                                HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                    }
                    else // there is only one team start (every man for him self)
                    {
                        if (!!this.connector.MyGuardCharConnector)
                        {
                            if (HDscript.connector != this.connector.MyGuardCharConnector)
                            {
                                this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);
                                HDscript.myAttacker = this.transform.name;
                                HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                        else
                        {
                            HDscript.myAttacker = this.transform.name;
                            HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(Helpers.GetShooter().transform, hit.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    // The notification is raised for every TemeColider hit within maxDistance,
                    // whether or not the team and guard checks let damage through.
                    gManager.ChickNotification("Head Shot!");
                }
            }

        }
    }


    /// <summary>
    /// Returns the Animator to its relaxed pose after a shot: fire, ChangeWeapon and layerSpecial
    /// off, and layer 1 weight at 0. For type 6 with bullets left, the held bulletSpawn that
    /// BombShoot hid is shown again.
    /// </summary>
    public void EndShoot()
    {
        anim.SetBool("fire", false);

        anim.SetBool("ChangeWeapon", false);
        anim.SetBool("layerSpecial", false);
        this.anim.SetLayerWeight(1, 0);

        anim.SetBool("relaxState", true);

        Debug.Log("EndShoot");
        if (connector.gunSelected.Type == 6 && connector.gunSelected.BulletsNow > 0)
        {
            this.bulletSpawn.SetActive(true);
        }
        this.connector.WeaponAudio.StopShooting();

    }

    /// <summary>
    /// Cancels the other queued calls before hiding the flash, so overlapping Invoke calls collapse
    /// into the earliest one.
    /// </summary>
    private void StopSparcleEffect() {
        this.CancelInvoke("StopSparcleEffect");
        this.connector.sparcleEffect.SetActive(false);
    }

    /// <summary>
    /// Blocks firing through the global CAN_SHOOT flag and plays reload on layer 1. After 2.12
    /// seconds, ResetReloadAnim clears layerSpecial, reload and the layer weight.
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

    /// <summary>
    /// Human characters only update animation and footstep audio here. Bots run ReturnToRunOthers
    /// every frame and, on the owning client while the match is live, the state machine below.
    /// </summary>
    void Update()
    {
        if (initialized)
        {
            if (!connector.isAI)
            {
                anim.speed = animSpeed;
                if (rotateHead)
                {
                    anim.SetLookAtPosition(targetHeadLooking.position);
                    // Exponential smoothing: at lookSmoother 3 and a 0.02 second frame, lookWeight
                    // moves 6 percent of the way toward 1 each frame.
                    lookWeight = Mathf.Lerp(lookWeight, 1, Time.deltaTime * lookSmoother);

                }
                else
                {
                    lookWeight = Mathf.Lerp(lookWeight, 0, Time.deltaTime * lookSmoother);

                }

                if (connector.isMine)
                {
                    // Local movement animation is not refreshed while CAN_SHOOT is false, which
                    // covers weapon swaps and reloads.
                    if (Constants.CAN_SHOOT)
                    {
                        ReturnToRun();
                    }
                }
                else
                {
                    // Remote characters skip movement while the 3.5 second window opened by Die
                    // lasts.
                    if (!iAmOtherAndDead)
                        ReturnToRunOthers();
                }

            }
            else
            {
                ReturnToRunOthers();
                // Only the client that owns the bot steers it.
                if (connector.isMine && !gManager.IsGameFinished)
                {
                    if (Player != null)
                    {
                        distancePlayer = Vector3.Distance(Player.position, transform.position);

                        switch (state)
                        {
                            //-------AI Chase State-------
                            case State.Chase:
                                // Resume undoes the Stop calls made when the bot entered Shoot or
                                // Follow.
                                agent.Resume();

                                if (Player != null)
                                {
                                    // Player is non-null inside this block, so the Chase state
                                    // pins chaseRange at 100 and every later distance test here
                                    // uses that value.
                                    chaseRange = 100;
                                }

                                LookAt();

                                if (!destroyed && !inAnimation)
                                {

                                    // The flag keeps a second scan from starting while one is
                                    // queued. The coroutine clears it after a single pass, so a
                                    // fresh scan starts about every 0.2 seconds while chasing.
                                    if (!isEnemyInWay)
                                    {
                                        isEnemyInWay = true;
                                        StartCoroutine(CheckIfPlayerInMyWay());
                                    }

                                    Chase();
                                    // DidIHitEnemy is true when a ray toward Player reaches Player
                                    // itself, meaning the target is in line of sight.
                                    if (DidIHitEnemy())
                                    {


                                        // In melee reach, type 10 strikes at once. Types other
                                        // than 4 wait, and after 0.4 to 1 second may swap to the
                                        // weapon in slot 0 and move to Shoot. Type 4 fires from
                                        // the spot when the target is tagged sniper, otherwise
                                        // swaps to slot 0, and goes to Shoot.
                                        if (distancePlayer < attackFromMeleeDistance)
                                        {
                                            //----gore kada pucaju sa melee---
                                            if (connector.animType == 10)
                                            {
                                                Attack();
                                            }

                                            if (connector.animType != 4)
                                            {
                                                if (connector.animType != 10)
                                                {
                                                    state = State.Wait;
                                                    Invoke("ChangeWeaponToKnifeDelay", UnityEngine.Random.Range(0.4f, 1f));


                                                }
                                            }
                                            else
                                            {

                                                if (Player.tag == "sniper")
                                                {
                                                    this.MecanimFire();
                                                    StartCoroutine("ChangeSniperTarget");
                                                }
                                                else
                                                {
                                                    ChangeWeapon(connector.weapons[0]);
                                                }
                                                state = State.Shoot;

                                            }
                                            // Only the Wait outcome repositions, and only once the
                                            // bot is within 1.2 units of its last destination.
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
                                        else if (distancePlayer < chaseRange)
                                        {
                                            // Target visible and within chaseRange: the bot halts
                                            // in place and switches to Shoot.
                                            state = State.Shoot;
                                            destinationPoint = transform.position;
                                            agent.SetDestination(destinationPoint);
                                            agent.Stop();
                                        }
                                    }
                                    else
                                    {
                                        // Without line of sight, once the last destination is
                                        // reached the bot circles the target if it is in melee
                                        // reach, wanders if it is within chaseRange, or heads
                                        // straight for it.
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
                                            else
                                            {
                                                destinationPoint = Player.position;
                                                agent.SetDestination(destinationPoint);
                                            }
                                        }
                                    }
                                }
                                break;
                            //--------Shoot state------
                            case State.Shoot:
                                // Shoot holds while the target stays visible; losing sight returns
                                // to Chase.
                                if (DidIHitEnemy())
                                {
                                    LookAt();
                                    if (!destroyed)
                                    {
                                        // A type-10 bot whose target is more than one unit beyond
                                        // melee reach (3 units with the default 2) changes to a
                                        // ranged weapon after 0.1 to 1 second and resumes chasing.
                                        if (connector.animType == 10 && distancePlayer > attackFromMeleeDistance + 1f)
                                        {
                                            Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.1f, 1f));
                                            state = State.Chase;
                                        }
                                        else if (connector.animType != 4)
                                        {
                                            if (distancePlayer > chaseRange + 3f)
                                            {
                                                Invoke("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range(0.3f, 1f));
                                                state = State.Chase;
                                            }
                                            else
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

                                                Chase();
                                                LookAt();
                                                Attack();
                                            }


                                        }

                                    }
                                }
                                else
                                {
                                    state = State.Chase;
                                }
                                break;
                            //-----wait state------
                            case State.Wait:
                                // Wait does nothing itself. The delayed weapon Invoke calls,
                                // SniperColides, ChangeWeaponWhenHit or RespawnPlayer move the bot
                                // out of it.
                                break;

                            //---follow target----
                            case State.Follow:
                                // Within 4 units the guard copies the target's rotation and halts.
                                // Farther away it paths to the point given by
                                // FollowGuardingTarget.
                                LookAt();

                                distancePlayer = Vector3.Distance(GuardingTarget.position, transform.position);

                                if (distancePlayer < 4.0f)
                                {
                                    transform.rotation = GuardingTarget.rotation;

                                    agent.velocity = Vector3.zero;
                                    agent.ResetPath();
                                    agent.Stop();
                                }
                                else
                                {
                                    FollowGuardingTarget();
                                    // The path is checked first. A partial or invalid path halts
                                    // the agent rather than sending it toward an unreachable
                                    // point, and return ends this frame's Update.
                                    NavMeshPath path = new NavMeshPath();
                                    agent.CalculatePath(destinationPoint, path);
                                    if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                                    {
                                        // Already stationary, so there is nothing to cancel.
                                        if (agent.velocity.sqrMagnitude == 0)
                                        {
                                            return;
                                        }
                                        agent.velocity = Vector3.zero;
                                        agent.ResetPath();
                                        agent.Stop();
                                        return;
                                    }
                                    else
                                    {
                                        agent.SetDestination(destinationPoint);
                                        agent.Resume();
                                    }
                                }

                                break;
                        }

                    }
                    else if (!!GuardingTarget)
                    {
                        // With no enemy target but a guarded ally, the same follow logic runs
                        // outside the switch.
                        if (state == State.Follow)
                        {
                            LookAt();

                            distancePlayer = Vector3.Distance(GuardingTarget.position, transform.position);

                            if (distancePlayer < 4.0f)
                            {
                                transform.rotation = GuardingTarget.rotation;

                                agent.velocity = Vector3.zero;
                                agent.ResetPath();
                                agent.Stop();
                            }
                            else
                            {
                                FollowGuardingTarget();
                                NavMeshPath path = new NavMeshPath();
                                agent.CalculatePath(destinationPoint, path);
                                if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                                {
                                    if (agent.velocity.sqrMagnitude == 0)
                                    {
                                        return;
                                    }
                                    agent.velocity = Vector3.zero;
                                    agent.ResetPath();
                                    agent.Stop();
                                    return;
                                }
                                else
                                {
                                    agent.SetDestination(destinationPoint);
                                    agent.Resume();
                                }
                            }
                        }
                    }
                }

                // While the match is over and the agent is enabled, the agent is stopped every
                // frame.
                if (gManager.IsGameFinished && agent.enabled)
                {
                    agent.Stop(true);
                }

            }
        }

    }

    /// <summary>
    /// The !! applies UnityEngine.Object's implicit bool, which tests that the target exists and is
    /// not destroyed. Subtracting forward times -0.5 adds half a unit forward, and adding right
    /// times -0.5 moves half a unit left, so a target at the origin facing +Z gives (-0.5, 0, 0.5).
    /// </summary>
    private void FollowGuardingTarget()
    {
        if (!!GuardingTarget)
        {
            destinationPoint = (GuardingTarget.position - GuardingTarget.forward * (-0.5f) + GuardingTarget.right * (-0.5f));
        }

    }

    /// <summary>
    /// A 100-unit ray from this object's pivot toward Player, skipping layer 2. It succeeds only
    /// when the first thing hit is Player's own transform, so a child collider or any obstacle in
    /// front gives false.
    /// </summary>
    bool DidIHitEnemy()
    {
        int hitLayerMask = (1 << 2);
        hitLayerMask = ~hitLayerMask;
        Vector3 directionToPlayer = Player.position - transform.position;
        if (Physics.Raycast(transform.position, directionToPlayer, out hit, 100, hitLayerMask))
        {
            if (hit.transform == Player)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Random.Range(0, 100) yields 0 to 99, so the test above 70 swaps to the slot 0 weapon in 29
    /// of 100 cases. The bot enters Shoot either way, whatever state it is in when the Invoke
    /// fires.
    /// </summary>
    private void ChangeWeaponToKnifeDelay() {

        if (UnityEngine.Random.Range(0, 100) > 70)
        {
            ChangeWeapon(connector.weapons[0]);
        }
        state = State.Shoot;
    }

    /// <summary>
    /// Same 29 percent roll: slot 2 on success, otherwise slot 1, then Shoot.
    /// </summary>
    private void ChangeWeaponToDistanceWeaponDelay()
    {
        if (UnityEngine.Random.Range(0, 100) > 70)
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
    /// Picks a point 2 units from the target in a random 3D direction, so it can lie above or below
    /// the target's height.
    /// </summary>
    private void SetRandomPositionNearEnemy()
    {
        destinationPoint = UnityEngine.Random.onUnitSphere * 2f + Player.position;
        agent.SetDestination(destinationPoint);
    }

    /// <summary>
    /// Non-sniper bots wander to a random point at their own height within chaseRange on the ground
    /// plane. At (10, 0, 5) with chaseRange 8 and a circle sample (0.5, -0.2), the goal is (14, 0,
    /// 3.4). Type-4 bots walk to an ordinary target, or halt, wait and start retargeting when the
    /// target is tagged sniper.
    /// </summary>
    private void SetRandomPositionNearMe()
    {
        if (connector.animType != 4)
        {
            Vector2 randomCircle = UnityEngine.Random.insideUnitCircle * chaseRange + new Vector2(transform.position.x, transform.position.z);
            destinationPoint = new Vector3(randomCircle.x, transform.position.y, randomCircle.y);
            agent.SetDestination(destinationPoint);

        }
        else
        {
            if (Player.tag != "sniper")
            {
                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
            else
            {
                destinationPoint = transform.position;
                agent.SetDestination(destinationPoint);
                agent.Stop();
                state = State.Wait;

                this.MecanimFire();
                // Started by name so that MovePlayerToStartingPos can stop it by the same name.
                this.StartCoroutine("ChangeSniperTarget");
            }
        }
    }

    /// <summary>
    /// Looks for an enemy in front of the FPS camera: any enemy in DEATHMACH, otherwise one from
    /// another team. It switches Player to that enemy when it is nearer than the current target and
    /// is not the guarded ally. Each run makes one pass, because clearing isEnemyInWay after the
    /// 0.2 second wait ends the loop and lets Update start the next scan.
    /// </summary>
    IEnumerator CheckIfPlayerInMyWay()
    {
        while (isEnemyInWay)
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
            if (enemyInFront != null && Vector3.Distance(transform.position, enemyInFront.transform.position) < distancePlayer && GuardingTarget != enemyInFront.transform)
            {
                Player = enemyInFront.transform;
            }

            yield return new WaitForSeconds(0.2f);
            isEnemyInWay = false;
        }
    }

    /// <summary>
    /// Reacts to being hit, on the owning client only, and ignores an attacker that is the guarded
    /// ally. Non-sniper bots outside Shoot turn on the attacker and head for it. Sniper bots take
    /// the new attacker as target, and outside Shoot they also switch to slot 1 and chase it.
    /// </summary>
    public void ChangeWeaponWhenHit(string attackerNetViewID)
    {
        if (connector.isMine)
        {
            if (connector.animType != 4)
            {
                if (state != State.Shoot)
            {
                Transform attacker = gManager.GetPlayerFromNetViewID(attackerNetViewID);

                if (attacker != null && attacker != Player)
                {
                    if (attacker == GuardingTarget)
                    {
                        return;
                    }

                    Player = attacker;
                    destinationPoint = Player.position;
                    agent.SetDestination(destinationPoint);
                }
            }
            }
            else
            {
                Transform attacker = gManager.GetPlayerFromNetViewID(attackerNetViewID);

                if (attacker != null && attacker != Player)
                {
                    if (attacker == GuardingTarget)
                    {
                        return;
                    }
                    if (state == State.Shoot)
                    {
                        Player = attacker;
                    }
                    else
                    {
                        ChangeWeapon(connector.weapons[1]);
                        
                        Player = attacker;
                        destinationPoint = Player.position;
                        agent.SetDestination(destinationPoint);
                        state = State.Chase;
                        // The flag stops Update from starting a new scan, which could swap the
                        // attacker for a nearer enemy, until a running scan, RespawnPlayer or
                        // SomeoneDied clears it.
                        isEnemyInWay = true;
                    }
                }
            }
        }





    }

    /// <summary>
    /// Applies a weapon change. The reload flag is set for type 10, with a null check on anim for
    /// human characters. Bots then re-run SetParams, and sniper bots walk to the position returned
    /// by GetSniperPosition.
    /// </summary>
    public void ChangeWeaponReflection()
    {
        if (connector.weaponInHand != null)
        {
            if (connector.gunSelected.Type == 10)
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
            switch (connector.gunSelected.Type)
            {
                case 6:  // Dual Knife
                    int pocket = 0;
                    if (pocket > connector.gunSelected.BulletsInClip)
                    {
                        connector.gunSelected.BulletsNow = connector.gunSelected.BulletsInClip;
                        connector.gunSelected.BulletsMax = pocket - connector.gunSelected.BulletsInClip;
                    }
                    else
                    {
                        connector.gunSelected.BulletsNow = pocket;
                        connector.gunSelected.BulletsMax = 0;
                    }

                    anim.SetBool("reload", true);
                    break;
                case 10:
                    anim.SetBool("reload", true);
                    break;
                default:
                    break;
            }
        }
        if (connector.isAI)
        {
            SetParams();

            if (connector.gunSelected.Type == 4)
            {
                Player = gManager.GetSniperPosition();

                destinationPoint = Player.position;
                agent.SetDestination(destinationPoint);
            }
        }
    }


    /// <summary>
    /// Feeds raw input into the Animator: v drives Speed and h drives Direction, and move is false
    /// only when both are exactly zero. h is also kept for the damped Direction updates in
    /// ReturnToRun and ReturnToRunOthers.
    /// </summary>
    public void Move(float hmove, float vmove)
    {

        h = hmove;
        v = vmove;





        anim.SetFloat("Speed", v);
        anim.SetFloat("Direction", h);

        if (h == v && h == 0)
        {//Nije nista stisnuto
            anim.SetBool("move", false);

        }
        else
        {//Jeste nesto stisnuto
            anim.SetBool("move", true);
        }

    }


    /// <summary>
    /// Damps Direction toward h with a 0.25 second damping time and switches footstep audio on the
    /// motor's moving state. CharacterMotorCS is fetched on first use and cached.
    /// </summary>
    private void ReturnToRun()
    {
        if (Constants.CAN_SHOOT)
        {
            if (charMotor == null)
            {
                charMotor = GetComponent<CharacterMotorCS>();
            }

            bool isMoving = charMotor.GetisMovingForAnimationController();

            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);
            connector.cameraAudio.WalkOrStop(isMoving);
        }

    }

    /// <summary>
    /// Infers movement from the position change since the previous call. More than 0.001 units
    /// counts as moving, so a shift of 0.0005 reads as idle; the raw change also goes to the
    /// deltaPos parameter.
    /// </summary>
    private void ReturnToRunOthers()
    {
        bool isMoving = false;
        float deltaPos = Vector3.Distance(oldPos, transform.position);

        anim.SetFloat("deltaPos", deltaPos);

        if (deltaPos > 0.001f)
        {
            isMoving = true;
        }
        oldPos = transform.position;
        connector.avatar.transform.localPosition = defaultPosition;
        anim.SetBool("move", isMoving);

        // An owned bot that is chasing but not moving picks a new goal: a random spot around
        // itself in melee reach, a point near the target inside chaseRange, or the target itself
        // beyond that.
        if (!isMoving && state == State.Chase && connector.isMine)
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
        {
            // Moving, or not a chasing owned bot: Direction and footstep audio are updated
            // instead.
            anim.SetFloat("Direction", h, 0.25f, Time.deltaTime);

            connector.cameraAudio.WalkOrStop(isMoving);
        }
    }




    /// <summary>
    /// Starts a weapon swap: blocks firing, stores the new gun, parks weaponType at -1 and plays
    /// ChangeWeapon on layer 1. After 0.8 seconds ResetAnim applies the stored gun's type, tells
    /// the connector and re-enables firing. Two calls within 0.8 seconds start two timers, and both
    /// apply the gun stored last.
    /// </summary>
    public void ChangeWeapon(GunClass gundef)
    {
        Constants.CAN_SHOOT = false;
        connector.gunSelected = gundef;

        this.anim.SetInteger("weaponType", -1);
        this.anim.SetLayerWeight(1, 1);
        this.anim.SetBool("fire", false);
        this.anim.SetBool("layerSpecial", true);
        this.anim.SetBool("ChangeWeapon", true);

        StartCoroutine(ResetAnimCoroutine());
   
    }


    IEnumerator ResetAnimCoroutine() {

        yield return new WaitForSeconds(0.8f);

        ResetAnim();
    }

    //----reset anim -----------
    public void ResetAnim()
    {
        anim.SetBool("layerSpecial", false);
        anim.SetBool("ChangeWeapon", false);
        anim.SetLayerWeight(1, 0);
        anim.SetInteger("weaponType", connector.gunSelected.Type);
        connector.ChangeWeapon(connector.gunSelected);
        Constants.CAN_SHOOT = true;

    }

    IEnumerator EndReloadAnimCoroutine()
    {
        // The 2.12 second wait is fixed and is not read from the clip.
        yield return new WaitForSeconds(2.12f);
        ResetReloadAnim();
    }

    public void ResetReloadAnim()
    {
        Debug.Log("ResetReloadAnim");
        anim.SetBool("layerSpecial", false);
        anim.SetBool("reload", false);
        Debug.Log("ResetReloadAnim");
        anim.SetLayerWeight(1, 0);
    }


    //--------explosion--------
    public void ExplosionPosition(GameObject goHitPoz)
    {
        // Applies area damage around an impact object. The radius comes from the projectile's
        // name: 5 for rocket_BMFG and Frag_Grenade, 4 for Grenade_AMO, and 2 for anything else.
        float explosionDistance = 2f;
        switch (goHitPoz.name)
        {
            case "rocket_BMFG":
                explosionDistance = 5f;
                break;
            case "Grenade_AMO":
                explosionDistance = 4f;
                break;
            case "Frag_Grenade":
                explosionDistance = 5f;
                break;
        }

		// Every object tagged Enemy within the radius, other than this one, is hit. The test is
		// inclusive, so an enemy exactly 4 units from a grenade still counts.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
		foreach (GameObject enemy in enemies)
			{
				if (Vector3.Distance (enemy.transform.position, goHitPoz.transform.position) <= explosionDistance && enemy != this.gameObject){

                    // Single player uses SendMessage. Multiplayer runs the team and guard checks
                    // and credits the local shooter from Helpers rather than this object.
                    if (Constants.IS_SINGLE_PLAYER)
                    {
                        enemy.transform.SendMessage("GetDamaged", connector.gunSelected.Damage, SendMessageOptions.DontRequireReceiver); 
                    }
                    else {
                        HealthAndDamage scriptHD = enemy.transform.GetComponent<HealthAndDamage>();
                        if(!Constants.DEATHMACH){
                            if(scriptHD.myTeam != hDamage.myTeam){

                                if (!!this.connector.MyGuardCharConnector)
                                {
                                    if (scriptHD.connector != this.connector.MyGuardCharConnector)
                                    {
                                        this.connector.MyGuardCharConnector.ExecuteDeffend(scriptHD.networkViewID);

                                        scriptHD.myAttacker = Helpers.GetShooter().name;
                                        scriptHD.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                                    }
                                }
                                else
                                {
                                    scriptHD.myAttacker = Helpers.GetShooter().name;
                                    scriptHD.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                                }
                            }
                        }
                        else{

                            if (!!this.connector.MyGuardCharConnector)
                            {
                                if (scriptHD.connector != this.connector.MyGuardCharConnector)
                                {
                                    this.connector.MyGuardCharConnector.ExecuteDeffend(scriptHD.networkViewID);

                                    scriptHD.myAttacker = Helpers.GetShooter().name;
                                    scriptHD.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                                }
                            }
                            else
                            {
                                scriptHD.myAttacker = Helpers.GetShooter().name;
                                scriptHD.JustHited(connector.gunSelected.Damage, gManager.GetHited(goHitPoz.transform, enemy.transform), Helpers.NetViewID);
                            }

                        }



                        // In multiplayer, the connector is told once per in-range enemy, whether
                        // or not the checks let damage through.
                        this.connector.CallReceiveExplosionHit(goHitPoz);     
                    }
				}

			
		}
	}
	
	/// <summary>
	/// Plays the death animation and flags the character as dead for 3.5 seconds. During that time
	/// Update skips movement animation for a remote human character.
	/// </summary>
	public void Die()
	{
        this.iAmOtherAndDead = true;
		anim.SetBool ("Death", true);
        this.Invoke("IAmOtherAndNotDead", 3.5f);
	}

    private void IAmOtherAndNotDead() {
        this.iAmOtherAndDead = false;
    }

    /// <summary>
    /// Shows a muzzle flash for types 1, 2, 3, 4, 7 and 8 with the same 0.15 second timeout as
    /// Shoot. Types 5 and 6, other values and a null gun show nothing.
    /// </summary>
    private void AnimShootOthers()
    {
        if (connector.gunSelected != null)
        {
            switch (connector.gunSelected.Type)
            {
                case 1:
                    this.connector.sparcleEffect.SetActive(true);
                    this.Invoke("StopSparcleEffect", 0.15f);
                    break;
                case 2:
                    this.connector.sparcleEffect.SetActive(true);
                    this.Invoke("StopSparcleEffect", 0.15f);
                    break;
                case 3:
                    this.connector.sparcleEffect.SetActive(true);
                    this.Invoke("StopSparcleEffect", 0.15f);
                    break;
                case 4:
                    this.connector.sparcleEffect.SetActive(true);
                    this.Invoke("StopSparcleEffect", 0.15f);
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    this.connector.sparcleEffect.SetActive(true);
                    this.Invoke("StopSparcleEffect", 0.15f);
                    break;
                case 8:
                    this.connector.sparcleEffect.SetActive(true);
                    this.Invoke("StopSparcleEffect", 0.15f);
                    break;
            }
        }
    }

    /// <summary>
    /// Zeroing the x and z components leaves only the turn about the vertical axis, so the body
    /// yaws without tilting. Slerp covers Time.deltaTime times damping of the remaining turn per
    /// call, and a missing target or zero offset leaves the rotation untouched.
    /// </summary>
    private void LookAt()
    {
        Vector3 toLookAt = Vector3.zero;
        // In Follow the guard faces GuardingTarget. In every other state it faces Player.
        if (state != State.Follow)
        {
            if (!!Player)
            {
                toLookAt = (Player.position - transform.position);
            }
        }
        else
        {
            if (!!GuardingTarget)
            {
                toLookAt = (GuardingTarget.position - transform.position);
            }
        }
        if (toLookAt == Vector3.zero)
        {
            return;
        }
        Quaternion rot = Quaternion.LookRotation(toLookAt);
        rot.x = 0;
        rot.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * damping);
    }

    private void Chase()
    {
        // Update has already run ReturnToRunOthers this frame; a second run would see no movement.
        if (inAnimation) { inAnimation = false; }
        agent.SetDestination(destinationPoint);
    }

    /// <summary>
    /// Acts at most once per cooldown: when Time.time passes attackTime, the gun type picks the
    /// action and the next allowed time. For example, at Time.time 12.0 a type-1 bot fires and
    /// waits until 13.0 with rangeAttackRepeatTime 1. inAnimation is raised only for the length of
    /// this call.
    /// </summary>
    private void Attack()
    {
        if (Time.time > attackTime)
        {
            inAnimation = true;
            switch (connector.gunSelected.Type)
            {
                case 4:
                    StartCoroutine(ShootAI());

                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case 1:
                    StartCoroutine(ShootAI());

                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case 9: //Knife Shuriken
                    this.MecanimFire();
                    attackTime = Time.time + rangeAttackRepeatTime;
                    break;
                case 10: //Mini Rocket
                    // Types 10 and 11 strike only in melee reach, and otherwise leave attackTime
                    // unchanged.
                    if (distancePlayer < attackFromMeleeDistance)
                    {
                        this.MecanimFire();
                        attackTime = Time.time + rangeAttackRepeatTime;
                    }
                    break;
                case 11: //Laser Pulse
                    if (distancePlayer < attackFromMeleeDistance)
                    {
                        this.MecanimFire();
                        attackTime = Time.time + rangeAttackRepeatTime;
                    }
                    break;
                // Types 17, 20 and 21 fire through ParticleShoot; 17 needs the target within 40
                // units and 21 within 15.
                case 17:    //Element Gun
                    if (distancePlayer < 40.0f)
                    {
                        this.MecanimFire();
                        attackTime = Time.time + rangeElementalAttackRepeatTime;
                        this.ParticleShoot();
                    }
                    break;
                case 18:    //Thunder Sword
                    // Thunder sword bots ignore attackTime and are gated by canShootForTesla
                    // instead. ShootControllerForTesla leaves it true for 0.25 to 1 second, then
                    // holds it false for 3 to 8 seconds.
                    if (canShootForTesla)
                    {
                        connector.ShootThunderSwordBot();
                        float timer = UnityEngine.Random.Range(3f, 8f);
                        float waitTimer = UnityEngine.Random.Range(0.25f, 1f);
                        this.StartCoroutine(ShootControllerForTesla(timer, waitTimer));
                    }
                    break;
                case 20://Fire Gun
                    this.MecanimFire();
                    attackTime = Time.time + rangeElementalAttackRepeatTime;
                    this.ParticleShoot();
                    break;
                case 21:
                    if (distancePlayer < 15.0f)
                    {
                        attackTime = Time.time + rangeAttackRepeatTime;
                        this.ParticleShoot();
                    }
                    break;
                default:
                    StartCoroutine(ShootAI());
                    // Types without their own case use the melee cooldown, 0.8 seconds unless
                    // SetParams changed it.
                    attackTime = Time.time + meleeAttackRepeatTimeMin;
                    break;
            }
            inAnimation = false;
        }

    }

    /// <summary>
    /// Casts from this object toward Player, limited to attackToDealDmg and skipping layer 2. A
    /// Player-tagged hit other than itself deals normal damage to Player, and a TemeColider hit
    /// whose parent is not this object deals head-shot damage; anything else, or a miss, does
    /// nothing.
    /// </summary>
    private void ShootRay()
    {
        int hitLayerMask = (1 << 2);
        hitLayerMask = ~hitLayerMask;
        Vector3 directionToPlayer = Player.position - transform.position;
        if (Physics.Raycast(transform.position, directionToPlayer, out hit, attackToDealDmg, hitLayerMask))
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
    /// Deals the gun's Damage to the current Player under the team and guard rules described in
    /// HitByMelee. With no Player, the bot falls back to Follow.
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

                    if (!!this.connector.MyGuardCharConnector)
                    {
                        if (HDscript.connector != this.connector.MyGuardCharConnector)
                        {
                            this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);

                            HDscript.myAttacker = this.transform.name;
                            HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else
                    {
                        HDscript.myAttacker = this.transform.name;
                        HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }
                }
            }
            else
            {
                if (!!this.connector.MyGuardCharConnector)
                {
                    if (HDscript.connector != this.connector.MyGuardCharConnector)
                    {
                        this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);

                        HDscript.myAttacker = this.transform.name;
                        HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else
                {
                    HDscript.myAttacker = this.transform.name;
                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                }
            }
        }
        else
        {
            state = State.Follow;
        }

    }

    /// <summary>
    /// Head-shot version of HitEnemy: it shows the muzzle flash and scales damage by 1.3 with
    /// truncation, so 20 becomes 26. The shot is announced whether or not the checks let damage
    /// through.
    /// </summary>
    public void HitEnemyHeadShot()
    {
        if (Player != null)
        {
            this.connector.sparcleEffect.SetActive(true);
            connector.ShootOverNetwork();
            this.Invoke("StopSparcleEffect", 0.15f);

            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();

            if (!Constants.DEATHMACH)
            {
                if (HDscript.myTeam != hDamage.myTeam)
                {
                    if (!!this.connector.MyGuardCharConnector)
                    {
                        if (HDscript.connector != this.connector.MyGuardCharConnector)
                        {
                            this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);

                            HDscript.myAttacker = this.transform.name;
                            HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else
                    {
                        HDscript.myAttacker = this.transform.name;
                        HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }
                }
            }
            else
            {
                if (!!this.connector.MyGuardCharConnector)
                {
                    if (HDscript.connector != this.connector.MyGuardCharConnector)
                    {
                        this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);

                        HDscript.myAttacker = this.transform.name;
                        HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }
                }
                else
                {
                    HDscript.myAttacker = this.transform.name;
                    HDscript.JustHited((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                }
            }

            gManager.ChickNotification(this.transform.name + " accomplished head shot");
        }
        else
        {
            state = State.Follow;
        }

    }

    //--upgrade--
    public void ApplyDamage()
    {
        // Each call adds 0.2 to moveSpeed and 4 to chaseRange and sets lookAtDistance to 25, so
        // repeated calls stack.
        moveSpeed = moveSpeed + 0.2f;
        lookAtDistance = 25f;
        chaseRange = chaseRange + 4;
    }

    //---reset--
    public void ResetMe()
    {
        // Stops the legacy Animation component on this object and restores the revived defaults.
        GetComponent<Animation>().Stop();

        destroyed = false;
        moveSpeed = 5f;
        inAnimation = false;
    }

    public void Reset()
    {
        moveSpeed = 5f;
        inAnimation = false;
    }

    /// <summary>
    /// One ranged shot: ray damage, fire animation and audio happen at once, and inAnimation is
    /// cleared after rangeAttackRepeatTime.
    /// </summary>
    IEnumerator ShootAI()
    {
        ShootRay();
        ShootAIAnimation();
        connector.WeaponAudio.StartShooting();
        yield return new WaitForSeconds(rangeAttackRepeatTime);
        inAnimation = false;
    }

    /// <summary>
    /// Applies the gun's Damage to Player on the owning client, unless the bot is destroyed or has
    /// no target, using the same team and guard rules as HitEnemy. Any exception in the lookup or
    /// damage calls is caught and logged, so a Player without HealthAndDamage does not stop the
    /// caller.
    /// </summary>
    public void MakeDamageWithDamage()
    {
        if (connector.isMine && !destroyed && Player != null)
        {
            try
            {
                HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
                
                if (!Constants.DEATHMACH)
                {
                    if (HDscript.myTeam != hDamage.myTeam)
                    {
                        if (!!this.connector.MyGuardCharConnector)
                        {
                            if (HDscript.connector != this.connector.MyGuardCharConnector)
                            {
                                this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);

                                HDscript.myAttacker = this.transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }
                        }
                        else
                        {
                            HDscript.myAttacker = this.transform.name;
                            HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                }
                else
                {

                    if (!!this.connector.MyGuardCharConnector)
                    {
                        if (HDscript.connector != this.connector.MyGuardCharConnector)
                        {
                            this.connector.MyGuardCharConnector.ExecuteDeffend(HDscript.networkViewID);

                            HDscript.myAttacker = this.transform.name;
                            HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                        }
                    }
                    else
                    {
                        HDscript.myAttacker = this.transform.name;
                        HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                    }

                }


            }
            catch (Exception e)
            {
                Debug.Log("greska" + e.Message);
            }
        }
    }

    /// <summary>
    /// Melee picks one of four clips, since Random.Range(0, 4) yields 0 to 3, and ranged uses the
    /// gun's PathToWeaponAudio. The clip is loaded from Resources on every call and played with
    /// PlayOneShot, which does not cut off a sound already playing.
    /// </summary>
    private void AttackSound(bool melee)
    {
        if (melee)
        {
            int rnd = UnityEngine.Random.Range(0, 4);
            switch (rnd)
            {
                case 0:
                    gameObject.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
                    break;
                case 1:
                    gameObject.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip));
                    break;
                case 2:
                    gameObject.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip));
                    break;
                case 3:
                    gameObject.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip));
                    break;
                default:
                    gameObject.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
                    break;
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load(connector.gunSelected.PathToWeaponAudio, typeof(AudioClip));
        }
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
    }

    /// <summary>
    /// Tunes chase and attack values by Constants.DIFICULTY and animType. Only levels 1 and 2 with
    /// the listed types change anything; any other combination keeps the current values, starting
    /// from the field initialisers.
    /// </summary>
    private void SetParams()
    {
        switch (Constants.DIFICULTY)
        {
            case 1: // easy
                switch (connector.animType)
                {
                    case 1:
                        chaseRange = 6f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 50f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case 2:
                    case 3:
                    case 7:
                    case 8:
                        chaseRange = 15f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 50f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case 4:
                        // A sniper bot starts with chaseRange 0, so distancePlayer < chaseRange is
                        // false until the Chase state sets it to 100.
                        chaseRange = 0f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 100f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case 10:
                    case 11:
                        chaseRange = 2f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 3f;
                        attackFromMeleeDistance = 3.0f;
                        attackFromRangeDistance = 2f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                    case 15:
                    case 16:
                        chaseRange = 2f;
                        moveSpeed = 12f;
                        damping = 10f;
                        attackToDealDmg = 10f;
                        attackFromMeleeDistance = 1.0f;
                        attackFromRangeDistance = 11f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1f;
                        lookAtDistance = 25f;
                        break;
                }
                break;

            case 2: // deffault settings
                switch (connector.animType)
                {
                    case 1:
                        lookAtDistance = 25f;
                        chaseRange = 8f;
                        moveSpeed = 8f;
                        damping = 6f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1f;
                        break;
                    case 2:
                        lookAtDistance = 25f;
                        chaseRange = 8f;
                        moveSpeed = 8f;
                        damping = 6f;
                        attackFromMeleeDistance = 2.0f;
                        attackFromRangeDistance = 11f;
                        meleeAttackRepeatTimeMin = 1f;
                        rangeAttackRepeatTime = 1f;
                        break;
                }
                break;
        }
    }

    public void SetShooter()
    {
        // Targets the local shooter returned by Helpers.GetShooter.
        Player = Helpers.GetShooter().transform;
    }

    /// <summary>
    /// Reacts only when the colliding sniper is the current target: the bot halts where it stands,
    /// enters Shoot, fires and starts the retargeting loop.
    /// </summary>
    public void SniperColides(Transform sniperCollider)
    {
        if (Player == sniperCollider)
        {
            destinationPoint = transform.position;
            agent.SetDestination(destinationPoint);
            agent.Stop();
            state = State.Shoot;
            this.MecanimFire();
            this.StartCoroutine("ChangeSniperTarget");
        }
    }

    /// <summary>
    /// Runs until MovePlayerToStartingPos stops it by name. Every 1.5 seconds it skips the round if
    /// the shop or pause is open, the agent is missing or an aim is already in progress; otherwise
    /// it asks the game manager for an enemy and starts AIShootOnEnemy on it.
    /// </summary>
    IEnumerator ChangeSniperTarget()
    {
        while (true)
        {
            if (!gManager.inShop && !gManager.paused && agent != null && !inRotation)
            {
                GameObject enemy = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
                if (enemy != null)
                {
                    Player = enemy.transform;
                    inRotation = true;
                    StartCoroutine(AIShootOnEnemy());
                }
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// Turns toward Player every frame while inRotation is set. Once the target is within 10
    /// degrees of forward, it casts from the FPS camera toward the target's Teme child; a hit on a
    /// collider whose parent is Player deals the gun's Damage, and any hit ends the aim. A miss
    /// keeps turning and retries next frame, and a null Player ends the aim.
    /// </summary>
    IEnumerator AIShootOnEnemy()
    {
        while (inRotation)
        {
            if (Player != null)
            {
                LookAt();
                if (Vector3.Angle(Player.position - transform.position, transform.forward) < 10)
                {
                    int hitLayerMask = (1 << 2);
                    hitLayerMask = ~hitLayerMask;
                    Ray ray = new Ray(connector.cameraFPS.transform.position, Player.transform.FindChild("Teme").transform.position - connector.cameraFPS.transform.position);
                    Debug.DrawRay(connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue);
                    if (Physics.Raycast(ray, out hit, attackToDealDmg, hitLayerMask))
                    {
                        if (hit.transform.parent == Player)
                        {
                            this.connector.sparcleEffect.SetActive(true);
                            connector.ShootOverNetwork();
                            this.Invoke("StopSparcleEffect", 0.15f);

                            HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();

                            // Here damage is filtered only by team, outside DEATHMACH.
                            if (!Constants.DEATHMACH)
                            {
                                if (HDscript.myTeam != hDamage.myTeam)
                                {
                                    HDscript.myAttacker = this.transform.name;
                                    HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                                }
                            }
                            else
                            {
                                HDscript.myAttacker = this.transform.name;
                                HDscript.JustHited(connector.gunSelected.Damage, gManager.GetHited(this.transform, Player.transform), this.GetComponent<NetworkView>().viewID.ToString());
                            }

                            inRotation = false;
                        }
                        else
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

            // WaitForEndOfFrame resumes after the current frame is rendered, so the aim updates
            // once per frame.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Brings the bot back after MovePlayerToStartingPos. It shows the meshes and the held egg,
    /// restores health, draws a fresh AI weapon into slot 2 and equips it through the 0.8 second
    /// ChangeWeapon swap.
    /// </summary>
    public void RespawnPlayer()
    {

        foreach (SkinnedMeshRenderer s in connector.avatarMeshes)
        {
            s.enabled = true;
        }

        GameObject eggPocket = connector.CheckHand(connector.gunSelected.NameStatic);

        if (eggPocket != null)
        {
            eggPocket.SetActive(true);
        }

        isEnemyInWay = false;

        hDamage.SetMaxHealth();

        connector.weapons[2] = GunDefinition.ShooseAIWepon();

        ChangeWeapon(connector.weapons[2]);

        if (connector.animType != 4)
        {
            // Snipers keep their target; other bots pick an enemy, excluding themselves, their
            // guard and their team.
            Player = gManager.GetEnemyForMeExclude(this.transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }

        // Only the owning client puts the bot into Chase; destroyed is cleared last, which
        // re-opens chasing and damage.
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
    /// Hides the bot, marks it destroyed, halts navigation and the sniper loop, and moves it to the
    /// spawn position gManager returns for its team.
    /// </summary>
    public void MovePlayerToStartingPos()
    {
        foreach (SkinnedMeshRenderer s in connector.avatarMeshes)
        {
            s.enabled = false;
        }

        GameObject eggPocket = connector.CheckHand(connector.gunSelected.NameStatic);

        if (eggPocket != null)
        {
            eggPocket.SetActive(false);
        }

        destroyed = true;
        destinationPoint = transform.position;
        agent.SetDestination(destinationPoint);
        inRotation = false;
        // Stopping by string works because ChangeSniperTarget is always started by the same string
        // name.
        this.StopCoroutine("ChangeSniperTarget");
        transform.position = gManager.GetSpawnPositionAsFarAsCan(this.transform, hDamage.myTeam);

        // The respawn is scheduled for 1.5 seconds later only while fewer than seven network
        // connections are open; otherwise the bot stays hidden and destroyed.
        if (Network.connections.Length < 7)
        {
            this.Invoke("RespawnPlayer", 1.5f);
        }

    }

    /// <summary>
    /// Only fills an empty target slot; an existing target is kept.
    /// </summary>
    public void EnemyJoined(Transform enemy)
    {
        if (Player == null)
        {
            Player = enemy;
        }
    }

    /// <summary>
    /// If the departing player was the target, a replacement is chosen with the same exclusions as
    /// in RespawnPlayer.
    /// </summary>
    public void EnemyLeaved(Transform enemy)
    {
        if (Player == enemy)
        {
            Player = gManager.GetEnemyForMeExclude(this.transform, connector.MyGuardCharConnector, hDamage.myTeam);
        }
    }

    /// <summary>
    /// When the dead player was the current target, a new one is chosen, passing the dead target
    /// where other callers pass this transform. isEnemyInWay is also cleared so the next Chase
    /// frame starts a fresh scan. A global message follows, worded as suicide when the victim and
    /// attacker names match.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker)
    {
        if(gManager.GetPlayerFromNetViewID(netviewId) == Player){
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

	
	//-----------VR MODE---------------
	private void CreateVRCamera(){
        // Duplicates the UI camera under the same parent and splits the screen: the original is
        // narrowed to the left half (x 0 to 0.5), and the copy starts at x 0.5.
        Camera camToCopy = this.gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();

        GameObject uiCameraVR = Instantiate(camToCopy.gameObject);
        uiCameraVR.transform.parent = camToCopy.transform.parent;
        uiCameraVR.transform.position = camToCopy.gameObject.transform.position;

		Camera newCam = uiCameraVR.GetComponent<Camera>();

		newCam.CopyFrom(camToCopy);
		camToCopy.rect = new Rect(0, 0, 0.5f, 1);

		newCam.rect = new Rect(0.5f, 0, 1, 1);

	}

	/// <summary>
	/// Checks at the end of each frame until the HUD panel's parent is active in the hierarchy,
	/// then creates the VR camera.
	/// </summary>
	IEnumerator NewVRCam(){
		GameObject goUIPanel = this.gManager.pnlHud.transform.parent.gameObject;
		
		if (goUIPanel.activeInHierarchy) {
			CreateVRCamera ();   
		} else {
			while(!goUIPanel.activeInHierarchy){
				yield return new WaitForEndOfFrame();
			}
			CreateVRCamera ();
		}

		
	}

    //----------BOT---------
    public void SetAnimsOnAvatar(GameObject goAvatar , CharConnector con) {
        // Bot entry point: it takes the Animator from the given avatar before Initialize, so every
        // later anim call targets that avatar.
        this.anim = goAvatar.GetComponent<Animator>();
        initialized = true;
        connector = con;
        Initialize();
    }

    public void PlayAnimation() {

    }

    public void CameraFPSOnOff(bool camBool) {
        connector.cameraFPS.enabled = camBool;
    }

    private void CreateVRCameraOrWait() {
        this.StartCoroutine("NewVRCam");
    }

    /// <summary>
    /// Bot states read by Update: Chase navigates toward the target, Shoot stands and attacks, Wait
    /// does nothing, and Follow stays near GuardingTarget.
    /// </summary>
    private enum State
    {
        Chase,
        Shoot,
        Wait,
        Follow
    }

    /// <summary>
    /// Members without an explicit value take 0 to 10 in order (Idle 0 through Attack10 10); the
    /// rest have fixed values that are not in declaration order.
    /// </summary>
    private enum CharacterState
    {
       Idle,
       Attack1,
       Attack2,
       Attack3,
       Attack4,
       Attack5,
       Attack6,
       Attack7,
       Attack8,
       Attack9,
       Attack10,
       Locomotion  = 12,
       BattleIdle  = 30,
       Magic       = 20 ,
       StabSpiders = 21 ,
       Combo1      = 41 ,
       Combo2      = 42 ,
       Combo3      = 43 ,
       Death       = 15 ,
    }

    public Transform GetPlayer() {
        return this.Player;
    }

    #region SHOOTING

    /// <summary>
    /// Raises upper-body layer 1 to full weight with fire and layerSpecial on. ShootOver,
    /// ResetHitAnim, EndShoot and the reset methods undo it.
    /// </summary>
    private void MecanimFire()
    {
        this.anim.SetLayerWeight(1, 1);
        this.anim.SetBool("fire", true);
        this.anim.SetBool("layerSpecial", true);
    }

    /// <summary>
    /// Handler for gManager.shootEnabled on human characters. When the argument is false and no
    /// reload, weapon change or type 10 or 6 weapon blocks it, the fire pose is cut off at once.
    /// </summary>
    public void ShootOver(bool shootOver)
    {
        
        if (!shootOver && CanInteruptAnimationWhenButtonIsReleased())
        {
            this.anim.SetBool("fire", false);
            this.anim.SetBool("layerSpecial", false);
            this.anim.SetLayerWeight(1, 0);
        }
    }

    private bool CanInteruptAnimationWhenButtonIsReleased()
    {
        // Types 10 and 6 finish their animation even after the button is released.
        if (!anim.GetBool("reload") && !anim.GetBool("ChangeWeapon") && connector.animType != 10 && connector.animType != 6){
            return true;
        }
        return false;
    }

    private IEnumerator ResetHitAnimCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        ResetHitAnim();
    }

    public void ResetHitAnim()
    {
        this.anim.SetBool("fire", false);
        this.anim.SetBool("layerSpecial", false);
        this.anim.SetLayerWeight(1, 0);
    }

    /// <summary>
    /// Disabling the component stops Update, but coroutines already running keep going.
    /// </summary>
    public void StopMonster() {
        this.enabled = false;
    }

    #endregion

    #region SHOOTING THROUGH WALL

    /// <summary>
    /// Leaves the gate open for waitTimer seconds, then closes it for timer seconds before
    /// reopening.
    /// </summary>
    private IEnumerator ShootControllerForTesla(float timer, float waitTimer)
    {
        yield return new WaitForSeconds(waitTimer);
        this.canShootForTesla = false;
        yield return new WaitForSeconds(timer);
        this.canShootForTesla = true;
    }

    #endregion

    #region PAUSE
    /// <summary>
    /// Handler for onGameIsFinished. true disables the component and its agent; false re-enables
    /// the component and turns the agent back on only for a bot this client owns, as Initialize
    /// does.
    /// </summary>
    private void StartStopMe(bool StopOrStart)
    {
        if (StopOrStart)
        {
            this.enabled = false;
            this.agent.Stop();
            this.agent.enabled = false;
        }
        else
        {
            this.enabled = true;

            if(connector.isMine && connector.isAI){
                this.agent.enabled = true;
            }
        }
    }

    // The game manager outlives the guard, so its handlers go with it.
    private void OnDestroy()
    {
        if (gManager != null)
        {
            gManager.onGameIsFinished -= this.StartStopMe;
            gManager.shootEnabled -= this.ShootOver;
            gManager.enemyArrived -= this.EnemyJoined;
            gManager.enemyDisconnected -= this.EnemyLeaved;
        }
    }
    #endregion
}
