using System.Reflection;
using UnityEngine;

/// <summary>
/// Sits on a projectile (grenade, rocket, egg, dynamite, elemental shot) and, disabled, on the
/// held copy of a throwable. Once it is enabled and knows its shooter it is armed: it explodes on
/// its first hit on anything but the shooter, or when the fuse runs out, and the shooter's
/// behaviour deals the blast damage through ExplosionPosition. A projectile without force flies
/// straight on by itself.
/// </summary>
public class WeaponBehaviour : MonoBehaviour
{
    public int weaponType;
    public bool force = true;
    public float fuse = 3f;
    public float speed = 20f;

    private CharConnector connector;
    // Only the shooter's own copy deals damage; the copies other players see are only shown.
    private bool local;
    private float armedAt = -1f;

    public void SetAnimController(CharConnector connector)
    {
        this.connector = connector;
        local = connector.isMine;
        Arm();
    }

    public void SetEnviroLocal(bool isMine)
    {
        local = isMine;
    }

    void OnEnable()
    {
        Arm();
    }

    void OnDisable()
    {
        armedAt = -1f;
    }

    private void Arm()
    {
        armedAt = connector != null && enabled && gameObject.activeInHierarchy ? Time.time : -1f;
    }

    void Update()
    {
        if (armedAt < 0f)
        {
            return;
        }
        if (!force)
        {
            transform.position += transform.forward * speed * Time.deltaTime;
        }
        if (Time.time - armedAt >= fuse)
        {
            Explode();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        Hit(collision.transform);
    }

    void OnTriggerEnter(Collider other)
    {
        // Trigger zones (footstep floors, spawn spots) are passed through.
        if (!other.isTrigger)
        {
            Hit(other.transform);
        }
    }

    private void Hit(Transform other)
    {
        if (armedAt >= 0f && enabled && (connector == null || other.root != connector.transform.root))
        {
            Explode();
        }
    }

    private void Explode()
    {
        armedAt = -1f;
        if (local && connector != null && connector.AnimCtrl != null)
        {
            MethodInfo info = connector.AnimCtrl.GetType().GetMethod("ExplosionPosition");
            if (info != null)
            {
                info.Invoke(connector.AnimCtrl, new object[] { gameObject });
            }
            else
            {
                connector.ExplosionPosition(gameObject);
            }
        }
        // Pooled projectiles are reused once inactive.
        gameObject.SetActive(false);
    }
}
