/*
 * Drives one fighter's body and weapon animations, its weapon firing and damage, and, for AI
 * fighters owned by this client, a NavMeshAgent chase, shoot and wait state machine.
 * StartFromCharConnector or SetAnimsOnAvatar store the shared CharConnector and call Initialize,
 * and Update does nothing until one of them has run. Each frame Update picks a run or idle clip
 * from connector.animType. For an owned AI it then steps the state machine, which calls Chase,
 * LookAt, Attack and the repositioning helpers. The firing paths apply damage through
 * HealthAndDamage.JustHited and repeat the same team, deathmatch and guard checks. The current
 * target lives in player and is swapped by game manager events, hits, deaths and the sniper
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


/// <summary>
/// Only AnimationEvent reads these values, and of them only Reload plays anything.
/// </summary>
public enum AnimEnum {
	Shoot, Reload, walk, idle
}

/// <summary>
/// Many fields matter only for AI fighters. SetParams overwrites the tuning values by difficulty
/// and weapon type, and that happens in Initialize and again on every weapon change.
/// </summary>
public class AnimationController : MonoBehaviour , IAnimConnector {

	/// <summary>
	/// HitByMelee damages only hits closer than this. The reach is therefore the smaller of this
	/// and the ray length attackToDealDmg.
	/// </summary>
	float maxDistance = 2f;
	float distance;
	bool jumping;
	BombPool allBombs;
	/// <summary>
	/// Chase moves toward or around the target and Shoot stands and attacks. Wait does nothing
	/// until a delayed Invoke sets Shoot.
	/// </summary>
	enum State {Chase,Shoot,Wait }; 
	/// <summary>
	/// new State() is the enum's zero value, Chase. Initialize replaces it for AI fighters.
	/// </summary>
	State state = new State();

	/// <summary>
	/// Assigned only in SetAnimsOnAvatar, from the avatar object rather than from this GameObject.
	/// </summary>
	Animation anim;
	GameManager gManager;
	public GameObject weaponGameObject;
	GameObject rocketPrefab;

	/// <summary>
	/// Empty unless filled in the inspector. The first animType 8 shot fills it with 10 pooled
	/// grenades, and later shots reuse them.
	/// </summary>
	public GameObject[] rocket;
	Transform roketTransform;


	/// <summary>
	/// Clips are looked up by fixed index, so reordering entries changes what every switch plays.
	/// For example, index 2 is the reload clip used by ReloadWeapon and EndShoot, and index 3 is
	/// the knife swing.
	/// </summary>
	string[] animName = { "Walk", "WalkGun",  "Reload","HitKnife", "Static", "Shoot", "ShootGun", "StaticGun", "HitElemental","DropBomb","HitElementalTesla" };
	/// <summary>
	/// Clip names for remote and AI bodies, again by index. Several names repeat, so different
	/// indexes can play the same clip.
	/// </summary>
	string[] animNameOther = { "Run Onehanded", "Run Twohanded", "Death Onehanded", "Death Twohanded" ,"Run Onehanded","Death Twohanded","Run Twohanded", "Death Twohanded","Run Onehanded","Death Onehanded", "Idle Avatar" , "Idle Onehanded","Idle Twohanded","Idle Twohanded","Idle Twohanded","Idle Onehanded" , "HitKnife" , "Shoot OneHanded" , "Shoot TwoHanded" ,"Shoot StaticOneHanded","Shoot StaticTwoHanded","HitKnifeParticle"};

	/// <summary>
	/// Set by Die and cleared 3.5 s later. While it is set, Update skips run and idle blending for
	/// remote human fighters so the death clip is not replaced.
	/// </summary>
	bool iAmOtherAndDead = false;


	/// <summary>
	/// Guards CheckIfPlayerInMyWay so that Update starts only one copy at a time.
	/// ChangeWeaponWhenHit, RespawnPlayer and SomeoneDied also write it.
	/// </summary>
	bool isEnemyInWay = false;


	/// <summary>
	/// Position from the previous movement check. Both ReturnToRunOthers and ShootAIAnimation
	/// compare against it and overwrite it, so they share this one value.
	/// </summary>
	Vector3 oldPos=Vector3.zero;
	Vector3 lastPos=Vector3.zero;


	/// <summary>
	/// True while AIShootOnEnemy is turning toward and firing at a target. ChangeSniperTarget picks
	/// no new target while it is set.
	/// </summary>
	bool inRotation = false;

	bool destinationRun = false;



	/// <summary>
	/// Gates the gun Type 18 attack in Attack. Attack clears it and ShootControllerForTesla sets it
	/// again.
	/// </summary>
	bool canShootForTesla = true;

	/// <summary>
	/// Last destination given to the agent. Being within 1.2 units of it counts as arrived in
	/// Update.
	/// </summary>
	Vector3 destinationPoint;

	Vector3 moveDirection = Vector3.zero;

	float lookAtDistance = 25f;
	/// <summary>
	/// Update raises this to 100 whenever the Chase state has a target, and ApplyDamage adds 4 per
	/// call. Values from SetParams therefore hold only until the first chase frame.
	/// </summary>
	float chaseRange = 8f;
	float moveSpeed = 8;
	float damping = 2f;
	public float attackFromMelee = 2f; // distance from the target when it will hit 		
	float attackFromRange = 15f;
	/// <summary>
	/// Whole seconds. Attack adds it to Time.time for gun types without their own case.
	/// </summary>
	int meleeAttackRepeatTime = 1;// seconds to repeate attack
	float rangeAttackRepeatTime = 1f;// seconds to repeate attack
	/// <summary>
	/// Cooldown used by Attack for gun types 17 and 20.
	/// </summary>
	float rangeElementalAttackRepeatTime = 2.2f;// seconds to repeate attack
	/// <summary>
	/// The code uses this as the maximum raycast length in HitByMelee, ShootRay and AIShootOnEnemy.
	/// </summary>
	public float attackToDealDmg = 3.0f; //how much damage AI is doing with his hit or shoot
	float lookSmoother = 3f;// monster look at speed
	public bool destroyed = false;

	GameObject bulletPrefab;

	GameObject bulletSpawn;// start point for bullet


	HealthAndDamage hDamage;
	CharacterMotorCS charMotor;
	NavMeshAgent agent;

	/// <summary>
	/// Shared result written by DidIHitEnemy, ShootRay and AIShootOnEnemy. HitByMelee and
	/// ParticleShoot declare their own locals instead.
	/// </summary>
	RaycastHit hit;
	public Transform player;

	bool inAnimation = false;
	int locationCounter = 0;
	public float distancePlayer;
	/// <summary>
	/// Wraps the player field. The code mixes the property and the field, and both refer to the
	/// same target.
	/// </summary>
	public Transform Player { get{ return player;} set { player = value;} }
	/// <summary>
	/// Attack acts only once Time.time passes this value, then moves it forward by the matching
	/// repeat time.
	/// </summary>
	float attackTime;
	float distanceToDestination;
	float v, h;

	float lookWeight;						// the amount to transition when using head look-at
	Transform targetHeadLooking;
	CharConnector connector;
	/// <summary>
	/// Update returns early until StartFromCharConnector or SetAnimsOnAvatar sets this.
	/// </summary>
	bool initialized = false;
	/// <summary>
	/// Index into the manager's egg materials. It is applied to the egg in hand, passed to the bomb
	/// pool with each throw and re-rolled after each throw.
	/// </summary>
	int EggRandomSkinIndex = 0;

	/// <summary>
	/// Sets the flag before Initialize, so the next Update already runs. This path leaves anim as
	/// it was.
	/// </summary>
	public void StartFromCharConnector(CharConnector cCon)
	{
		initialized = true;
		connector = cCon;
		Initialize();
	}

	void Start(){
		// Looked up once. ParticleShoot uses it for every throw.
		allBombs = FindObjectOfType<BombPool> ();
	}

	/// <summary>
	/// Only Reload plays a clip, the reload clip at animName index 2. The other values do nothing.
	/// </summary>
	void AnimationEvent(AnimEnum animEnum){
		switch(animEnum)
		{
		case AnimEnum.Shoot:
			break;
		case AnimEnum.Reload:
			anim.Play(animName[2]);			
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
	/// The order matters. The connector must exist before the manager and health are read from it,
	/// and the finished-game handler is added before the state check.
	/// </summary>
	void Initialize() {

		if (connector == null) {
			// Falls back to a CharConnector on this GameObject when none was passed in.
			connector = GetComponent<CharConnector> (); 
		}
		agent = GetComponent<NavMeshAgent> ();
		gManager = connector.gManager;
		hDamage = connector.hDamage;
		// OnDestroy removes this handler again.
		gManager.onGameIsFinished += StartStopMe;
		// The handler was added after the game may already have ended, so the stopped state is
		// applied directly here.
		if (gManager.IsGameFinished) {
			StartStopMe(true);
		}
		// Human fighters in multiplayer get no agent. Only the owning client loads the rocket
		// prefab.
		if (!connector.isAI) {
			if(!Constants.IS_SINGLE_PLAYER){
				agent.enabled = false;
			}
			if (connector.isMine) {
				bulletPrefab=(GameObject) Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
		} else {
			if(!Constants.IS_SINGLE_PLAYER){
				agent = GetComponent<NavMeshAgent> ();
			}
	
			// An AI owned by another client stays in Wait with its agent off, so this client does
			// not steer it. The owning client enables the agent and starts in Chase.
			if (!connector.isMine) {
				state = State.Wait;
				agent.enabled = false;
			} else {
					agent.enabled = true;
				bulletPrefab=(GameObject) Resources.Load("Weapons/rocket_BMFG", typeof(GameObject));
			}
			if (connector.isMine) {
				state = State.Chase;
			}
		}

		if (connector.isAI) {
			// Time.deltaTime is a small number, so the first Attack check against Time.time passes
			// almost at once.
			attackTime = Time.deltaTime;
			SetParams();
			gManager.enemyArrived += EnemyJoined;
			gManager.enemyDisconnected += EnemyLeaved;
			// Keeps a target that was already set, for example by an enemyArrived event or
			// PathPoint.
			if(Player==null){
			Player =gManager.GetEnemyForMeExclude (transform,connector.MyGuardCharConnector,hDamage.myTeam);
			}
		}

	
	}

	// A fighter that leaves drops the manager's handlers it added in Initialize.
	void OnDestroy() {
		if (gManager != null) {
			gManager.onGameIsFinished -= StartStopMe;
			gManager.enemyArrived -= EnemyJoined;
			gManager.enemyDisconnected -= EnemyLeaved;
		}
	}

	/// <summary>
	/// Player-side firing, chosen by connector.animType. Most cases broadcast the shot, start
	/// weapon audio, let the manager continue automatic fire, flash sparcleEffect for 0.15 s and
	/// play a clip. Types not listed, and 9, do nothing.
	/// </summary>
	public void Shoot() {

		
		switch (connector.animType) {
		case 1:

			connector.ShootOverNetwork();
			connector.WeaponAudio.StartShooting();

			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			// Invoke runs by name on the connector, so StopSparcleEffect is looked up on
			// CharConnector rather than here.
			connector.Invoke ("StopSparcleEffect", 0.15f);
			anim.Play (animName [6]);
			// The weapon's own Shoot clip plays only when its Animation has one, so weapons
			// without it do not fail here.
			if(connector.animWeapon.GetClip("Shoot")!=null){
				connector.animWeapon.Play("Shoot");
			}

			break;
		case 2:
			connector.ShootOverNetwork();
			connector.WeaponAudio.StartShooting();

			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			anim.Play(animName[5]);
			connector.Invoke ("StopSparcleEffect", 0.15f);
			break;
		case 3:
			connector.ShootOverNetwork();
			connector.WeaponAudio.StartShooting();

			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			anim.Play (animName [5]);
			connector.Invoke ("StopSparcleEffect", 0.15f);
			break;
		case 4:
			connector.ShootOverNetwork();
			connector.WeaponAudio.StartShooting();
			anim.Play (animName [5]);
			// The muzzle flash is shown only while the manager reports the sniper view as not
			// visible.
			if(!gManager.IsSniperVisibleForSparkle()){
				connector.sparcleEffect.SetActive(true);
				connector.Invoke ("StopSparcleEffect", 0.15f);
			}

			// AWP and SniperX fire once, hide the scope and wait for a reload instead of
			// continuing automatic fire.
			if(connector.gunSelected.NameStatic=="AWP" || connector.gunSelected.NameStatic=="SniperX"){
				gManager.HideSniper();
				gManager.CallCanShootAfterReload();
			}else{
				gManager.AutomaticShootFromCharacter();
			}
	
			break;
		case 6:
			anim.Play(animName[8]);
			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			break;
		case 7:
			connector.ShootOverNetwork();

			connector.WeaponAudio.StartShooting();
			gManager.AutomaticShootFromCharacter();
			connector.sparcleEffect.SetActive(true);
			connector.Invoke ("StopSparcleEffect", 0.15f);
			break;
		case 8:
			connector.ShootOverNetwork();
			connector.WeaponAudio.StartShooting();
			// Builds the pool lazily on the first grenade shot. Each copy is parented under a new
			// empty object, given the connector, left inactive and renamed so that
			// ExplosionPosition matches "Grenade_AMO" for its 4 unit blast instead of an
			// instantiated "(Clone)" name.
			if (rocket.Length == 0) {
				GameObject rocketParent = new GameObject();
				if(rocketPrefab==null) {rocketPrefab = (GameObject) Resources.Load("Weapons/Grenade_AMO", typeof(GameObject));}
				// roket tip point
				roketTransform = connector.weaponPosFPS.transform.Find("Grenade_Launcher").GetComponent<WeaponPos>().vrh;
				rocket = new GameObject[10];
				for (int i=0; i<10; i++) {
					rocket[i] = Instantiate(rocketPrefab, roketTransform.position, roketTransform.rotation);
					rocket[i].GetComponent<WeaponBehaviour>().SetAnimController(connector);
					rocket[i].transform.parent = rocketParent.transform;
					rocket[i].SetActive(false);
					rocket[i].name = "Grenade_AMO";
				}
						}
			bool foundOne = false;
			int freeRocket = -1;
			// Scans the 10 pooled grenades for the first inactive one. If all 10 are in flight,
			// index 9 resets freeRocket to -1 and nothing is launched. For example, with slots 0–3
			// active, slot 4 is picked.
			do {
				freeRocket++;
				if (!rocket[freeRocket].activeInHierarchy) {
					foundOne = true;
				}
				if (freeRocket == 9 && !foundOne) {
					foundOne = true;
					freeRocket = -1;
				}
			}
			while (!foundOne);
			// With freeRocket at -1 no grenade is launched, but the shot is still reported to the
			// manager below.
			if (freeRocket >=0) {
				rocket[freeRocket].transform.position = roketTransform.position;
				rocket[freeRocket].transform.rotation = roketTransform.rotation;
				rocket[freeRocket].SetActive(true);
				// Clearing velocity before AddForce keeps a reused grenade from adding its old
				// motion to the 1000-unit push along the launcher's forward axis.
				rocket[freeRocket].GetComponent<Rigidbody>().velocity = Vector3.zero;
				rocket[freeRocket].GetComponent<Rigidbody>().AddForce(roketTransform.forward*1000);
			}
			gManager.AutomaticShootFromCharacter();
			break;
		case 10:  
			//melee
			connector.ShootOverNetwork();
			gManager.AutomaticShootFromCharacter();
			// Starts the knife swing and, on the next line, resolves the hit at once instead of
			// waiting for the swing.
			anim.CrossFade(animName[3]);
			connector.HitByMelee(); // what the swing animation's event calls
			break;
		case 9:
			break;
		case 15:
			// The Tesla, lightning and thunder sword types leave broadcasting and effects to the
			// connector methods they call.
			connector.ShootTesla();
			break;
		case 16:
			//lightning
			connector.ShootLightning();
			break;
		case 17:
			//thunder staff
			connector.ShootOverNetwork();
			anim.Play(animName[8]);
			break;
		case 18:
			//thunder sword
			connector.ShootThunderSword();
			break;
		case 20:
		case 21:
			anim.Play(animName[8]);
			connector.ParticleShoot(); // what the throw animation's event calls
			break;
		}
	}


	public void BombShoot(){
	}

	public void ParticleShoot(){
		// Builds an aim ray and a target point, then asks the bomb pool for a projectile of the
		// selected gun's throwable kind and launches it.
		Ray ray;
		RaycastHit hit;
		// ~4 sets every bit except bit 2, so raycasts with this mask skip colliders on layer 2.
		int layerMask=4;
		layerMask = ~layerMask;
		bool aimAtTarget=false;
		Vector3 finalCrosshair = Vector3.zero;
		Vector3 finalRotationShootObject = Vector3.zero;
		// The local shooter aims from the screen centre in FPS view or from the accuracy spot
		// through the TPS camera. Any other fighter aims straight at its target.
		if(this.gameObject==Helpers.GetShooter()){
			if(!Constants.TPS_CAMERA){
				GameObject goMainCamera=Helpers.GetMainCameraGO();
				ray = goMainCamera.GetComponent<Camera>().ScreenPointToRay (new Vector2(Screen.width / 2, Screen.height / 2));
			}else{ 
				Camera camTPS=Helpers.GetMainCameraGO().transform.Find("Camera_TPS").GetComponent<Camera>  ();
				ray = camTPS.ScreenPointToRay(gManager.GetSpotByAccuracy()); 
			}
		}else{
			ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(gManager.GetSpotByAccuracy()); 
			aimAtTarget=true;
		}
		if (aimAtTarget == false) {
			bool hitSomething = Physics.Raycast (ray, out hit, 1000f, layerMask);
			// Untagged colliders and "Elemental Bullet" objects do not set the crosshair, so it
			// stays Vector3.zero when only those are hit.
			if (hitSomething && hit.transform.tag != "Untagged" && hit.transform.tag != "Elemental Bullet") {
				
				finalCrosshair = hit.point;
				
			}
			// The projectile takes the main camera's rotation for the local shooter and this
			// body's rotation otherwise.
			finalRotationShootObject = Helpers.GetMainCameraGO().transform.eulerAngles;
		} else {
			finalCrosshair = player.position;
			finalRotationShootObject = this.transform.eulerAngles;
		}


		String shooterViewID = GetComponent<NetworkView>().viewID.ToString();
		GameObject weapInHand=connector.CheckHand(connector.gunSelected.NameStatic);
		if(weapInHand!=null){
			// Applies the current egg material to the egg in hand before the throw, so the
			// projectile and the hand match.
			if(connector.gunSelected.NameStatic=="Egg"){
				weapInHand.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material=gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}

		GameObject bomb = allBombs.GetBomb (allBombs.GetThrowableID (connector.gunSelected.ID), connector.bulletSpawn.transform.position, finalRotationShootObject, finalCrosshair, shooterViewID,EggRandomSkinIndex);
		// Only gun Type 20 spends ammo here, one per throw, and refreshes the ammo display.
		if (connector.gunSelected.Type == 20) {
			connector.gunSelected.BulletsNow--;
			gManager.ShowBullets ();
		}
		if(weapInHand!=null){
			if(connector.gunSelected.NameStatic=="Egg"){
				weapInHand.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material=gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}

		if (bomb != null) {


			WeaponBehaviour bombBehaviour = bomb.GetComponent<WeaponBehaviour> ();

			allBombs.SetupAndShootLocal (bomb, (int)bombBehaviour.weaponType, EggRandomSkinIndex, connector);

			// SetEnviroLocal is called only for projectiles whose force flag is off.
			if (!bombBehaviour.force) {
				bombBehaviour.SetEnviroLocal (connector.isMine);
			}
		}
		// animType 20 and 21 do not start weapon audio here.
		if (connector.animType != 20 && connector.animType != 21)  {
			connector.WeaponAudio.StartShooting ();
		}

		if(weapInHand!=null){
			if(connector.gunSelected.NameStatic=="Egg"){
				// Integer Random.Range excludes the maximum, so with 5 egg materials the next
				// index is 0 to 4. The new egg in hand shows it before the next throw uses it.
				EggRandomSkinIndex = UnityEngine.Random.Range (0, gManager.allMaterialForEggs.Count);
				weapInHand.transform.FindChild(connector.gunSelected.NameStatic).GetComponent<MeshRenderer>().material=gManager.RandomEggMaterial(EggRandomSkinIndex);
			}
		}
	}

//method for melee
	public void HitByMelee(){
		// Casts through the accuracy spot of the main camera, with no layer mask and length
		// attackToDealDmg. The hit then also has to be closer than maxDistance, which is 2.
		RaycastHit hit;
		Ray ray =Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay (gManager.GetSpotByAccuracy ()); 
		if (Physics.Raycast (ray, out hit, attackToDealDmg)) {
			// "Enemy" targets get a plain GetDamaged message with the gun damage. Targets without
			// a receiver are ignored.
			if (hit.transform.tag == "Enemy") {
				distance = hit.distance;
				if (distance < maxDistance) {
					hit.transform.SendMessage ("GetDamaged", connector.gunSelected.Damage, SendMessageOptions.DontRequireReceiver);

				}
			} else if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject) {
				distance = hit.distance;
				if (distance < maxDistance) {
					HealthAndDamage theEnemyHD = hit.transform.GetComponent<HealthAndDamage> ();
					if (!Constants.DEATHMACH) {
						if (theEnemyHD.myTeam != hDamage.myTeam) {
							if (connector.MyGuardCharConnector) {
								if (theEnemyHD.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
									theEnemyHD.myAttacker = transform.name;
									theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
								} 
							} else {
								theEnemyHD.myAttacker = transform.name;
								theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
							}
						}
					} else {
						if (connector.MyGuardCharConnector) {
							if (theEnemyHD.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
								theEnemyHD.myAttacker = transform.name;
								theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
							}
						} else {
							theEnemyHD.myAttacker = transform.name;
							theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
						}
					}


				}
			}else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject) {
				distance = hit.distance;
				if (distance < maxDistance) {
					HealthAndDamage theEnemyHD = hit.transform.parent.GetComponent<HealthAndDamage> ();
					if (!Constants.DEATHMACH) {
						if (theEnemyHD.myTeam != hDamage.myTeam) {
							if (connector.MyGuardCharConnector) {
								if (theEnemyHD.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
									theEnemyHD.myAttacker = transform.name;
									theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
								} 
							} else {
								theEnemyHD.myAttacker = transform.name;
								theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
							}
						}
					} else {
						if (connector.MyGuardCharConnector) {
							if (theEnemyHD.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
								theEnemyHD.myAttacker = transform.name;
								theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
							}
						} else {
							theEnemyHD.myAttacker = transform.name;
							theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (Helpers.GetShooter ().transform, hit.transform), GetComponent<NetworkView> ().viewID.ToString ());
						}
					}

					gManager.ChickNotification ("Head Shot!");
				}
			}
		}
	}

	/// <summary>
	/// For animType 5 this only plays the reload clip. For other types it plays that clip after
	/// sniper shots and, for animType 17 and 6, tells the manager to stop shooting.
	/// </summary>
	public void EndShoot(){
		if (connector.animType != 5) {
			// && binds tighter than ||, so this holds for an AWP whose Type is 4 or for any
			// SniperX, whatever its type.
			if ((connector.gunSelected.Type == 4) && connector.gunSelected.NameStatic == "AWP" || connector.gunSelected.NameStatic == "SniperX") {
				anim.Play (animName [2]);// reload for lons rage gun
			} else if ((connector.gunSelected.Type) == 6) {
			}
			if (connector.animType == 17 || connector.animType == 6) {//thunder staff and inferno staff
				gManager.StopShoot ();
			}
		} else {
			anim.Play (animName [2]);
		}
	}

	public void ReloadWeapon(){ 

		// Every type plays the reload body clip except 17 to 19, which only let the manager allow
		// shooting again. Types 1 to 4 and 8 also play the weapon's own Reload clip.
		switch (connector.animType) {
		case 1:
			anim.Play (animName [2]);
			connector.animWeapon.Play("Reload");
			break;
		case 2:
			anim.Play (animName [2]);
			connector.animWeapon.Play("Reload");
			break;
		case 3:
		case 8:
			anim.Play (animName [2]);
			connector.animWeapon.Play("Reload");
			break;
		case 4:
			anim.Play (animName [2]);
			connector.animWeapon.Play("Reload");
			break;
		case 5:
			anim.Play (animName [2]);//static
			break;
		case 6:
			anim.Play (animName [2]);
			break;
		case 7:
			anim.Play (animName [2]);
			break;
	
		case 15:
			anim.Play (animName [2]);
			break;
		case 16:
			anim.Play (animName [2]);
			break;
		case 17:
		case 18:
		case 19:
			//thunder staff,afterReload	
			gManager.CanShootAfterReload();
			break;
		default:
			//other types
			anim.Play (animName [2]);
			break;
		}
	}

	/// <summary>
	/// Owned humans animate only while Constants.CAN_SHOOT holds, and remote humans animate unless
	/// dead. Every AI runs ReturnToRunOthers each frame, and only the owning client runs the state
	/// machine below.
	/// </summary>
	void Update () {
		if (initialized) {
			if (!connector.isAI) {

				if (connector.isMine) {
					if (Constants.CAN_SHOOT) {

						ReturnToRun ();
					}
				} else {
					if (!iAmOtherAndDead) {
						ReturnToRunOthers ();
					}
				}
			} else { // enemies
				ReturnToRunOthers ();
				if (connector.isMine) {
					// Nothing is steered once the game is finished or while there is no target.
					// distancePlayer is refreshed here and read by many helpers.
					if (!gManager.IsGameFinished && Player != null) {
						distancePlayer = Vector3.Distance (Player.position, transform.position);
						switch (state) {
						case State.Chase:
							agent.Resume ();
							if (Player != null) {
								chaseRange = 100;
							}
							// Picks a new target when the current one is tagged "Respawn" or its
							// HealthAndDamage is marked destroyed.
							if (Player.tag == "Respawn" || Player.gameObject.GetComponent<HealthAndDamage> ().destroyed) {
								Player = gManager.GetEnemyForMeExclude (transform, connector.MyGuardCharConnector, hDamage.myTeam);
							}
							LookAt ();
							if (!destroyed && !inAnimation) {

								// Starts one in-the-way check. The coroutine clears the flag after
								// 0.2 s, so at most about five checks run per second.
								if (!isEnemyInWay) {
									isEnemyInWay = true;
									StartCoroutine (CheckIfPlayerInMyWay ());
								}

								Chase ();
								// The rest of the chase needs a clear line to the target. Without
								// it the fighter only repositions.
								if (DidIHitEnemy ()) {
									if (distancePlayer < attackFromMelee) {
										if (connector.animType == 10) {
											Attack ();
										}
										// A fighter that is neither melee nor sniper waits 0.4 to
										// 1 s and then enters Shoot. ChangeWeaponToKnifeDelay
										// switches to weapons[0] with a 29 % chance: 71 to 99 out
										// of 0 to 99.
										if (connector.animType != 4) {
											if (connector.animType != 10) {
												state = State.Wait;
												Invoke ("ChangeWeaponToKnifeDelay", UnityEngine.Random.Range (0.4f, 1f));
											}
										} else {
											if (Player.tag == "sniper") {
												anim.CrossFade (animNameOther [11]);
												StartCoroutine ("ChangeSniperTarget");
											} else {
												connector.ChangeWeapon (connector.weapons [0]);
											}
											state = State.Shoot;
										}
										// if AI find new position if it get to close to its target

										if (state != State.Shoot) {
											distanceToDestination = Vector3.Distance (destinationPoint, transform.position);
											if (distanceToDestination <= 1.2f) {
												if (distancePlayer < attackFromMelee) {
													SetRandomPositionNearEnemy ();
												} else if (distancePlayer < chaseRange) {
													SetRandomPositionNearMe ();
												}
											}
										}



									} else if (distancePlayer < chaseRange) {

										// Between melee range and chaseRange the fighter stops and
										// shoots only inside attackFromRange. With chaseRange
										// raised to 100 and attackFromRange 11, a target 50 units
										// away changes nothing here.
										if (distancePlayer < attackFromRange) {
											state = State.Shoot;
											agent.Stop ();
										}
									} else {
										// Beyond chaseRange the fighter stays in Chase with its
										// own position as destination, which holds it in place.
										state = State.Chase;
										destinationPoint = transform.position;
										agent.SetDestination (destinationPoint);
									}
								} else { //RAY IS DIFERENT COLLISION
									// Without line of sight, after arriving it repositions while
									// near the target and otherwise heads straight for the target.
									distanceToDestination = Vector3.Distance (destinationPoint, transform.position);
									if (distanceToDestination <= 1.2f) {
										if (distancePlayer < attackFromMelee) {
											SetRandomPositionNearEnemy ();
										} else if (distancePlayer < chaseRange) {
											SetRandomPositionNearMe ();
										} else {
											destinationPoint = Player.position;
											agent.SetDestination (destinationPoint);
										}
									}
								}

							}
							break;
						case State.Shoot:
							// Losing line of sight drops back to Chase. A sniper, animType 4,
							// matches none of the branches below, and its firing comes from the
							// sniper coroutines.
							if (DidIHitEnemy ()) {
								LookAt ();
								// if AI kill its enemy connector or someon get out of atacking range for melee char he is chasing
								if (!destroyed) {
									// A melee fighter whose target moves more than 1 unit past
									// melee range, for example beyond 5 when attackFromMelee is 4,
									// switches to a distance weapon after a short delay and chases
									// again.
									if (connector.animType == 10 && distancePlayer > attackFromMelee + 1) {


										Invoke ("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range (0.1f, 1f));
										state = State.Chase;
									} else if (connector.animType != 4 && distancePlayer > chaseRange + 3) {
										Invoke ("ChangeWeaponToDistanceWeaponDelay", UnityEngine.Random.Range (0.3f, 1f));


										state = State.Chase;
									} else if (connector.animType != 4) {
										distanceToDestination = Vector3.Distance (destinationPoint, transform.position);
										if (distanceToDestination <= 1.2f) {
											if (distancePlayer < attackFromMelee) {
												SetRandomPositionNearEnemy ();
											} else if (distancePlayer < chaseRange) {
												SetRandomPositionNearMe ();
											}
										}
										Chase ();
										// if chaser move near to enemy even if he is not in command
										// enemy rotation on random position when distance is smaller than attackFromMelee
							

										LookAt ();
										Attack ();
									}
								}

							} else {
								state = State.Chase;
							}
						
							break;
						case State.Wait:


							break;

						}
					}

				}

				// This runs for owned and remote AI alike and stops an enabled agent after the
				// game ends.
				if (gManager.IsGameFinished) {
					if (agent.enabled) {
						agent.Stop (true);
					}
				}
			}
		}

	}



	/// <summary>
	/// Casts up to 50 units toward the target and skips layer 2. It returns true only if the first
	/// collider hit belongs to the target's own transform, so a hit on a child collider such as a
	/// head returns false.
	/// </summary>
	bool DidIHitEnemy(){
		int layerMask=4;
		layerMask = ~layerMask;
		Vector3 PlayerToHit=Player.position-transform.position;
		if (Physics.Raycast (transform.position, PlayerToHit, out hit, 50, layerMask)) {
			if (hit.transform == Player) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Runs after the Wait delay in Update. It switches to the first weapon with a 29 % chance and
	/// always moves on to Shoot.
	/// </summary>
	void ChangeWeaponToKnifeDelay(){
		if (UnityEngine.Random.Range (0, 100) > 70) {
			connector.ChangeWeapon (connector.weapons [0]);
		}
		state = State.Shoot;
	}

	/// <summary>
	/// Switches to weapons[2] with a 29 % chance and to weapons[1] otherwise, then enters Shoot.
	/// </summary>
	void ChangeWeaponToDistanceWeaponDelay(){
		if(UnityEngine.Random.Range(0,100)>70){
			connector.ChangeWeapon(connector.weapons[2]);
		}else{
			connector.ChangeWeapon(connector.weapons[1]);	
		}
		state = State.Shoot;
	}


	/// <summary>
	/// Picks the AI shooting clip by animType, moving or standing. Moving means more than 0.1 units
	/// since oldPos, and the same test drives the footstep sound.
	/// </summary>
	void ShootAIAnimation(){
			bool isMoving = false;
			if(Vector3.Distance(oldPos,transform.position)>0.1f){
				isMoving = true;
			}
			oldPos=transform.position;

			switch (connector.animType) {
			case 1:
				if (isMoving) {
				
					anim.CrossFade (animNameOther [17]);
				} else {
					anim.CrossFade (animNameOther [19]);
				}
				break;
			case 2:
			case 3:
			case 4:
			case 5:
			case 7:
				if (isMoving) {
					anim.CrossFade (animNameOther [18]);
				} else {
					anim.CrossFade (animNameOther [20]);
				}
				break;
			case 9:
				if (isMoving) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [12]);
				}
				break;
			default:
				//other types

				break;
			}
		connector.cameraAudio.WalkOrStop(isMoving);
	}

	/// <summary>
	/// A random point on a sphere of radius 2 around the target. The vertical part is kept and left
	/// to the agent to resolve.
	/// </summary>
	void SetRandomPositionNearEnemy(){
		if (Player) {
			destinationPoint = UnityEngine.Random.onUnitSphere * (2.0f) + Player.position;
			agent.SetDestination (destinationPoint);
		}
	}

	/// <summary>
	/// A non-sniper picks a random point within chaseRange of itself on the ground plane at its own
	/// height. With chaseRange at 100, that point can be up to 100 units away.
	/// </summary>
	void SetRandomPositionNearMe(){
		if (connector.animType != 4) {
			Vector2 randomPoint = UnityEngine.Random.insideUnitCircle * chaseRange +
				                new Vector2 (transform.position.x, transform.position.z);
			destinationPoint = new Vector3 (randomPoint.x, transform.position.y, randomPoint.y);
			agent.SetDestination (destinationPoint);
		} else {

			// A sniper walks to a target not tagged "sniper". Otherwise it stands still, idles and
			// restarts the sniper target search.
			if (Player && Player.tag != "sniper") {
				destinationPoint= Player.position;
				agent.SetDestination(destinationPoint);
			}else{
				destinationPoint = transform.position;	
				agent.SetDestination(destinationPoint);	
				anim.CrossFade (animNameOther [11]);
				StopCoroutine ("ChangeSniperTarget"); // reached every frame while standing: one search runs, not one a frame
				StartCoroutine ("ChangeSniperTarget");
			}
		}
	}

	/// <summary>
	/// Makes one pass per start. It looks for an enemy in front of the FPS camera, by team outside
	/// deathmatch, and takes that enemy as target when it is closer than the current one. After 0.2
	/// s it clears the flag and ends.
	/// </summary>
	IEnumerator CheckIfPlayerInMyWay(){
		while(isEnemyInWay){
			GameObject goEnemyInFront;
			if (Constants.DEATHMACH) {
				goEnemyInFront = gManager.GetMeEnemyInFront (connector.cameraFPS.gameObject);
			} else {
				goEnemyInFront= gManager.GetMeEnemyInFrontTeam	 (connector.cameraFPS.gameObject,hDamage.myTeam);
			}
			if(goEnemyInFront!=null && Vector3.Distance(transform.position, goEnemyInFront.transform.position)<distancePlayer){
				Player = goEnemyInFront.transform;
			}
			yield return new WaitForSeconds(0.2f);
			isEnemyInWay=false;
		}
	}

	/// <summary>
	/// Only the owning client reacts. A non-sniper that is not in Shoot turns on a new attacker and
	/// heads for it.
	/// </summary>
	public  void ChangeWeaponWhenHit(string attackerNetViewID){
		if(connector.isMine){
		if (connector.animType!= 4) {
			if (state != State.Shoot) {
				Transform theAttacker=gManager.GetPlayerFromNetViewID(attackerNetViewID);
				if(theAttacker!=null && theAttacker != Player){
					Player=theAttacker;
					destinationPoint = Player.position;	
					agent.SetDestination(destinationPoint);
				}
			} 
		} else {
				// A sniper in Shoot only changes target. Otherwise it takes weapons[1] and chases
				// the attacker. Setting isEnemyInWay here keeps Update from starting the
				// in-the-way check until something clears the flag.
				Transform theAttacker = gManager.GetPlayerFromNetViewID (attackerNetViewID);
				if(theAttacker!=null && theAttacker != Player){
				if (state == State.Shoot) {
						Player = theAttacker;
				} else {
					//if attacker isnt my current target change state and target  and start attaking him
					connector.ChangeWeapon (connector.weapons [1]);
					Player = theAttacker;
					destinationPoint = Player.position;	
					agent.SetDestination (destinationPoint);	
					state = State.Chase;
					isEnemyInWay = true;
				}
			}
		}
		}
	}


	/// <summary>
	/// Called after a weapon change. With a weapon already in hand only the knife clip is set.
	/// Without one, ammo and clips are set per type, and AI fighters reload their tuning
	/// afterwards.
	/// </summary>
	public void ChangeWeaponReflection(){
		
		if (connector.weaponInHand != null) {
			
			if(connector.gunSelected.Type==10)//melee
			{
				//knife			
				if(!connector.isAI){				
					// The AnimationState indexer yields null for a clip this Animation lacks, so
					// the knife clip plays only if the avatar has it.
					if (anim != null) {	if(anim[animName[3]]){	anim.Play(animName[3]);}}
				} else {
					anim.CrossFade(animNameOther[13]);
				}
			}
		} else {
			
			switch (connector.gunSelected.Type) {
			case 6:			
				// I put them from reserve now,because it is new weapon and out of reserve are 0 
				int ttlReserve = 0;
				if (ttlReserve > connector.gunSelected.BulletsInClip) {
					connector.gunSelected.BulletsNow = connector.gunSelected.BulletsInClip;
					connector.gunSelected.BulletsMax = ttlReserve - connector.gunSelected.BulletsInClip;
				} else {
					connector.gunSelected.BulletsNow = ttlReserve;
					connector.gunSelected.BulletsMax = 0;
				}							
				if(!connector.isAI){				
					anim.Play(animName[0]);//HandGun_Run
					
				} else {
					//inferno staff 
					anim.Play(animNameOther[1]);		
				}		
				break;
			case 10:
				//knife
			
				if(!connector.isAI){				
					if (anim != null) {	if(anim[animName[3]]){	anim.Play(animName[3]);}}
				} else {
					if (anim != null) {
						anim.CrossFade(animNameOther[13]);
					}
				}
				break;
			default:
				//any weapon 
				
				break;
			}
		}
		if (connector.isAI) {
			SetParams();
			// A sniper AI takes the manager's sniper position as its target and walks there.
			if((connector.gunSelected.Type==4)){
				Player = gManager.GetSniperPosition();
				destinationPoint= Player.position;
				agent.SetDestination(destinationPoint);
			}
		}
	}



	/// <summary>
	/// Body clips for the owned human, chosen by animType and by whether the character motor
	/// reports movement. The motor is fetched once, on first use.
	/// </summary>
	void ReturnToRun(){
		if(Constants.CAN_SHOOT){
			if(charMotor==null){
				charMotor = GetComponent<CharacterMotorCS>();
			}
		
			
			bool isMoving = charMotor.GetisMovingForAnimationController();
			switch (connector.animType) {
			case 1:
				if (isMoving) {
					anim.CrossFade (animName [1]);
				} else {
					anim.CrossFade (animName [7]);
				}
				break;
			case 2:
				if (isMoving) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [4]);
				}
				break;
			case 3:
			case 8:
				if (isMoving) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [4]);
				}
				break;
			case 4:
				if (isMoving) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [4]);
				}
				break;
			case 5:
				if (isMoving) {
					anim.CrossFade (animName [0]);
				} else {
					anim.Play (animName [4]);//static
				}
				break;
			case 6:
				if (isMoving) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [7]);
				}
				break;
			case 7:
				if (isMoving) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [0]);
				}
				break;
			// For knife and animType 17, the run and idle blends wait while the knife swing is
			// playing so they do not cut it short.
			case 10:
				if (isMoving) {
					if(!anim.IsPlaying(animName [3])){

					anim.CrossFade(animName [1]);
					}
				} else {
					if(!anim.IsPlaying(animName [3])){
						anim.CrossFade (animName [7]);
					}
				}
				break;
			case 17:
				if (isMoving) {
					if(!anim.IsPlaying(animName [3])){
						anim.CrossFade(animName [1]);
					}
				} else {
					if(!anim.IsPlaying(animName [3])){
						anim.CrossFade (animName [7]);
					}
				}
				break;
			default:
				//other types
				if (isMoving) {
					anim.CrossFade (animName [0]);
				} else {
					anim.CrossFade (animName [0]);
				}
				break;
			}

			// Also switches the footstep sound on or off to match.
			connector.cameraAudio.WalkOrStop(isMoving);
		}
	}

	/// <summary>
	/// Used by remote fighters and by every AI. Movement means more than 0.03 units since the
	/// previous frame.
	/// </summary>
	void ReturnToRunOthers(){
		bool isMoving=false;
		if(Vector3.Distance(oldPos,transform.position)>0.03f){
			isMoving = true;
		}
		oldPos=transform.position;
		// An owned AI that is standing still while chasing is sent somewhere new instead of being
		// animated this frame. When close it picks a point near itself, within chaseRange it picks
		// a point near the target, and otherwise it heads for the target.
		if(!isMoving && state == State.Chase && connector.isMine){
			if(distancePlayer<attackFromMelee){
				SetRandomPositionNearMe();	
			}else{
				locationCounter++;
				
				if(distancePlayer<chaseRange){
					SetRandomPositionNearEnemy();
					locationCounter=0;
				}else{
					if(player!=null){
						destinationPoint = player.position;
					}else{
						destinationPoint = transform.position;
					}
					agent.SetDestination(destinationPoint);
					locationCounter=0;
				}
				if(locationCounter>10){
					if(player!=null){
						destinationPoint = player.position;
					}else{
						destinationPoint = transform.position;
					}
					agent.SetDestination(destinationPoint);
					locationCounter=0;
				}
			}
			
		}else{
			switch (connector.animType) {
			case 1:
				if (isMoving) {
					anim.CrossFade (animNameOther [0]);
				} else {
					anim.CrossFade (animNameOther [11]);
				}
				break;
			case 2:
				if (isMoving) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [12]);
				}
				break;
			case 3:
				if (isMoving) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [12]);
				}
				break;
			case 4:
				if (isMoving) {
					anim.CrossFade (animNameOther [1]);
				} else {
					if (!connector.isAI) {
						anim.CrossFade (animNameOther [12]);
					} else {					
						anim.CrossFade (animNameOther [1]);
					}
				}
				break;
			case 5:
				if (isMoving) {
					anim.CrossFade (animNameOther [4]);
				} else {
					anim.CrossFade (animNameOther [13]);
				}
				break;
			case 6:
				if (isMoving) {
					anim.CrossFade (animNameOther [0]);
				} else {
					anim.CrossFade (animNameOther [15]);
				}
				break;
			case 7:
				if (isMoving) {
					anim.CrossFade (animNameOther [6]);
				} else {
					anim.CrossFade (animNameOther [14]);
				}
				break;
			case 8:
				if (isMoving) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [13]);
				}
				break;
			case 9:
				if (isMoving) {
					anim.CrossFade (animNameOther [1]);
				} else {
					anim.CrossFade (animNameOther [13]);
				}
				break;
			default:
				//other types
				if (isMoving) {
					anim.CrossFade (animNameOther [6]);
				} else {
					anim.CrossFade (animNameOther [14]);
				}
				break;
			}
			connector.cameraAudio.WalkOrStop(isMoving);
		}
		
	}

	/// <summary>
	/// Blast radius comes from the projectile's object name: 5 for rocket_BMFG and Frag_Grenade, 4
	/// for Grenade_AMO and 2 for any other name. Only objects tagged "Enemy" within that distance,
	/// inclusive, are considered.
	/// </summary>
	public void ExplosionPosition(GameObject goHitPoz){
		float blastRadius = 2f;
		switch(goHitPoz.name){
		case "rocket_BMFG":
			blastRadius=5f;
			break;
		case "Grenade_AMO":
			blastRadius=4f;
			break;
		case "Frag_Grenade":
			blastRadius=5f;
			break;

		default:
			break;
		}

		GameObject[] tagedEnemy = GameObject.FindGameObjectsWithTag("Enemy");

		foreach (GameObject enemy in tagedEnemy) {
			// if bomb is near to enemy enemy gets damaged
			if (Vector3.Distance(enemy.transform.position, goHitPoz.transform.position) <= blastRadius) {	
				if(enemy!=this.gameObject){
					// In single player, or for objects with EnemyHp, damage goes by a GetDamaged
					// message. Otherwise the HealthAndDamage team and guard rules apply, with
					// Helpers.GetShooter as the named attacker.
					if (Constants.IS_SINGLE_PLAYER || enemy.GetComponent<EnemyHp>() != null) { // a monster takes its damage as a shot gives it
						enemy.transform.SendMessage("GetDamaged", connector.gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
					}else{
						HealthAndDamage theEnemyHD = enemy.transform.GetComponent<HealthAndDamage>();
						if(!Constants.DEATHMACH){
						if (theEnemyHD.myTeam != hDamage.myTeam) {
							if (connector.MyGuardCharConnector) {
								if (theEnemyHD.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
									theEnemyHD.myAttacker = Helpers.GetShooter ().name;
									// The hit direction is measured from the blast position, not
									// from the thrower.
									theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (goHitPoz.transform, enemy.transform), Helpers.NetViewID);
								} 
							} else {
								theEnemyHD.myAttacker =Helpers.GetShooter ().name;
								theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (goHitPoz.transform, enemy.transform), Helpers.NetViewID);
							}
						}
					} else {
						if (connector.MyGuardCharConnector) {
							if (theEnemyHD.connector != connector.MyGuardCharConnector) {
								connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
								theEnemyHD.myAttacker = Helpers.GetShooter ().name;
								theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (goHitPoz.transform, enemy.transform), Helpers.NetViewID);
							}
						} else {
							theEnemyHD.myAttacker = Helpers.GetShooter ().name;
							theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (goHitPoz.transform, enemy.transform), Helpers.NetViewID);
						}	
					}
						//condition if AI change its main target from vampire/sniper etc and start seeking for him
						connector.CallReceiveExplosionHit(goHitPoz);
						
						
					}
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Plays the death clip for animType 1 to 8, 15, 16, 18 and 19. Other types keep their current
	/// clip, but the dead flag is set either way and cleared after 3.5 s.
	/// </summary>
	public void Die( ) {

		iAmOtherAndDead = true;
		switch (connector.animType) {
		case 1:
				anim.CrossFade (animNameOther [2]);
			break;
		case 2:
		case 3:
		case 4:
		case 8:
			anim.CrossFade( animNameOther [3]);
			break;
		case 5:
			anim.CrossFade( animNameOther [5]);
			break;
		case 6:
				anim.CrossFade (animNameOther [9]);
			break;
		case 7:
				anim.CrossFade (animNameOther [7]);
			break;
		case 15:
				anim.CrossFade (animNameOther [7]);
			break;
		case 16:
				anim.CrossFade (animNameOther [7]);
			break;
		case 18:
		case 19:
			anim.CrossFade (animNameOther [7]);
			break;
		}
		Invoke("IAmOtherAndNotDead",3.5f);
	}

	void IAmOtherAndNotDead(){
		iAmOtherAndDead = false;
	}
	
	/// <summary>
	/// Turns toward the target at Time.deltaTime * damping per frame. With damping 10 at 60 frames
	/// per second, t is about 0.17, so each frame covers about a sixth of the remaining angle.
	/// </summary>
	void LookAt() {

		Vector3 finalForward;
	
			finalForward = Player.position - transform.position;	

		if (finalForward != Vector3.zero) {

			Quaternion rotation = Quaternion.LookRotation (finalForward);
			// Zeroing the x and z components keeps only the turn about the vertical axis, so the
			// body does not tilt toward targets above or below it.
			rotation.x = 0;
			rotation.z = 0;
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);
		}
	}
	

	
	/// <summary>
	/// Reuses the stored destinationPoint and computes no new one.
	/// </summary>
	void Chase() {
		// Update has already run ReturnToRunOthers this frame; a second run would see no movement.
		if (inAnimation) {
			inAnimation = false;
		}
		agent.SetDestination (destinationPoint);
	}




//attack method for instance for zombie and pegan
public void Attack() {
	// inAnimation is set for the length of the switch and cleared at the end. Started coroutines
	// clear it again when they finish.
	if (Time.time > attackTime) {
		inAnimation = true;
		switch(connector.gunSelected.Type){
		case 4:
				StartCoroutine(ShootAI());
				attackTime = Time.time + rangeAttackRepeatTime;

		
			break;
		case 1:
			StartCoroutine(ShootAI());
			attackTime = Time.time + rangeAttackRepeatTime;
			break;
		case 9:

			StartCoroutine(DoAnimation(animNameOther[11]));
			attackTime = Time.time + rangeAttackRepeatTime;
			break;
		case 10:
			// A melee hit only counts inside attackFromMelee. Humans resolve it at once, and AI
			// resolve it 0.5 s later after measuring the distance again.
			if(distancePlayer<attackFromMelee){
				StartCoroutine(DoAnimation(animNameOther[16]));
				attackTime = Time.time + rangeAttackRepeatTime;
				if(!connector.isAI){
					HitByMelee();
				} else {
					Invoke("MakeDamageWithDamage", 0.5f); // the melee animation's event
				}
			}
			break;
		case 17:
			//thunderStaff
			if(distancePlayer<40){
				StartCoroutine(DoAnimation(animNameOther[21]));
				attackTime = Time.time + rangeElementalAttackRepeatTime;
				ParticleShoot();

			}


			break;
		case 18:
			if(canShootForTesla){
				canShootForTesla = false; // one swing, then the cooldown below
				//animation is playing directly from weaponBehaviour.sendspark
				connector.ShootThunderSwordBot();
				// The cooldown is a random 3 to 8 s after a random 0.25 to 1 s delay, so the next
				// Tesla swing comes 3.25 to 9 s later.
				float time = UnityEngine.Random.Range(3f, 8f);
				float waitTimer = UnityEngine.Random.Range(0.25f, 1f);
				StartCoroutine(ShootControllerForTesla(time, waitTimer));
			}
			break;

		case 20:
		//inferno staff 
			//plasma gun
			StartCoroutine(DoAnimation(animNameOther[21]));
				attackTime = Time.time + rangeElementalAttackRepeatTime;
				ParticleShoot();

			break;
		case 21:
			
			if(distancePlayer<15){
				attackTime = Time.time + rangeAttackRepeatTime;
				StartCoroutine(DoAnimation(animNameOther[21]));
				ParticleShoot ();
			}
			break;
		default:
		//from type 2,3 knife etc melee weapons
			StartCoroutine(ShootAI());
			attackTime = Time.time + meleeAttackRepeatTime;
			break;

		}
		inAnimation = false;
	}
}
	





/// <summary>
/// Casts from this body toward the target for attackToDealDmg units, skipping layer 2. Both helpers
/// damage the current target, not the collider struck, so the ray only decides whether the hit is a
/// head shot.
/// </summary>
void ShootRay() {
	int layerMask=4;
	layerMask = ~layerMask;

	Vector3 finalForward;
		finalForward = Player.position - transform.position;	
	if (Physics.Raycast (transform.position, finalForward, out hit, attackToDealDmg, layerMask)) {
		if (hit.transform.tag == "Player" && hit.transform.gameObject != this.gameObject) {
			HitEnemy ();

		}else if (hit.transform.tag == "TemeColider" && hit.transform.parent.gameObject != this.gameObject) {
			HitEnemyHeadShot ();
		}
	}
}

/// <summary>
/// Applies the gun damage to the current target, broadcast over the network, with the same team and
/// guard rules as the melee path.
/// </summary>
public void HitEnemy(){
	if (Player != null) {

		connector.ShootOverNetwork();
		HealthAndDamage theEnemyHD = Player.GetComponent<HealthAndDamage>();
		if(!Constants.DEATHMACH){
		if (theEnemyHD.myTeam != hDamage.myTeam) {
			if (connector.MyGuardCharConnector) {
				if (theEnemyHD.connector != connector.MyGuardCharConnector) {
					connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
					theEnemyHD.myAttacker = transform.name;
					theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
				} 
			} else {
				theEnemyHD.myAttacker = transform.name;
				theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
			}
		}
	} else {
			if (connector.MyGuardCharConnector) {
				if (theEnemyHD.connector != connector.MyGuardCharConnector) {
					connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
					theEnemyHD.myAttacker = transform.name;
					theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
				}
			} else {
				theEnemyHD.myAttacker = transform.name;
				theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
			}
		}
	}else{
		gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
	}
}
	/// <summary>
	/// Same as HitEnemy but with 1.3 times the damage, truncated, plus a muzzle flash and a head
	/// shot notification.
	/// </summary>
	public void HitEnemyHeadShot(){
		if (Player != null) {
		
		
			connector.sparcleEffect.SetActive(true);

		
		connector.ShootOverNetwork();
			connector.Invoke ("StopSparcleEffect", 0.15f);
			HealthAndDamage theEnemyHD = Player.GetComponent<HealthAndDamage> ();

		if(!Constants.DEATHMACH){
			if (theEnemyHD.myTeam != hDamage.myTeam) {
				if (connector.MyGuardCharConnector) {
					if (theEnemyHD.connector != connector.MyGuardCharConnector) {
						connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
						theEnemyHD.myAttacker = transform.name;
						theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
					} 
				} else {
					theEnemyHD.myAttacker = transform.name;
					theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
				}
			}
		} else {
			if (connector.MyGuardCharConnector) {
				if (theEnemyHD.connector != connector.MyGuardCharConnector) {
					connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
					theEnemyHD.myAttacker = transform.name;
					theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
				}
			} else {
				theEnemyHD.myAttacker = transform.name;
				theEnemyHD.JustHited ((int)(connector.gunSelected.Damage * 1.3f), gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
			}
		}

			gManager.ChickNotification (gameObject.name + " accomplished head shot");
	}else{
		gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
	}
}

/// <summary>
/// Each call makes the fighter slightly faster and widens chaseRange by 4, so repeated calls add
/// up.
/// </summary>
public void ApplyDamage() {
	moveSpeed += 0.2f;
	lookAtDistance = 25;
	chaseRange += 4;
}

public void ResetMe() {
	// Stops the Animation on this GameObject, which is found here rather than taken from the anim
	// field.
	GetComponent<Animation>().Stop();
	moveSpeed = 5;
	inAnimation = false;
	destroyed = false;
}


public void Reset() {
	moveSpeed = 5;
	inAnimation = false;
}

/// <summary>
/// Clears inAnimation only after the clip's full length, taken from its AnimationState.
/// </summary>
IEnumerator DoAnimation(string animationName) {
	anim.CrossFade(animationName);
	yield return new WaitForSeconds(anim[animationName].length);
	inAnimation = false;

}

/// <summary>
/// The ray and the clip run as soon as the coroutine starts. Only the reset of inAnimation waits
/// rangeAttackRepeatTime.
/// </summary>
IEnumerator ShootAI() {
	ShootRay();
	ShootAIAnimation();
	connector.WeaponAudio.StartShooting();

	yield return new WaitForSeconds(rangeAttackRepeatTime);
		inAnimation = false;
}

/// <summary>
/// Runs from an Invoke 0.5 s after an AI melee swing and measures distance at that moment. The
/// reach is attackFromMelee minus 1.5, so 2.5 units when attackFromMelee is 4.
/// </summary>
public void MakeDamageWithDamage(){
	if (connector.isMine){
		if(!destroyed){
			if(Player!=null){
				try{
					float dist = Vector3.Distance(Player.transform.position,transform.position);
					if(dist<=attackFromMelee-1.5f){
						HealthAndDamage theEnemyHD = Player.GetComponent<HealthAndDamage>();
						if(!Constants.DEATHMACH){
							if (theEnemyHD.myTeam != hDamage.myTeam) {
								if (connector.MyGuardCharConnector) {
									if (theEnemyHD.connector != connector.MyGuardCharConnector) {
										connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
										theEnemyHD.myAttacker = transform.name;
										theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
									} 
								} else {
									theEnemyHD.myAttacker = transform.name;
									theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
								}
							}
						} else {
							if (connector.MyGuardCharConnector) {
								if (theEnemyHD.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend (theEnemyHD.networkViewID);
									theEnemyHD.myAttacker = transform.name;
									theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
								}
							} else {
								theEnemyHD.myAttacker = transform.name;
								theEnemyHD.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
							}
						}

					}
				}catch(Exception e){
				Debug.Log("greska"+e.Message);
				}

			}
		}
	}

}



void AttackSound(bool melee){
	if (melee) {
			// Integer Random.Range(0, 4) yields 0 to 3, so one of the four cases is picked.
			int soundIndex = UnityEngine.Random.Range(0,4);
			switch (soundIndex){
			case 0:
			GetComponent<AudioSource>().clip = (AudioClip) Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			case 1:
			GetComponent<AudioSource>().clip = (AudioClip) Resources.Load("Audio/Kripovi/Zombie2", typeof(AudioClip));
				break;
			case 2:
			GetComponent<AudioSource>().clip = (AudioClip) Resources.Load("Audio/Kripovi/Zombie3", typeof(AudioClip));
				break;
			case 3:
			GetComponent<AudioSource>().clip = (AudioClip) Resources.Load("Audio/Kripovi/Zombie4", typeof(AudioClip));
				break;
			default:
			GetComponent<AudioSource>().clip = (AudioClip) Resources.Load("Audio/Kripovi/Zombie1", typeof(AudioClip));
				break;
			}
		}else{
			// Otherwise the selected gun's audio is loaded from its resource path and played once.
			GetComponent<AudioSource>().clip = (AudioClip) Resources.Load(connector.gunSelected.PathToWeaponAudio, typeof(AudioClip));
		}
		GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
	}

	/// <summary>
	/// Difficulty 1 sets every tuning value for each weapon group. Difficulty 2 sets values only
	/// for animType 1 and 2. Any other difficulty or type keeps the current values.
	/// </summary>
	void SetParams() {
		switch (Constants.DIFICULTY) {
		case 1://Easy
			switch (connector.animType) {
			case 1:
			//colt1911
				chaseRange = 6f; // distance where monster startSeeting player
				moveSpeed = 12f;
				damping = 10f;//impact to turning around
				attackToDealDmg = 50f; //how much damage monster take from weapon awp
				attackFromMelee = 2f; // distance from the target when it will hit 		
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				lookAtDistance = 25f; // monster look at speed
				break;
			case 2:
			case 3:
			case 7:
			case 8:



				//rocketLauncher,micro sdm,haganah sdm,nuclear gasoline barel

				//other weapon

				chaseRange = 15f; // distance where monster startSeeting player
				moveSpeed = 12f;
				damping = 10f;//impact to turning around
				attackToDealDmg = 50f; //how much damage monster take from weapon awp
				attackFromMelee = 2f; // distance from the target when it will hit 		
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				lookAtDistance = 25f; // monster look at speed
				break;
			case 4:
			//awp,sniper x
				chaseRange = 0f; // distance where monster startSeeting player
				moveSpeed = 12f;
				damping = 10f;//impact to turning around
				attackToDealDmg = 100f; //how much damage monster take from weapon awp
				attackFromMelee = 2f; // distance from the target when it will hit 		
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				lookAtDistance = 25f; // monster look at speed
				break;
			case 10:// melee weapon
				//knife,blade,sword,crystal stick

				chaseRange = 2f; // distance where monster startSeeting player
				moveSpeed = 12f;
				damping = 10f;//impact to turning around
				attackToDealDmg = 3f; //how much damage monster take from weapon awp
				attackFromMelee = 4f; // distance from the target when it will hit 		
				attackFromRange = 4f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				rangeElementalAttackRepeatTime = 2.2f;// seconds to repeate attack
				lookAtDistance = 25f; // monster look at speed


				break;
			case 17:
			case 21:
				//thunderStaff,inferno staff
				chaseRange = 2f; // distance where monster startSeeting player
				moveSpeed = 12f;
				damping = 10f;//impact to turning around
				attackToDealDmg = 3f; //how much damage monster take from weapon awp
				attackFromMelee = 7f; // distance from the target when it will hit 		
				attackFromRange = 2f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				rangeElementalAttackRepeatTime = 2.2f;// seconds to repeate attack
				lookAtDistance = 25f; // monster look at speed
				break;
			case 15:
			case 16:
			case 18:
			case 19:
				//tesla
				//lightning
				//thunder sword,thunder sword upgraded
				chaseRange = 2f; // distance where monster startSeeting player
				moveSpeed = 12f;
				damping = 10f;//impact to turning around
				attackToDealDmg = 10f; //how much damage monster take from weapon awp
				attackFromMelee = 1f; // distance from the target when it will hit 		
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				lookAtDistance = 25f; // monster look at speed
				break;
			default:
				//other weapon
				chaseRange = 15f; // distance where monster startSeeting player
				moveSpeed = 12f;
				damping = 10f;//impact to turning around
				attackToDealDmg = 50f; //how much damage monster take from weapon awp
				attackFromMelee = 2f; // distance from the target when it will hit 		
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				lookAtDistance = 25f; // monster look at speed
				break;
			}
			break;
		case 2://NormalStats
			switch (connector.animType) {
			case 1:
				//colt 1911
				lookAtDistance = 25f; // monster look at speed
				chaseRange = 8f; // distance where monster startSeting player
				moveSpeed = 8;
				damping = 6f;//impact to turning around
				attackFromMelee = 2f; // distance from the target when it will hit 		
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				break;


			case 2:
				lookAtDistance = 25f; // monster look at speed
				chaseRange = 8f; // distance where monster startSeting player
				moveSpeed = 8;
				damping = 6f;//impact to turning around
				attackFromMelee = 2f; // distance from the target when it will hit 		
				attackFromRange = 11f;
				meleeAttackRepeatTime = 1;// seconds to repeate attack
				rangeAttackRepeatTime = 1f;// seconds to repeate attack
				break;
			}
			break;
		}
	}

	public void SetShooter(){
		// Makes the local shooter this fighter's target.
		Player = Helpers.GetShooter ().transform;
	}
	public void SniperColides(Transform sniperCollider)
	{
		// Reacts only when the collider belongs to the current target. The fighter stops, enters
		// Shoot and starts the sniper search, which stopping by name can end later.
		if (player == sniperCollider) {	
			destinationPoint= transform.position;
			agent.SetDestination(destinationPoint);
			agent.Stop();
			state = State.Shoot;
				
			anim.CrossFade (animNameOther [11]);
			StartCoroutine ("ChangeSniperTarget");
		}
	}

	/// <summary>
	/// Runs until stopped by name. Every 1.5 s, unless the game is in the shop or paused, it picks
	/// an enemy visible to the sniper and starts AIShootOnEnemy while no turn is already running.
	/// </summary>
	IEnumerator ChangeSniperTarget(){
		while (true) {	
			if (!gManager.inShop && !gManager.paused) {
				if (agent != null) {
					if (!inRotation) {
						GameObject goEnemy = gManager.GetMeEnemyforSniper (connector.cameraFPS.gameObject);
						if (goEnemy!=null) {
							Player = goEnemy.transform;

							inRotation = true;
							StartCoroutine (AIShootOnEnemy ());
						}
					}
				}
			}
			yield return new WaitForSeconds (1.5f);
		} 
	}

	/// <summary>
	/// Each frame it turns toward the target. Once within 10 degrees it casts toward the head. A
	/// valid hit deals plain gun damage and ends the loop, and a miss keeps it turning and casting.
	/// </summary>
	IEnumerator AIShootOnEnemy(){
		while (inRotation) {
			if (Player != null) {
				LookAt ();
				float angle = Vector3.Angle (Player.position - transform.position, transform.forward);
				if (angle < 10) {
					int layerMask = 4;
					layerMask = ~layerMask;

					// The ray aims at the target's "Teme" child. The check below counts a hit only
					// when the struck collider's parent is the target, so the body itself does not
					// count.
					Ray rayToSniperPlayer = new Ray (connector.cameraFPS.transform.position, Player.transform.Find ("Teme").transform.position - connector.cameraFPS.transform.position); 
					// Draws toward the body, not the head, and serves only as a debug view.
					Debug.DrawRay (connector.cameraFPS.transform.position, (Player.transform.position - connector.cameraFPS.transform.position) * 50, Color.blue);
					if (Physics.Raycast (rayToSniperPlayer, out hit, attackToDealDmg, layerMask)) {
						if (hit.transform.parent == Player) {
							connector.sparcleEffect.SetActive(true);

							
							connector.ShootOverNetwork();
							connector.Invoke ("StopSparcleEffect", 0.15f);
							HealthAndDamage HDscript = Player.GetComponent<HealthAndDamage> ();
							
						if(!Constants.DEATHMACH){
							if (HDscript.myTeam != hDamage.myTeam) {
								if (connector.MyGuardCharConnector) {
									if (HDscript.connector != connector.MyGuardCharConnector) {
										connector.MyGuardCharConnector.ExecuteDeffend (HDscript.networkViewID);
										HDscript.myAttacker = transform.name;
										HDscript.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
									} 
								} else {
									HDscript.myAttacker = transform.name;
									HDscript.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
								}
							}
						} else {
							if (connector.MyGuardCharConnector) {
								if (HDscript.connector != connector.MyGuardCharConnector) {
									connector.MyGuardCharConnector.ExecuteDeffend (HDscript.networkViewID);
									HDscript.myAttacker = transform.name;
									HDscript.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
								}
							} else {
								HDscript.myAttacker = transform.name;
								HDscript.JustHited (connector.gunSelected.Damage, gManager.GetHited (transform, Player.transform), GetComponent<NetworkView> ().viewID.ToString ());
							}	
						}
						}
						inRotation = false;
					}
				}
			} else {
				// A lost target also ends the loop, so ChangeSniperTarget may choose again.
				inRotation = false;
				}
			yield return new WaitForEndOfFrame ();
		}

	}

	/// <summary>
	/// Shows the body and weapon again, restores health and equips a freshly chosen AI weapon in
	/// slot 2. A non-sniper picks a new target, and the agent is enabled only when there is one.
	/// </summary>
	public void RespawnPlayer(){
		//instead of destroyig and instantiate monster again I put monster area on strating position,and then everything cam be same as new
		//monster 
		foreach (SkinnedMeshRenderer sm in connector.avatarMeshes) {
			sm.enabled = true;

		}
		GameObject weapInHand = connector.CheckHand (connector.gunSelected.NameStatic);
		if (weapInHand != null) {
			weapInHand.SetActive (true);
		}
		isEnemyInWay = false;
		hDamage.SetMaxHealth();
		connector.weapons[2]=GunDefinition.ShooseAIWepon();
		

		connector.ChangeWeapon (connector.weapons[2]);
		Player=null;
		if(connector.animType!=4){
			Player = gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector, hDamage.myTeam);
		}
		if(connector.isMine){
			state=State.Chase;
		}
		if(Player!=null){
			destinationPoint = Player.position;	
			agent.enabled = true;
			agent.SetDestination (destinationPoint);
		}
		destroyed = false;
	}
	
	/// <summary>
	/// Hides the body, marks it destroyed, stops it, ends the sniper search and moves it to a spawn
	/// point. In deathmatch the team is a random 1 or 2. It respawns after 1.5 s only while there
	/// are fewer than 7 network connections.
	/// </summary>
	public void MovePlayerToStartingPos () {
		foreach(SkinnedMeshRenderer sm in connector.avatarMeshes)
		{
			sm.enabled=false;
			
		}
	
		GameObject weapInHand = connector.CheckHand (connector.gunSelected.NameStatic);
		if (weapInHand != null) {
			weapInHand.SetActive (false);
		}
		destroyed = true;
		destinationPoint= transform.position;	
		agent.SetDestination(destinationPoint);
		inRotation = false;
		StopCoroutine ("ChangeSniperTarget");
		//  move enemy to the some spawn point far away from sniper
		if(!Constants.DEATHMACH){
			transform.position=gManager.GetSpawnPositionAsFarAsCan(transform, hDamage.myTeam);
		}else{
			int team = UnityEngine.Random.Range(1,3);
			transform.position=gManager.GetSpawnPositionAsFarAsCan(transform,team);
		}
		if(UnityEngine.Network.connections.Length<7){
			Invoke("RespawnPlayer",1.5f);
		}
	}
	
	public void EnemyJoined(Transform enemy){
		// A newly arrived enemy becomes the target only when there is none.
		if(Player==null){
			Player = enemy;
		}
	}

	public void EnemyLeaved(Transform enemy){
		// Picks a new target only if the departing enemy was the current one.
		if(Player==enemy){
			Player = gManager.GetEnemyForMeExclude(transform,connector.MyGuardCharConnector,hDamage.myTeam);
		}
	}



	/// <summary>
	/// If the dead fighter was this one's target, a new target is chosen and the in-the-way check
	/// may start again. The notification reads "suicide" when attacker and victim names match.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker){
		//when someone die check are conected with him,and change his player to enemy who is not destroyed
		if(gManager.GetPlayerFromNetViewID(netviewId)==Player){
			Player=gManager.GetEnemyForMeExclude(Player, connector.MyGuardCharConnector,hDamage.myTeam);
			isEnemyInWay = false;
		}
		if (destroyedPlayer == attacker) {
			gManager.GlobalNotification (destroyedPlayer+" suicide",true);
		} else {
			gManager.GlobalNotification (attacker + " killed " + destroyedPlayer,true);
		}
	} 

	/// <summary>
	/// Clones the UI camera and splits the view: the original takes the left half and the copy
	/// starts at the horizontal middle.
	/// </summary>
	void CreateVRCamera(){
		Camera uiCamera = gManager.pnlHud.transform.parent.FindChild("UI Camera").gameObject.GetComponent<Camera>();
		//make a copy of camera to make VR effect
		GameObject goCam = Instantiate(uiCamera.gameObject);
		goCam.transform.parent = uiCamera.transform.parent;
		goCam.transform.position = uiCamera.gameObject.transform.position;
		Camera goCamCamera = goCam.GetComponent<Camera>();
		goCamCamera.CopyFrom(uiCamera);
		//setup normal camera
		uiCamera.rect = new Rect(
			0.0f, 0.0f, 
			0.5f, 1.0f);
		//setup copy camera
		goCamCamera.rect = new Rect(
			0.5f, 0.0f, 
			1f, 1.0f);
		
	}

	/// <summary>
	/// Waits frame by frame until the HUD's parent object is active, then creates the split view.
	/// </summary>
	IEnumerator NewVRCam () {
		GameObject goPnlHud = gManager.pnlHud.transform.parent.gameObject;
		if (goPnlHud.activeInHierarchy) {
			CreateVRCamera();
		} else {
			while (!goPnlHud.activeInHierarchy) {
				
				yield return new WaitForEndOfFrame();
			}
			CreateVRCamera();
		}
	}
	
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con) {
		// This is the only place anim is assigned. Initialize runs afterwards, so its clip calls
		// can rely on it.
		this.anim = goAvatar.GetComponent<Animation>();
		this.initialized = true;
		this.connector = con;
		Initialize();
	}
	
	public void PlayAnimation () {
	}
	
	public void CameraFPSOnOff(bool cameraOn) {
		connector.cameraFPS.enabled = cameraOn;
	}
	
	void CreateVRCameraOrWait() {
		StartCoroutine("NewVRCam");
	}
	
	
	
	public Transform GetPlayer(){
		
		return Player;
	}

	public void StopMonster(){
		this.enabled = false;
	}

	/// <summary>
	/// Stopping disables this component, which ends Update, and turns off an enabled agent.
	/// Starting re-enables the component, and only an owned AI gets its agent back.
	/// </summary>
	private void StartStopMe(bool stop){
		if (stop) {
			this.enabled = false;
			if (agent.enabled) {
				agent.Stop ();
				agent.enabled = false;
			}
		} else {
			this.enabled = true;
			if (connector.isMine && connector.isAI) {
				agent.enabled = true;
			}
		}
	}

	/// <summary>
	/// Any transform can become the target, so the chase logic follows a path point just as it
	/// follows an enemy.
	/// </summary>
	public void PathPoint(Transform pathPoint){
		Player = pathPoint;
	}

	/// <summary>
	/// Tesla fire, blocked since the swing, is allowed again after a random 0.25–1 s and a random 3–8 s.
	/// </summary>
	IEnumerator ShootControllerForTesla(float timer, float waitTimer){
		yield return new WaitForSeconds (waitTimer);
		// Clearing the flag again after the first wait keeps Tesla fire blocked even if it was set
		// true during that wait.
		canShootForTesla =false;
		yield return new WaitForSeconds (timer);
		canShootForTesla = true;
	}

}
