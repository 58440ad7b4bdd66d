/*
 * Keeps the player's coin balance in PlayerPrefs under the "Coins" key and spends it on gun
 * purchases and upgrades, boosts, ammo, health refills and unlockable features. Purchase methods
 * check the balance first; when it is too low they show a notification and return. Otherwise they
 * lower Coins, whose setter saves the value, reports a GameAnalytics resource event and refreshes
 * the coin labels. Notifications and UI go through DfManager in scene index 0 and through
 * GameManager in other scenes. Both references are cached in fields and looked up with
 * FindObjectOfType when null. A finished gun purchase or upgrade is announced through the
 * WeaponActivated event.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Xml.Serialization;
using GameAnalyticsSDK;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Signature for WeaponActivated handlers, which receive the GunClass that was just bought or
    /// upgraded.
    /// </summary>
    public delegate void ShopEventHandler(GunClass weapon);

    /// <summary>
    /// Raised at the end of ActivatedGun, after coins are taken. For a new purchase the gun already
    /// has Unlocked true and GunLevel -1 when handlers run.
    /// </summary>
    public event ShopEventHandler WeaponActivated;

    /// <summary>
    /// Manager used in scene index 0. It is filled lazily by FindObjectOfType and fetched again on
    /// every Coins write while inMain is true.
    /// </summary>
    DfManager dfManager;
    /// <summary>
    /// Manager used in game scenes. It is filled lazily by FindObjectOfType and fetched again on
    /// every Coins write while inMain is false.
    /// </summary>
    GameManager gManager;
    /// <summary>
    /// Taken from GameManager.GetActiveGuns on first need. It is used to add newly bought guns and
    /// to swap refreshed gun objects into its glist.
    /// </summary>
    ActiveGuns activeGuns;
    /// <summary>
    /// True when Awake ran in scene index 0; it picks which manager the Coins setter talks to.
    /// </summary>
    bool inMain;
    /// <summary>
    /// Starting balance of 50, written to PlayerPrefs by Awake when no "Coins" key exists yet.
    /// </summary>
    int coins = 50;
    public int Coins
    {
        // Reads PlayerPrefs on every get, so the saved value wins over the field; the field only
        // matters when the key is missing.
        get
        {
            if (PlayerPrefs.HasKey("Coins"))
            {
                coins = PlayerPrefs.GetInt("Coins");
            }
            return coins;
        }
        set
        {
            // The manager is looked up again on every write, so the label update below reaches the
            // manager of the scene that is loaded now.
            if (inMain)
                dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;
            else
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

			// Compares the old and new balance to tag the event as Sink (decrease) or Source
			// (increase). When the two are equal, no event is sent.
			if (coins > value)
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coins", value, "Coin", "Potrosio Block Coin");
			else if (coins < value)
			GameAnalytics.NewResourceEvent (GAResourceFlowType.Source, "Coins", value, "Coin", " Dobio Block Coin");
            coins = value;

            // Saving before the label update keeps the getter, which reads PlayerPrefs, in step
            // with the field.
            PlayerPrefs.SetInt("Coins", coins);

            if (inMain)
                dfManager.UpdateAllCoinsTextValues(coins);
            else
            gManager.UpdateAllCoinsTextValues(coins);
        }
    }
    /// <summary>
    /// Seeds PlayerPrefs with the 50-coin default when no balance is saved; otherwise it loads the
    /// saved balance into the field.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.HasKey("Coins"))
        {
            coins = PlayerPrefs.GetInt("Coins");
        }
        else
        {
            PlayerPrefs.SetInt("Coins", coins);
        }

        // Scene index 0 uses DfManager for notifications; any other scene uses GameManager.
        if (Application.loadedLevel == 0)
            inMain = true;
    }
    /// <summary>
    /// Buys a locked gun or upgrades an unlocked one by one level. An unknown ID throws
    /// InvalidCastException. A gun already at its last level falls through with no charge, no
    /// notification and no event.
    /// </summary>
    public void ActivatedGun(int gunID)
    {
        GunClass shopAswer = GunDefinition.FindMyByID(gunID);

        if (shopAswer == null)
        {
            throw new InvalidCastException();
        }
        else
        {
            // Goes on only while a next level exists. Example: with 4 entries in gunLevels,
            // GunLevel 2 passes (2 < 3) and the price is gunLevels[3].cost, while GunLevel 3 skips
            // everything.
            if (shopAswer.GunLevel < shopAswer.gunLevels.Count - 1)
            {
                #region jelenio vec
                if (shopAswer.GunLevel >= shopAswer.gunLevels.Count - 1)
                {
                    if (dfManager == null)//ne za intro ---------------
                        dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

                    dfManager.GlobalNotification("Max Level!", false);
                    return;
                }
                #endregion
                #region nemam dinara za jelen
                // Unlocked guns are priced by the next level's cost and locked guns by their Cost.
                // Either way, a short balance shows a notification in the current scene's manager
                // and returns before anything is charged.
                if (shopAswer.Unlocked)
                {
                    if (Coins < shopAswer.gunLevels[shopAswer.GunLevel + 1].cost)
                    {

                        if (Application.loadedLevel == 0)
                        {
                            if (dfManager == null)
                                dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

                            dfManager.GlobalNotification("You don't have enough Coins. Get some!", false);

                        }
                        else
                        {
                            if (gManager == null)
                                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                            gManager.GlobalNotification("You don't have enough Coins. Get some!", false);
                        }

                        return;
                    }
                }
                else if (Coins < shopAswer.Cost)//ne moze da kupi
                {
                    if (Application.loadedLevel == 0)
                    {
                        if (dfManager == null)
                            dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

                        dfManager.GlobalNotification("You don't have enough Coins. Get some!", false);
                    }
                    else
                    {
                        if (gManager == null)
                            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                        gManager.GlobalNotification("You don't have enough Coins. Get some!", false);
                    }

                    return;
                }
                #endregion

                // Each Coins write below also runs the setter, which saves the balance and
                // refreshes the coin labels.
                if (shopAswer.Unlocked)
                {
                    int upgradeCost = shopAswer.gunLevels[shopAswer.GunLevel + 1].cost;
                    Coins -= upgradeCost;
					GameAnalytics.NewResourceEvent (GAResourceFlowType.Sink, "Coins", upgradeCost, "Gun Upgrade", shopAswer.Name);
                }
                else
				{
                    Coins -= shopAswer.Cost;
					GameAnalytics.NewResourceEvent (GAResourceFlowType.Sink, "Coins",shopAswer.Cost, "Gun Buy", shopAswer.Name);
				}

                // Only a fresh purchase reaches this block. This method itself never changes
                // GunLevel for an upgrade.
                if (shopAswer.Unlocked == false)
                {
                    shopAswer.Unlocked = true;
                    shopAswer.GunLevel = -1;
                    // The scroller is updated only outside scene index 0. ActiveGuns is fetched
                    // from GameManager once and then cached.
                    if (Application.loadedLevel != 0)//ne za intro ---------------
                    {
                        if (activeGuns == null)
                        {
                            if (gManager == null)
                                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                            activeGuns = gManager.GetActiveGuns();
                        }
                        activeGuns.AddGunToScroller(shopAswer);

                    }
                }
                if (WeaponActivated != null)
                {
					WeaponActivated(shopAswer);
                }
            }
        }

    }
	/// <summary>
	/// Charges BoostCost for an unlocked gun whose boost is not yet active and returns true. It
	/// returns false for a locked gun (with no notification), for a short balance, or for an
	/// already active boost; the last two show a notification. This method does not set
	/// BoostActive.
	/// </summary>
	public bool BoostActivatedGun(int gunId)//za intro-------------------
    {
        bool ret = false;
        //ret sluzi samon za promenu boje dugmeta!!

        GunClass shopAswer = GunDefinition.FindMyByID(gunId);
        if (shopAswer == null)
        {
            throw new InvalidCastException();
        }
        if (shopAswer.Unlocked)
        {
            if (Coins < shopAswer.BoostCost)//ne moze da kupi
            {
                if (Application.loadedLevel == 0)//ne za intro ---------------
                {
                    if (dfManager == null)
                        dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

                    dfManager.GlobalNotification("You don't have enough Coins. Get some!", false);
                }
                else
                {
                    if (gManager == null)
                        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                    gManager.GlobalNotification("You don't have enough Coins. Get some!", false);
                }
                return false;
            }

            if (shopAswer.BoostActive == false)
            {
                Coins -= shopAswer.BoostCost;
				GameAnalytics.NewResourceEvent (GAResourceFlowType.Sink, "Coins", shopAswer.BoostCost, "Buy Boost", shopAswer.Name);
                return true;
            }
            else
            {
                if (Application.loadedLevel == 0)//ne za intro ---------------
                {
                    if (dfManager == null)
                        dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

                    dfManager.GlobalNotification("Boost is already active!", false);
                }
                else
                {
                    if (gManager == null)
                        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                    gManager.GlobalNotification("Boost is already active!", false);
                }
                return ret;
            }
        }
        else
        {
            return ret;
        }

    }
    /// <summary>
    /// Adds the amount through the Coins setter, so it is saved and the labels refresh. A negative
    /// amount lowers the balance.
    /// </summary>
    public void AddCoins(int coins)
    {
        Coins += coins;
    }
    /// <summary>
    /// Credits an in-app purchase by finding the first InAppItem whose Sku_item equals product and
    /// adding its Coins. An unknown SKU only writes a log line.
    /// </summary>
    public void AddGoldCoins(string product)
    {
        Debug.Log("Shop-> AddGoldCoins" + product);

        InAppItem inAppItem = Helpers.DataCont.inApps.FirstOrDefault(g => g.Sku_item == product);

        if (inAppItem != null)
        {
            Coins += inAppItem.Coins;
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coins", inAppItem.Coins, "IAP", product);

            // The Coins write above fetched dfManager again in scene 0, or gManager elsewhere, so
            // the effect plays through whichever is set. dfManager is used when both are cached.
            if (dfManager != null)
                dfManager.cm.PlayEffect("Kasa");
            else if (gManager != null)
                gManager.CameraAudio.PlayEffect("Kasa");

            if (Application.loadedLevel == 0)
            {
                if (dfManager != null)
                    dfManager.GlobalNotification("You got " + inAppItem.Coins + " coins.", true);
            }
            else
            {
                if (gManager != null)
                    gManager.GlobalNotification("You got " + inAppItem.Coins + " coins.", true);
            }
        }
        else
        {
            Debug.Log("ne postoji product sa sku:" + product);
        }
    }
    /// <summary>
    /// Spends 1 coin to refill the GameManager's selected gun. The gun counts as full when
    /// BulletsMax equals BulletsMaxDefault and BulletsNow equals BulletsInClip; in that case only a
    /// notification is shown and nothing is charged.
    /// </summary>
    public void FullAmmoForWeapon()
    {
        if (Coins < 1)
        {
            if (gManager == null)
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

            gManager.ChickNotification("You don't have enough Coins. Get some!");

            return;
        }

        if (gManager == null)
            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        if (gManager.GunSelected.BulletsMax == gManager.GunSelected.BulletsMaxDefault && gManager.GunSelected.BulletsNow == gManager.GunSelected.BulletsInClip)
        {
            gManager.ChickNotification("You already have full ammo for this weapon!");
        }
        else
        {
            Coins--;
			GameAnalytics.NewResourceEvent (GAResourceFlowType.Sink, "Coins", 1, "Buy Full Ammo", "Buy Full Ammo");

            // GunSelected is read again from GunDefinition by ID after AddBullets, so ShowBullets
            // and the list loop below use that fetched object.
            gManager.character.AddBullets(gManager.GunSelected.ID);
            gManager.GunSelected = GunDefinition.FindMyByID(gManager.GunSelected.ID);

            gManager.ChickNotification(gManager.GunSelected.Name + "animController.AddBullets for this weapon!");
            gManager.ShowBullets();
            gManager.ChickNotification("You have purchased  clip of ammunition!");
            // Resets the full-ammo button tint to opaque white.
            gManager.btnFullAmmo.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);


      
            if (activeGuns == null)
            {
                activeGuns = gManager.GetActiveGuns();
            }


            // Every glist entry with the same ID is replaced by the fetched object, so the
            // active-gun list and GunSelected refer to the same instance.
            for (int i = 0; i < activeGuns.glist.Count; i++)
            {
                if (activeGuns.glist[i].ID == gManager.GunSelected.ID)
                {
                    activeGuns.glist[i] = gManager.GunSelected;
                }
            }
        }
    }
    /// <summary>
    /// Spends 1 coin to restore full health. It is refused when health is already at the maximum or
    /// the player is dead.
    /// </summary>
    public void BuyMaxHealth()
    {
        if (Coins < 1)
        {
            if (gManager == null)
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

            gManager.ChickNotification("You don't have enough Coins. Get some!");

            return;
        }
        // Single player reads health from the shooter's CharConnector (hDamage against
        // character.MaxVitalityPoints) and may take gManager from it. Otherwise health comes from
        // GameManager.Health and MaxHealth.
        if (Constants.IS_SINGLE_PLAYER)
        {
            GameObject shooter = Helpers.GetShooter();
            CharConnector charConnector = shooter.GetComponent<CharConnector>();
            HealthAndDamage healthAndDamage = charConnector.hDamage;
            if (gManager == null) gManager = charConnector.gManager;

            if (healthAndDamage.Health < charConnector.character.MaxVitalityPoints
                && !gManager.iAmDead)
            {
                Coins--;
				GameAnalytics.NewResourceEvent (GAResourceFlowType.Sink, "Coins", 1, "Buy Max Health", "Buy Max Health");
                healthAndDamage.SetMaxHealth();
                gManager.ChickNotification("You have purchased  full health!");
                gManager.btnFullHP.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                if (gManager == null)
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                gManager.ChickNotification("You already have full health!");
            }
        }
        else
        {
            if (gManager == null)
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

            if (gManager.Health < gManager.MaxHealth
                && !gManager.iAmDead)
            {
                Coins--;
                GameObject playerId = Helpers.GetShooter();
                HealthAndDamage healthAndDamage = playerId.GetComponent<HealthAndDamage>();
                healthAndDamage.SetMaxHealth();
                
                if (gManager == null)
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                gManager.ChickNotification("You have purchased  full health!");
                gManager.btnFullHP.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
            }
            else
                gManager.ChickNotification("You already have full health!");
        }
      
       
    }
    /// <summary>
    /// Charges 1 coin and refills all guns through GunDefinition.FullAmmo, without checking whether
    /// any ammo was missing.
    /// </summary>
    public void FullAmmoForAllWeapons()
    {
        if (Coins < 1)
        {
            if (gManager == null)
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

            gManager.ChickNotification("You don't have enough Coins. Get some!");

            return;
        }
        Coins--;
        GunDefinition.FullAmmo();
        if (gManager == null) gManager = FindObjectOfType(typeof(GameManager)) as GameManager; 
        gManager.ShowBullets();
        gManager.ChickNotification("You have purchased  full ammo!");
        gManager.btnFullAmmo.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 1);
    }
    /// <summary>
    /// Costs 200 coins and works only through DfManager. On success it writes 0 to the
    /// "AdsControlEnabled" pref, disables the buy button and ticks the cbxAds toggle.
    /// </summary>
    public void BuyAdsControl()
    {
        if (Coins < 200)
        {
            if (dfManager == null)
                dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

            dfManager.GlobalNotification("You don't have enough Coins. Get some!", false);

            return;
        }
        
        Coins -= 200;
        
        if (dfManager == null)
            dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

        dfManager.GlobalNotification("You have purchased  Ads Control", true);
        
        PlayerPrefs.SetInt("AdsControlEnabled", 0);
        dfManager.btnBuyAdsControl.enabled = false;
        dfManager.cbxAds.isOn = true;
    }
    /// <summary>
    /// Costs 35 coins and stores "NightVision" = 1 in PlayerPrefs. In scene index 0 only the buy
    /// button is hidden. In a game scene the buy button is hidden and the night vision and vision
    /// buttons are shown.
    /// </summary>
    public void BuyNightVision()
    {
        if (Coins < 35)
        {
            if (Application.loadedLevel == 0)
            {
                if (dfManager == null)
                    dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

                dfManager.GlobalNotification("You don't have enough Coins. Get some!", false);
            }
            else
            {
                if (gManager == null)
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                gManager.GlobalNotification("You don't have enough Coins. Get some!", false);
            }
            return;
        }

        Coins -= 35;
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Weapons:Buy:Radar");
        PlayerPrefs.SetInt("NightVision", 1);
        if (Application.loadedLevel == 0)
        {
            if (dfManager == null)
                dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

            dfManager.GlobalNotification("You have purchased  Night Vision", true);
            dfManager.btnNightVisionUGUI.gameObject.SetActive(false);
        }
        else
        {
            if (gManager == null)
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

            gManager.GlobalNotification("You have purchased  Night Vision", true);
            gManager.btnNightVisionUGUI.gameObject.SetActive(false);
            gManager.btnNightVision.gameObject.SetActive(true);
            gManager.btnVision.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Same flow as BuyNightVision, using the "ThermalVision" pref and the thermal buttons.
    /// </summary>
    public void BuyThermalVision()
    {
        if (Coins < 35)
        {
            if (Application.loadedLevel == 0)
            {
                if (dfManager == null)
                    dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

                dfManager.GlobalNotification("You don't have enough Coins. Get some!", false);
            }
            else
            {
                if (gManager == null)
                    gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

                gManager.GlobalNotification("You don't have enough Coins. Get some!", false);
            }
            return;
        }

        Coins -= 35;
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent ("Weapons:Buy:Radar");
        PlayerPrefs.SetInt("ThermalVision", 1);
        if (Application.loadedLevel == 0)
        {
            if (dfManager == null)
                dfManager = FindObjectOfType(typeof(DfManager)) as DfManager;

            dfManager.GlobalNotification("You have purchased  Thermal Vision", true);
            dfManager.btnThermalUGUI.gameObject.SetActive(false);
        }
        else
        {
            if (gManager == null)
                gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

            gManager.GlobalNotification("You have purchased  Thermal Vision", true);
            gManager.btnThermalUGUI.gameObject.SetActive(false);
            gManager.btnThermalVision.gameObject.SetActive(true);
            gManager.btnVision.gameObject.SetActive(true);
        }
    }
}
