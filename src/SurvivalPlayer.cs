/*
 * Drives one combatant's weapons, animation and, when it is a bot, its targeting and movement,
 * alongside a CharConnector that holds the shared weapon list, hand anchors, audio and flags.
 * SetAnimsOnAvatar or StartFromCharConnector must run first: they set initialized and call
 * Initialize, which wires the GameManager events, and Update does nothing until then. Each frame
 * Update plays walk or idle clips, and for a bot it owns it runs a Chase/Shoot/Wait state machine.
 * That machine calls Attack, which fires through ShootAI, ParticleShoot or melee and is
 * rate-limited by attackTime. Weapon switching goes through ChangeWeapon, which looks up or
 * creates the weapon under the hand and sets connector.animType. Most other methods branch on that
 * animType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Implements IAnimConnector; the shared fields below are read and written by both the human-player
/// paths and the bot paths, chosen at run time by connector.isAI and connector.isMine.
/// </summary>
public class SurvivalPlayer : MonoBehaviour, IAnimConnector
{
	/// <summary>
	/// Bot state used only when connector.isMine and connector.isAI; Wait is left through the
	/// delayed ChangeWeaponToKnifeDelay call, a hit (ChangeWeaponWhenHit), a sniper collision or a
	/// respawn.
	/// </summary>
	private enum State
	{
		Chase,
		Shoot,
		Wait
	};

	/// <summary>
	/// Scratch value written by HitByMelee before it is compared against maxDistance.
	/// </summary>
	float distance; //bulet
	float maxDistance = 2.0f;
	bool jumping;
	State state = State.Chase;
	Animation anim;
	Animation animWeapon;      //animacija oruzja
	GameManager gManager; //ovde upisati referencu do game menadzera

	string weaponName;
	public GameObject weaponGameObject;

	/// <summary>
	/// Pools of Thunderbolt beams for animType 15 and 16; each starts null and is built on first
	/// use, then grown to one beam per enemy.
	/// </summary>
	private List<Thunderbolt> tesla;
	private List<Thunderbolt> lightning;

	GameObject rocketPrefab;
	/// <summary>
	/// Lazily filled pool of ten grenade projectiles for animType 8; an empty array means the pool
	/// has not been built yet.
	/// </summary>
	public GameObject[] rocket; //rocket za dati character
	Transform roketTransform;

	/// <summary>
	/// Set by Die and cleared 3.5 s later; while true, Update skips ReturnToRunOthers for a non-AI
	/// remote character so the death clip is not replaced.
	/// </summary>
	bool iAmOtherAndDead;
	bool isEnemyInWay;
	bool inRotation;

	#region ovo je bilo kad su ubijani na deo dok su se kretali...
	bool destinationRun;
	Vector3 destinationPoint;
	#endregion

	public bool destroyed;

	GameObject bulletPrefab;
	GameObject sparcleEffect;
	GameObject bulletSpawn;
    
    /// <summary>
    /// First-person clip names indexed by position: 0 Walk, 1 WalkGun, 2 Reload, 3 HitKnife, 4
    /// Static, 5 Shoot, 6 ShootGun, 7 StaticGun, 8 HitElemental; the code refers to them only by
    /// index, so reordering changes behaviour.
    /// </summary>
    string[] animName = new string[] 
	{ 
		"Walk","WalkGun","Reload", "HitKnife","Static","Shoot", "ShootGun", "StaticGun", "HitElemental", "DropBomb", "HitElementalTesla"
	};

	/// <summary>
	/// Third-person clip names; some names repeat at several indexes (for example 0, 4 and 8 are
	/// all Run Onehanded), and the code picks by index, e.g. 11 one-handed idle, 16 knife hit, 21
	/// particle hit.
	/// </summary>
	string[] animNameOther = new string[] 
	{ 
		"Run Onehanded","Run Twohanded","Death Onehanded", "Death Twohanded", "Run Onehanded",  "Death Twohanded",
		"Run Twohanded",  "Death Twohanded", "Run Onehanded", "Death Onehanded", "Idle Avatar", "Idle Onehanded", "Idle Twohanded",
		"Idle Twohanded", "Idle Twohanded", "Idle Onehanded", "HitKnife", "Shoot OneHanded", "Shoot TwoHanded", "Shoot StaticOneHanded",
		"Shoot StaticTwoHanded", "HitKnifeParticle"
	};

	HealthAndDamage hDamage; //skripta za zivote
	CharacterMotorCS charMotor; //movement monster a
	NavMeshAgent agent;		//agent za move t
	RaycastHit hit;

	/// <summary>
	/// Position from the previous movement check; ReturnToRunOthers and ShootAIAnimation both read
	/// and overwrite it, so whichever runs second in a frame measures only the motion since the
	/// first.
	/// </summary>
	Vector3 oldPos = Vector3.zero;
	Vector3 lastPos = Vector3.zero;
	Vector3 moveDirection = Vector3.zero;

	/// <summary>
	/// Bot tuning values; SetParams overwrites them per difficulty and animType, and Update's Chase
	/// state resets chaseRange to 100 every frame.
	/// </summary>
	float lookAtDistance = 25.0f;
	float chaseRange = 8.0f;
	float moveSpeed = 8.0f;
	float damping = 2.0f;

	/// <summary>
	/// Distances in world units compared against distancePlayer: inside attackFromMelee counts as
	/// close quarters, inside attackFromRange the bot stops to shoot.
	/// </summary>
	float attackFromMelee = 2.0f;
	float attackFromRange = 15.0f;

	/// <summary>
	/// Seconds added to Time.time after an attack to form attackTime, the earliest time Attack may
	/// fire again.
	/// </summary>
	int meleeAttackRepeatTime = 1;
	float rangeAttackRepeatTime = 1.0f;
	float rangeElementalAttackRepeatTime = 2.2f;

	public float attackToDealDmg = 3f;

	float lookSmoother = 3f;
	
	/// <summary>
	/// Current target; the bot logic measures, faces and shoots at this transform, and many methods
	/// reassign it.
	/// </summary>
	public Transform player;
	Transform myTransform;
	bool inAnimation;
	int locationCounter = 0;
	public float distancePlayer;

	/// <summary>
	/// Next time Attack may act; Initialize seeds it with Time.deltaTime so a bot's first attack is
	/// allowed almost at once.
	/// </summary>
	float attackTime;
	float distanceToDestination;

	float v, h;

	/// <summary>
	/// Wraps the public player field; the code reaches the target through both names, so they
	/// always refer to the same transform.
	/// </summary>
	public Transform Player {
		get { return player; }
		set { player = value; }
	}

	/// <summary>
	/// Entry point when the connector is already known; unlike SetAnimsOnAvatar it does not assign
	/// anim, so anim must be set by then for the animation calls to work.
	/// </summary>
	public void StartFromCharConnector(CharConnector cCon){
		initialized = true;
		connector = cCon;
		Initialize();
	}
	
	float lookWeight;
	Transform targetHeadLooking;

	/// <summary>
	/// Gate for the animType 18 bot attack; Attack clears it on a cast and ShootControllerForTesla
	/// sets it back after a random delay.
	/// </summary>
	bool canShootForTesla = true;

	#region novi animation i player od mene
	//nove stvari
	CharConnector connector;
	bool initialized;
	#endregion

	/// <summary>
	/// Found in Start and used by ParticleShoot to fetch and launch throwables.
	/// </summary>
	BombPool allBombs;

	/// <summary>
	/// Egg skin index; ParticleShoot launches the egg with this index and then draws a new one for
	/// the next throw, so the egg shown in hand matches what is thrown next.
	/// </summary>
	int EggRandomSkinIndex;

	void Start(){
		allBombs = FindObjectOfType<BombPool>();
	}

	/// <summary>
	/// Only Reload reacts; it plays the first-person Reload clip, and the other enum values are
	/// accepted and ignored.
	/// </summary>
	void AnimationEvent(AnimEnumSurvival animEnum){
		switch(animEnum){
		case AnimEnumSurvival.Shoot:
			break;
			
		case AnimEnumSurvival.Reload:
			anim.Play (animName[2]);
			break;
			
		case AnimEnumSurvival.walk:
			break;
			
		case AnimEnumSurvival.idle:
			break;
		}
	}

	/// <summary>
	/// Call once per character: every call adds another set of GameManager event handlers. It needs
	/// connector set, or a CharConnector on the same object, because gManager and hDamage come from
	/// it.
	/// </summary>
	void Initialize()
	{
		#region ako nemam connector tako povezujem
		if(connector == null)
		{
			connector = GetComponent<CharConnector>();
		}
		#endregion

		// The NavMeshAgent is fetched for every character, but only bots enable it; the non-AI
		// path leaves its enabled flag untouched.
		agent = GetComponent<NavMeshAgent>();
		gManager = connector.gManager;
		hDamage = connector.hDamage;


		#region event na zavrsetak match a
		// If the match has already ended, StartStopMe(true) runs right away, so a character
		// created late starts disabled.
		gManager.onGameIsFinished += new GameManager.GameIsFinished(StartStopMe);
		if(gManager.IsGameFinished)
		{
			StartStopMe(true);
		}
		#endregion

		// Human-controlled character; only the local one preloads the rocket prefab.
		if(!connector.isAI){
			Debug.Log("NE SME DA UDJE OVDE!!!!");
			if(connector.isMine)
			{
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
		}
		else
		{
			// A bot this client does not own is set to Wait with its agent off; Update's state
			// machine never runs for it, so it only gets walk and idle clips.
			if(!connector.isMine)
			{
				state = State.Wait;
				agent.enabled = false;
			}
			else
			{
				agent.enabled = true;
				bulletPrefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
			if(connector.isMine)
			{
				state = State.Chase;
			}
		}

		// Bot-only setup: difficulty parameters, join and leave handlers that keep Player pointed
		// at a live enemy, and a default target of the shooter.
		if(connector.isAI)
		{
			attackTime = Time.deltaTime;
			SetParams();

			gManager.enemyArrived += new GameManager.NewEnemyArived(EnemyJoined);
			gManager.enemyDisconnected += new GameManager.EnemyDisconnected(EnemyLeaved);
            
            if(Player == null){
                Player = Helpers.GetShooter().transform;
            }
		}
	}

	/// <summary>
	/// Fires the current weapon by connector.animType; each case plays its clip and muzzle flash
	/// and tells GameManager a shot happened, and animType 9 and any unlisted value do nothing.
	/// </summary>
	public void Shoot()    //standardni shoot koji se koristi za sve
	{
		switch (connector.animType)
		{
		case 1:
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			connector.Invoke("StopSparcleEffect", 0.15f);
			
			#region Original animations
			anim.Play(animName[6]);
			if(connector.animWeapon.GetClip("Shoot") != null)
			{
				connector.animWeapon.Play("Shoot");
			}
			#endregion
			Debug.Log("Pucam iz blastera");
			break;
		case 2:
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			
			#region Original animations
			anim.Play(animName[5]);
			connector.Invoke("StopSparcleEffect", 0.15f);
			#endregion
			break;
		case 3:
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			
			#region Original animations
			anim.Play(animName[5]);
			connector.Invoke("StopSparcleEffect", 0.15f);
			#endregion
			break;
		// Sniper: the flash is skipped while GameManager reports the sniper view as visible, and
		// guns named AWP or SniperX hide the scope instead of sending the automatic-shot notice.
		case 4:
			connector.WeaponAudio.StartShooting();
			
			#region Original animations
			anim.Play(animName[5]);
			if(!gManager.IsSniperVisibleForSparkle())
			{
				connector.sparcleEffect.SetActive(true);
				connector.Invoke("StopSparcleEffect", 0.15f);
			}
			
			if(weaponName == "AWP" || weaponName == "SniperX")
			{
				gManager.HideSniper();
			}
			else
			{
				gManager.AutomaticShootFromCharacter();
			}
			
			#endregion
			break;
		// Rocket launcher: the field is cleared after each launch, so every call instantiates and
		// launches a new rocket from the prefab at the launcher tip.
		case 5:
			connector.WeaponAudio.StartShooting();
			if(weaponGameObject == null)
			{
				GameObject prefab = (GameObject)Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
				bulletSpawn = connector.weaponPosFPS.transform.FindChild("Rocket_Launcher_BMFG").GetComponent<WeaponPos>().vrh.gameObject;
				weaponGameObject = Instantiate(prefab, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
				weaponGameObject.GetComponent<WeaponBehaviour>().SetAnimController(connector);
				
				weaponGameObject.name = "rocket_BMFG";
			}
			weaponGameObject.transform.position = bulletSpawn.transform.position;
			weaponGameObject.transform.rotation = bulletSpawn.transform.rotation;
			weaponGameObject.SetActive(true);
			weaponGameObject.GetComponent<Rigidbody>().AddForce(bulletSpawn.transform.forward * 900);
			// Releases the launched rocket; the next call sees null and builds a fresh one.
			weaponGameObject = null;		
			#region Original animations
			anim.Play(animName[5]);
			#endregion
			break;
		// Hand grenades: stores the total left as BulletsNow plus BulletsMax in Helpers (for
		// example 1 in hand + 3 in reserve = 4), then throws through ParticleShoot.
		case 6:
			switch(connector.gunSelected.Name)
			{
			case "Frag_Grenade":
				Helpers.SetFragGrenade(connector.gunSelected.BulletsNow + connector.gunSelected.BulletsMax);
				break;
			case "SmokeGrenade":
				Helpers.SetSmokeGrenade(connector.gunSelected.BulletsNow + connector.gunSelected.BulletsMax);
				break;
			case "Flashbang":
				Helpers.SetFlashbang(connector.gunSelected.BulletsNow + connector.gunSelected.BulletsMax);
				break;
			}
			
			anim.Play(animName[6]);
			ParticleShoot();
			break;
		case 7:
			connector.WeaponAudio.StartShooting();
			
			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			connector.Invoke("StopSparcleEffect", 0.15f);
			
			break;
		case 8:
			connector.WeaponAudio.StartShooting();
			// Grenade launcher: the first shot builds ten inactive projectiles under a new empty
			// parent, and later shots reuse them.
			if(rocket.Length == 0)
			{
				GameObject handParent = new GameObject();

                if(rocketPrefab == null )
                {
                    rocketPrefab = (GameObject)Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));
                }

				roketTransform = connector.weaponPosFPS.transform.FindChild("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
				rocket = new GameObject[10];
				for (int i = 0; i < 10; i++) {
					rocket[i] = Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
					rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
					rocket[i].transform.parent = handParent.transform;
					rocket[i].SetActive (false);
					rocket[i].name = "Grenade_AMO";
				}
			}
			
			// Finds the first inactive projectile. If rocket[9] is active as well, index becomes
			// -1 and no grenade is launched; if rocket[9] itself is free, searchDone is already
			// true so index stays 9.
			int index = -1;
			bool searchDone = false;
			do{
				index++;
				if(!rocket[index].activeInHierarchy)
				{
					searchDone = true;
				}
				if(index == 9 && !searchDone)
				{
					searchDone = true;
					index = -1;
					break;
				}
			}while(!searchDone);
			
			if(index >= 0)
			{
				rocket[index].transform.position = roketTransform.position;
				rocket[index].transform.rotation = roketTransform.rotation;
				rocket[index].SetActive (true);
				// Velocity is zeroed before AddForce so a reused projectile does not keep its
				// speed from the previous flight.
				rocket[index].GetComponent<Rigidbody>().velocity = Vector3.zero;
				rocket[index].GetComponent<Rigidbody>().AddForce(roketTransform.forward * 1000);
			}
			gManager.AutomaticShootFromCharacter();
			break;
		case 10:
			gManager.AutomaticShootFromCharacter();
			anim.CrossFade (animName[3]);
			connector.HitByMelee(); // what the swing animation's event calls
			Debug.Log ("Pucam iz Lightsabera");
			break;
		case 9:
			
			break;
		// Tesla: the very first call only builds the one-beam pool and fires nothing; later calls
		// add beams until there is one per enemy and aim beam i at enemy i.
		case 15:
			if(tesla == null)
			{
				tesla = new List<Thunderbolt>();

				GameObject teslaGo = CheckHand(connector.gunSelected.NameStatic);
				tesla.Add(teslaGo.GetComponent<WeaponPos>().vrh.GetComponent<Thunderbolt>());
				tesla[0].gameObject.SetActive(false);
			}
			else
			{
				List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(transform, connector.MyGuardCharConnector);
				// Example: with one beam and three enemies, dif is 2, so two copies of beam 0 are
				// made under the same parent, hidden until SetEnemy uses them.
				if(tesla.Count < enemies.Count)
				{
					int dif = enemies.Count - tesla.Count;
					for(int i = 0; i < dif; ++i)
					{
						Thunderbolt newTesla = Instantiate(tesla[0], tesla[0].transform.position, tesla[0].transform.localRotation) as Thunderbolt;
						newTesla.transform.parent = tesla[0].transform.parent;

						tesla.Add(newTesla);
						newTesla.gameObject.SetActive(false);
					}
				}
				
				if(enemies.Count > 0)
				{
					for(int i = 0; i < enemies.Count; ++i)
					{
						GameObject enemy = enemies[i];
						tesla[i].SetEnemy(enemy, connector.gunSelected, true);
						connector.WeaponAudio.StartShooting();
					}
				}
				gManager.AutomaticShootFromCharacter();
			}
			break;
		// Lightning hands: same pooling as Tesla, except the beam comes from a child of the tip
		// and the first call fires in the same call after building the pool.
		case 16://lightning hands
			if(lightning == null)
			{
				lightning = new List<Thunderbolt>();
				GameObject lightningGo = CheckHand(connector.gunSelected.NameStatic);
				lightning.Add(lightningGo.GetComponent<WeaponPos>().vrh.GetComponentInChildren<Thunderbolt>());
				lightning[0].gameObject.SetActive(false);
			}

			{
				List<GameObject> enemies = gManager.GetEnemiesForTeslaExcludeMeSinglePlayer(transform, connector.MyGuardCharConnector);
				if(lightning.Count < enemies.Count)
				{
					int dif = enemies.Count - lightning.Count;
					for(int i = 0; i < dif; ++i)
					{
						Thunderbolt newthunder = Instantiate(lightning[0], lightning[0].transform.position, lightning[0].transform.localRotation) as Thunderbolt;
						newthunder.transform.parent = lightning[0].transform.parent;
						
						lightning.Add(newthunder);
						newthunder.gameObject.SetActive(false);
					}
				}
				
				if(enemies.Count > 0)
				{
					for(int i = 0; i < enemies.Count; ++i)
					{
						GameObject enemy = enemies[i];
						lightning[i].SetEnemy(enemy, connector.gunSelected, true);
						connector.WeaponAudio.StartShooting();
					}
				}
			}
			
			gManager.AutomaticShootFromCharacter();
			break;
		case 17:
			connector.ShootOverNetwork();
			anim.Play(animName[8]);
			break;
		case 18:
			connector.ShootThunderSword();
			break;
		// Types 20 and 21 share one path: the HitElemental clip plus a throw through
		// ParticleShoot.
		case 20: //bomb ide kao i na ritz
		case 21:
			anim.Play(animName[8]);
			ParticleShoot();
			connector.WeaponAudio.StartShooting();
			break;
		}
	}

	/// <summary>
	/// Launches a throwable from the BombPool. The target point and direction come from the camera
	/// for the local shooter, and from the target and this object's facing for anyone else.
	/// </summary>
	public void ParticleShoot()
	{
		string bombName = "-1";
		
		Vector3 rayPosition = Vector3.zero;
		Vector3 shootDirection = Vector3.zero;
		
		// Local shooter: aims through the screen centre in first person, or through GameManager's
		// accuracy-spread point on the TPS camera child in third person.
		if(gameObject == Helpers.GetShooter())
		{
			GameObject mainCamera;
			Ray ray;
			if(!Constants.TPS_CAMERA)
			{
				mainCamera = Helpers.GetMainCameraGO();
				ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(new Vector2(Screen.width/2, Screen.height/2));
			}
			else
			{
				Camera tpsCamera = Helpers.GetMainCameraGO().transform.Find("Camera_TPS").GetComponent<Camera>();
				ray = tpsCamera.ScreenPointToRay(gManager.GetSpotByAccuracy());
			}
			
			// Bitmask with only bit 2 set, inverted, so the raycast tests every layer except layer
			// index 2.
			int layerMask = 4;
			layerMask = ~layerMask;
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 1000, layerMask))
			{
				// The aim point is taken only from tagged hits other than Elemental Bullet;
				// otherwise rayPosition stays Vector3.zero when passed to GetBomb.
				if(hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet")
				{
					rayPosition = hit.point;
				}
			}
			
			shootDirection = Helpers.GetMainCameraGO().transform.eulerAngles;
		}
		else{
			Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
			rayPosition = player.position;
			shootDirection = transform.eulerAngles;
		}
		
		// Looks up and activates the held throwable model; for the Egg its skin is set to the
		// current index both before and after GetBomb.
		GameObject egg = connector.CheckHand(connector.gunSelected.NameStatic);
		
		if(egg != null)
		{
			if(connector.gunSelected.NameStatic == "Egg")
			{
				egg.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}
		
		GameObject bomb = allBombs.GetBomb(allBombs.GetThrowableID(connector.gunSelected.ID), connector.bulletSpawn.transform.position, shootDirection, rayPosition, bombName,EggRandomSkinIndex);
		
		// Only Type 20 uses up ammo here and refreshes the HUD count; other throwables are not
		// decremented in this method.
		if(connector.gunSelected.Type == 20)
		{
			connector.gunSelected.BulletsNow--;
			gManager.ShowBullets();
		}
		
		if(egg != null)
		{
			if(connector.gunSelected.NameStatic == "Egg")
			{
				egg.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}
		
		if(bomb != null)
		{
			WeaponBehaviour wB = bomb.GetComponent<WeaponBehaviour>();
			
			allBombs.SetupAndShootLocal(bomb, wB.weaponType, EggRandomSkinIndex, connector);
			
			// SetEnviroLocal is applied only to bombs whose WeaponBehaviour.force flag is false.
			if(!wB.force)
			{
				wB.SetEnviroLocal(connector.isMine);
			}
		}
		
		connector.WeaponAudio.StartShooting();
		
		if(egg != null)
		{
			if(connector.gunSelected.NameStatic == "Egg")
			{
				// Picks the skin for the next egg; Random.Range with ints excludes the upper
				// bound, so the index stays within allMaterialForEggs.
				EggRandomSkinIndex = Random.Range(0, gManager.allMaterialForEggs.Count);
				egg.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material = gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}
	}
	
	/// <summary>
	/// Throws a physical copy of the held object at bulletSpawn and hides the original; EndShoot
	/// shows it again for grenades while BulletsNow is above zero.
	/// </summary>
	public void BombShoot()
	{
		GameObject bombGO;
		bombGO = Instantiate(bulletSpawn, bulletSpawn.transform.position, bulletSpawn.transform.rotation);
		
		bombGO.GetComponent<WeaponPos>().vrh.gameObject.layer = 0; //zbog sejdera da ne bi usao kroz onu palicu
		bulletSpawn.SetActive(false); //onemogucio sam vidljivost grenade dok nije pritisnut back dugme
		
		// Strips the seven-character "(Clone)" suffix that Instantiate appends, so the copy keeps
		// the source's name.
		bombGO.name = bombGO.name.Remove(bombGO.name.Length - 7);
		bombGO.SetActive(true);
		bombGO.GetComponent<WeaponBehaviour>().enabled = true;
		bombGO.GetComponent<WeaponBehaviour>().SetAnimController(connector);
		// The clone receives a Rigidbody here and is launched along its forward axis with a force
		// of 900.
		bombGO.AddComponent<Rigidbody>();
		bombGO.GetComponent<Rigidbody>().velocity = Vector3.zero;
		bombGO.GetComponent<Rigidbody>().AddForce(bombGO.transform.forward * 900);
		
		gManager.CallCanShootFromCharacter();
	}

	/// <summary>
	/// Player melee: casts through the accuracy spot up to attackToDealDmg, then also requires the
	/// hit to be closer than maxDistance (2), so the effective reach is the smaller of the two.
	/// </summary>
	public void HitByMelee()
	{
		RaycastHit hit;
		Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy());
		if (Physics.Raycast(ray, out hit, attackToDealDmg))
		{		
			// Body hit on a Player-tagged object other than the shooter; damage is applied only in
			// single-player mode.
			if (hit.transform.tag == "Player" && hit.transform.gameObject != gManager.shooter)
			{
				distance = hit.distance;
				if (distance < maxDistance)
				{
					HealthAndDamage HDscript = hit.transform.GetComponent<HealthAndDamage>();
					if(Constants.IS_SINGLE_PLAYER)
					{
						HDscript.myAttacker = transform.name;
						HDscript.JustHitedSinglePlayer(connector.gunSelected.Damage, 1);
					}
				}
			}
			else if(hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != gameObject)
			{
				distance = hit.distance;
				if (distance < maxDistance)
				{
					HealthAndDamage HDscript = hit.transform.parent.GetComponent<HealthAndDamage>();
					if(Constants.IS_SINGLE_PLAYER)
					{
						HDscript.myAttacker = transform.name;
						// Head hit: damage is scaled by 1.3 and truncated, e.g. 50 becomes 65 and
						// 7 becomes 9.
						HDscript.JustHitedSinglePlayer((int)(connector.gunSelected.Damage * 1.3f), 1);
					}
					// The notification is outside the single-player check, so it is shown in any
					// mode once the distance test passes.
					gManager.ChickNotification("Head Shot!");
				}
			}
		}
	}

	/// <summary>
	/// Called when a shot ends: the launcher and snipers play the reload clip, and a grenade with
	/// ammo left shows its held model again.
	/// </summary>
	public void EndShoot()
	{
		if(connector.animType != 5)
		{
			// Because && binds tighter than ||, a gun named SniperX takes this branch whatever its
			// Type, while AWP needs Type 4.
			if(connector.gunSelected.Type == 4 && connector.gunSelected.Name == "AWP" || connector.gunSelected.Name == "SniperX")
			{
				anim.Play(animName[2]);
			}
			else if(connector.gunSelected.Type == 6 && connector.gunSelected.BulletsNow > 0)
			{
				bulletSpawn.SetActive(true);
			}
		}
		else
		{
			anim.Play(animName[2]);
		}
	}
	
	/// <summary>
	/// CancelInvoke drops any other pending calls of this method, so the flash is turned off now
	/// rather than by a later call.
	/// </summary>
	void StopSparcleEffect()
	{
		CancelInvoke("StopSparcleEffect");
		connector.sparcleEffect.SetActive(false);
	}
	
	/// <summary>
	/// Every animType plays the first-person Reload clip; types 1 to 4 and 8 also play the weapon's
	/// own Reload clip on connector.animWeapon.
	/// </summary>
	public void ReloadWeapon()
	{
		switch(connector.animType)
		{
		case 1:
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");
			break;
		case 2:
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");
			break;
		case 3:
			
			#region Original Animation
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");
			#endregion
			break;
		case 4:
			#region Original animation
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");
			#endregion	
			break;
		case 5:
			#region Original animation
			anim.Play(animName[2]);
			#endregion
			break;
		case 6:
			#region Original Animation
			anim.Play(animName[2]);
			#endregion
			break;
		case 7:
			#region Original Animation
			anim.Play(animName[2]);
			#endregion
			break;
		case 8:
			#region Original Animation
			anim.Play(animName[2]);
			connector.animWeapon.Play("Reload");
			#endregion
			break;
		case 15: //tesla
			anim.Play(animName[2]);
			break;
		case 16: //lightning
			anim.Play(animName[2]);
			break;
		default:
			anim.Play(animName[2]);
			break;
		}
	}
	
	void Update () 
	{
		// Nothing runs until SetAnimsOnAvatar or StartFromCharConnector has set initialized.
		if(initialized)
		{
			//ako sam bas ja sam u igri
			if(!connector.isAI)
			{
				// The local human player animates only while Constants.CAN_SHOOT is true.
				if(connector.isMine)
				{
					if (Constants.CAN_SHOOT) 
					{
						ReturnToRun ();
					}
				}
				else
				{
					if(!iAmOtherAndDead)
					{
						ReturnToRunOthers();
					}
				}
			}
			else  //ovo je za bota koji je pravljen
			{
				// Bots always get run and idle clips; only bots owned here also run the state
				// machine below.
				ReturnToRunOthers();
				if(connector.isMine)
				{
					if(!gManager.IsGameFinished && Player != null)
					{
						// distancePlayer is refreshed here once per frame, after
						// ReturnToRunOthers, which therefore reads the previous frame's value.
						distancePlayer = Vector3.Distance(Player.position, transform.position);
						switch(state)
						{
						case State.Chase:
							agent.Resume();
							
							if(Player != null)
							{
								// This overrides the chaseRange set by SetParams on every Chase
								// frame, so every chaseRange test in this state compares against
								// 100.
								chaseRange = 100.0f;
								LookAt ();
							}
							
							if(!destroyed && !inAnimation)
							{
								// Starts one CheckIfPlayerInMyWay run at a time; the flag stays
								// true until that coroutine clears it 0.2 s later.
								if(!isEnemyInWay)
								{
									isEnemyInWay = true;
									StartCoroutine(CheckIfPlayerInMyWay());
								}
								
								Chase();
								// Close-range branches apply only when a ray reaches the target
								// unobstructed.
								if(DidIHitEnemy())
								{
									// Inside melee range, the lightsaber (10) attacks at once;
									// other non-sniper weapons wait 0.4 to 1 s before possibly
									// switching to the knife.
									if(distancePlayer < attackFromMelee)
									{
										//condicija koja prava razlike izmedju mecanja bombi i ostalog
										if(connector.animType == 10)
										{
											Attack();
										}
										
										if(connector.animType != 4)
										{
											//pokusaj da se zavrsi i animacija napada
											if(connector.animType != 10)
											{
												state = State.Wait;
												Invoke("ChangeWeaponToKnifeDelay", Random.Range(0.4f,1f));
											}
										}
										else
										{
											// Sniper (4) at close range: a target tagged "sniper"
											// starts the sniper search loop, and any other target
											// makes the bot switch to weapons[0].
											if(Player.tag == "sniper")
											{
												anim.CrossFade(animNameOther[11]);	
												StartCoroutine("ChangeSniperTarget");
											}
											else
											{
												ChangeWeapon(connector.weapons[0]);
											}
											state = State.Shoot;
										}
										// Only when not switching to Shoot: once within 1.2 units
										// of its destination, the bot picks a new point around the
										// target or around itself.
										if(state != State.Shoot)
										{
											distanceToDestination = Vector3.Distance(destinationPoint, transform.position);	
											if(distanceToDestination <= 1.2f)
											{
												if(distancePlayer < attackFromMelee)
												{
													SetRandomPositionNearEnemy();
												}
												else if(distancePlayer < chaseRange)
												{
													SetRandomPositionNearMe();
												}
											}
										}
										
									}
									else if(distancePlayer < chaseRange)
									{
										// Example, easy difficulty with animType 1:
										// attackFromRange is 11, so a visible target 9 units away
										// switches the bot to Shoot and stops the agent, while one
										// 20 units away leaves it chasing.
										if(distancePlayer < attackFromRange)
										{
											state = State.Shoot;
											agent.Stop();
										}
									}
									else
									{
										// Unreachable while chaseRange is 100 and the ray reaches
										// at most 100; it would park the bot where it stands.
										state = State.Chase;
										destinationPoint = transform.position;
										agent.SetDestination(destinationPoint);
										
									}
								}
								else
								{
									// No line of sight: the bot keeps wandering and picks a new
									// point each time it gets within 1.2 units of the previous
									// one.
									distanceToDestination = Vector3.Distance(destinationPoint, transform.position);
									if(distanceToDestination <= 1.2f)
									{
										if(distancePlayer < attackFromMelee)
										{
											SetRandomPositionNearEnemy();
										}
										else if(distancePlayer < chaseRange)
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
						case State.Shoot:
							
							// Losing line of sight at any moment sends the bot back to Chase.
							if(DidIHitEnemy())
							{
								LookAt();
								if(!destroyed)
								{
									// Example: with attackFromMelee 4, a lightsaber bot more than
									// 5 units away schedules a switch to a ranged weapon and
									// returns to Chase.
									if(connector.animType == 10 && distancePlayer > attackFromMelee + 1.0f)
									{
										Invoke("ChangeWeaponToDistanceWeaponDelay", Random.Range(0.1f,1f));
										state = State.Chase;
									}
									else if(connector.animType != 4 && distancePlayer > chaseRange + 3)
									{
										Invoke("ChangeWeaponToDistanceWeaponDelay", Random.Range(0.3f,1f));
										state = State.Chase;
									}
									else if(connector.animType != 4)
									{
										// Ranged non-sniper bots keep repositioning and firing
										// while in Shoot; sniper bots do nothing here because
										// their firing runs in the sniper coroutines.
										distanceToDestination = Vector3.Distance(destinationPoint, transform.position);	
										if(distanceToDestination <= 1.2f)
										{
											if(distancePlayer < attackFromMelee)
											{
												SetRandomPositionNearEnemy();
											}
											else if(distancePlayer < chaseRange)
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
						// Wait does nothing itself; a delayed ChangeWeaponToKnifeDelay call moves
						// the bot on.
						case State.Wait:
							break;
						}
					}
				}
				
				// Checked after the state machine, so an owned bot's agent is stopped as soon as
				// the match ends.
				if(gManager.IsGameFinished)
				{
					agent.Stop(true);
				}
			}
		}
	}
	
	#region prep
	/// <summary>
	/// True only when the first thing the ray hits within 100 units is the target's own transform;
	/// a hit on one of its child colliders counts as blocked. Also overwrites the shared hit field.
	/// </summary>
	bool DidIHitEnemy()
	{
		int layerMask = 4;
		layerMask = ~layerMask;
		
		Vector3 directionToPlayer;
		directionToPlayer = Player.position - transform.position;
		
		if (Physics.Raycast(transform.position, directionToPlayer, out hit, 100, layerMask))
		{		
			if (hit.transform == Player)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Random.Range(0, 100) yields 0 to 99, so values 71 to 99 switch to weapons[0], about 29% of
	/// the time; either way the bot goes to Shoot.
	/// </summary>
	void ChangeWeaponToKnifeDelay()
	{
		if(Random.Range(0, 100) > 70)
		{
			ChangeWeapon(connector.weapons[0]);
		}
		state = State.Shoot;
	}
	
	/// <summary>
	/// About 29% of calls (rolls 71 to 99) pick weapons[2] and the rest weapons[1]; the bot then
	/// goes to Shoot.
	/// </summary>
	void ChangeWeaponToDistanceWeaponDelay()
	{
		if(Random.Range(0, 100) > 70)
		{
			ChangeWeapon(connector.weapons[2]);
		}
		else
		{
			ChangeWeapon(connector.weapons[1]);
		}
		state = State.Shoot;
	}
	
	/// <summary>
	/// Picks the bot's moving or standing shoot clip by animType and updates footstep audio;
	/// movement counts only above 0.1 units since the last oldPos write.
	/// </summary>
	void ShootAIAnimation()
	{
		bool isMoving = false;
		if (Vector3.Distance (oldPos, transform.position) > 0.1f) 
		{
			isMoving = true;
		}
		
		oldPos = transform.position;

		switch (connector.animType) 
		{
		case 1:
			if (isMoving) 
			{
				anim.CrossFade (animNameOther [17]);
			}
			else 
			{
				anim.CrossFade (animNameOther [19]);
			}
			break;
		case 2:
		case 3:
		case 4:
		case 5:
		case 7:
			if (isMoving) 
			{
				anim.CrossFade (animNameOther [18]);
			}
			else 
			{
				anim.CrossFade (animNameOther [20]);
			}
			break;
		case 9:
			if (isMoving) 
			{
				anim.CrossFade (animNameOther[1]);
			}
			else 
			{
				anim.CrossFade (animNameOther[12]);
			}
			break;
		}

		connector.cameraAudio.WalkOrStop(isMoving);
	}

	void SetRandomPositionNearEnemy()
	{
		// Point on a sphere of radius 2 around the target, so it can also sit up to 2 units above
		// or below the target.
		destinationPoint = UnityEngine.Random.onUnitSphere * 2 + Player.position;
		agent.SetDestination(destinationPoint);
	}

	void SetRandomPositionNearMe()
	{
		if(connector.animType != 4)
		{
			
			// Random point within chaseRange on the ground plane, kept at this object's height;
			// e.g. chaseRange 8, position (10, y, 5) and a sample of (0.5, -0.25) give (14, y, 3).
			Vector2 randPos = UnityEngine.Random.insideUnitCircle * chaseRange 
				+ new Vector2 (transform.position.x, transform.position.z);
			
			destinationPoint = new Vector3(randPos.x, transform.position.y , randPos.y);
			agent.SetDestination(destinationPoint);
		}
		else
		{
			// Snipers do not wander: against a non-sniper target they head to it, and against a
			// sniper they stand still and restart the target search loop.
			if(Player.tag != "sniper")
			{
				destinationPoint = Player.position;
				agent.SetDestination(destinationPoint);
			}
			else
			{
				destinationPoint = transform.position;
				agent.SetDestination(destinationPoint);
				anim.CrossFade (animNameOther[11]);	
				StopCoroutine("ChangeSniperTarget"); // reached every frame while standing: one search runs, not one a frame
				StartCoroutine("ChangeSniperTarget");				
			}
		}
	}

	/// <summary>
	/// Runs one pass per start: it points Player at the shooter, waits 0.2 s and clears
	/// isEnemyInWay, and Update then starts it again. While chasing, the target is reset to the
	/// shooter about every 0.2 s.
	/// </summary>
	IEnumerator CheckIfPlayerInMyWay()
	{
		while(isEnemyInWay)
		{
			GameObject shooter = Helpers.GetShooter();
			
			Player = shooter.transform;
			
			yield return new WaitForSeconds(0.2f);
			isEnemyInWay = false;
		}
	}

	/// <summary>
	/// Lets an owned bot answer the attacker named by network id. Non-snipers switch only when they
	/// are not in Shoot; snipers always take the new target, and also rearm and chase it when not
	/// in Shoot.
	/// </summary>
	public void ChangeWeaponWhenHit(string attackerNetViewID)
	{
		if(connector.isMine)
		{
			if(connector.animType != 4)
			{
				#region ovo sam probao pre nego sto se promenu playeri
				if(state != State.Shoot)
				{
					Transform attacker = gManager.GetPlayerFromNetViewID(attackerNetViewID);
					if(attacker != null && attacker != Player)
					{
						Player = attacker;
						destinationPoint = Player.position;
						agent.SetDestination(destinationPoint);
					}
				}
				#endregion
			}
			else
			{
				Transform attacker = gManager.GetPlayerFromNetViewID(attackerNetViewID);
				
				if(attacker != null && attacker != Player)
				{
					if(state == State.Shoot)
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
						// Keeps Update from starting CheckIfPlayerInMyWay, which would otherwise
						// reset Player to the shooter.
						isEnemyInWay = true;
					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// First-person walk and idle clips for the local player, chosen by animType; movement comes
	/// from CharacterMotorCS, which is looked up once and cached.
	/// </summary>
	void ReturnToRun () 
	{
		if(Constants.CAN_SHOOT)
		{
            if (charMotor == null)
			{
				charMotor = GetComponent<CharacterMotorCS>();
			}
			bool isMoving = charMotor.GetisMovingForAnimationController();
			
			switch (connector.animType) 
			{
			#region oruzja
			case 1:
				if (isMoving)
				{
					anim.CrossFade (animName[1]);
				}
				else 
				{
					anim.CrossFade (animName[7]);
				}
				break;
			#endregion
			#region knife
			case 2:
				#region Original animation jer je animcija pri learanju i osstalo sejvovano na drugom gameobjectu
				if (isMoving) 
				{
					anim.CrossFade (animName [0]);
				} 
				else 
				{
					anim.CrossFade (animName [4]);
				}
				#endregion
				break;
			#endregion
			#region automatik
			case 3:
			case 8:
				#region Original animation
				if (isMoving) 
				{
					anim.CrossFade (animName [0]);
				}	
				else 
				{
					anim.CrossFade (animName [4]);
				}
				#endregion
				break;
			#endregion
			#region sniper
			case 4:
				#region Original animation
				if (isMoving) 
				{
					anim.CrossFade (animName [0]);
				}
				else 
				{
					anim.CrossFade (animName [4]);
				}
				#endregion
				break;
			#endregion	
			#region rocket/grenade launcher
			case 5:
				if (isMoving) 
				{
					anim.CrossFade (animName [0]);
				}	
				else 
				{
					// Launcher idle uses Play instead of CrossFade, so it snaps to the Static
					// clip.
					anim.Play (animName [4]);
				}
				break;
			#endregion
			#region hand grenade
			case 6:
				#region Original animation
				if (isMoving) 
				{
					anim.CrossFade (animName [0]);
				}	
				else 
				{
					anim.CrossFade (animName [7]);
				}
				#endregion
				break;
			#endregion
			#region chis auger
			case 7:
				#region Original animation
				if (isMoving) 
				{
					anim.CrossFade (animName [0]);
				}	
				else 
				{
					anim.CrossFade (animName[0]);
				}
				#endregion
				break;
			#endregion	
			#region lightsaber
			// Lightsaber: the HitKnife clip is never interrupted by walk or idle clips while it is
			// playing.
			case 10:
				if (isMoving) 
				{
					if(!anim.IsPlaying(animName[3]))
					{
						anim.CrossFade (animName [1]);
						break;
					}
				}
				else 
				{
					if(!anim.IsPlaying(animName[3]))
					{
						anim.CrossFade (animName [7]);
					}
				}
				break;		
			#endregion
			default:
				if (isMoving) 
				{
					anim.CrossFade (animName [0]);
				}
				else 
				{
					anim.CrossFade (animName [0]);
				}
				break;
			}
			// Footstep audio is updated for every animType after the clip choice.
			connector.cameraAudio.WalkOrStop(isMoving);
		}
	}

	/// <summary>
	/// Remote players and bots: movement is more than 0.03 units since the last check, about 1.8
	/// units a second at 60 frames per second.
	/// </summary>
	void ReturnToRunOthers()   //ova f se koristi i za botove i za druge igrace u mektici
	{
		bool isMoving = false;
		if (Vector3.Distance (oldPos, transform.position) > 0.03f) 
		{
			isMoving = true;
		}
		oldPos = transform.position;

		// An owned bot standing still while chasing gets a new destination; in that frame no clip
		// or footstep update is made.
		if(!isMoving && state == State.Chase && connector.isMine)
		{
			if(distancePlayer < attackFromMelee)
			{
				SetRandomPositionNearMe();
			}
			else
			{
							locationCounter++;
					if(distancePlayer < chaseRange)
					{
						SetRandomPositionNearEnemy();
						locationCounter = 0;
					}
					else
					{
						// Falls back to this object's own position when no target is set.
						destinationPoint = player == null ? transform.position : player.position;
						
						agent.SetDestination(destinationPoint);
						locationCounter = 0;
					}
					
					if(locationCounter > 10)
					{
						destinationPoint = player == null ? transform.position: player.position;
						
						agent.SetDestination(destinationPoint);
						locationCounter = 0;
					}
			}
		}
		else
		{
			// Per-animType run and idle clips; the isAI branches pick the same clip except in case
			// 4, where a standing bot sniper uses the run clip.
			switch (connector.animType) 
			{
			case 1:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther [0]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther [11]);
					}
					else 
					{
						anim.CrossFade (animNameOther [11]);
					}
				}
				break;
			case 2:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther[1]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[12]);
					}
					else 
					{
						anim.CrossFade (animNameOther[12]);
					}
				}
				break;
			case 3:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther[1]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[12]);
					}
					else 
					{
						anim.CrossFade (animNameOther[12]);
					}
				}
				break;
			case 4:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther[1]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[1]);
					}
					else 
					{
						anim.CrossFade (animNameOther[12]);
					}
				}
				break;
			case 5:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther [4]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[13]);
					}
					else 
					{
						anim.CrossFade (animNameOther[13]);
					}
				}
				break;
			case 6:
				#region BMFG
				if (isMoving) 
				{
					anim.CrossFade (animNameOther [0]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[15]);
					}
					else 
					{
						anim.CrossFade (animNameOther[15]);
					}
				}
				#endregion
				break;
			case 7:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther [6]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[14]);
					}
					else 
					{
						anim.CrossFade (animNameOther[14]);
					}
				}
				break;
			case 8:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther [1]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[13]);
					}
					else 
					{
						anim.CrossFade (animNameOther[13]);
					}
				}
				break;
			case 9:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther[1]);
				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[13]);
					}
					else 
					{
						anim.CrossFade (animNameOther[13]);
					}
				}
				break; 
			default:
				if (isMoving) 
				{
					anim.CrossFade (animNameOther [6]);

				}
				else 
				{
					if (connector.isAI) 
					{
						anim.CrossFade (animNameOther[14]);
					}
					else 
					{
						anim.CrossFade (animNameOther[14]);
					}
				}

				break;
			}
			connector.cameraAudio.WalkOrStop(isMoving);
		}
	}
	
	/// <summary>
	/// Single place for changing weapons: the new gun is stored on the connector before the hand
	/// and effects are rebuilt.
	/// </summary>
	public void ChangeWeapon(GunClass gundef)
	{
		connector.gunSelected = gundef;
		ChangeWeaponLocal();
	}
	
	void ChangeWeaponLocal()
	{
		GameObject weapon;
		try
		{
			if(connector.gunSelected == null)
			{
				Debug.Log("basa gresku");
			}
			// CheckHand activates the matching child, hides every other active child and updates
			// animType; null means the weapon has not been instantiated yet.
			weapon = CheckHand(connector.gunSelected.NameStatic);
		}
		catch(System.Exception)
		{
			throw;
		}
		
		if(weapon != null)
		{
			bulletSpawn = weapon.GetComponent<WeaponPos>().vrh.gameObject;
			// The muzzle flash is created once and then reparented to whichever weapon tip is
			// active.
			if(sparcleEffect == null)
			{
				GameObject sparcleGo = (GameObject)Resources.Load("Weapons/SparcleEffect", typeof(GameObject));
				sparcleEffect = Instantiate(sparcleGo, Vector3.zero, Quaternion.identity);
				sparcleEffect.name = "sparcleEffect";
			}
			
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
			
			// Lightsaber: players play HitKnife only if the clip exists; bots cross-fade to
			// animNameOther[13].
			if(connector.gunSelected.Type == 10)
			{
				if(!connector.isAI)
				{
					
					if (anim != null && anim[animName[3]]) 
					{
						anim.Play (animName[3]);
					}
				}
				else
				{
					anim.CrossFade (animNameOther [13]);
				}
			}
		}
		else
		{
			// First use of this weapon: it is created from PathToPrefab under the first-person
			// anchor for players or the third-person anchor for bots.
			string pathToPrefab = connector.gunSelected.PathToPrefab;

			if(!connector.isAI)
			{
				GameObject prefab = Resources.Load<GameObject>(pathToPrefab);
				weapon = Instantiate (prefab, connector.weaponPosFPS.transform.position, connector.weaponPosFPS.transform.rotation);
				// Removes the "(Clone)" suffix so later CheckHand calls can find this object by
				// name.
				weapon.name = weapon.name.Remove(weapon.name.Length - 7);
				weapon.transform.parent = connector.weaponPosFPS.transform;
			}
			else
			{
				weapon = Instantiate((GameObject)Resources.Load(pathToPrefab, typeof(GameObject)), connector.weaponPos.transform.position,connector.weaponPos.transform.rotation);
				weapon.name = weapon.name.Remove(weapon.name.Length - 7);
				weapon.transform.parent = connector.weaponPos.transform;
			}
			
			// Player weapons and their tips go on layer 4, and bot weapons on layer 0.
			if(!connector.isAI)
			{
				
				weapon.GetComponent<WeaponPos>().ObjectsLayer(4);
				weapon.GetComponent<WeaponPos>().vrh.gameObject.layer = 4; //oruzje da bi preko playera kroz zid dobio sejder i player layer
			}
			else
			{
				weapon.GetComponent<WeaponPos>().ObjectsLayer(0);
				weapon.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
				
			}
			
			weaponName = weapon.name;
			// Set here because CheckHand did not find the weapon and so did not set it.
			connector.animType = connector.gunSelected.Type;
			bulletSpawn = weapon.GetComponent<WeaponPos>().vrh.gameObject;
			animWeapon = weapon.GetComponent<WeaponPos>().animationObj;
			
			
			
			if(sparcleEffect == null)
			{
				GameObject sparcleGo = (GameObject)Resources.Load("Weapons/SparcleEffect", typeof(GameObject));
				sparcleEffect = Instantiate(sparcleGo, Vector3.zero, Quaternion.identity);
				sparcleEffect.name = "sparcleEffect";
			}
			
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
			
			// Grenades: the stock in Helpers is split into clip and reserve, e.g. 5 held with
			// BulletsInClip 2 gives BulletsNow 2 and BulletsMax 3; 1 held gives 1 and 0, and an
			// unknown name gives 0.
			if(connector.gunSelected.Type == 6)
			{
				int izBrojGranata;
				switch(connector.gunSelected.Name)
				{
				case "Frag_Grenade":
					izBrojGranata = Helpers.GetFragGrenade();
					break;
				case "SmokeGrenade":
					izBrojGranata = Helpers.GetSmokeGrenade();
					break;
				case "Flashbang":
					izBrojGranata = Helpers.GetFlashbang();
					break;
				default:
					izBrojGranata = 0;
					break;
				}
				
				if(izBrojGranata > connector.gunSelected.BulletsInClip)
				{
					connector.gunSelected.BulletsNow = connector.gunSelected.BulletsInClip;
					connector.gunSelected.BulletsMax = izBrojGranata - connector.gunSelected.BulletsInClip;
				}
				else
				{
					connector.gunSelected.BulletsNow = izBrojGranata;
					connector.gunSelected.BulletsMax = 0;
				}
				if(!connector.isAI)
				{
					anim.Play(animName[0]);
				}
				else{
				
					anim.Play(animNameOther[1]);
				}
			}
			
			if(connector.gunSelected.Type == 10)
			{
				if(!connector.isAI)
				{		
					if (anim != null && anim[animName[3]]) 
					{
						anim.Play (animName[3]);
					}
					
				}
				else if(anim != null)
				{
					anim.CrossFade (animNameOther [13]);
				}
			}
		}
		
		// Bot parameters depend on the new animType, so SetParams must run after it is set above.
		if(connector.isAI)
		{
			SetParams();
		}
		
		if(connector.isAI)
		{
			// A bot that switches to a sniper heads straight for its target; this needs Player to
			// be set.
			if(connector.gunSelected.Type == 4)
			{
				destinationPoint = Player.position;
				agent.SetDestination(destinationPoint);
			}
		}
		
		// Grenades keep the current weapon sound; for all other guns it is swapped, and
		// WeaponAudio is fetched from this object if the connector lacks it.
		if(connector.gunSelected.Type != 6)
		{
		if(connector.WeaponAudio == null)
		{
			connector.WeaponAudio = transform.GetComponent<WeaponAudio>();
		}
		connector.WeaponAudio.ChangeSound(connector.gunSelected.PathToWeaponAudio);
		}
	}



	/// <summary>
	/// Third-person weapon switch for other characters: it reuses a child of weaponPos or
	/// instantiates the prefab there on layer 0. The found branch moves the existing sparcleEffect
	/// without creating it.
	/// </summary>
	void ChangeWeaponOthers()
	{
		GameObject weapon = CheckHandOthers(connector.gunSelected.NameStatic);
		if(weapon != null)
		{
			weapon.SetActive(true);
			bulletSpawn = weapon.GetComponent<WeaponPos>().vrh.gameObject;
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;
		}
		else
		{
			string pathToPrefab = connector.gunSelected.PathToPrefab;

			weapon = Instantiate((GameObject)Resources.Load(pathToPrefab, typeof(GameObject)), connector.weaponPos.transform.position,connector.weaponPos.transform.rotation);
			weapon.name = weapon.name.Remove(weapon.name.Length - 7);
			weapon.transform.parent = connector.weaponPos.transform;
			
			weaponName = weapon.name;
			connector.animType = connector.gunSelected.Type;
			bulletSpawn = weapon.GetComponent<WeaponPos>().vrh.gameObject;
			animWeapon = weapon.GetComponent<WeaponPos>().animationObj;
			
			
			if(sparcleEffect == null)
			{
				GameObject sparcleGo = (GameObject)Resources.Load("Weapons/SparcleEffect", typeof(GameObject));
				sparcleEffect = Instantiate(sparcleGo, Vector3.zero, Quaternion.identity);
			}
			
			sparcleEffect.transform.position = bulletSpawn.transform.position;
			sparcleEffect.transform.rotation = bulletSpawn.transform.rotation;
			sparcleEffect.transform.parent = bulletSpawn.transform;

				weapon.GetComponent<WeaponPos>().ObjectsLayer(0);
				weapon.GetComponent<WeaponPos>().vrh.gameObject.layer = 0;
		}
	}

	/// <summary>
	/// Scans every child of the hand anchor (first person for players, third person for bots). It
	/// returns the child named searchedWeapon, or null, and hides every other active child.
	/// </summary>
	GameObject CheckHand(string searchedWeapon)
	{
		GameObject weapon = null;

		GameObject hand;
		if(!connector.isAI)
		{
			hand = connector.weaponPosFPS;
		}
		else
		{
			hand = connector.weaponPos;
		}
        for (int i = 0; i < hand.transform.childCount; i++)
        {
            if (hand.transform.GetChild(i).name.Equals(searchedWeapon))
            {
                weapon = hand.transform.GetChild(i).gameObject;
                // A grenade model is shown only while BulletsNow is above zero, so an empty
                // grenade slot stays hidden.
                if (connector.gunSelected.Type != 6)
                {
					weapon.SetActive(true);
				}
                else
                {
                    if(connector.gunSelected.BulletsNow > 0)
                    {
						weapon.SetActive(true);
					}
                }
                
                weaponName = weapon.name;
                animWeapon = weapon.GetComponent<WeaponPos>().animationObj;
                // animType follows the gun only when a match is found; with no match it keeps the
                // previous weapon's value.
                connector.animType = connector.gunSelected.Type;
            }
            else
            {
                if (hand.transform.GetChild(i).gameObject.activeInHierarchy)
                {
					hand.transform.GetChild(i).gameObject.SetActive(false);
				}
            }
        }

		return weapon;
	}
	
	/// <summary>
	/// Same scan as CheckHand but always on weaponPos, and the match is activated regardless of
	/// ammo.
	/// </summary>
	GameObject CheckHandOthers(string searchedWeapon)
	{
		GameObject weapon = null;

        for (int i = 0; i < connector.weaponPos.transform.childCount; i++)
        {
            if (connector.weaponPos.transform.GetChild(i).name.Equals(searchedWeapon))
            {
				weapon = connector.weaponPos.transform.GetChild(i).gameObject;
				weapon.SetActive(true);
                weaponName = weapon.name;
                animWeapon = weapon.GetComponent<WeaponPos>().animationObj;
                connector.animType = connector.gunSelected.Type;
            }
            else
            {
                if (connector.weaponPos.transform.GetChild(i).gameObject.activeInHierarchy)
                {
					connector.weaponPos.transform.GetChild(i).gameObject.SetActive(false);
				}	
            }
        }
		
		return weapon;
		
	}

	/// <summary>
	/// Applies splash damage around goHitPoz; the radius depends on the projectile's name, and
	/// unlisted names use 2.
	/// </summary>
	public void ExplosionPosition(GameObject goHitPoz)
	{
		float explosionRange = 2;

		switch(goHitPoz.name)
		{
		case "rocket_BMFG":
			explosionRange = 5;
			break;
		case "Grenade_AMO":
			explosionRange = 4;
			break;
		case "Frag_Grenade":
			explosionRange = 5;
			break;
		}

		// Only objects tagged "Enemy" are tested, and this object is skipped; the damage value is
		// taken from the currently selected gun.
		GameObject[] players = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject player in players)
		{
			if(Vector3.Distance(player.transform.position, goHitPoz.transform.position) <= explosionRange)
			{
				if(player != gameObject)
				{
					if(Constants.IS_SINGLE_PLAYER)
					{
						// In single-player mode damage is delivered by SendMessage("GetDamaged"),
						// which does nothing on objects without a receiver.
						player.transform.SendMessage("GetDamaged", connector.gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						HealthAndDamage HDscript = player.transform.GetComponent<HealthAndDamage>();
						
						if(Constants.IS_SINGLE_PLAYER)
						{
							HDscript.myAttacker = Helpers.GetShooter().name;
							HDscript.JustHitedSinglePlayer(connector.gunSelected.Damage, 1);
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// Plays the death clip for the current animType; unlisted types such as 9, 10 or 17 play no
	/// death clip. Animation is suppressed for 3.5 s.
	/// </summary>
	public void Die ()
	{
		iAmOtherAndDead = true;

		switch(connector.animType)
		{
		case 1:
			anim.CrossFade(animNameOther[2]);
			break;
		case 2:
			anim.CrossFade(animNameOther[3]);
			break;
		case 3:
			anim.CrossFade(animNameOther[3]);
			break;
		case 4:
			anim.CrossFade(animNameOther[3]);
			break;
		case 5:
			anim.CrossFade(animNameOther[5]);
			break;
		case 6:
			anim.CrossFade(animNameOther[9]);
			break;
		case 7:
			anim.CrossFade(animNameOther[7]);
			break;
		case 8:
			anim.CrossFade(animNameOther[3]);
			break;
		case 15:
			anim.CrossFade(animNameOther[7]);
			break;
		case 16:
			anim.CrossFade(animNameOther[7]);
			break;
		}
		Invoke("IAmOtherAndNotDead", 3.5f);
	}
	void IAmOtherAndNotDead()
	{
		iAmOtherAndDead = false;
	}

	/// <summary>
	/// Muzzle flash for a remote character's shot: types 1 to 4, 7 and 8 flash for 0.15 s, and 5, 6
	/// and unlisted types show nothing.
	/// </summary>
	void AnimShootOthers()
	{
		if(connector.gunSelected != null)
		{
			switch (connector.gunSelected.Type) 
			{
			case 1:
				sparcleEffect.SetActive(true);
				Invoke("StopSparcleEffect", 0.15f);
				break;
			case 2:
				sparcleEffect.SetActive(true);
				Invoke("StopSparcleEffect", 0.15f);
				break;
			case 3:
				sparcleEffect.SetActive(true);
				Invoke("StopSparcleEffect", 0.15f);
				break;
			case 4:
				sparcleEffect.SetActive(true);
				Invoke("StopSparcleEffect", 0.15f);
				break;
			case 5:
				break;
			case 6:
				break;
			case 7:
				sparcleEffect.SetActive(true);
				Invoke("StopSparcleEffect", 0.15f);
				break;
			case 8:
				sparcleEffect.SetActive(true);
				Invoke("StopSparcleEffect", 0.15f);
				break;
			}
		}
	}

	/// <summary>
	/// Turns toward the target around the vertical axis only, by zeroing the x and z parts of the
	/// rotation.
	/// </summary>
	void LookAt()
	{
		Quaternion rotation = Quaternion.LookRotation(Player.position - transform.position);
		rotation.x = 0;
		rotation.z = 0;
		// Moves a fraction of the remaining angle each frame, e.g. damping 10 at 0.016 s per frame
		// covers about 16% of it.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
	}

	void Chase()
	{
		// Update has already run ReturnToRunOthers this frame; a second run would see no movement.
		if(inAnimation)
		{
			inAnimation = false;
		}
		
		// Re-sends destinationPoint every frame; the point itself is chosen by Update and the
		// SetRandomPosition methods.
		agent.SetDestination(destinationPoint);
	}
	
	/// <summary>
	/// Bot firing, rate-limited by attackTime. Each case sets the next allowed time, except 18,
	/// which uses canShootForTesla; 10, 17 and 21 fire only inside their distance limits. Example:
	/// firing at t = 10.3 with rangeAttackRepeatTime 1 blocks until 11.3.
	/// </summary>
	public void Attack()
	{
		if (Time.time > attackTime)
		{
			// inAnimation is cleared again at the end of this call, and the coroutines started
			// here clear it once more when they finish.
			inAnimation = true;

			#region distance test
			//ovde idu stvari koje nemaju distance da ga pogode is negde direkt puknu instant
			switch(connector.gunSelected.Type){
			case 4:
				StartCoroutine(ShootAI());
				attackTime = Time.time +  rangeAttackRepeatTime;
				break;
			case 1:
				StartCoroutine(ShootAI());
				attackTime = Time.time +  rangeAttackRepeatTime;
				break;
			// animType 9 plays only the one-handed idle clip; no ray or damage is involved.
			case 9:
				StartCoroutine (DoAnimation (animNameOther [11]));
				attackTime = Time.time +  rangeAttackRepeatTime;
				break;
			case 10:
				// A player's melee hits here; a bot's hits at its melee animation's event.
				if(distancePlayer < attackFromMelee)
				{
					StartCoroutine (DoAnimation (animNameOther [16]));
					attackTime = Time.time +  rangeAttackRepeatTime;
					if(!connector.isAI)
					{
						HitByMelee ();
					}
					else
					{
						Invoke("MakeDamageWithDamage", 0.5f); // the melee animation's event
					}
				}
				
				break;
			// Elemental attack: only within 40 units, and repeats no sooner than
			// rangeElementalAttackRepeatTime (2.2 s).
			case 17:
				if(distancePlayer < 40)
				{
					StartCoroutine (DoAnimation (animNameOther [21]));
					attackTime = Time.time +  rangeElementalAttackRepeatTime;
					ParticleShoot();
				}
				break;
			case 18:
				// The thunder sword fires while canShootForTesla is true; a cast clears it and the
				// coroutine sets it back after 0.25–1 s plus 3–8 s.
				if(canShootForTesla)
				{
					canShootForTesla = false;
					connector.ShootThunderSwordBot();

					float randTimer = Random.Range(3f, 8f);
					float randWaitForShoot = Random.Range(0.25f, 1f);
					StartCoroutine(ShootControllerForTesla(randTimer, randWaitForShoot));
				}
				break;
			case 20:
				StartCoroutine (DoAnimation (animNameOther [21]));
				attackTime = Time.time +  rangeElementalAttackRepeatTime;
				ParticleShoot();
				break;
			// Only within 15 units; otherwise attackTime is left unchanged and the check repeats
			// next frame.
			case 21:
				
				if(distancePlayer < 15)
				{
					attackTime = Time.time +  rangeAttackRepeatTime;
					StartCoroutine (DoAnimation (animNameOther [21]));
					ParticleShoot();
				}
				
				break;
			// Other types fire a ray shot but use meleeAttackRepeatTime as the cooldown.
			default:
				StartCoroutine(ShootAI());
				attackTime = Time.time +  meleeAttackRepeatTime;
				break;
			}
			#endregion
            inAnimation = false;
		}
	}
	
	/// <summary>
	/// Bot hit test: casts toward Player up to attackToDealDmg (e.g. 50 units for easy animType 1),
	/// skipping layer index 2.
	/// </summary>
	void ShootRay()
	{
		int layerMask = 4;
		layerMask = ~layerMask;
		
		Vector3 directionToPlayer;
		directionToPlayer = Player.position - transform.position;
		
		// A body or head hit deals damage to Player, not to the object the ray struck.
		if (Physics.Raycast(transform.position, directionToPlayer, out hit, attackToDealDmg, layerMask))
		{		
			if (hit.transform.tag == "Player" && hit.transform.gameObject != gameObject)
			{
				HitEnemy();
			}
			else if(hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != gameObject)
			{
				HitEnemyHeadShot();
			}
		}
	}
	
	/// <summary>
	/// Body-shot damage to the current target, applied only in single-player mode.
	/// </summary>
	public void HitEnemy()
	{
		if(Player != null)
		{
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
			if(Constants.IS_SINGLE_PLAYER)
			{
				HDscript.myAttacker = transform.name;
				HDscript.JustHitedSinglePlayer(connector.gunSelected.Damage, 1);
			}
		}
		else
		{
			
			gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}
	
	/// <summary>
	/// Head shot: flash, 1.3 times the gun damage truncated (30 becomes 39), and a notification
	/// naming this object.
	/// </summary>
	public void HitEnemyHeadShot()
	{
		if(Player != null)
		{
			sparcleEffect.SetActive(true);
			Invoke("StopSparcleEffect", 0.15f);
			
			HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
			if(Constants.IS_SINGLE_PLAYER)
			{
				HDscript.myAttacker = transform.name;
				HDscript.JustHitedSinglePlayer((int)(connector.gunSelected.Damage * 1.3f), 1);
			}
			gManager.ChickNotification(transform.name + " accomplished head shot");
		}
		else
		{
			gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}

	/// <summary>
	/// Each call adds 0.2 to moveSpeed and 4 to chaseRange, so repeated hits accumulate.
	/// </summary>
	public void ApplyDamage()
	{
		moveSpeed += 0.2f;
		lookAtDistance = 25.0f;
		chaseRange += 4.0f;
	}
	
	/// <summary>
	/// Stops the Animation component on this object and restores the movement and animation flags
	/// for reuse.
	/// </summary>
	public void ResetMe()
	{
		GetComponent<Animation>().Stop();
		destroyed = false;
		moveSpeed = 5.0f;
		inAnimation = false;
	}
	
	public void Reset()
	{
		moveSpeed = 5.0f;
		inAnimation = false;
	}

	/// <summary>
	/// Clears inAnimation after the clip's full length; the clip name must exist on anim.
	/// </summary>
	IEnumerator DoAnimation(string animationName)
	{
		anim.CrossFade (animationName);
		yield return new WaitForSeconds(anim[animationName].length);
		inAnimation = false;
	}
	
	/// <summary>
	/// Ray hit, shooting clip and sound at once, then inAnimation is cleared after
	/// rangeAttackRepeatTime.
	/// </summary>
	IEnumerator ShootAI()
	{
		ShootRay ();
		ShootAIAnimation ();
		connector.WeaponAudio.StartShooting ();
		yield return new WaitForSeconds(rangeAttackRepeatTime);
		inAnimation = false;
	}

	/// <summary>
	/// Delayed bot melee hit (invoked 0.5 s after the swing). It lands only within attackFromMelee
	/// minus 1.5, e.g. 2.5 units when attackFromMelee is 4 and 0.5 when it is 2.
	/// </summary>
	public void MakeDamageWithDamage()
	{
		if(connector.isMine && !destroyed && Player != null)
		{
			try{
				float distanceToPlayer = Vector3.Distance(Player.transform.position, transform.position);
				if(distanceToPlayer <= attackFromMelee - 1.5f)
				{
					HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
					if(Constants.IS_SINGLE_PLAYER)
					{
						HDscript.myAttacker = transform.name;
						HDscript.JustHitedSinglePlayer(connector.gunSelected.Damage, 1);
					}
				}
			}
			catch(System.Exception ex){
				// Any exception from the distance or damage steps is logged, so a failed hit does
				// not propagate.
				Debug.Log("greska" + ex.Message);
			}
		}
	}
	
	/// <summary>
	/// Melee picks one of four clips, since Random.Range(0, 4) returns 0 to 3; ranged plays the
	/// gun's audio path. The clip is loaded from Resources on every call.
	/// </summary>
	void AttackSound (bool melee) 
	{
		if (melee) 
		{
			int random = Random.Range(0, 4);
			switch(random)
			{
            case 0:
				GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
                break;
            case 1:
				GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip));
                break;
            case 2:
				GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip));
                break;
            case 3:
				GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip));
                break;
            default:
				GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
                break;
			}
		} 
		else 
		{
			GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load(connector.gunSelected.PathToWeaponAudio, typeof(AudioClip));
		}
		
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
	}
	
	/// <summary>
	/// Sets bot tuning from Constants.DIFICULTY and animType. Other difficulties, and animTypes not
	/// listed for a difficulty, leave the current values untouched; Medium covers only types 1 and
	/// 2.
	/// </summary>
	void SetParams()
	{
		switch (Constants.DIFICULTY) 
		{
			//Easy
		case 1:
			switch (connector.animType) {
			case 1:
				chaseRange = 6.0f;
				moveSpeed = 12.0f;
				damping = 10.0f;
				attackToDealDmg = 50f;
				attackFromMelee = 2.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				lookAtDistance = 25.0f;
				break;
			case 2://3 7 i 8 //melee
			case 3:
			case 7:
			case 8:
				chaseRange = 15.0f;
				moveSpeed = 12.0f;
				damping = 10.0f;
				attackToDealDmg = 50f;
				attackFromMelee = 2.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				lookAtDistance = 25.0f;
				break;
			case 4:
				// An easy sniper has chaseRange 0 here, though the Chase state overrides it with
				// 100 each frame.
				chaseRange = 0.0f;
				moveSpeed = 12.0f;
				damping = 10.0f;
				attackToDealDmg = 100f;
				attackFromMelee = 2.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				lookAtDistance = 25.0f;
				break;
			case 10:
				chaseRange = 2.0f;
				moveSpeed = 12.0f;
				damping = 10.0f;
				attackToDealDmg = 3;
				attackFromMelee = 4.0f;
				attackFromRange = 2.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				lookAtDistance = 25.0f;
				break;
			case 15: //zeus
			case 16: //lightining
				chaseRange = 2.0f;
				moveSpeed = 12.0f;
				damping = 10.0f;
				attackToDealDmg = 10;
				attackFromMelee = 1.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				lookAtDistance = 25.0f;
				break;
			}
			break;
		case 2://Medium
			switch (connector.animType) {
			case 1:
				lookAtDistance = 25.0f;
				chaseRange = 8.0f;
				moveSpeed = 8.0f;
				damping = 6.0f;
				attackFromMelee = 2.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				break;
			case 2://3 7 i 8 //melee
				lookAtDistance = 25.0f;
				chaseRange = 8.0f;
				moveSpeed = 8.0f;
				damping = 6.0f;
				attackFromMelee = 2.0f;
				attackFromRange = 11.0f;
				meleeAttackRepeatTime = 1;
				rangeAttackRepeatTime = 1.0f;
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Retargets to whatever Helpers.GetShooter returns.
	/// </summary>
	public void SetShooter()
	{
		Player = Helpers.GetShooter().transform;
	}

#region SNIPER
	
	/// <summary>
	/// When the current target enters the sniper collider, the bot stands still, switches to Shoot
	/// and starts the search loop.
	/// </summary>
	public void SniperColides(Transform sniperCollider)
	{
		if(Player == sniperCollider)
		{
			destinationPoint = transform.position;
			agent.SetDestination(destinationPoint);
			agent.Stop();
			state = State.Shoot;
			anim.CrossFade (animNameOther[11]);	
			// Started by name so StopCoroutine("ChangeSniperTarget") in SetRandomPositionNearMe
			// and MovePlayerToStartingPos can end it.
			StartCoroutine("ChangeSniperTarget");
		}
	}
	
	/// <summary>
	/// Runs until stopped by name: every 1.5 s, outside the shop and pause and when no aim is in
	/// progress, it asks GameManager for a target seen from the FPS camera and starts aiming.
	/// </summary>
	IEnumerator ChangeSniperTarget()
	{
		while(true)
		{
			if(!gManager.inShop && !gManager.paused && agent != null && !inRotation)
			{
				GameObject enemy = gManager.GetMeEnemyforSniper(connector.cameraFPS.gameObject);
				if(enemy != null)
				{
					Player = enemy.transform;
					// Blocks new searches until AIShootOnEnemy clears the flag.
					inRotation = true;
					StartCoroutine(AIShootOnEnemy());
				}
			}
			yield return new WaitForSeconds(1.5f);
		}
	}
	
	/// <summary>
	/// Rotates toward the target every frame; once within 10 degrees it casts from the FPS camera
	/// to the target's "Teme" child up to attackToDealDmg.
	/// </summary>
	IEnumerator AIShootOnEnemy()
	{
		while(inRotation)
		{
			if(Player != null){
				LookAt();
				
				if(Vector3.Angle(Player.position - transform.position, transform.forward) < 10)
				{
					
					int layerMask = 4;
					layerMask = ~layerMask;
					Ray ray = new Ray(connector.cameraFPS.transform.position, Player.transform.FindChild("Teme").transform.position - connector.cameraFPS.transform.position);
					Debug.DrawRay(connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position)*50, Color.blue);
					if (Physics.Raycast(ray, out hit, attackToDealDmg, layerMask))
					{
						// Only a hit on a direct child of the target deals damage; any hit ends
						// this aim, and a miss keeps the loop trying.
						if(hit.transform.parent == Player)
						{
							sparcleEffect.SetActive(true);
							Invoke("StopSparcleEffect", 0.15f);
							HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage>();
							if(Constants.IS_SINGLE_PLAYER)
							{
								HDscript.myAttacker = transform.name;
								HDscript.JustHitedSinglePlayer(connector.gunSelected.Damage, 1);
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
				// A lost target ends the aim so the search loop can pick again.
				inRotation = false;
			}
			yield return new WaitForEndOfFrame();
		}
	}

#endregion

#region Metod respawn , move , spok
	
	/// <summary>
	/// Makes the character visible and armed again, restores full health and places it at spawn 1
	/// or 2, since Random.Range(1, 3) on ints excludes 3. It then arms weapons[2] and heads for a
	/// new target.
	/// </summary>
	public void RespawnPlayer()
	{
		foreach(SkinnedMeshRenderer meshRenderer in connector.avatarMeshes)
		{
			meshRenderer.enabled = true;
		}
		
		GameObject weaponGo = CheckHand(connector.gunSelected.NameStatic);
		if(weaponGo != null)
		{
			weaponGo.SetActive(true);
		}
		
		isEnemyInWay = false;
		
		//when re-setting, returning charactor to original size and resetting damage and killWeapon string
		hDamage.SetMaxHealth();
		
		int location;	//when respawning randomly re-position the charactor
		location = Random.Range(1, 3);
		transform.position = connector.gManager.GetSpawnPosition(location);
		
		transform.gameObject.SetActive(true);
		
		ChangeWeapon(connector.weapons[2]);
		
		// Snipers keep their current target; other types ask GameManager for the nearest eligible
		// enemy.
		if(connector.animType != 4)
		{
			Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
		
		if(connector.isMine)
		{
			state = State.Chase;
		}
		
		if(Player!= null)
		{
			destinationPoint = Player.position;
			agent.SetDestination(destinationPoint);
			agent.Resume();
		}
		destroyed = false;
	}
	
	/// <summary>
	/// Hides the character and stops its movement and sniper search, moves it to the spawn farthest
	/// away, and schedules RespawnPlayer 1.5 s later while there are fewer than 7 network
	/// connections.
	/// </summary>
	public void MovePlayerToStartingPos()
	{
		foreach(SkinnedMeshRenderer meshRenderer in connector.avatarMeshes)
		{
			meshRenderer.enabled = false;
		}
		
		GameObject weaponGo = CheckHand(connector.gunSelected.NameStatic);
		if(weaponGo != null)
		{
			weaponGo.SetActive(false);
		}
		
		
		// While destroyed is true, the Chase state makes no moves or attacks; RespawnPlayer clears
		// it.
		destroyed = true;
		destinationPoint = transform.position;
		agent.SetDestination(destinationPoint);
		inRotation = false;
		StopCoroutine("ChangeSniperTarget"); 
		//pozicija u zavisnosti od mog fraga	
		transform.position = gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		
		if(Network.connections.Length<7)
		{
			Invoke("RespawnPlayer", 1.5f);
		}
	}
	
	#region network implementation
	/// <summary>
	/// Handler registered in Initialize; it takes the newcomer only when there is no current
	/// target.
	/// </summary>
	public void EnemyJoined(Transform enemy)
	{
		if(Player == null)
		{
			Player = enemy;
		}
	}
	
	/// <summary>
	/// Handler registered in Initialize; it retargets only when the leaving character was the
	/// current target.
	/// </summary>
	public void EnemyLeaved(Transform enemy)
	{
		if(Player == enemy)
		{
			Player = gManager.GetEnemyForMeExclude(transform, connector.MyGuardCharConnector, hDamage.myTeam);
		}
	}
	#endregion


	
	/// <summary>
	/// Retargets if the dead character was the current target, then posts a kill or suicide
	/// message; a suicide is recognised when the two names are equal.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker)
	{
		if(gManager.GetPlayerFromNetViewID(netviewId) == Player)
		{
			Player = gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector, hDamage.myTeam);
			isEnemyInWay = false;
		}
		
		//global notifications
		if(destroyedPlayer == attacker)
		{
			gManager.GlobalNotification(destroyedPlayer + " suicide" , true);
		}
		else
		{
			gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
		}
	}
#endregion

	/// <summary>
	/// Clones the UI camera next to the original and splits the screen: the original draws the left
	/// half and the clone's viewport starts at x = 0.5.
	/// </summary>
	private void CreateVRCamera()
	{
		Camera camera = gManager.pnlHud.transform.parent.FindChild("UI Camera").GetComponent<Camera>();
		GameObject uiCameraVR = GameObject.Instantiate<GameObject>(camera.gameObject);
		
		uiCameraVR.transform.parent = camera.transform.parent;
		uiCameraVR.transform.position  = camera.gameObject.transform.position;
		
		Camera cameraVR = uiCameraVR.GetComponent<Camera>();
		cameraVR.CopyFrom(camera);
		
		camera.rect = new Rect( 0, 0, 0.5f , 1 );
		cameraVR.rect = new Rect( 0.5f, 0, 1f , 1 );
	}
	
	/// <summary>
	/// Waits frame by frame until the HUD's parent is active, so the UI camera can be found before
	/// cloning.
	/// </summary>
	private IEnumerator NewVRCam()
	{
		GameObject goUIPanel = gManager.pnlHud.transform.parent.gameObject;
		if(goUIPanel.activeInHierarchy)
		{
			CreateVRCamera();
		}
		else
		{
			while(!goUIPanel.activeInHierarchy)
			{
				yield return new WaitForEndOfFrame();
			}
			CreateVRCamera();
		}
	}

	/// <summary>
	/// Main entry point: binds anim to the avatar's Animation, then initializes with the given
	/// connector.
	/// </summary>
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con) {
		anim = goAvatar.GetComponent<Animation>();
		initialized = true;
		connector = con;
		Initialize();
	}
	
	public void PlayAnimation(){
	}
	
	#region Multiplayer networking
	
	public void CameraFPSOnOff(bool camBool){
		connector.cameraFPS.enabled = camBool;
	}
	
	/// <summary>
	/// Started by name, so the coroutine can also be stopped by name.
	/// </summary>
	void CreateVRCameraOrWait(){
		StartCoroutine("NewVRCam");
	}
	
	public Transform GetPlayer()
	{
		return Player;
	}
	
	/// <summary>
	/// Disabling the component stops Update, and with it all per-frame animation and bot logic.
	/// </summary>
	public void StopMonster()
	{
		enabled = false;
	}
	
	/// <summary>
	/// Game-finished handler: true disables this component and the agent; false re-enables the
	/// component and turns the agent on only for bots owned here.
	/// </summary>
	private void StartStopMe(bool StopOrStart)
	{
		if(StopOrStart)
		{
			enabled = false;
			
			agent.Stop();
			agent.enabled = false;
		}
		else //ovo je kad se restartuje brt
		{
			enabled = true;
			if(connector.isMine && connector.isAI)
			{
				agent.enabled = true;
			}
		}
	}
#endregion

	private IEnumerator ShootControllerForTesla(float timer, float waitTimer)
	{
		// Firing stays blocked from the cast through both waits.
		yield return new WaitForSeconds(waitTimer);
		canShootForTesla = false;
			yield return new WaitForSeconds(timer);
		// Example: waitTimer 0.6 and timer 4.2 keep the bot from casting again until 4.8 s after
		// the previous cast.
		canShootForTesla = true;
	}
}
