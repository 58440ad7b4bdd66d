/*
 * Keeps the scroll cover's selected card, GameManager.GunSelected and the ammo label in step with
 * the active gun list. The mouse wheel, the comma and period keys, or the plus and minus buttons
 * move the index one step, and only within the list's bounds. WeaponSelected then sets the gun,
 * moves the cover to that card and shows its bullets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollerGuns : MonoBehaviour
{
    public ScrollRectSnap cover;
    public Text labelGunName;

    private GameManager gManager;
    
    private List<GunClass> glist;
    private Transform scrollerPanel;
    // Use this for initialization
    void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        scrollerPanel = transform;

        glist = GunDefinition.AllActivateGuns();

        if (glist.Count == 1)
        {
            GunClass g = glist[0];
            gManager.GunSelected = g;
            labelGunName.text = g.BulletsNow + "/" + g.BulletsMax;

        }
        // Needs a non-empty gun list and a cover index within it, or the list lookup throws.
        WeaponSelected(null, this.cover.currentSelectedIndex);
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolling down or pressing comma moves forward. With 4 guns and index 3, the index stays
        // at 3 because 4 is not below the count.
        if (Input.GetAxis("Mouse ScrollWheel") < 0 || Input.GetKeyDown(KeyCode.Comma)) // forward
        {
            int current = cover.currentSelectedIndex;
            if (glist.Count > (current + 1))
            {
                WeaponSelected(null, current + 1);
            }
        }
        else if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetKeyDown(KeyCode.Period)) // backwards
        {
            int current = cover.currentSelectedIndex;
            if (current - 1 >= 0)
            {
                WeaponSelected(null, current - 1);
            }
        }


    }

    public void AddGunToScroller(GunClass gun)
    {
        // DestroyImmediate removes each child at once, so childCount drops and the loop ends. A
        // deferred Destroy would leave child 0 in place and loop forever.
        while (scrollerPanel.childCount > 0)
        {
            Transform child = scrollerPanel.GetChild(0);
            DestroyImmediate(child.gameObject);

        }
        glist.Clear();
        glist = GunDefinition.AllActivateGuns();

        WeaponSelected(null, this.cover.currentSelectedIndex);
    }

    public void WeaponIndexPlus()
    {
        int current = cover.currentSelectedIndex;
        if (glist.Count > (current + 1))
        {
            WeaponSelected(null, current + 1);
        }
    }
    public void WeaponIndexMinus()
    {
        int current = cover.currentSelectedIndex;
        if (current - 1 >= 0)
        {
            WeaponSelected(null, current - 1);
        }
    }

    public void WeaponSelected(object sender, int weaponIndex)
    {
        var g = glist[weaponIndex];
        gManager.GunSelected = g;
        this.cover.currentSelectedIndex = weaponIndex;
        // Centres the chosen card, as a snap does, so the cover's Update keeps this index.
        if (this.cover.objectsLoaded)
        {
            // A card at x = 400 puts the holder at x = -400, leaving the vertical position as it
            // was.
            this.cover.holder.anchoredPosition = new Vector2(-this.cover.objectsInScroller[weaponIndex].GetComponent<RectTransform>().anchoredPosition.x, this.cover.holder.anchoredPosition.y);
        }
        labelGunName.text = g.BulletsNow + "/" + g.BulletsMax;
    }
}
