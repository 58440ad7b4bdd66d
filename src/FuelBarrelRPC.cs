using UnityEngine;

/// <summary>
/// A group of fuel barrels (the children tagged "Barrel"). A shot barrel blows up on every peer:
/// it disappears, the optional explosion object is shown in its place and everything within
/// radius is hurt. Each peer hurts only its own player; bots and enemies are hurt in single player.
/// </summary>
public class FuelBarrelRPC : MonoBehaviour
{
    public float radius = 5f;
    public int damage = 40;
    public GameObject explosion;

    public void CheckForBarrel(GameObject hit)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject == hit)
            {
                if (!Constants.IS_SINGLE_PLAYER)
                {
                    GetComponent<NetworkView>().RPC("ExplodeBarrel", RPCMode.Others, i);
                }
                ExplodeBarrel(i);
                return;
            }
        }
    }

    [RPC]
    void ExplodeBarrel(int index)
    {
        GameObject barrel = transform.GetChild(index).gameObject;
        if (!barrel.activeSelf)
        {
            return;
        }
        Vector3 position = barrel.transform.position;
        barrel.SetActive(false);
        if (explosion != null)
        {
            explosion.transform.position = position;
            explosion.SetActive(true);
        }
        foreach (Collider c in Physics.OverlapSphere(position, radius, -1))
        {
            HealthAndDamage hd = c.GetComponent<HealthAndDamage>();
            if (hd != null && (Constants.IS_SINGLE_PLAYER || c.gameObject == Helpers.GetShooter()))
            {
                hd.GetDamagedEnviroment(damage, "Barrel", "Barrel");
            }
            else if (c.tag == "Enemy" && Constants.IS_SINGLE_PLAYER)
            {
                c.SendMessage("GetDamaged", damage, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
