/*
 * Tracks a pooled monster's health and runs its death-and-recycle sequence. Setting Health
 * refreshes the slider and, at zero or below, calls Die unless EnemyAI is already marked
 * destroyed. Death plays the "Death" clip (not played for lava deaths), waits for its length, then
 * MonsterDieing hides the mesh, records the kill with the GameManager, resets the AI and health,
 * returns the object to the Monsters pool and asks the EnemyGenerator for a replacement. Lava
 * deals 5 damage per second while it is active, and touching both wall triggers deals 120 damage
 * every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyHp : MonoBehaviour 
{
	public int health = 100;
    private GameManager gManager;
    private EnemyAI enemyAI;
    private EnemyGenerator eGen; 
    [HideInInspector]
    public int skinID;

	public bool lavaDeath;
	private Slider progressBar;

    private bool startedLavaCorutine;

    /// <summary>
    /// Set and cleared by the WallLeft and WallRight trigger handlers; Update checks both together.
    /// </summary>
    public bool left;
    public bool right;

	public Slider ProgressBar 
	{
		get 
		{
			return progressBar;
		}
		set 
		{
			progressBar = value;
		}
	}

	public int Health 
	{
		get { return health; }
		set
		{
			health = value;
			if(progressBar != null)
            {
				progressBar.value = health;
			}
			// The destroyed flag makes Die run only once per life; DeathByLava sets it first, so
			// later hits cannot start a second death.
			if(health <= 0 && !enemyAI.destroyed)
			{
				Die();
			}
		}
	}

	void Start()
	{
        if (gManager == null)
        {
            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        }
        enemyAI = gameObject.GetComponent<EnemyAI>();
        eGen = FindObjectOfType(typeof(EnemyGenerator)) as EnemyGenerator;
	}

    void Update()
    {
        if (left && right)
        {
            // 120 is more than the full 100 health, so one frame between both walls kills a
            // monster at full health.
            GetDamaged(120);
        }
    }

	public void GetDamaged(int damage)
	{
        // Until Start has cached the EnemyAI, damage is ignored.
        if (enemyAI == null)
        {
            return;
        }
		Health -= damage;
        enemyAI.ApplyDamage();
	}

	public void DeathByLava()
	{
        if (enemyAI == null)
        {
            return;
        }
		// The lava path skips Die and sets the flags directly, so the agent is not stopped here
		// and the clip is not played.
		enemyAI.destroyed = true;
		lavaDeath = true;
		StartCoroutine(DoDieingAnimation("Death"));
		
	}
	
	void Die()
	{
		if(!enemyAI.destroyed)
		{
			enemyAI.destroyed = true;
			enemyAI.agent.Stop(true);
			enemyAI.StopCoroutine("Chaseing");
			StartCoroutine(DoDieingAnimation("Death"));

		}
	}

	IEnumerator DoDieingAnimation(string animationName)
	{
        if (! lavaDeath)
        {
            GetComponent<Animation>().Play(animationName);
        }
        // Waits for the clip's full length even when the clip was not played, so lava deaths take
        // the same time before recycling.
        yield return new WaitForSeconds(GetComponent<Animation>()[animationName].length);
        StartCoroutine("MonsterDieing");
	}

	IEnumerator MonsterDieing()
	{
		TurnOffRenderer();
        // The Death state is reset before the object goes back to the pool.
        GetComponent<Animation>()["Death"].speed = -1.0f;
        GetComponent<Animation>()["Death"].time = 0.0f;
        DeActivateProgresBar();
	    gManager.TempMonsterKills += 1;
        gManager.UpdateTreasureChestInfoMonsterKills();
	    gManager.IncreaseWeaponKills();
        yield return new WaitForSeconds(0.1f);            
        enemyAI.ResetMe();
        lavaDeath = false;
        // Assigned through the property so the slider also shows full health for the next use.
        Health = 100;
            PoolManager.Pools["Monsters"].Despawn(gameObject);
            // Asks for a replacement, which EnemyGenerator spawns 3 seconds later.
            eGen.Spawning();
	}

	public void TurnOffRenderer()
	{
		GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
	}

	public void TurnOnRenderer()
	{
		if(GetComponentInChildren<SkinnedMeshRenderer>().enabled == false)
        {
			GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
		}
	}

	public void SetProgressBar()
	{
	}

	public void DeActivateProgresBar()
    {
		if(progressBar != null)
        {
			PoolManager.Pools["ProgressBars"].Despawn(progressBar.transform.gameObject);
		}
        
	}

	public string NameOfTheMob()
	{
		string retVal = string.Empty;
		// The first match wins, so a name containing both "zombie" and "enemy" returns "zombie";
		// an empty string is returned when nothing matches.
		if(gameObject.name.Contains("Pauk"))
		{
			retVal = "Pauk";
		}
		else if(gameObject.name.Contains("DarkMan"))
		{
			retVal = "DarkMan";
		}
		else if(gameObject.name.Contains("yeti"))
		{
			retVal = "yeti";
		}
		else if(gameObject.name.Contains("zombie"))
		{
			retVal = "zombie";
		}
		else if(gameObject.name.Contains("enemy"))
		{
			retVal = "enemy";
		}
		else
		{
			Debug.Log("Nema monstera sa takvim imenom");
		}
		return retVal;
	}

	IEnumerator Despawn()
	{
		yield return new WaitForSeconds(250.0f);
		DeActivateProgresBar();
		PoolManager.Pools["Monsters"].Despawn(gameObject);
		StopCoroutine("Despawn");
	}

	public void DmGByLava()
	{
        // The flag keeps at most one LavaDmg coroutine running, however often lava contact is
        // reported.
        if (!startedLavaCorutine)
        {
            Debug.Log("Startovao sam corutinu");
            StartCoroutine("LavaDmg");
            startedLavaCorutine = true;
        }
	}

	public void StopDmgByLava()
	{
        if (startedLavaCorutine)
        {
            Debug.Log("Zaustavio sam corutinu");
            StopCoroutine("LavaDmg");
            startedLavaCorutine = false;
        }
	}
	
	/// <summary>
	/// Deals 5 damage at once and then 5 every second; from 100 health the 20th hit lands about 19
	/// seconds after contact began.
	/// </summary>
	IEnumerator LavaDmg()
    {
			GetDamaged(5);
			
			while(true)
			{
				yield return new WaitForSeconds(1.0f);
				GetDamaged(5);
			}
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "WallLeft")
        {
            left = true;
        }
        if (other.tag == "WallRight")
        {
            right = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "WallLeft")
        {
            left = false;
        }
        if (other.tag == "WallRight")
        {
            right = false;
        }
    }
}
