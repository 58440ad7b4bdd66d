/*
 * Drives one weapon card in a shop screen. It binds the card's labels, sliders and buttons to a
 * GunClass, showing price, level, ammo, damage and an experience bar, and reacts when the Shop
 * reports that a weapon was bought or upgraded. AwakeCall must run first: it subscribes
 * onActivatedGun to Shop.WeaponActivated, looks up child widgets, resolves a scene manager object
 * and fills the UI. Clicks go OnClick, then clickGun, then Shop.ActivatedGun; onActivatedGun
 * raises the level, refills ammo, refreshes the card, notifies through the manager by reflection
 * and saves to PlayerPrefs. Experience is split into bands by a threshold list in
 * DataCont.stepLists, which gates upgrades when DataCont.useChest is on; a boost multiplies gained
 * XP by 1.5 until a countdown ends it.
 */
using GameAnalyticsSDK;
using static Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Gun : MonoBehaviour
{
    /// <summary>
    /// RefreshReferences overwrites all of these widget fields from named children whenever
    /// AwakeCall runs, so inspector assignments do not survive it.
    /// </summary>
    public Text lblTimer;
	public Text cena;
    public Text lblName;
    public Text lblDesc;
    public Text firerate;
    public Text metci;	
    public Text snaga;
    public Slider sldUpgrades;	
    public Button btnBuy;
    public Text btnBuyText;
    public Button btnBoost;
    public Slider gunExperience;
    public Slider gunExperienceMax;
    public Text gunExpLabel;
    public Text lblLevel;

    public Transform pnlBoost;
    public Button btnYes;
    public Button btnNo;
    public Text lblBoost;

    public Transform modelParent;

    /// <summary>
    /// Holds a DfManager in scene 0 and a GameManager in other scenes. Its methods are reached by
    /// name through reflection, so GetMethod returns null and Invoke throws when the found type has
    /// no public method of that name.
    /// </summary>
    Component managerRef;

    [HideInInspector]
    public GunClass myGunClass;

    bool hadResponse;

    string gunName = string.Empty;
    [HideInInspector]
    public int gunID = -1;
    int daysActivated;
    int GunLvl = 1;
    /// <summary>
    /// Set by AwakeCall to the highest index of gunLevels, e.g. four level entries give 3.
    /// </summary>
    private int MaxGunLevel = 2;
    GameObject gunPrefab;
    /// <summary>
    /// Seconds left on the experience boost; the initial 10 is replaced when GunIsInBooster assigns
    /// LevelTimer.
    /// </summary>
    float boostTimer = 10;

    /// <summary>
    /// The setter also redraws lblTimer, so each assignment, including the per-frame decrement in
    /// Update, updates the label. For 93784.5 seconds the TimeSpan is 1 day, 2 h, 3 min, 4 s and
    /// the text reads "1d:02h:03m:04s".
    /// </summary>
    public float LevelTimer
    {
        get { return boostTimer; }
        set
        {
            boostTimer = value;

            var ts = TimeSpan.FromSeconds(boostTimer);
            lblTimer.text = string.Format("{0:D1}d:{1:D2}h:{2:D2}m:{3:D2}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
        }
    }

    /// <summary>
    /// While true, Update counts LevelTimer down every frame.
    /// </summary>
    public bool timerRunning;

    public string GunName
    {
        get { return gunName; }
        set { gunName = value; }
    }

    /// <summary>
    /// Sets the card up for one gun and must precede the other methods, since it fills myGunClass,
    /// gunID, MaxGunLevel and managerRef. It may be called again through RefreshMyValues to rebuild
    /// the card.
    /// </summary>
    public void AwakeCall(GunClass gunClass)
    {
        Shop shop = FindObjectOfType<Shop>();
        if (shop != null)
        {
            // Each call adds another handler; RefreshMyValues removes one through the DfManager's
            // shop before calling this method again.
            shop.WeaponActivated+=onActivatedGun;
        }

        // Runs before any widget is used; a missing child path makes GetComponent fail on a null
        // Transform.
        RefreshReferences();
        myGunClass = gunClass;

        // Scene index 0 uses DfManager, every other scene GameManager; Type.GetType with a bare
        // name resolves within this assembly.
        if (Application.loadedLevel == 0)
        {
            System.Type managerType = System.Type.GetType("DfManager");
            if (managerRef == null)
            {
                // The manager is looked up only while managerRef is empty, so the first one found
                // is kept across calls.
                managerRef = (Component)FindObjectOfType(managerType);
            }
            if (managerRef.GetType() == typeof(DfManager))
            {
                DfManager dfManager = (DfManager)managerRef;
            }
        }
        else
        {
            System.Type managerType = System.Type.GetType("GameManager");
            if (managerRef == null)
            {
                managerRef = (Component)FindObjectOfType(managerType);
            }
        }
        GunName = myGunClass.Name;
        gunID = myGunClass.ID;
        lblName.text = GunName;
        lblDesc.text = myGunClass.Description;

        if (lblLevel == null)
        {
            lblLevel = gameObject.transform.FindChild("lblLevel").GetComponent<Text>();
        }
        lblLevel.text = "Level:  " + myGunClass.GunLevel;

        MaxGunLevel = myGunClass.gunLevels.Count()-1;

        btnBuy.gameObject.SetActive(true);

        SetColorsForButton(btnBuy);

        // An unlocked gun below the top level shows the price of its next level entry; a locked or
        // maxed gun shows its current entry. E.g. unlocked at level 1 with MaxGunLevel 3 shows
        // gunLevels[2].cost, while a locked gun at level 0 shows gunLevels[0].cost as its purchase
        // price.
        if (myGunClass.GunLevel < MaxGunLevel && myGunClass.Unlocked)
        {
            myGunClass.Cost = myGunClass.gunLevels[myGunClass.GunLevel + 1].cost;
        }
        else
        {
            myGunClass.Cost = myGunClass.gunLevels[myGunClass.GunLevel].cost;
        }
        // Three card states: unlocked below the top (Upgrade, visible only when
        // CheckIfCanUpgradeGun passes), unlocked at the top (disabled Max), and locked or not
        // available in this game (Buy with the price).
        if (myGunClass.isAvailableInThisGame && myGunClass.Unlocked)
        {
            if (myGunClass.GunLevel < MaxGunLevel)
            {
                if (CheckIfCanUpgradeGun(myGunClass))
                {
                    btnBuy.gameObject.SetActive(true);
                }
                else
                {
                    btnBuy.gameObject.SetActive(false);
                }

                btnBuyText.text = "Upgrade";
                cena.text = myGunClass.Cost.ToString();
            }
            else
            {
                btnBuy.gameObject.SetActive(true);
                btnBoost.gameObject.SetActive(false);
                // Disabling the Button component ignores clicks while the "Max" text stays
                // visible.
                btnBuy.enabled = false;
                btnBuyText.text = "Max";
                cena.text = "0";
            }
        }
		else
		{
            btnBuyText.text = "Buy";
            cena.text = myGunClass.Cost.ToString();
		}

        // Names are compared exactly; these three show "1" instead of clip and reserve counts.
        if (gunName != "MachineGun" && gunName != "Tesla" && gunName != "MiniGun")
        {
            metci.text = "AMMO: " + myGunClass.BulletsInClip.ToString() + " / " + myGunClass.BulletsMax.ToString();
        }
        else
        {
            metci.text = "1";
        }

        snaga.text = "DAMAGE: " + myGunClass.Damage.ToString();
        // Shown as 1 minus Pause, e.g. a Pause of 0.25 prints 0.75.
        firerate.text = "FIRE RATE: " + (1.0f - myGunClass.Pause).ToString();
        sldUpgrades.minValue = 0;

        // The step lists are filled lazily, before any experience lookup below uses them.
        if (DataCont.stepLists.Count == 0)
        {
            DataCont.SetAchivments();
        }
        sldUpgrades.maxValue = MaxGunLevel;
        sldUpgrades.value = myGunClass.GunLevel;

        if (gunExperience == null)
        {
            gunExperience = gameObject.transform.FindChild ("slXPBar").GetComponent<Slider> ();
        }

        if (gunExperienceMax == null)
        {
            gunExperienceMax = gameObject.transform.FindChild ("slXPBarMax").GetComponent<Slider> ();
        }
		
        // x and y are the bounds of the band the current XP lies in, z is the threshold for the
        // next level. With thresholds [0,100,250,500], XP 120 and level 1 this gives
        // (100,250,250).
        Vector3 step = GetStepForGun(myGunClass);
        gunExperience.minValue = step.x;
        gunExperience.maxValue = step.y;
		
        gunExperience.value = myGunClass.Experience;

        // The extra max bar appears once XP passes the next-level threshold, e.g. XP 120 against a
        // z of 100.
        if (gunExperience.value > step.z)
        {
            gunExperienceMax.gameObject.SetActive(true);
        }
        else
        {
            gunExperienceMax.gameObject.SetActive(false);
        }

        gunExpLabel.text = "XP: " + Mathf.RoundToInt(myGunClass.Experience) + " / " + Mathf.RoundToInt(step.z);

        // Seeds the saved gun data the first time no "GunData" key exists.
        if (!PlayerPrefs.HasKey("GunData"))
        {
            DataCont.SaveGunDataToPlayerPrefs();
        }

        GameObject pnlExperience = gameObject.transform.Find("pnlExperience").gameObject;
        // The chest mode switches the whole experience and boost UI on or off.
        if (DataCont.useChest)
        {
            pnlExperience.SetActive(true);
            btnBoost.gameObject.SetActive(true);
            lblTimer.gameObject.SetActive(true);
        }
        else
        {
            pnlExperience.SetActive(false);
            btnBoost.gameObject.SetActive(false);
            lblTimer.gameObject.SetActive(false);
        }

        // Even in chest mode a locked or fully upgraded gun gets no boost button.
        if (!myGunClass.Unlocked || myGunClass.GunLevel==MaxGunLevel)
            btnBoost.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handler for Shop.WeaponActivated; every subscribed card receives each event and all but the
    /// one whose gunID matches return at once.
    /// </summary>
    public void onActivatedGun(GunClass gun)
    {
        if (gun.ID != gunID)
        {
            return;
        }

		myGunClass = gun;
		
		// Stays 0 for a first purchase, which also sets Unlocked; for an owned gun it becomes the
		// level being reached, e.g. GunLevel 1 gives 2, counting one weapon-upgrade achievement
		// step.
		int currentGunLevel = 0;
		
		if (myGunClass.Unlocked) 
		{
			currentGunLevel = myGunClass.GunLevel + 1;
			
			if(currentGunLevel > 0)
			{
				Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.WeaponUpgrade,myGunClass.ID ,1);
			}
		}
		else
		{
			myGunClass.Unlocked = true;
		}
		
		// Receives 0 for a purchase or the new level for an upgrade.
		GunDefinition.UpgradeById (gun.ID, currentGunLevel);
		
		if (Application.loadedLevel != 0) 
		{
			managerRef.GetType ().GetMethod ("RefreshQuickBarSlots").Invoke (managerRef, null);
		}
		
		// Sniper rifles hold one round; all others are refilled to a full clip.
		if (myGunClass.Type!=(int)GunType.SNIPER_RIFTE)
		{
			myGunClass.BulletsNow = myGunClass.BulletsInClip;
		} 
		else 
		{
			myGunClass.BulletsNow = 1;
		}
		
		// Tested with currentGunLevel rather than GunLevel, so a fresh purchase (0) takes the
		// Upgrade branch when more levels exist.
		if (currentGunLevel < MaxGunLevel)
		{
			if (CheckIfCanUpgradeGun(myGunClass))
			{
				btnBuy.gameObject.SetActive(true);
			}
			else
			{
				btnBuy.gameObject.SetActive(false);
			}
            btnBuyText.text = "Upgrade";
            cena.text = myGunClass.Cost.ToString();
        }
        else
        {
            cena.text = "0";
        }

        if (gunName != "Machine Gun" && gunName != "Tesla" && gunName != "MiniGun")
        {
            metci.text = "AMMO: " + myGunClass.BulletsInClip.ToString() + " / " + myGunClass.BulletsMax.ToString();
        } else
        {
            metci.text = "1";
        }
        snaga.text = "DAMAGE: " + myGunClass.Damage.ToString();

        {
            // Same experience bar refresh as UpdateExpBar, without re-evaluating btnBuy here.
            if (gunExperienceMax == null)
            {
                gunExperienceMax = gameObject.transform.FindChild("slXPBarMax").GetComponent<Slider>();
            }

            Vector3 step = GetStepForGun(myGunClass);
            gunExperience.minValue = step.x;
            gunExperience.maxValue = step.y;

            gunExperience.value = myGunClass.Experience;

            if (gunExperience.value > step.z)
            {
                gunExperienceMax.gameObject.SetActive(true);
            }
            else
            {
                gunExperienceMax.gameObject.SetActive(false);
            }

            gunExpLabel.text = "XP: " + Mathf.RoundToInt(myGunClass.Experience) + " / " + Mathf.RoundToInt(step.z);
        }

        sldUpgrades.minValue = 0;

        if (DataCont.stepLists.Count == 0)
        {
            DataCont.SetAchivments();
        }
        sldUpgrades.maxValue = MaxGunLevel;
        sldUpgrades.value = myGunClass.GunLevel;

        // Reaching the top level hides the price and leaves a visible but disabled "Max!" button.
        if (currentGunLevel == MaxGunLevel)
        {
			cena.gameObject.SetActive(false);
            btnBoost.gameObject.SetActive(false);
            btnBuyText.text = "Max!";
            btnBuy.enabled = false;
            btnBuy.gameObject.SetActive(true);
        }

        lblLevel.text = "Level:  " + myGunClass.GunLevel;
        // Passing currentGunLevel makes a purchase (0) produce the "purchased" message and an
        // upgrade the "updated to level" message.
        NotificationSceneDependant(currentGunLevel, true);

        Debug.Log ("Usao u onActivatedGun " + GunName);
        // Only GameManager gets ShowBullets, found by its single-String signature and given
        // NameStatic.
        if (managerRef.GetType () == typeof(GameManager)) 
        {
            managerRef.GetType ().GetMethod ("ShowBullets", new Type[] { typeof(String) }).Invoke (managerRef, new String[] { myGunClass.NameStatic });
        }

        // Saved last, after unlock, level, ammo and UI changes are all applied.
        DataCont.SaveGunDataToPlayerPrefs ();
    }
    
    /// <summary>
    /// Sends a message through the manager's GlobalNotification, whose second argument is true for
    /// a purchase or upgrade and false for the lack-of-experience case. Both scene branches send
    /// the same texts; they differ only in which manager managerRef holds. After a purchase in
    /// chest mode the boost button is offered.
    /// </summary>
    private void NotificationSceneDependant(int lvl, bool buying)
    {		
        if (Application.loadedLevel == 0 )
        {
            if (buying)
            {
                if (lvl == 0)
                {
                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] {"You have purchased " + myGunClass.Name, true});
					if(DataCont.useChest)
						btnBoost.gameObject.SetActive(true);
                }
                else
                {
                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { string.Format("You have updated {0} to level {1} ", myGunClass.Name, lvl), true });
                }
            }
            else
            {
                managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "Not enough experience on " + myGunClass.Name, false });
            }
        }
        else
        {
            if (buying)
            {
                if (lvl == 0)
                {

                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "You have purchased " + myGunClass.Name, true });
					if(DataCont.useChest)
						btnBoost.gameObject.SetActive(true);
                }
                else
                {
                    managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { string.Format("You have updated {0} to level {1} ", myGunClass.Name, lvl), true });
                }
            }
            else
            {
                managerRef.GetType().GetMethod("GlobalNotification").Invoke(managerRef, new object[] { "Not enough experience on " + myGunClass.Name, false });
            }
        }
    }

    /// <summary>
    /// Ignores clicks before AwakeCall has set a name. A locked gun goes straight to purchase; an
    /// unlocked one only when CheckIfCanUpgradeGun passes, otherwise the player gets the "Not
    /// enough experience" notice.
    /// </summary>
    void OnClick()
    {
        if (!string.IsNullOrEmpty(GunName))
        {
            if (!myGunClass.Unlocked)
            {
                clickGun();
            }
            else
            {
                if (CheckIfCanUpgradeGun(myGunClass))
                {
                    clickGun();
                }
                else
                {
                    NotificationSceneDependant(myGunClass.GunLevel, false);
                }
            }
        }
    }
    /// <summary>
    /// Hands this gun's ID to the first Shop found; with no Shop in the scene nothing happens.
    /// </summary>
    public void clickGun()
    {
        var shop = FindObjectsOfType(typeof(Shop)).FirstOrDefault() as Shop;
        if (shop != null)
        {
            shop.ActivatedGun(gunID);
        }
    }

    /// <summary>
    /// Only opens the confirmation panel; the 50% in the text matches the 1.5 factor in
    /// AddExpirience, while the end time comes from boostEndTime in GunIsInBooster.
    /// </summary>
    public void clickBoost()
    {
        lblBoost.text = "Do you want to activate 50% experience boost for " + GunName + " that would last 3 days? \n <color=yellow>Price: " + myGunClass.BoostCost + " </color>";
        pnlBoost.gameObject.SetActive(true);
    }

    /// <summary>
    /// The analytics event is sent before any check. If a boost is already active, both boost
    /// button and panel are hidden. Otherwise the manager, quick bar and save steps run only when
    /// Shop.BoostActivatedGun returns true; on false the panel stays open.
    /// </summary>
    public void clickBoostYes()   
    {
        GameAnalytics.NewDesignEvent("Weapons:Boost:boost yes");

        if (!myGunClass.BoostActive)
        {
            var shop = FindObjectsOfType(typeof(Shop)).FirstOrDefault() as Shop;
            if (shop != null && shop.BoostActivatedGun(gunID) == true)
                {
                     managerRef.GetType().GetMethod("SetBoosterActivated").Invoke(managerRef, new object[] { myGunClass.ID, true });
                    if (Application.loadedLevel != 0)
                    {
                        managerRef.GetType().GetMethod("RefreshQuickBarSlots").Invoke(managerRef, null);
                    }
                    pnlBoost.gameObject.SetActive(false);

                    DataCont.SaveGunDataToPlayerPrefs();
                }
        }
        else
        {
            btnBoost.gameObject.SetActive(false);
            pnlBoost.gameObject.SetActive(false);
        }
    }

	public void clickBoostNo()
	{
		pnlBoost.gameObject.SetActive(false);
        GameAnalytics.NewDesignEvent("Weapons:Boost:boost no");
    }

    /// <summary>
    /// Looks the gun up by gunID and runs the same path as a Shop event; an unknown ID throws
    /// instead.
    /// </summary>
    void ActivateGun()
    {
        GunClass gun = GunDefinition.FindMyByID(gunID);
        if (gun == null)
            throw new InvalidCastException();

        onActivatedGun(gun);
    }

    /// <summary>
    /// Loads the prefab from Resources by path and places it at modelParent's pose; an unknown path
    /// makes Instantiate throw. Setting transform.parent keeps the world transform, so the 0.8
    /// scale set first is the world scale. Layer 8 goes to the root, each MeshRenderer object and
    /// its direct children; deeper objects change only if they carry a MeshRenderer. The model
    /// starts inactive.
    /// </summary>
    public void FillDataFromGunClass(GunClass gunClass)
    {
        gunPrefab = (GameObject)Instantiate(Resources.Load(gunClass.PathToPrefab, typeof(GameObject)), modelParent.transform.position, modelParent.rotation);
        gunPrefab.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        gunPrefab.transform.parent = modelParent;
        gunPrefab.layer = 8;

        MeshRenderer[] meshes = gunPrefab.transform.GetComponentsInChildren<MeshRenderer>();
        foreach (var item in meshes)
        {
            item.gameObject.layer = 8;
            for (int i = 0; i < item.transform.childCount; i++)
            {
            item.transform.GetChild(i).gameObject.layer = 8;
            }
            
        }
        gunPrefab.SetActive(false);
    }

    /// <summary>
    /// Needs FillDataFromGunClass to have run first, since gunPrefab is set only there.
    /// </summary>
    public void SetGunPrefabOnOff(bool onOff)
    {
        // The prefab object, which FillDataFromGunClass left inactive, is switched with its
        // MeshRenderers, so they can be found and shown.
        gunPrefab.SetActive(onOff);
        MeshRenderer[] meshes = gunPrefab.transform.GetComponentsInChildren<MeshRenderer>();
        
        foreach (var item in meshes)
        {
            item.enabled = onOff;
        }
    }

    private void SetColorsForLabel(Text lbl)
    {
    }

    /// <summary>
    /// Expects the button's first child to hold its Text. The label takes the shared button color
    /// with alpha forced to 1, so a configured alpha of 0.5 still shows opaque.
    /// </summary>
    private void SetColorsForButton(Button btn)
    {
            Text label = btn.transform.GetChild(0).GetComponent<Text>();
            
            if (label != null)
            {
                label.color = DataCont.btnLblColor;
                if (label.color.a < 1)
                {
                    label.color = new Color(DataCont.btnLblColor.r, DataCont.btnLblColor.g, DataCont.btnLblColor.b, 1);
                }
            }
    }

    /// <summary>
    /// Without chest mode only a free level is needed. With it, the gun's XP is placed in a band of
    /// the threshold list, scanned in stored order with both bounds inclusive, and compared against
    /// its level.
    /// </summary>
    public bool CheckIfCanUpgradeGun(GunClass gun)
    {
        if (DataCont.stepLists.Count <= 0)
        {
            DataCont.SetAchivments();
        }
        // Stays 0 when no band matches, e.g. XP below the first threshold.
        int bandIndex = 0;
        // The list at index 6 is the one shared by every experience method in this class.
        List<int> currentStepList = DataCont.stepLists[6];
        if (DataCont.useChest)
        {
            for (int i = 0; i < currentStepList.Count; i++)
            {
                if ((i + 1) < currentStepList.Count)
                {
                    if (gun.Experience >= currentStepList[i] && gun.Experience <= currentStepList[i + 1])
                    {
                        bandIndex = i;
                        break;
                    }
                    else if (gun.Experience == currentStepList[currentStepList.Count - 1] && gun.GunLevel < (gun.gunLevels.Count - 1))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            if(gun.GunLevel < (gun.gunLevels.Count - 1))
            {
                return true;
            }
            return false;
        }

        if(gun.ID == 14)
        {
            Debug.Log("stophere");
        }
        if (DataCont.useChest)
        {
            // With the chest on, an upgrade needs both a free level and an experience band index
            // higher than the current level. Level 1 with bandIndex 2 can upgrade; bandIndex 1
            // cannot.
            if (gun.GunLevel < (gun.gunLevels.Count - 1) && bandIndex > gun.GunLevel)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (gun.GunLevel < (gun.gunLevels.Count - 1))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns (band low, band high, next-level threshold) for the experience slider. Bands are
    /// half-open, low included and high excluded. Sorting happens in place, so the shared list
    /// stays sorted for later callers.
    /// </summary>
    Vector3 GetStepForGun(GunClass gun)
    {
        int bandIndex = 0;
        int gunLevel = gun.GunLevel;
        List<int> currentStepList = DataCont.stepLists[6];
        currentStepList.Sort();
        for (int index = 0; index < currentStepList.Count; index++)
        {
            if ((index + 1) < currentStepList.Count)
            {
                if ((gun.Experience >= currentStepList[index]) && (gun.Experience < currentStepList[index + 1]))
                {
                    bandIndex = index;
                }
            }
        }

        // When either band or level would step past the list end, x and y collapse to the band's
        // low value and z becomes the threshold at the current level.
        if ((bandIndex + 1) < currentStepList.Count && (gunLevel + 1) < currentStepList.Count)
        {
            return new Vector3(currentStepList[bandIndex], currentStepList[bandIndex + 1], currentStepList[gunLevel + 1]);
        }

        return new Vector3(currentStepList[bandIndex], currentStepList[bandIndex], currentStepList[gunLevel]);
    }

    /// <summary>
    /// Unlike its neighbours it calls SetAchivments every time. It returns the index of the
    /// half-open band holding the gun's XP, or 0 when none does.
    /// </summary>
    int GetLevelForGun(GunClass gun)
    {
        DataCont.SetAchivments();

        int level = 0;
        List<int> currentStepList = DataCont.stepLists[6];
        currentStepList.Sort();
        for (int index = 0; index < currentStepList.Count; index++)
        {
            if ((index + 1) < currentStepList.Count && (gun.Experience >= currentStepList[index]) && (gun.Experience < currentStepList[index + 1]))
            {
                level = index;
            }
        }

        return level;
    }

    /// <summary>
    /// Adds XP, raised by the boost, caps it at the threshold at the index of the gun's last level
    /// entry, e.g. four entries cap at list[3]. The value is copied into the gun
    /// GunDefinition.FindMyByID returns, saved, then shown.
    /// </summary>
    public void AddExpirience(int xpValue)
    {
        if (myGunClass.BoostActive)
        {
            // The int cast truncates, so 15 XP boosted gives 22, not 22.5.
            xpValue = (int)(xpValue * 1.5);
        }
        List<int> currentStepList = DataCont.stepLists[6];
        myGunClass.Experience += xpValue;
        myGunClass.Experience = Mathf.Clamp(myGunClass.Experience, 0, currentStepList[myGunClass.gunLevels.Count-1]);
        Debug.Log("gun exp is: " + myGunClass.Experience);
        GunDefinition.FindMyByID(myGunClass.ID).Experience = myGunClass.Experience;
        
        DataCont.SaveGunDataToPlayerPrefs();
        UpdateExpBar();
    }

    /// <summary>
    /// Redraws the slider, max bar and label, then re-evaluates whether the upgrade button shows;
    /// unlike gunExperienceMax, gunExperience is not looked up when missing.
    /// </summary>
    public void UpdateExpBar()
    {
        if (gunExperienceMax == null)
        {
            gunExperienceMax = gameObject.transform.FindChild("slXPBarMax").GetComponent<Slider>();
        }
        Vector3 step = GetStepForGun(myGunClass);
        gunExperience.minValue = step.x;
        gunExperience.maxValue = step.y;
        gunExperience.value = myGunClass.Experience;

        if (gunExperience.value > step.z)
        {
            gunExperienceMax.gameObject.SetActive(true);
        }
        else
        {
            gunExperienceMax.gameObject.SetActive(false);
        }

        gunExpLabel.text = "XP: " + Mathf.RoundToInt(myGunClass.Experience) + " / " + Mathf.RoundToInt(step.z);
        if (CheckIfCanUpgradeGun(myGunClass))
        {
            btnBuy.gameObject.SetActive(true);
        }
        else
        {
            btnBuy.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// boostEndTime is parsed by Convert.ToDateTime using the current culture; a failed parse is
    /// logged and rethrown. A boost ending 7200 seconds after timeNow starts the countdown at
    /// "0d:02h:00m:00s", while an end at or before timeNow clears the boost and offers the boost
    /// button again. The confirmation panel is closed either way.
    /// </summary>
    public void GunIsInBooster(DateTime timeNow)
    {
        DateTime boostEndTime;
        try
        {
            boostEndTime = Convert.ToDateTime(myGunClass.boostEndTime);
        }
        catch (Exception)
        {
            Debug.Log("myGunClass "+myGunClass.Name + " myGunClass.boostEndTime "+ myGunClass.boostEndTime);
            throw;
        }
        float diffSeconds = (float)boostEndTime.Subtract(timeNow).TotalSeconds;
        if (diffSeconds <= 0)
        {
            myGunClass.BoostActive = false;
            timerRunning = false;
            lblTimer.gameObject.SetActive(false);
            btnBoost.gameObject.SetActive(true);
            pnlBoost.gameObject.SetActive(false);
        }
        else
        {
            timerRunning = true;
            LevelTimer = diffSeconds;
            lblTimer.gameObject.SetActive(true);
            btnBoost.gameObject.SetActive(false);
            pnlBoost.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down by frame time; at zero it clears the boost and saves, but does not show btnBoost
    /// again as GunIsInBooster does.
    /// </summary>
    void Update()
    {
        if (timerRunning)
        {
            LevelTimer -= Time.deltaTime;

            if (LevelTimer <= 0)
            {
                timerRunning = false;
                myGunClass.BoostActive = false;
                lblTimer.gameObject.SetActive(false);

                DataCont.SaveGunDataToPlayerPrefs();

            }
        }
    }

    /// <summary>
    /// Finds the GunClass in GunDefinition.allMyGuns with this card's ID, the last match winning,
    /// resolves a DfManager if no manager is held, and with a DfManager unsubscribes from its shop
    /// before AwakeCall rebuilds the card and subscribes again.
    /// </summary>
    private void RefreshMyValues()
    {

        GunClass myClass = null;
        for (int i = 0; i < GunDefinition.allMyGuns.Count; i++)
        {
            if (GunDefinition.allMyGuns[i].ID == myGunClass.ID)
            {
                myClass = GunDefinition.allMyGuns[i];
            }
        }
        
        if (managerRef == null)
        {
            System.Type managerType = System.Type.GetType("DfManager");

            managerRef = (Component)FindObjectOfType(managerType);

        }

        if (managerRef.GetType() == typeof(DfManager))
        {
            DfManager dfManager = (DfManager)managerRef;

            Shop shop = dfManager.GetShop();

            shop.WeaponActivated-=onActivatedGun;
            Debug.LogError("***Skidam sa eventa " + gunName + " id: " + gunID);
        }
        AwakeCall(myClass);
    }

    /// <summary>
    /// Every path is relative to this card, so the card must contain all these children; pnlBoost
    /// is found before its own buttons and label are looked up inside it.
    /// </summary>
    void RefreshReferences()
    {
        lblTimer = gameObject.transform.Find("txtBoostTime").GetComponent<Text>();
        cena = gameObject.transform.Find("lblPrice").GetComponent<Text>();
        lblName = gameObject.transform.Find("lblName").GetComponent<Text>();
        lblDesc = gameObject.transform.Find("lblDesc").GetComponent<Text>();
        firerate = gameObject.transform.Find(@"pnlFireRate/lblFirerate").GetComponent<Text>();
        metci = gameObject.transform.Find(@"pnlBullets/lblBullets").GetComponent<Text>();
        snaga = gameObject.transform.Find(@"pnlDamage/lblDamage").GetComponent<Text>();
        sldUpgrades = gameObject.transform.Find("spnlUpgrades").GetComponent<Slider>();
        btnBuy = gameObject.transform.Find("btnBuy").GetComponent<Button>();
        btnBuyText = btnBuy.transform.Find("Text").GetComponent<Text>();
        btnBoost = gameObject.transform.Find("btnBoost").GetComponent<Button>();
        gunExperience = gameObject.transform.Find("pnlExperience/slExperience").GetComponent<Slider>();
        gunExperienceMax = gameObject.transform.Find("pnlExperience/slExperienceMax").GetComponent<Slider>();
        gunExpLabel = gameObject.transform.Find("pnlExperience/lblExperience").GetComponent<Text>();
        lblLevel = gameObject.transform.Find("lblLevel").GetComponent<Text>();
        pnlBoost = gameObject.transform.Find("pnlBoost");
        btnYes = pnlBoost.transform.Find("btnYes").GetComponent<Button>();
        btnNo = pnlBoost.transform.Find("btnNo").GetComponent<Button>();
        lblBoost = pnlBoost.transform.Find("lblDescription").GetComponent<Text>();
        modelParent = gameObject.transform.Find("modelParent");
    }
	
}
