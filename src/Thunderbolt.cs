/*
 * Runs a short-range beam effect that damages one enemy. SetEnemy stores the enemy, weapon and a
 * local flag, then activates the Emitter child. Update puts the Target child on the enemy when it
 * is within 10 units, or on this object otherwise. On each 0.3 s tick, SkillTimeTrial applies
 * weapon damage to the enemy's HealthAndDamage, through a networked or a single-player call.
 * Update then toggles onlyOnce, so the object deactivates itself on every second tick.
 */
using UnityEngine;

public class Thunderbolt : MonoBehaviour {
	private GunClass weapon;
    float tickInterval = 0.3f;
    float timeActive = 5;
    private float currentTime;
    private float nextTickTime;
    private bool onlyOnce;
    private bool skillInProgress;
    private bool degradeHealth;
    /// <summary>
    /// Only the local instance deals damage, so remote copies show the beam without hitting again.
    /// </summary>
    private bool isDoneLocaly = true;

    GameObject emitter;
    Transform target;

    GameObject enemy;

    HealthAndDamage healthMultiplayer;
    EnemyHp healthSurvival;

	void Start () {
        // The component turns itself off when its grandparent is named modelParent; a missing
        // parent would throw here.
        if (transform.parent.parent != null && transform.parent.parent.name == "modelParent") {
            this.enabled = false;
        }
	}

    public void SetEnemy(GameObject enemyObject, GunClass gun, bool isLocal) {
        weapon = gun;
        isDoneLocaly = isLocal;
        this.gameObject.SetActive(true);
        // All damage, single-player included, goes through this HealthAndDamage taken from the
        // enemy.
        healthMultiplayer = enemyObject.GetComponent<HealthAndDamage>();
        enemy = enemyObject;
        StartMe();
    }

    void StartMe() {
        gameObject.SetActive(true);
        // The Emitter and Target children must exist, or these lookups fail.
        emitter = transform.FindChild("Emitter").gameObject;
        target = transform.FindChild("Target");
        emitter.SetActive(true);
        skillInProgress = true;
    }

    public void RunSkill() {
        skillInProgress = true;
    }
    public void StopSkill() {
        skillInProgress = false;
    }

    void Update() {
        if(enemy != null) {
            // degradeHealth gates damage in SkillTimeTrial, so ticks that fire out of range only
            // advance the timer.
            if(Vector3.Distance(transform.position, enemy.transform.position) < 10) {
                degradeHealth = true;
                target.position = enemy.transform.position;
            } else {
                degradeHealth = false;
                target.position = this.transform.position;
            }
        } else {
            if(target == null) {
                // With no enemy and no cached target, the second child serves as the target.
                target = transform.GetChild(1);
            }
            target.position = this.transform.position;
        }
        currentTime = Time.time;


        if(skillInProgress && SkillTimeTrial()) {
            // onlyOnce toggles on each tick, so the object deactivates itself on every second
            // tick. nextTickTime starts at 0, so the first tick fires at once and the second comes
            // 0.3 s later.
            if(onlyOnce) {
                onlyOnce = false;
                this.gameObject.SetActive(false);
            } else {
                onlyOnce = true;
            }
        }
    }

    bool SkillTimeTrial() {
        // Returns true on every tick, whether or not damage was dealt, then pushes the next tick
        // 0.3 s ahead.
        if(currentTime > nextTickTime) {
            if(degradeHealth && isDoneLocaly) {
                HealthAndDamage healthScript = transform.root.GetComponent<HealthAndDamage>();
                CharConnector cConnect = transform.root.GetComponent<CharConnector>();
                if(Constants.IS_SINGLE_PLAYER == false) {
                    // A human shooter is credited with the name and view ID from Helpers. An AI
                    // shooter is credited with its root's playerName and NetworkView view ID.
                    if(cConnect.isAI == false) {
                        healthMultiplayer.myAttacker = Helpers.GetShooter().name;
                        // The cast truncates damage, so 12.8 becomes 12.
                        healthMultiplayer.JustHited((int)weapon.Damage, GetHited(transform, target), Helpers.NetViewID);
                    } else {
						healthMultiplayer.myAttacker = healthScript.playerName;
						healthMultiplayer.JustHited((int)weapon.Damage, GetHited(transform, target), transform.root.GetComponent<NetworkView>().viewID.ToString());
                    }
                } else {
                    healthMultiplayer.myAttacker = healthScript.playerName;
                    healthMultiplayer.JustHitedSinglePlayer((int)weapon.Damage, 0);
                }
            }
            nextTickTime = Time.time + tickInterval;
            return true;
        } else {
            return false;
        }
    }
    /// <summary>
    /// Subtracts the second transform's yaw from the first's and wraps a negative result by adding
    /// 360. It then sorts the angle into eight 45° sectors. For example, yaws 30 and 100 give -70,
    /// then 290, which is right (2).
    /// </summary>
    int GetHited(Transform myCamera, Transform hitedMan) {
        int direction = 4;
        float angle = 0;

        angle = myCamera.eulerAngles.y - hitedMan.eulerAngles.y;
        if(angle < 0) {
            angle = 360 + angle;
        }

        if(angle >= 22.5f && angle < 67.5f) { //front-left
            direction = 5;
        } else if(angle >= 67.5f && angle < 112.5f) { //left
            direction = 6;
        } else if(angle >= 112.5f && angle < 157.5f) { //back-left
            direction = 7;
        } else if(angle >= 157.5 && angle < 202.5f) { //back
            direction = 0;
        } else if(angle >= 202.5f && angle < 247.5f) { //back-right
            direction = 1;
        } else if(angle >= 247.5f && angle < 292.5f) { //right
            direction = 2;
        } else if(angle >= 292.5f && angle < 337.5f) { //front-right
            direction = 3;
        } else if((angle >= 337.5f && angle < 359.9f) || (angle >= 0f && angle < 22.5f)) { //front
            direction = 4;
        }

        return direction;
    }
}
