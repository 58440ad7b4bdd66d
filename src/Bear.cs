/*
 * Drives an AI animal over the NavMesh. SetAnimsOnAvatar or StartFromCharConnector supplies the
 * Animator and connector, and Init then starts two coroutines. One coroutine rolls a random
 * walkable point, first after 10 s and then every 10 to 14 s, while no enemy is held. The other
 * scans every 3 s for the nearest unhidden Player character within 20 m. Being hit can also set a
 * target, through Deffend. On the owning peer, Update walks to the rolled point, chases the held
 * target, or enters state 2, whose repeating Attack deals damage. Every state change goes through
 * ChangeAnimationState.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class Bear : MonoBehaviour, IAnimConnector

{
   /// <summary>
   /// Holds only the Default layer's bit, set in Awake, so SeekForTarget's overlap sphere sees
   /// colliders on that layer alone.
   /// </summary>
   private LayerMask layerMask;
  

    private Animator anim;

	private Rigidbody rbody;
	private HealthAndDamage hDamage;
    private GameManager gManager;
	
	private Vector3 targetPosition;
	private Transform target;
	
    /// <summary>
    /// Bit for the Walkable NavMesh area, so point sampling and path queries ignore every other
    /// area.
    /// </summary>
    private int areaMask;
	/// <summary>
	/// Compared in ChangeAnimationState so that a real change resets speed and Attack repeats,
	/// while a repeated request does not.
	/// </summary>
	private int lastState;
	private  int currentState;
		
	private CharConnector connector;
	
    private  NavMeshAgent agent;
    private NavMeshHit agentHit;

    private NavMeshPath path = new NavMeshPath();

    /// <summary>
    /// Set only after Init has run, and Update and the wander coroutine do nothing until it is
    /// true.
    /// </summary>
    private bool init;
	
	/// <summary>
	/// True while a target is held; it blocks both wandering and further scans until ClearTarget
	/// resets it.
	/// </summary>
	private bool hasEnemyTarget;
	
	/// <summary>
	/// Written by Update each frame: to the target while hunting, to the wander point otherwise.
	/// Chase and Attack read this latest value rather than measuring again.
	/// </summary>
	private float distanceToTarget;
    private float walkSpeed = 3.0f;
    private float runSpeed = 6.0f;
    /// <summary>
    /// Seconds the wander coroutine waits. It starts at 10 and ChangePosition re-rolls it.
    /// </summary>
    private float timeToChangePosition = 10;
    private float walkRange = 20;
    private float chaseRange = 20.0f;
	/// <summary>
	/// Serves as the agent's stopping distance while hunting; Update enters state 2 closer than
	/// this, and Attack lands only within it.
	/// </summary>
	private float attackRangeFromStand = 3.0f;
   
    private void Awake()
    {
        layerMask = 1 << LayerMask.NameToLayer("Default");

        areaMask = 1 << NavMesh.GetAreaFromName("Walkable");
		
	path = new NavMeshPath();    
    }
	
	/// <summary>
	/// Either entry point has to run before the bear acts: both take the avatar's Animator, store
	/// the connector and run Init.
	/// </summary>
	public void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con)
	{
		anim = goAvatar.GetComponent<Animator>();
		connector = con;
		Init();
		init = true;
	}
	
	public void StartFromCharConnector(CharConnector cCon)
	{
		anim = cCon.avatar.GetComponent<Animator>();
		connector = cCon;
		Init();		
		init = true;
		
	}
	
	public void StopMonster()
	{
		enabled = false;	
	}
	
	
	 public void ReloadWeapon()
    {
    }

    public void Shoot()
    {
    }
	
	private void Init()
	{
			
		if (connector == null)
		{
			connector = GetComponent<CharConnector>();
		}
		
		if (agent == null)
		{
		  	agent = GetComponent<NavMeshAgent>();
		}

        if (rbody == null)
		{
			rbody = GetComponent<Rigidbody>();
		}
		
		// gManager and hDamage come from the connector, so the connector has to be found first.
		gManager = connector.gManager;
		hDamage = connector.hDamage;
		// Removing before adding keeps a single subscription if Init runs more than once.
		gManager.onGameIsFinished -= StartStopMe;
		gManager.onGameIsFinished += StartStopMe;
		
		// A bear set up after the game has already finished is stopped at once.
		if (gManager.IsGameFinished)
		{
			StartStopMe(true);	
		}
					
	
		agent.velocity = Vector3.zero;
		agent.Stop();
        if (currentState != 0)
        {
            ChangeAnimationState(0);
        }
		
		// Started by name. Each loops until hDamage reports destroyed and checks enabled itself,
		// since disabling the component does not halt running coroutines.
		StartCoroutine("ChangeTargetPosition");
		StartCoroutine("SeekForTarget");
		
	
		
	}
		
		
	/// <summary>
	/// Handler for onGameIsFinished. True disables Update and the agent. False re-enables the
	/// component, but turns the agent back on only for a connector that is both locally owned and
	/// AI.
	/// </summary>
	void StartStopMe(bool stopOrStart) {
	

		
		if (stopOrStart) {
			enabled = false;
			agent.Stop();
			agent.enabled = false;	
		}
		else
		{	
			enabled = true;
				if (connector.isMine && connector.isAI) {
					agent.enabled = true;			
				}
		}
	}

	// The game manager outlives the bear, so its handler goes with it.
	void OnDestroy()
	{
		// Covers a bear destroyed before Init assigned gManager.
		if (gManager != null)
		{
			gManager.onGameIsFinished -= StartStopMe;
		}
	}
    /// <summary>
    /// Only an actual change cancels pending Attack repeats and sets speed: -1 and 1 give
    /// walkSpeed, 2 gives runSpeed and schedules Attack after 0.5 s, then every 1 s, and 0 leaves
    /// speed alone. The Animator and the RPC to other peers are updated on every call, changed or
    /// not.
    /// </summary>
    private void ChangeAnimationState(int state)
    {
        currentState = state;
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
                    InvokeRepeating("Attack", 0.5f, 1f); // the bite's animation event, on each loop of its clip
                    break;

				default:
				break;
            }
        }


        anim.SetInteger("State", currentState);
        lastState = currentState;
        GetComponent<NetworkView>().RPC("SetStateOverNetwork", RPCMode.Others, new object[] { currentState });
		
		
    }

    /// <summary>
    /// Runs on the other peers. In both entry points connector is assigned right after anim, so the
    /// check keeps a call that arrives before setup away from a null Animator.
    /// </summary>
    [RPC]
    void SetStateOverNetwork(int state)
    {
        if (connector != null)
		{
            anim.SetInteger("State", state);        
		}
    }

	

    /// <summary>
    /// Rolls a new wander point only on the owner, after setup, while enabled and with no target
    /// held. The wait uses the value in force at the yield: the first gap is 10 s, and later gaps
    /// are whatever ChangePosition last rolled.
    /// </summary>
    private IEnumerator ChangeTargetPosition()
    {
        while (!hDamage.destroyed)
        {
            if (!hasEnemyTarget && init && connector.isMine && enabled)
            {
                ChangePosition();
            }
            yield return new WaitForSeconds(timeToChangePosition);
           
        }
    }

    private void ChangePosition()
    {

        // A random offset of up to 20 m in any direction, vertical included, is snapped to the
        // nearest Walkable point within 20 m, and Update then walks there.
        Vector3 randonDirection = UnityEngine.Random.insideUnitSphere * walkRange;
        randonDirection += transform.position;
        NavMesh.SamplePosition(randonDirection, out agentHit, walkRange, areaMask);
        targetPosition = agentHit.position;
        // The old path and stopping distance are dropped so Update routes to the new point and
        // does not halt short of it.
        agent.ResetPath();
        agent.stoppingDistance = 0;

        if (currentState != 1)
        {
            ChangeAnimationState(1);
        }

        // The int overload of Range excludes the top value, so the next wait is 10 to 14 s.
        timeToChangePosition = UnityEngine.Random.Range(10, 15);

    }

    /// <summary>
    /// Every 3 s, while no target is held, this picks the nearest living, unhidden Player character
    /// within 20 m as the target.
    /// </summary>
    private IEnumerator SeekForTarget()
    {
        
        while (!hDamage.destroyed)
        {
            yield return new WaitForSeconds(3);

            if (!hasEnemyTarget && connector.isMine && enabled)
            {

            Collider[] overlapEnemies = Physics.OverlapSphere(transform.position, chaseRange, layerMask);
           

           

                List<Transform> tempEnemyList = new List<Transform>();
                List<float> tempEnemiesDistance = new List<float>();
                List<Transform> tempPlayerList = new List<Transform>();

            if (overlapEnemies.Length != 0)
            {

                for (int i = 0; i < overlapEnemies.Length; i++)
                {
                    HealthAndDamage overlapEnemyHealth = overlapEnemies[i].GetComponent<HealthAndDamage>();

                    if (overlapEnemyHealth && overlapEnemyHealth != hDamage)
                    {

                        // First filter: another HealthAndDamage that is not hidden, belongs to a
                        // character and is not destroyed.
                        if (!overlapEnemyHealth.isHidden && overlapEnemyHealth.connector.character.isCharacter && !overlapEnemyHealth.destroyed)
                        {
                            tempEnemyList.Add(overlapEnemies[i].transform);
                        }
                    }
                }

                for (int i = 0; i < tempEnemyList.Count; i++)
                {
                    Transform hitTarget = tempEnemyList[i];

                    // The second pass keeps only Player-tagged transforms, so other animals are
                    // never chosen.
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
                    // FindIndex returns the first match, so ties go to the earlier collider:
                    // distances 7.2, 3.1 and 3.1 pick index 1.
                    float tempMinDistance = tempEnemiesDistance.Min();
                    int tempIndex = tempEnemiesDistance.FindIndex(distance => distance == tempMinDistance);


                    if (tempPlayerList[tempIndex] != transform)
                    {

                        target = tempPlayerList[tempIndex];

                        // Holding a target idles both coroutines and hands the bear to Update's
                        // hunt logic. State 1 gives walking speed here until Chase raises it.
                        hasEnemyTarget = true;

                        if (currentState != 1)
                        {
                            ChangeAnimationState(1);
                        }
                        // The agent halts about 3 m from the target, which is the same radius
                        // Attack uses.
                        agent.stoppingDistance = attackRangeFromStand;
                        tempEnemiesDistance.Clear();

                        

                    }

                }
            }
        }

		}
    }

    private void LookAt()
    {
        // Zeroing x and z leaves a rotation about the vertical axis only, so the bear turns toward
        // the target without tilting. A Slerp factor of deltaTime*8 covers about 13% of the
        // remaining turn per frame at 60 fps.
        Quaternion lookRotation = Quaternion.LookRotation(target.transform.position - transform.position);
        lookRotation.x = 0;
        lookRotation.z = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 8);

    }

    private void Chase()
    {
        if ((target != null) && !hDamage.destroyed)
        {
            // Checks the full route before moving. If it is partial or invalid, the bear stops in
            // state 0 and returns but keeps the target, so Update retries on the next frame.
            NavMesh.CalculatePath(transform.position, target.transform.position, areaMask, path);

            if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid) {
				agent.velocity = Vector3.zero;
				agent.Stop(); 
                if (currentState != 0)
                {
                    ChangeAnimationState(0);
                }
               
                return;
            }

            // Undoes an earlier Stop, whether from the unreachable branch or from arriving at a
            // wander point.
            agent.Resume();

            if (currentState != 1)
            {
                ChangeAnimationState(1);
            }
           
            agent.SetDestination(target.transform.position);

            // State 1 sets walkSpeed when entered, and this then raises it, so the chase runs at 6
            // while the Animator shows state 1.
            if (agent.speed != runSpeed)
            {
                agent.speed = runSpeed;
            }

            // Compares the distance Update just measured; beyond 20 m the hunt is dropped.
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
    /// Returns the bear to wandering. On the next frame Update heads back to the last wander point
    /// at walking speed.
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
            ChangeAnimationState(1);
        }
        
    }

    /// <summary>
    /// Called by the repeat that state 2 schedules. It damages the target only while Update's last
    /// distance is at most 3 m; a missing target clears the hunt instead.
    /// </summary>
    public void Attack()
    {
        if (target != null)
        {
            HealthAndDamage targetHealth = target.GetComponent<HealthAndDamage>();
			if (!targetHealth.destroyed)
			{	
				if (distanceToTarget <= attackRangeFromStand) {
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
    /// Turns the bear on whoever hit it, unless it is destroyed or already hunting. The target is
    /// looked up by view id, and a null result is cleared by Update on the next frame.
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


        if (currentState != 1)
        {
            ChangeAnimationState(1);
        }

        target = gManager.GetPlayerFromNetViewID(attackerViewId);
        hasEnemyTarget = true;
        agent.stoppingDistance = attackRangeFromStand;
    }

	
	
		
	void Update ()
	{
		// Only the owning peer runs the behaviour; other peers mirror the Animator state through
		// the RPC.
		if (init && connector.isMine) {
			if (hDamage.destroyed)
			{
				return;
			}
            if (hasEnemyTarget)
            {
                if (target != null)
                {

                    LookAt();

                    distanceToTarget = Vector3.Distance(transform.position, target.position);

                    // Closer than 3 m the bear enters state 2, which starts the repeating Attack;
                    // otherwise Chase moves it.
                    if (distanceToTarget < attackRangeFromStand)
                    {
					
						if (distanceToTarget < attackRangeFromStand)
                        {
                            if (currentState != 2)
                            {
                                ChangeAnimationState(2);
                            }
                        }
                        else
                        {
                            agent.SetDestination(target.transform.position);
                            if (currentState != 2)
                            {
                                ChangeAnimationState(2);
                            }
                        }
                    }
                    else
                    {

                        Chase();
                    }
                }
                else
                {
                    ClearTarget();
                }
            }
            
           
            else
            {
                // Under 4 m from the wander point the bear idles in state 0 until ChangePosition
                // rolls again; exactly 4 m still counts as walking.
                distanceToTarget = Vector3.Distance(transform.position, targetPosition);
                if (distanceToTarget < 4)
                {
                    // The stop sequence runs once, on the frame that state 0 is entered.
                    if (currentState != 0)
                    {
                        ChangeAnimationState(0);
						agent.velocity = Vector3.zero;
						agent.ResetPath();
						agent.Stop();
						
                    }
                }
                else
                {

                    // This local path is separate from the field Chase uses. A partial or invalid
                    // route to the wander point makes ChangePosition roll a new one at once.
                    NavMeshPath path = new NavMeshPath();
                    agent.CalculatePath(targetPosition, path);

                    if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                    {
                        ChangePosition();
                        return;
                    }

                    agent.Resume();

                    if (currentState != 1)
                    {
                        ChangeAnimationState(1);
                    }

                    agent.SetDestination(targetPosition);
                }

            }
		
		}
	}
	
	/// <summary>
	/// Posts a suicide line when both names match and a kill line otherwise, then halts the agent,
	/// sets state -1 and starts the death sound.
	/// </summary>
	public void SomeoneDied(string netviewId, string destroyedPlayer, string attacker) {
	

		if (destroyedPlayer == attacker) {
			gManager.GlobalNotification (destroyedPlayer + " suicide", true);
		} else {
			gManager.GlobalNotification (attacker + " killed " + destroyedPlayer, true);
		}
		
		agent.velocity = Vector3.zero;
        agent.Stop();

        if (currentState != -1)
        {
            ChangeAnimationState(-1);
        }


		connector.StartPlayDeathSoundCoroutine ();
	
		
	}
	
}
