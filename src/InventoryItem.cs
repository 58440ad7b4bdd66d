/*
 * Drives one inventory slot, holding a weapon name, a Resources icon path and a weapon ID, and
 * showing the icon in a RawImage child with boost and level badges from the active gun list. Slots
 * with fromScrollerBar set form the quick bar in gManager.allQuickBarSlots, and other slots act
 * only as drag sources. Pressing or dragging a non-empty slot puts it in InventoryDragCursor.Data.
 * Dropping on a quick bar slot copies that data, clears the old holder and saves every quick bar
 * slot into gManager.invetoryGuns before GameManager serializes it. Clicking a quick bar slot
 * selects its gun, and LoadMe reads the dictionary back by GameObject name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.IO;
using System;
using System.Linq;

/// <summary>
/// A serializable copy of one slot's name, icon path and weapon ID. SaveInventorySlots stores one
/// per quick bar slot in gManager.invetoryGuns, keyed by the slot's GameObject name, and LoadMe
/// reads it back.
/// </summary>
[Serializable]
public class InventoryItemHelper
{
    public string ItemName;
    public string Icon;
    public int WeaponIndex;
}

public class InventoryItem : MonoBehaviour, IDragHandler, IDropHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public string Icon
    {
        get { return icon; }
        set { icon = value; }
    }

    public RawImage GetTexture
    {
        get
        {
            return textureSprite;
        }
    }

    /// <summary>
    /// Not serialized, so it is null at runtime until GetRandomStartingWeapon, or SetLevelAndBoost
    /// for a non-empty slot, fills it from gManager.GetActiveGuns. WeaponSelected relies on one of
    /// those having run first.
    /// </summary>
    [NonSerialized]
    public ActiveGuns activeGuns;

    public string ItemName;

    public string icon;
    public string oldIcon;
    /// <summary>
    /// Matched against GunClass.ID. A value of -1 marks an empty slot, which cannot be dragged,
    /// selects nothing and has its badges hidden.
    /// </summary>
    public int WeaponIndex;
    private Transform container;
    private RawImage textureSprite;

    public GameManager gManager;
    private int dragIndex;
    /// <summary>
    /// True for quick bar slots. Only these reload their icon in Refresh, accept drops and select a
    /// gun on click.
    /// </summary>
    public bool fromScrollerBar;

    private Image imgBoost;
    private Text txtLevel;

    /// <summary>
    /// Set by the first quick-bar-to-quick-bar move onto this slot and never cleared. From then on,
    /// every drop here refreshes all quick bar slots rather than just this one.
    /// </summary>
    private bool fromQuickBar;
    // Use this for initialization
    void Awake()
    {
        // Child references are looked up only when not already assigned. Children named
        // textureSprite, imgBoost and txtLevel must exist, or GetComponent is called on a null
        // Transform and throws.
        if (textureSprite == null)
        {
            if (!this.gameObject.activeInHierarchy)
            {
                FindAwakeReferencesAsync();
            }

            container = this.transform;
            textureSprite = container.Find("textureSprite").GetComponent<RawImage>();
            imgBoost = container.Find("imgBoost").GetComponent<Image>();
            txtLevel = container.Find("txtLevel").GetComponent<Text>();
        }


    }
    void Start()
    {
        Refresh();

        // Only the slot named First picks a starting weapon, two seconds after Start. Invoke finds
        // the method by its name string, so renaming GetRandomStartingWeapon breaks this call
        // without a compile error.
        if (this.transform.name == "First")
        {
            this.Invoke("GetRandomStartingWeapon", 2f);
        }
    }

    public void Refresh()
    {
        if (fromScrollerBar)
        {
            container = this.transform;


            // The texture is loaded only when Icon differs from the last loaded path. With oldIcon
            // null, the first call loads it, and a second call with the same Icon skips straight
            // to the badges.
            if (this.oldIcon != this.Icon)
            {
                Texture2D texture = (Texture2D)Resources.Load(Icon, typeof(Texture2D));
                if (textureSprite == null)
                {
                    textureSprite = container.Find("textureSprite").GetComponent<RawImage>();
                }
                textureSprite.texture = texture;
                SetSpriteVisibility();
                this.oldIcon = this.Icon;
            }


            //add boost and level

            SetLevelAndBoost(WeaponIndex);
        }
    }

    public void WeaponSelected()
    {
        if (WeaponIndex == -1)
        {
            return;
        }

        if (activeGuns.glist.Count <= 0)
        {
            activeGuns.glist = GunDefinition.AllActivateGuns();
        }

        GunClass item = activeGuns.glist.FirstOrDefault(i => i.ID == WeaponIndex);
        if (item == null)
        {
            return;
        }

        gManager.GunSelected = activeGuns.GetWeaponById(item.ID);



        // Shows the ammo count as current over maximum, for example 12/30.
        gManager.lblItemName.text = gManager.GunSelected.BulletsNow + "/" + gManager.GunSelected.BulletsMax;

        // The HUD weapon list is rebuilt only while gManager.weaponsActive is set; ShowBullets
        // runs either way.
        if (gManager.weaponsActive)
        {
            gManager.WeaponsFromHud();

        }
        gManager.ShowBullets();
    }

    public void GetRandomStartingWeapon()
    {
        if (activeGuns == null)
        {
            activeGuns = gManager.GetActiveGuns();
        }

        activeGuns.glist = GunDefinition.AllActivateGuns();

        if (activeGuns.glist.Count <= 0)
        {
            activeGuns.glist = GunDefinition.AllActivateGuns();
        }

        if (activeGuns.glist.Count > 0)
        {
            // Random.Range with int bounds excludes the upper bound, so with three guns the index
            // is 0, 1 or 2. With no guns the block is skipped and nothing is selected.
            int randomIndex = UnityEngine.Random.Range(0, activeGuns.glist.Count);
            GunClass gun = activeGuns.glist[randomIndex];
            gManager.GunSelected = gun;
            gManager.lblItemName.text = gun.BulletsNow + "/" + gun.BulletsMax;

            if (gManager.weaponsActive)
            {
                gManager.WeaponsFromHud();

            }
            gManager.ShowBullets();
        }

    }

    public void LoadMe()
    {
        if (textureSprite == null)
        {
            // Falls back to the first child, so the textureSprite RawImage must be child 0 when
            // Awake has not set it.
            textureSprite = this.transform.GetChild(0).GetComponent<RawImage>();
        }

        // Restores only when the dictionary has an entry under this GameObject's name, so slot
        // names must be unique and stay the same between saves. Otherwise the slot keeps its
        // current data.
        if (gManager.invetoryGuns != null && gManager.invetoryGuns.Count > 0 && gManager.invetoryGuns.ContainsKey(this.gameObject.name))
        {
            InventoryItemHelper item = gManager.invetoryGuns[this.gameObject.name];
            this.ItemName = item.ItemName;
            this.Icon = item.Icon;
            this.WeaponIndex = item.WeaponIndex;

            textureSprite.texture = (Texture2D)Resources.Load(Icon, typeof(Texture2D));

            SetSpriteVisibility();

            Refresh();
        }
    }

    void SaveInventorySlots()
    {
        // Snapshots every quick bar slot, not only this one, so a drop that emptied another slot
        // is saved too. Empty slots are stored with WeaponIndex -1.
        for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
        {
            InventoryItemHelper itemData = new InventoryItemHelper();
            itemData.ItemName = gManager.allQuickBarSlots[i].ItemName;
            itemData.Icon = gManager.allQuickBarSlots[i].Icon;
            itemData.WeaponIndex = gManager.allQuickBarSlots[i].WeaponIndex;

            if (gManager.invetoryGuns != null)
            {
                if (gManager.invetoryGuns.ContainsKey(gManager.allQuickBarSlots[i].gameObject.name))
                {
                    gManager.invetoryGuns[gManager.allQuickBarSlots[i].gameObject.name] = itemData;
                }
                else
                {
                    gManager.invetoryGuns.Add(gManager.allQuickBarSlots[i].gameObject.name, itemData);
                }
            }
        }

        gManager.SerializeInvontoryData();
    }

    public void RefreshAllSlots()
    {
        for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
        {
            gManager.allQuickBarSlots[i].Refresh();
        }
    }

    // Notifies on mouse drag
    public void OnDrag(PointerEventData eventData)
    {
        if (WeaponIndex == -1)
        {
            return;
        }

        if (!fromScrollerBar)
        {
            InventoryDragCursor.Data = this;
            InventoryDragCursor.Show(this, eventData.position);
        }
        else
        {
            for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
            {
                if (gManager.allQuickBarSlots[i].gameObject.name == this.gameObject.name)
                {
                    dragIndex = i;
                }
            }
            InventoryDragCursor.Data = this;
            InventoryDragCursor.Show(this, eventData.position);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press alone already sets InventoryDragCursor.Data, which is what OnDrop reads on the
        // target slot.
        OnDrag(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InventoryDragCursor.Hide();
        if (fromScrollerBar)
        {
        }
    }

    // Notifies on mouse clicks
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!fromScrollerBar)
        {
            if (string.IsNullOrEmpty(ItemName))
            {
                return;
            }
            Refresh();
        }
        else
        {
            WeaponSelected();
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (fromScrollerBar)
        {
            InventoryItem item = null;
            if (InventoryDragCursor.Data is InventoryItem)
            {
                item = (InventoryItem)InventoryDragCursor.Data;
            }
            if (item == null)
            {
                Debug.Log("Data je null");
                return;
            }

            // A drop from the inventory empties every quick bar slot already holding the same
            // weapon ID, this one included, before this slot takes the data. For example, with
            // weapon 5 in slot A, dropping 5 from the inventory onto slot B leaves A empty and B
            // holding 5.
            if (!item.fromScrollerBar)
            {
                InventoryItem DraggableItem = null;
                if (InventoryDragCursor.Data is InventoryItem)
                {
                    DraggableItem = (InventoryItem)InventoryDragCursor.Data;
                }



                if (DraggableItem == null)
                {
                    Debug.LogError("item je null");
                    return;
                }


                for (int i = 0; i < gManager.allQuickBarSlots.Count; i++)
                {
                    if (gManager.allQuickBarSlots[i].WeaponIndex == DraggableItem.WeaponIndex)
                    {
                        gManager.allQuickBarSlots[i].ItemName = string.Empty;
                        gManager.allQuickBarSlots[i].Icon = null;
                        gManager.allQuickBarSlots[i].WeaponIndex = -1;
                        gManager.allQuickBarSlots[i].textureSprite.texture = null;
                        gManager.allQuickBarSlots[i].textureSprite.enabled = false;
                        gManager.allQuickBarSlots[i].SetSpriteVisibility();
                    }
                }

                this.ItemName = DraggableItem.ItemName;
                this.Icon = DraggableItem.Icon;
                this.WeaponIndex = DraggableItem.WeaponIndex;
                textureSprite.texture = (Texture2D)Resources.Load(Icon, typeof(Texture2D));
                SetSpriteVisibility();
                RefreshAllSlots();
                this.SaveInventorySlots();

            }
            else
            {
                if (InventoryDragCursor.Data is InventoryItem)
                {
                    InventoryItem DraggableItem = (InventoryItem)InventoryDragCursor.Data;
                    // Dropped from a different quick bar slot, the weapon moves here and the
                    // source slot is emptied. This slot's previous weapon is overwritten, not
                    // swapped: with A holding 3 and B holding 7, dragging A onto B leaves A empty
                    // and B holding 3.
                    if (DraggableItem.fromScrollerBar && DraggableItem != this)
                    {
                        fromQuickBar = true;
                        this.ItemName = DraggableItem.ItemName;
                        this.Icon = DraggableItem.Icon;
                        this.WeaponIndex = DraggableItem.WeaponIndex;
                        textureSprite.texture = (Texture2D)Resources.Load(Icon, typeof(Texture2D));
                        SetSpriteVisibility();
                        DraggableItem.ItemName = string.Empty;
                        DraggableItem.icon = null;
                        DraggableItem.WeaponIndex = -1;

                        SetLevelAndBoost(DraggableItem.WeaponIndex);

                        DraggableItem.textureSprite.texture = null;
                        DraggableItem.SetSpriteVisibility();
                    }
                    else
                    {
                        this.ItemName = DraggableItem.ItemName;
                        this.Icon = DraggableItem.Icon;
                        this.WeaponIndex = DraggableItem.WeaponIndex;
                        textureSprite.texture = (Texture2D)Resources.Load(Icon, typeof(Texture2D));
                        SetSpriteVisibility();
                    }

                    this.SaveInventorySlots();

                }
                // Refreshes only this slot until a quick bar move has happened here, and all slots
                // from then on.
                if (!this.fromQuickBar)
                {
                    Refresh();
                }
                else
                {
                    RefreshAllSlots();
                }
            }
        }
    }



    private void FindAwakeReferencesAsync()
    {
        StartCoroutine("FindRefsAsync");
    }

    IEnumerator FindRefsAsync()
    {
        while (!this.gameObject.activeInHierarchy)
        {
            yield return new WaitForEndOfFrame();
        }

        textureSprite = container.Find("textureSprite").GetComponent<RawImage>();
    }

    private byte[] SerializeSprite(Sprite spr)
    {
        if (spr == null)
        {
            return null;
        }
        Texture2D newTex = spr.texture;
        Color32[] cols = newTex.GetPixels32();
        byte[] result = new byte[cols.Length * 4];
        for (int i = 0; i < result.Length; i += 4)
        {
            result[i] = cols[i / 4].r;
            result[i + 1] = cols[i / 4].g;
            result[i + 2] = cols[i / 4].b;
            result[i + 3] = cols[i / 4].a;
        }
        return result;
    }
    private Sprite DeserializeSprite(byte[] sByte, int width, int height)
    {
        if (sByte == null)
        {
            return null;
        }

        Sprite newSprite = null;
        Texture2D newTexture = new Texture2D(width, height);
        Color32[] newColors = new Color32[sByte.Length / 4];
        for (int i = 0; i < sByte.Length; i += 4)
        {
            newColors[i / 4].r = sByte[i];
            newColors[i / 4].g = sByte[i + 1];
            newColors[i / 4].b = sByte[i + 2];
            newColors[i / 4].a = sByte[i + 3];
        }
        newTexture.SetPixels32(newColors);
        newSprite = Sprite.Create(newTexture, new Rect(0, 0, width, height), new Vector2(0, 0));
        return newSprite;
    }

    /// <summary>
    /// Hides the RawImage whenever it has no texture. That happens after a slot is emptied or when
    /// Resources.Load finds nothing at the icon path.
    /// </summary>
    private void SetSpriteVisibility()
    {
        if (textureSprite.texture != null)
        {
            textureSprite.enabled = true;
        }
        else
        {
            textureSprite.enabled = false;
        }
    }

    void SetLevelAndBoost(int weaponId)
    {
        // For a weapon ID, the gun list is rebuilt on each call and the badges follow that gun's
        // current state. An ID not in the list leaves the badges as they were.
        if (weaponId != -1)
        {
            if (activeGuns == null)
            {
                activeGuns = gManager.GetActiveGuns();
            }

            activeGuns.glist = GunDefinition.AllActivateGuns();

            GunClass item = activeGuns.glist.FirstOrDefault(i => i.ID == weaponId);
            if (item != null)
            {
                if (imgBoost != null)
                {
                    if (item.BoostActive)
                    {
                        imgBoost.gameObject.SetActive(true);
                    }
                    else
                    {
                        imgBoost.gameObject.SetActive(false);
                    }
                }
                if (txtLevel != null)
                {
                    txtLevel.gameObject.SetActive(true);
                    // Level 0 shows a blank label and any other level shows its number, so
                    // GunLevel 2 shows 2.
                    if (item.GunLevel == 0)
                    {
                        txtLevel.text = string.Empty;
                    }
                    else
                    {
                        txtLevel.text = item.GunLevel.ToString();
                    }
                }
            }
        }
        else
        {

            // For an empty slot, the badge references are found lazily, which needs container set
            // by Awake, and both badges are hidden.
            if (imgBoost == null)
            {
                imgBoost = container.Find("imgBoost").GetComponent<Image>();
            }

            if (txtLevel == null)
            {
                txtLevel = container.Find("txtLevel").GetComponent<Text>();
            }

            imgBoost.gameObject.SetActive(false);
            txtLevel.gameObject.SetActive(false);

        }


    }

}
