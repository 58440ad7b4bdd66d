using System.Collections;
using UnityEngine;

/// <summary>
/// Brain of a pooled monster. ISeeYou (started by name on each spawn) waits until the local
/// player comes within sight, then Chaseing walks the agent to the player and bites within reach.
/// EnemyHp marks it destroyed, stops the chase and calls ResetMe before the monster is reused.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public NavMeshAgent agent;
    public bool destroyed;
    public float sightRange = 40f;
    public float attackRange = 2f;
    public int attackDamage = 10;
    public float attackPause = 1f;

    private Transform target;
    private Animation anim;

    void Awake()
    {
        if (agent == null)
        {
            agent = GetComponent<NavMeshAgent>();
        }
        anim = GetComponent<Animation>();
    }

    IEnumerator ISeeYou()
    {
        while (!destroyed)
        {
            GameObject shooter = Helpers.GetShooter();
            if (shooter != null && Vector3.Distance(shooter.transform.position, transform.position) <= sightRange)
            {
                Hunt(shooter.transform);
                yield break;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator Chaseing()
    {
        while (!destroyed && target != null && target.gameObject.activeInHierarchy)
        {
            if (Vector3.Distance(target.position, transform.position) > attackRange)
            {
                agent.Resume();
                agent.SetDestination(target.position);
                Play("Walk");
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                agent.Stop();
                Play("Attack");
                HealthAndDamage hd = target.GetComponent<HealthAndDamage>();
                if (hd != null)
                {
                    hd.GetDamagedEnvirement(attackDamage);
                }
                yield return new WaitForSeconds(attackPause);
            }
        }
        // A lost target sends the monster back to looking for the player.
        if (!destroyed)
        {
            agent.Stop();
            target = null;
            StartCoroutine("ISeeYou");
        }
    }

    private void Hunt(Transform t)
    {
        target = t;
        StopCoroutine("ISeeYou");
        StopCoroutine("Chaseing");
        StartCoroutine("Chaseing");
    }

    private void Play(string clip)
    {
        if (anim != null && anim[clip] != null && !anim.IsPlaying(clip))
        {
            anim.CrossFade(clip);
        }
    }

    /// <summary>
    /// A hit flinches a living monster, and one that has not seen the player yet starts hunting.
    /// </summary>
    public void ApplyDamage()
    {
        if (destroyed)
        {
            return;
        }
        Play("Hit");
        GameObject shooter = Helpers.GetShooter();
        if (target == null && shooter != null)
        {
            Hunt(shooter.transform);
        }
    }

    /// <summary>
    /// Clears the state of a dead monster so the pool can spawn it again.
    /// </summary>
    public void ResetMe()
    {
        StopCoroutine("ISeeYou");
        StopCoroutine("Chaseing");
        destroyed = false;
        target = null;
        if (anim != null)
        {
            anim.Stop();
        }
    }
}
