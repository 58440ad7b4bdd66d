using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Makes and reuses the projectiles of the thrown and particle weapons (gun types 6, 17, 20 and
/// 21). A throwable ID is the gun's index among those guns, and each one has its own pool of
/// projectiles made from the gun's prefab and named like it, since blast radii go by name.
/// </summary>
public class BombPool : MonoBehaviour
{
    private static readonly int[] throwTypes = { 6, 17, 20, 21 };
    private List<GunClass> throwables;
    private readonly Dictionary<int, List<GameObject>> pools = new Dictionary<int, List<GameObject>>();

    private List<GunClass> Throwables
    {
        get
        {
            if (throwables == null)
            {
                throwables = Helpers.DataCont.allGuns.Where(g => throwTypes.Contains(g.Type)).ToList();
            }
            return throwables;
        }
    }

    /// <summary>
    /// -1 for a gun that throws nothing.
    /// </summary>
    public int GetThrowableID(int id)
    {
        return Throwables.FindIndex(g => g.ID == id);
    }

    /// <summary>
    /// Returns an inactive projectile at position, facing the crosshair point or, without one, the
    /// given euler rotation. Null for an unknown throwable.
    /// </summary>
    public GameObject GetBomb(int id, Vector3 position, Vector3 finalRotationShootObject, Vector3 finalCrosshair, string idGO, int eggRandomSkinIndex)
    {
        if (id < 0 || id >= Throwables.Count)
        {
            return null;
        }
        GunClass gun = Throwables[id];
        List<GameObject> pool;
        if (!pools.TryGetValue(id, out pool))
        {
            pool = new List<GameObject>();
            pools.Add(id, pool);
        }

        GameObject bomb = pool.FirstOrDefault(b => b != null && !b.activeSelf);
        if (bomb == null)
        {
            GameObject prefab = Resources.Load<GameObject>(gun.PathToPrefab);
            if (prefab == null)
            {
                return null;
            }
            bomb = Instantiate(prefab, position, Quaternion.identity);
            bomb.SetActive(false);
            bomb.name = gun.NameStatic;
            bomb.transform.parent = transform;
            WeaponBehaviour wb = bomb.GetComponent<WeaponBehaviour>();
            if (wb == null)
            {
                wb = bomb.AddComponent<WeaponBehaviour>();
            }
            wb.weaponType = gun.Type;
            // Elemental shots (type 17) fly by themselves; the rest are thrown.
            wb.force = gun.Type != 17;
            pool.Add(bomb);
        }

        bomb.transform.position = position;
        if (finalCrosshair != Vector3.zero && finalCrosshair != position)
        {
            bomb.transform.rotation = Quaternion.LookRotation(finalCrosshair - position);
        }
        else
        {
            bomb.transform.rotation = Quaternion.Euler(finalRotationShootObject.x, finalRotationShootObject.y, finalRotationShootObject.z);
        }
        return bomb;
    }

    /// <summary>
    /// Arms the projectile for the shooter and launches it; thrown ones get a push along their
    /// facing, and an egg (type 21) wears the skin shown in the thrower's hand.
    /// </summary>
    public void SetupAndShootLocal(GameObject bomb, int weaponType, int eggRandomSkinIndex, CharConnector connector)
    {
        if (weaponType == 21 && connector.gManager != null)
        {
            Transform shell = bomb.transform.Find(bomb.name);
            if (shell != null && shell.GetComponent<MeshRenderer>() != null)
            {
                shell.GetComponent<MeshRenderer>().material = connector.gManager.RandomEggMaterial(eggRandomSkinIndex);
            }
        }

        WeaponBehaviour wb = bomb.GetComponent<WeaponBehaviour>();
        wb.enabled = true;
        bomb.SetActive(true);
        wb.SetAnimController(connector);

        if (wb.force)
        {
            Rigidbody rb = bomb.GetComponent<Rigidbody>();
            if (rb == null)
            {
                rb = bomb.AddComponent<Rigidbody>();
            }
            rb.velocity = Vector3.zero;
            rb.AddForce(bomb.transform.forward * 900f);
        }
    }
}
