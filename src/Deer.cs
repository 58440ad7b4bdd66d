/*
 * Runs an AI deer whose hunt alternates between keeping away and closing in. While the held target
 * is 5 m or farther, the agent heads for a NavMesh waypoint 15 m from the deer on the side away
 * from the target. Only nearer than 5 m does it go for the target itself. Setup, the 3 s scan and
 * the game-finished handling follow Bear's pattern, with a 30 m radius and wander rolls of 20 to
 * 29 s. Water triggers slow the deer and hold it walking. ChangeAnimatorState sets speed, starts
 * or cancels Attack repeats and mirrors the state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Deer : MonoBehaviour, IAnimConnector
{
    /// <summary>
    /// Update's thresholds: under 5 m the deer heads for the target itself, under 4 m it enters
    /// attack state 4 and Attack can land, and beyond 30 m the hunt is dropped.
    /// </summary>
    private const float attackRangeFromRun = 5;
    private const float attackRangeFromStand = 4;
    private const float chaseRange = 30;
    /// <summary>
    /// Radius both for random wander offsets and for snapping points onto the NavMesh.
    /// </summary>
    private const float walkRange = 30;
    private const float walkSpeed = 4;
    private const float runSpeed = 8;

    private bool initialized;
    /// <summary>
    /// Set while inside a trigger named Water. It keeps Chase from forcing run state or speed, and
    /// makes Update skip the close-range attack logic.
    /// </summary>
    private bool onwater;

    public LayerMask layerMask;
    private int areaMask;

    private Animator anim;

    private int lastState;

    private Rigidbody rBody;

    private HealthAndDamage hDamage;

    private GameManager gManager;

    private CharConnector connector;

    /// <summary>
    /// The reference point GetTemporaryTarget steers away from.
    /// </summary>
    public Vector3 tempTargetPosition;
    private NavMeshHit tempChangePosNavMeshHit;

    private NavMeshAgent agent;
    private NavMeshHit agentHit;

    private Vector3 targetPosition;
    /// <summary>
    /// The waypoint chased while the target is 5 m or farther away; GetTemporaryTarget renews it.
    /// </summary>
    private Vector3 imaginaryTarget;

    private Transform target;

    private bool hasEnemyTarget;
    public float distanceToTarget;
    /// <summary>
    /// Measured in Update before Chase runs; Chase renews the waypoint once this drops under 4 m.
    /// </summary>
    public float distanceToImaginaryTarget;

    /// <summary>
    /// Starts at 1, so Initialize's check passes and records state 0. lastState is already 0, so no
    /// speed, Animator or RPC change follows.
    /// </summary>
    private int currentState = 1;

    /// <summary>
    /// Seconds between wander rolls: 10 for the first wait, then 20 to 29 as rolled by
    /// ChangePosition.
    /// </summary>
    private float timeToChangePosiotion = 10;

    private AudioClip Bigstep;
    private AudioClip Largesplash;
    private AudioClip Idlecarn;
    private AudioClip Carngrowl1;
    private AudioClip Carngrowl2;
    private AudioClip Bite;
    private AudioClip Swallow;
    private AudioClip Sniff1;
    private AudioClip Rex1;
    private AudioClip Rex2;

    private void Awake()
    {
        // Overwrites any layerMask set in the Inspector with the Default layer alone.
        layerMask = 1 << LayerMask.NameToLayer("Default");

        areaMask = 1 << NavMesh.GetAreaFromName("Walkable");
    }

    public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
    {
        anim = goAvatar.GetComponent<Animator>();
        connector = con;
        Initialize();
        initialized = true;
    }

    public void StartFromCharConnector(CharConnector cCon)
    {
        anim = cCon.avatar.GetComponent<Animator>();
        connector = cCon;
        Initialize();

        initialized = true;
    }

    /// <summary>
    /// Runs after anim and connector are set. It caches missing components, subscribes the
    /// game-finished handler once, and starts both coroutines.
    /// </summary>
    private void Initialize()
    {
        if (!connector)
        {
            connector = GetComponent<CharConnector>();
        }

        if (!agent)
        {
            agent = GetComponent<NavMeshAgent>();
        }

        if (!rBody)
        {
            rBody = GetComponent<Rigidbody>();
        }

        gManager = connector.gManager;
        hDamage = connector.hDamage;
        gManager.onGameIsFinished -= StartStopMe;
        gManager.onGameIsFinished += StartStopMe;
        if (gManager.IsGameFinished)
        {
            StartStopMe(true);
        }

        agent.velocity = Vector3.zero;
        agent.Stop();
        if (currentState != 0)
        {
            ChangeAnimatorState(0);
        }

        StartCoroutine("ChangeTargetPosition");
        StartCoroutine("SeekForTarget");
    }

    /// <summary>
    /// Runs each physics step that the deer overlaps a collider named Water. If the state change
    /// fires, it sets walk speed 4 after the 3 above, but the next step restores 3.
    /// </summary>
    private void OnTriggerStay(Collider coll)
    {
        if (coll.transform.name != "Water")
            return;

        anim.speed = 0.75f;
        agent.speed = 3.0f;
        if (currentState != 1)
        {
            ChangeAnimatorState(1);
        }

        onwater = true;
    }
    /// <summary>
    /// Restores normal animation speed and picks run state 2 when hunting, walking state 1
    /// otherwise.
    /// </summary>
    private void OnTriggerExit(Collider coll)
    {
        if (coll.transform.name != "Water")
            return;

        anim.speed = 1.0f;

        if (hasEnemyTarget)
        {
            if (currentState != 2)
            {
                ChangeAnimatorState(2);
            }
        }
        else
        {
            if (currentState != 1)
            {
                ChangeAnimatorState(1);
            }
        }

        onwater = false;
    }
    /// <summary>
    /// Wander roll as in Bear but with a 30 m radius. ResetPath and a zero stopping distance let
    /// Update route all the way to the new point.
    /// </summary>
    private void ChangePosition()
    {
        Vector3 randonDirection = UnityEngine.Random.insideUnitSphere * walkRange;
        randonDirection += transform.position;
        NavMesh.SamplePosition(randonDirection, out agentHit, walkRange, areaMask);

        targetPosition = agentHit.position;
        agent.stoppingDistance = 0;
        agent.ResetPath();

        if (currentState != 1)
        {
            ChangeAnimatorState(1);
        }
        // The int overload excludes the top value: 20 to 29 s.
        timeToChangePosiotion = UnityEngine.Random.Range(20, 30);
    }

    private IEnumerator ChangeTargetPosition()
    {
        while (!hDamage.destroyed)
        {
            if (!hasEnemyTarget && initialized && connector.isMine && enabled)
            {
                ChangePosition();
            }
            yield return new WaitForSeconds(timeToChangePosiotion);
        }
    }

    /// <summary>
    /// The same nearest-Player scan as Bear's, with a 30 m radius. On a hit it also seeds the
    /// away-from-target waypoint and enters run state 2.
    /// </summary>
    private IEnumerator SeekForTarget()
    {
        
        while (!hDamage.destroyed)
        {
            yield return new WaitForSeconds(3);

            if (!hasEnemyTarget && initialized && connector.isMine && enabled)
            {

           

                //На кого кидаться
              Collider[] nearEnemies = Physics.OverlapSphere(transform.position, chaseRange, layerMask);
        
           
           

                List<Transform> tempEnemyList = new List<Transform>();
                List<float> tempEnemiesDistance = new List<float>();
                List<Transform> tempPlayerList = new List<Transform>();

                if (nearEnemies.Length != 0)
                {

                    for (int i = 0; i < nearEnemies.Length; i++)
                    {
                        HealthAndDamage overlapEnemyHealth = nearEnemies[i].GetComponent<HealthAndDamage>();

                        if (overlapEnemyHealth && overlapEnemyHealth != hDamage)
                        {

                            if (!overlapEnemyHealth.isHidden && overlapEnemyHealth.connector.character.isCharacter && !overlapEnemyHealth.destroyed)
                            {
                                tempEnemyList.Add(nearEnemies[i].transform);
                            }
                        }

                    }

                    for (int i = 0; i < tempEnemyList.Count; i++)
                    {
                        Transform hitTarget = tempEnemyList[i];

                        if (hitTarget.tag == "Player")
                        {
                            if (hitTarget != transform)
                            {
                                if (!hitTarget.GetComponent<HealthAndDamage>().destroyed)
                                {
                                    CharConnector hitCharConnector = hitTarget.GetComponent<CharConnector>();

                                    if (hitCharConnector.character.isCharacter)
                                    {
                                        float tempDistance = Vector3.Distance(transform.position, hitTarget.position);

                                        tempEnemiesDistance.Add(tempDistance);
                                        tempPlayerList.Add(hitTarget);
                                    }
                                }
                            }
                        }

                    }

                    if (tempEnemiesDistance.Count != 0)
                    {
                        float tempMinDistance = tempEnemiesDistance.Min();
                        // Ties go to the first collider found with the smallest distance.
                        int tempIndex = tempEnemiesDistance.FindIndex(distance => distance == tempMinDistance);
                       

                        if (tempPlayerList[tempIndex] != transform)
                        {

                            target = tempPlayerList[tempIndex];
                            // target is assigned first because GetTemporaryTarget(false) reads its
                            // position.
                            imaginaryTarget = GetTemporaryTarget(false);
                            hasEnemyTarget = true;
                            if (currentState != 2)
                            {
                                ChangeAnimatorState(2);
                            }
                            agent.stoppingDistance = attackRangeFromStand;
                            tempEnemiesDistance.Clear();
                        }


                    }
                }
            }
        }
    }



    private void LookAt(bool targetIsClose)
    {
        // Faces the target only when close; otherwise it faces the waypoint it is running toward.
        Vector3 lookAtTarget = targetIsClose ? target.transform.position : imaginaryTarget;
        Quaternion lookRotation = Quaternion.LookRotation(lookAtTarget - transform.position);
        lookRotation.x = 0;
        lookRotation.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 8);
    }

    private void Chase(bool targetIsClose)
    {
        if ((target != null) && !hDamage.destroyed)
        {
            agent.Resume();
            // Within 4 m Update sets state 4, and in water the walk state stays.
            if (currentState != 2 && distanceToTarget >= attackRangeFromStand && !onwater)
            {
                ChangeAnimatorState(2);
            }
            // Reads the agent's current path, not a fresh query. A partial or invalid path pushes
            // the waypoint 15 m further along the same heading.
            if (agent.path.status == NavMeshPathStatus.PathPartial || agent.path.status == NavMeshPathStatus.PathInvalid)
            {
                imaginaryTarget = GetTemporaryTarget(true);
            }
            // Close means the destination is the target itself; far means the waypoint.
            agent.SetDestination(targetIsClose ? target.transform.position : imaginaryTarget);

            if (agent.speed != runSpeed && !onwater)
            {
                agent.speed = runSpeed;
            }

            // Within 4 m of the waypoint, a new one is picked 15 m away from the target, so the
            // deer keeps moving while the target is far.
            if (distanceToImaginaryTarget < attackRangeFromStand)
            {
                imaginaryTarget = GetTemporaryTarget(false);
            }

            if (distanceToTarget > chaseRange)
            {
                ClearTarget();
            }
        }
        else
        {
            ClearTarget();
        }
    }

    /// <summary>
    /// Drops the hunt; on the next frame Update heads back to the stored wander point in walking
    /// state.
    /// </summary>
    private void ClearTarget()
    {
        agent.velocity = Vector3.zero;
        agent.ResetPath();
        hasEnemyTarget = false;
        agent.stoppingDistance = 0;
        target = null;

        if (currentState != 1)
        {
            ChangeAnimatorState(1);
        }

    }
    /// <summary>
    /// Driven by the repeat that state 4 schedules. It damages the target only if Update's last
    /// distance is 4 m or less.
    /// </summary>
    public void Attack()
    {
        if (target != null)
        {
            HealthAndDamage targetHealth = target.GetComponent<HealthAndDamage>();
            if (!targetHealth.destroyed)
            {
                if (distanceToTarget <= attackRangeFromStand)
                {
                    targetHealth.myAttacker = transform.name;
                    targetHealth.JustHited(connector.character.Attack, gManager.GetHited(transform, target), Helpers.NetViewID);
                }
            }
        }
        else
        {
            ClearTarget();
        }
    }

    /// <summary>
    /// The deer answers a hit by entering run state 2 and seeding the waypoint away from the
    /// attacker. target is set first because GetTemporaryTarget reads it.
    /// </summary>
    public void Deffend(string attackerViewId)
    {
        if (hDamage.destroyed)
        {
            return;
        }

        if (hasEnemyTarget)
        {
            return;
        }


        if (currentState != 2)
        {
            ChangeAnimatorState(2);
        }

        target = gManager.GetPlayerFromNetViewID(attackerViewId);
        imaginaryTarget = GetTemporaryTarget(false);
        hasEnemyTarget = true;
        agent.stoppingDistance = attackRangeFromStand;
    }

    private void Update()
    {
        if (initialized && connector.isMine)
        {
            if (hDamage.destroyed)
            {
                return;
            }

            if (hasEnemyTarget)
            {
                if (target != null)
                {
                    distanceToTarget = Vector3.Distance(transform.position, target.position);
                    distanceToImaginaryTarget = Vector3.Distance(transform.position, imaginaryTarget);

                    // Checked before Chase, so a target beyond 30 m is dropped without moving the
                    // deer.
                    if (distanceToTarget > chaseRange)
                    {
                        ClearTarget();
                        return;
                    }

                    // Example: at 4.5 m the target is close, so it becomes the destination, but
                    // Chase keeps state 2 because 4.5 is at least 4. At 3.8 m the branch below
                    // enters state 4.
                    bool targetIsClose = distanceToTarget < attackRangeFromRun;

                    Chase(targetIsClose);
                    LookAt(targetIsClose);

                    // Far from the target, or in water: movement only, no attack state.
                    if (!targetIsClose || onwater)
                    {
                        return;
                    }

                    if (distanceToTarget < attackRangeFromStand)
                    {
                        if (currentState != 4)
                        {
                            ChangeAnimatorState(4);
                        }
                    }
                    else
                    {
                        if (currentState != 4)
                        {
                            ChangeAnimatorState(2);
                        }
                    }
                }
                else
                {
                    ClearTarget();
                }
            }
            else
            {
                // Within 4 m of the wander point the deer stops in state 5, which changes no
                // speed; the stop runs once, on entry.
                distanceToTarget = Vector3.Distance(transform.position, targetPosition);

                if (distanceToTarget < 4)
                {
                    if (currentState != 5)
                    {
                        ChangeAnimatorState(5);
                        agent.velocity = Vector3.zero;
                        agent.ResetPath();
                        agent.Stop();
                    }
                }
                else
                {
                    NavMeshPath path = new NavMeshPath();
                    // CalculatePath is skipped when the wander point has an infinite coordinate,
                    // and the fresh path's status is then checked as it is.
                    if (!float.IsInfinity(targetPosition.x) && !float.IsInfinity(targetPosition.y) && !float.IsInfinity(targetPosition.z))
                    {
                        agent.CalculatePath(targetPosition, path);
                    }
                    
                    if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                    {
                        ChangePosition();
                        return;
                    }

                    agent.Resume();

                    if (currentState != 1)
                    {
                        ChangeAnimatorState(1);
                    }

                    agent.SetDestination(targetPosition);
                }
            }
        }
    }

    /// <summary>
    /// Returns, and stores as imaginaryTarget, the NavMesh point nearest a spot 15 m from the deer,
    /// directly away from a reference. With false the reference is the target: deer at the origin
    /// and target at (0,0,8) give (0,0,-15). With true it is the waypoint mirrored through the
    /// deer: waypoint (10,0,0) mirrors to (-10,0,0), giving (15,0,0).
    /// </summary>
    public Vector3 GetTemporaryTarget(bool unreachable)
    {

        if (unreachable)
        {
            //Если цель за пределами досигаемости вычисляем точку привязки
            tempTargetPosition = transform.position * 2 - imaginaryTarget;
        }
        else
        {
            tempTargetPosition = target.position;
        }

        Vector3 targetDirection = (transform.position - (tempTargetPosition)).normalized;
        Vector3 changePosition = transform.position + targetDirection * 15.0f;

        NavMesh.SamplePosition(changePosition, out tempChangePosNavMeshHit, walkRange, areaMask);

        imaginaryTarget = tempChangePosNavMeshHit.position;

        return imaginaryTarget;
    }

    /// <summary>
    /// Posts a suicide or kill line, then halts the agent, sets state -1 and starts the death
    /// sound.
    /// </summary>
    public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker)
    {
        if (destroyedPlayer == attacker)
        {
            gManager.GlobalNotification(destroyedPlayer + " suicide", true);
        }
        else
        {
            gManager.GlobalNotification(attacker + " killed " + destroyedPlayer, true);
        }

        agent.velocity = Vector3.zero;
        agent.Stop();

        if (currentState != -1)
        {
            ChangeAnimatorState(-1);
        }

        connector.StartPlayDeathSoundCoroutine();
  
    }

    /// <summary>
    /// Unlike Bear's version, nothing happens unless the state differs from lastState. Then pending
    /// Attack repeats are cancelled and speed follows the state: -1 and 1 walk at 4, 2 runs at 8.
    /// State 4 schedules Attack after 0.5 s, then every 1 s, and the Animator and other peers get
    /// the new value.
    /// </summary>
    private void ChangeAnimatorState(int stateValue)
    {
        currentState = stateValue;
        if (lastState != currentState)
        {
            CancelInvoke("Attack");
            switch (currentState)
            {               
                case -1:
                case 1:
                    agent.speed = walkSpeed;
                    break;
                case 2:
                    agent.speed = runSpeed;
                    break;
                case 4:
                    InvokeRepeating("Attack", 0.5f, 1f); // the attack animation's event, on each loop of its clip
                    break;
            }

            anim.SetInteger("State", currentState);
            lastState = currentState;
            GetComponent<NetworkView>().RPC("SetStateOverTheNetwork", RPCMode.Others, new object[] { currentState });
                  
        }
    }

    /// <summary>
    /// Other peers only set the Animator. connector is assigned right after anim, so the check
    /// skips calls that arrive before setup.
    /// </summary>
    [RPC]
    void SetStateOverTheNetwork(int state)
    {
        if (connector != null)
        {
            anim.SetInteger("State", state);
        }
    }

    /// <summary>
    /// Only the peer owning the NetworkView calls Network.Destroy, which removes the object on
    /// every peer.
    /// </summary>
    public void DestoyMonsterOverTheNetwork()
    {

        if (GetComponent<NetworkView>().isMine)
        {
            Network.Destroy(gameObject);
        }
    }
      
    public void Shoot()
    {
    }

    public void ReloadWeapon()
    {
    }

    public void ChangeWeapon(GunClass gun)
    {
        Debug.Log("ChangeWeapon");
    }

    public void StopMonster()
    {
        enabled = false;
    }
	
	/// <summary>
	/// True stops the component and also the agent if it is still enabled. False re-enables the
	/// component, and the agent only for a locally owned AI.
	/// </summary>
	private void StartStopMe(bool StopOrStart) {
	
	
		
		   
		if (StopOrStart) {
			enabled = false;			 
			if (agent.enabled) {
				agent.Stop();
				agent.enabled = false;
			}
		}
		else
		{	
			enabled = true;
				if (connector.isMine && connector.isAI) {
					agent.enabled = true;			
				}
		}
	}

	// The game manager outlives the deer, so its handler goes with it.
	void OnDestroy()
	{
		// Skipped when Initialize never ran.
		if (gManager != null)
		{
			gManager.onGameIsFinished -= StartStopMe;
		}
	}
	
}
