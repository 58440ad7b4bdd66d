using UnityEngine;

/// <summary>
/// Trophy dropped by a hunted character (its "Loot" child, tagged "Loot"). Loose loot is picked up
/// when the local player walks into it, through the server; carried loot sits under its carrier
/// with its collider off, and its countdown (rm) runs until the carrier keeps it or dies.
/// </summary>
public class RaidLoot : MonoBehaviour
{
    public int id;
    public string myParentViewID;
    public RemainingTimer rm;
    public float timer;

    private bool pickedUp;
    private string carrierID = string.Empty;

    public void InvokePickedUp()
    {
        UpdateEverywhere(true, carrierID);
    }

    /// <summary>
    /// Records whether the loot is carried and by whom (the carrier's view id).
    /// </summary>
    public void UpdateEverywhere(bool carried, string carrierViewID)
    {
        pickedUp = carried;
        carrierID = carrierViewID;
        Collider pickupCollider = GetComponent<Collider>();
        if (pickupCollider != null)
        {
            pickupCollider.enabled = !carried;
        }
    }

    /// <summary>
    /// The carrier died or left: the loot drops where it is, its countdown stops and frees its label.
    /// </summary>
    public void ParentDied(bool carried, string carrierViewID)
    {
        transform.parent = null;
        if (rm != null)
        {
            rm.loot = null;
            rm.gameObject.SetActive(false);
            rm = null;
        }
        UpdateEverywhere(carried, carrierViewID);
    }

    void OnTriggerEnter(Collider other)
    {
        GameObject shooter = Helpers.GetShooter();
        if (pickedUp || shooter == null || other.gameObject != shooter || string.IsNullOrEmpty(myParentViewID))
        {
            return;
        }
        GameManager gm = FindObjectOfType<GameManager>();
        if (gm != null)
        {
            gm.ServerControlLootTest(shooter.GetComponent<NetworkView>().viewID.ToString(), myParentViewID);
        }
    }
}
