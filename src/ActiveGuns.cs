using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sits on the HUD weapon panel. glist is the player's list of active guns, and the GameManager's
/// quick-bar slots select their guns from it.
/// </summary>
public class ActiveGuns : MonoBehaviour
{
    public List<GunClass> glist = new List<GunClass>();
    private GameManager gManager;

    private GameManager GM => gManager ? gManager : (gManager = FindObjectOfType<GameManager>());

    public GunClass GetWeaponById(int id)
    {
        if (glist.Count == 0)
        {
            glist = GunDefinition.AllActivateGuns();
        }
        return glist.FirstOrDefault(g => g.ID == id);
    }

    /// <summary>
    /// A newly bought gun joins the list and, if it is not on the quick bar yet, takes the first
    /// empty slot, which is saved like a dropped one.
    /// </summary>
    public void AddGunToScroller(GunClass gun)
    {
        glist = GunDefinition.AllActivateGuns();
        if (!glist.Any(g => g.ID == gun.ID))
        {
            glist.Add(gun);
        }

        List<InventoryItem> slots = GM.allQuickBarSlots;
        if (slots == null || slots.Any(s => !string.IsNullOrEmpty(s.ItemName) && s.WeaponIndex == gun.ID))
        {
            return;
        }
        InventoryItem free = slots.FirstOrDefault(s => string.IsNullOrEmpty(s.ItemName));
        if (free == null)
        {
            return;
        }
        free.ItemName = gun.Name;
        free.Icon = gun.PathToIcon;
        free.WeaponIndex = gun.ID;
        free.fromScrollerBar = true;
        free.Refresh();

        InventoryItemHelper saved = new InventoryItemHelper();
        saved.ItemName = gun.Name;
        saved.Icon = gun.PathToIcon;
        saved.WeaponIndex = gun.ID;
        GM.invetoryGuns[free.gameObject.name] = saved;
        GM.SerializeInvontoryData();
    }

    /// <summary>
    /// Selects the gun of the next quick-bar slot, after the selected gun's slot and wrapping
    /// around, that still has bullets in the clip or in reserve. Nothing changes when none has.
    /// </summary>
    public void GiveMeNextSlotGunWithAmmo()
    {
        List<InventoryItem> slots = GM.allQuickBarSlots;
        if (slots == null)
        {
            return;
        }
        GunClass selected = GM.GunSelected;
        int current = selected == null ? -1 : slots.FindIndex(s => s.WeaponIndex == selected.ID);
        for (int i = 1; i <= slots.Count; i++)
        {
            InventoryItem slot = slots[(current + i) % slots.Count];
            if (string.IsNullOrEmpty(slot.ItemName) || slot.WeaponIndex == -1)
            {
                continue;
            }
            GunClass gun = GetWeaponById(slot.WeaponIndex);
            if (gun != null && (selected == null || gun.ID != selected.ID) && (gun.BulletsNow > 0 || gun.BulletsMax > 0))
            {
                if (slot.activeGuns == null)
                {
                    slot.activeGuns = this;
                }
                slot.WeaponSelected();
                return;
            }
        }
    }
}
