/*
 * Runs the in-match weapon cycle and the HUD panels. This covers fire cooldowns, reloads, the
 * sniper scope and the ammo label, plus switching between the HUD, options, weapons, shop and
 * coins panels. The shared state includes Constants.CAN_SHOOT, gunSelected and the
 * paused/inShop/inCoins flags. Several steps are scheduled with Invoke or StartCoroutine by method
 * name (Shoot, NowCanShoot, ShowBullets, CanShootAfterReload and the coroutines), so renaming
 * those methods breaks them without a compile error. At the end of a match, kills counted per gun
 * ID pick the gun that gets the animated XP reward, which then leads to a restart or a close
 * button. The inventory is kept in PlayerPrefs as a base64 binary-serialized dictionary, and a
 * once-per-second coroutine drives the team match clock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Xml;
using MiniJSON;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GameAnalyticsSDK;

public partial class GameManager : MonoBehaviour
{
    #region Weaponlogic
    /// <summary>
    /// Gets the spot by accuracy shotgun.
    /// </summary>
    /// <returns>The spot by accuracy shotgun.</returns>
    Vector2 GetSpotByAccuracyShotgun()
    {
        // Each call widens the spread by 1.2, capped at 100. Each axis then gets a random offset
        // in ±3×accuracyIncrementor pixels around the screen centre. Example: from 0, after ten
        // calls the value is 12, so each axis offset is a rounded value in [-36, 36]; at the cap
        // it is ±300 px.
        accuracyIncrementor = accuracyIncrementor + 1.2f;
        if (accuracyIncrementor >= 100.0f)
        {
            accuracyIncrementor = 100.0f;
        }
        // Screen.width and Screen.height are ints, so the centre uses integer division before the
        // Vector2 is built.
        Vector2 spot = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector2 deviation = new Vector2(Mathf.RoundToInt(UnityEngine.Random.Range(-3.0f * accuracyIncrementor, 3.0f * accuracyIncrementor)), Mathf.RoundToInt(UnityEngine.Random.Range(-3.0f * accuracyIncrementor, 3.0f * accuracyIncrementor)));
        spot = spot + deviation;
        return spot;
    }
    #endregion

    #region DETECT HIT EFFECT
    /// <summary>
    /// Returns an index 0–7 for the 45° sector of the yaw difference between the camera and the hit
    /// man. The index is used by ShowHitedEffect to pick the on-screen hit indicator.
    /// </summary>
    public int GetHited(Transform myCamera, Transform hitedMan)
    {
        // Any angle no branch matches keeps this default of 4.
        int effectOnScreen = 4;
        // The difference lies in (-360, 360); adding 360 to negatives brings it into [0, 360).
        // Example: camera 10, hitedMan 350 gives -340, which becomes 20 and falls in sector 4.
        // Camera 90, hitedMan 30 gives 60, which is sector 5.
        float angle = myCamera.eulerAngles.y - hitedMan.eulerAngles.y;
        if (angle < 0)
        {
            angle = 360 + angle;
        }
        if (angle >= 22.5f && angle < 67.5f)
        {
            effectOnScreen = 5;
        }
        else if (angle >= 67.5f && angle < 112.5f)
        {
            effectOnScreen = 6;
        }
        else if (angle >= 112.5f && angle < 157.5f)
        {
            effectOnScreen = 7;
        }
        else if (angle >= 157.5 && angle < 202.5f)
        {
            effectOnScreen = 0;
        }
        else if (angle >= 202.5f && angle < 247.5f)
        {
            effectOnScreen = 1;
        }
        else if (angle >= 247.5f && angle < 292.5f)
        {
            effectOnScreen = 2;
        }
        else if (angle >= 292.5f && angle < 337.5f)
        {
            effectOnScreen = 3;
        }
        else if (angle >= 337.5f && angle < 359.9f || angle >= 0 && angle < 22.5f)
        {
            effectOnScreen = 4;
        }
        return effectOnScreen;
    }

    public void ShowHitedEffect(int effectOnScreen)
    {
        // The receive-hit sound plays only when HitEvent has at least one subscriber.
        if (HitEvent != null)
        {
            HitEvent(effectOnScreen);

            CameraAudio.PlayReciveHit();

        }
    }


    #endregion

    #region SHOOT UPDATE

    /// <summary>
    /// Delays re-enabling fire by the gun's Pause seconds, which acts as the cooldown between
    /// single shots.
    /// </summary>
    public void CallCanShootFromCharacter()
    {
        Invoke("NowCanShoot", gunSelected.Pause);
    }

    /// <summary>
    /// Automatics the shoot from character.
    /// </summary>
    public void AutomaticShootFromCharacter()
    {

        // Unlocks fire and schedules Shoot again after Pause, so automatic fire runs as a chain of
        // Invoke calls. StopShoot cancels the pending Shoot.
        Constants.CAN_SHOOT = true;
        ShootOver();
        Invoke("Shoot", gunSelected.Pause);
    }

    public void NowCanShoot()
    {

        Constants.CAN_SHOOT = true;
        ShootOver();
    }



    #endregion

    #region RELOAD UPDATE

    /// <summary>
    /// The 0.5 s delay gives the reload a fixed duration before ammo is moved and fire is unlocked.
    /// </summary>
    public void CallCanShootAfterReload()
    {
        Invoke("CanShootAfterReload", 0.5f);
    }

    public void CanShootAfterReload()
    {
        // Fire is unlocked even when no gun is selected, because the null check comes after this.
        Constants.CAN_SHOOT = true;
        ShootOver();

        if (gunSelected == null)
        {
            return;
        }
        // The AWP loads one round per reload from reserve. Example: 0/5 becomes 1/4. With a
        // reserve of 1 or 0, the whole reserve moves in and the reserve becomes 0. If rounds
        // remain, only the scope is shown again.
        if (gunSelected.Type == (int)GunType.SNIPER_RIFTE && gunSelected.NameStatic == "AWP")
        {
            if (gunSelected.BulletsNow > 0)
            {
                ShowOptics();
            }
            else
            {
                if (gunSelected.BulletsMax > 1)
                {
                    gunSelected.BulletsNow = 1;
                    gunSelected.BulletsMax = gunSelected.BulletsMax - 1;
                }
                else
                {
                    gunSelected.BulletsNow = gunSelected.BulletsMax;
                    gunSelected.BulletsMax = 0;
                }
                ShowOptics();
            }
        }
        else if (gunSelected.BulletsMax > 0)
        {
            // Other guns refill the clip from the reserve. Example: 7/40 with a clip of 30 has a
            // total of 47, giving 30/17. With 7/10, the total of 17 is under the clip size, so
            // everything moves in and the result is 17/0.
            int totalBullets = gunSelected.BulletsNow + gunSelected.BulletsMax;
            if (totalBullets >= gunSelected.BulletsInClip)
            {
                gunSelected.BulletsNow = gunSelected.BulletsInClip;
                gunSelected.BulletsMax = totalBullets - gunSelected.BulletsInClip;
            }
            else
            {
                gunSelected.BulletsNow = gunSelected.BulletsNow + gunSelected.BulletsMax;
                gunSelected.BulletsMax = 0;
            }
        }
        ShowBullets();
    }

    public void ShowOptics()
    {
        // The scope opens only if sniperClicked is already set and the scope is not yet showing.
        // It narrows the field of view to 20 and hides the crosshair; IsSniperVisible undoes this.
        if (sniperClicked)
        {
            if (!sniper.gameObject.activeInHierarchy)
            {
                sniperClicked = true;
                character.cameraFPS.enabled = false;
                sniper.gameObject.SetActive(true);
                cross.gameObject.SetActive(false);
                Helpers.GetMainCameraGO().GetComponent<Camera>().fieldOfView = 20;

                camOptions.SniperSensitivity(true);
            }
        }
    }

    public void HideSniper()
    { 
        IsSniperVisible();
    }

    public void ShowBullets(string gunNameStatic)
    {
        if (gunSelected.NameStatic == gunNameStatic)
        {
            lblItemName.text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
        }
        // When any ammo remains, the label shows now/reserve and the flashing on the full-ammo
        // button stops. When both counts are zero, the label shows "Out of ammo!" and the tween
        // starts.
        if (gunSelected.BulletsNow > 0 || gunSelected.BulletsMax > 0)
        {
            lblItemName.text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
            btnFullAmmo.GetComponent<BGTween>().Stop();
            character.RefreshWeaponSound();

        }
        else
        {
            lblItemName.text = "Out of ammo!";
            BGTween bgtween = btnFullAmmo.GetComponent<BGTween>();
            // Clearing subscribers first keeps exactly one colour-reset handler attached, however
            // often this runs. When the tween finishes, the handler returns the button to opaque
            // white.
            bgtween.ClearAllEventSubscribers();
            bgtween.onTweenFinished += delegate () { btnFullAmmo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f); };
            // The tween is only started on an active button; an inactive one keeps the handler and
            // is not animated.
            if (btnFullAmmo.gameObject.activeInHierarchy)
            {
                bgtween.Play();
            }
        }
    }

    /// <summary>
    /// Shows the bullets.
    /// </summary>
    public void ShowBullets()
    {
        // Unlike the string overload, this one also unlocks fire when ammo remains. It is the
        // method ReloadWeapon invokes by name after 0.5 s.
        if (gunSelected.BulletsNow > 0 || gunSelected.BulletsMax > 0)
        {
            lblItemName.text = gunSelected.BulletsNow + "/" + gunSelected.BulletsMax;
            btnFullAmmo.GetComponent<BGTween>().Stop();
            character.RefreshWeaponSound();
            Constants.CAN_SHOOT = true;
            ShootOver();

        }
        else
        {
            lblItemName.text = "Out of ammo!";
            BGTween bgtween = btnFullAmmo.GetComponent<BGTween>();
            bgtween.ClearAllEventSubscribers();
            bgtween.onTweenFinished += delegate () { btnFullAmmo.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f); };
            if (btnFullAmmo.gameObject.activeInHierarchy)
            {
                bgtween.Play();
            }
        }
    }

    public bool IsSniperVisibleForSparkle()
    {
        return sniper.gameObject.activeInHierarchy;
    }


    /// <summary>
    /// Despite its name, this hides the scope if it is showing. It brings back the crosshair, the
    /// FPS camera component, a field of view of 60 and normal sensitivity. When the scope is not
    /// showing, it does nothing.
    /// </summary>
    private void IsSniperVisible()
    {
        if (sniper.gameObject.activeInHierarchy == true)
        {
            sniper.gameObject.SetActive(false);
            cross.gameObject.SetActive(true);
            character.cameraFPS.enabled = true;
            Helpers.GetMainCameraGO().GetComponent<Camera>().fieldOfView = 60;
            camOptions.SniperSensitivity(false);
        }
    }

    /// <summary>
    /// Reloads the weapon.
    /// </summary>
    public void ReloadWeapon()
    {
        // Fire is locked and the scope dropped before the character animation starts. ShowBullets
        // later unlocks fire only if any ammo is left.
        Constants.CAN_SHOOT = false;
        ShootOver();
        IsSniperVisible();
        lblItemName.text = "RELOADING";
        character.ReloadWeapon();
        character.RefreshWeaponSound();

        // Cancelling first means repeated reload taps leave a single pending ShowBullets instead
        // of stacking several.
        CancelInvoke("ShowBullets");
        Invoke("ShowBullets", 0.5f);
    }
    #endregion



    #region STOP UPDATE
    /// <summary>
    /// Stops the shoot.
    /// </summary>
    public void StopShoot()
    {
        if (gunSelected != null)
        {
            // SPRAY guns keep looping audio, which has to be stopped explicitly on release.
            if (gunSelected.Type == (int)GunType.SPRAY)
            {
                character.StopWeaponAudioFromGM();
            }
            this.accDirection = true;

            // The pending automatic Shoot is cancelled only while the clip still has rounds; fire
            // is unlocked either way.
            if (gunSelected.BulletsNow > 0)
            {
                CancelInvoke("Shoot");
            }
            Constants.CAN_SHOOT = true;
            BtnAttackReleased(false);
        }

    }
    #endregion

    #region CHANGE WEAPON

    /// <summary>
    /// Changes the weapon.
    /// </summary>
    public void ChangeWeapon()
    {
        // The scope is dropped and fire unlocked before the HUD is reconfigured for the new
        // gunSelected. The character swaps its model last.
        IsSniperVisible();
        Constants.CAN_SHOOT = true;
        ShootOver();
        // Only the single LIGHTSABER hides the crosshair; DUAL_LIGHTSABER keeps it.
        if (gunSelected.Type == (int)GunType.LIGHTSABER)
        {
            cross.gameObject.SetActive(false);
        }
        else
        {
            cross.gameObject.SetActive(true);
        }

        if (gunSelected.Type == (int)GunType.SNIPER_RIFTE)
        {
            btnSniper.gameObject.SetActive(true);
        }
        else
        {
            btnSniper.gameObject.SetActive(false);
        }

        // The reload button is hidden for the blade types, MELEE and the AWP, and shown for every
        // other gun.
        if (gunSelected.Type == (int)GunType.LIGHTSABER || gunSelected.Type == (int)GunType.DUAL_LIGHTSABER || (gunSelected.Type == (int)GunType.SNIPER_RIFTE && gunSelected.NameStatic == "AWP") || gunSelected.Type == (int)GunType.MELEE)
        {
            btnReload.gameObject.SetActive(false);
        }
        else
        {
            btnReload.gameObject.SetActive(true);
        }

        character.ChangeWeapon(gunSelected);
    }

    #endregion
    /// <summary>
    /// Rewards me kills.
    /// </summary>
    public void RewardKills()
    {
        // The Shop is located with FindObjectOfType on each reward, so one must exist in the scene
        // or the next line throws.
        Shop shop = (Shop)FindObjectOfType(typeof(Shop));
        shop.Coins = shop.Coins + (Constants.REWARD_FOR_KILLS);
        character.RefreshWeaponSound();
    }
    #region VICTORIES

    public void RewardVictorious()
    {
        Notification("You are the best player!");
        Shop shop = (Shop)FindObjectOfType(typeof(Shop));
        shop.Coins = shop.Coins + (Constants.REWARD_VICTORIOUS);
        character.RefreshWeaponSound();

    }

    public void RewardVictoriousTeam()
    {
        Notification("You team is Victorious!");
        Shop shop = (Shop)FindObjectOfType(typeof(Shop));
        shop.Coins = shop.Coins + (Constants.REWARD_VICTORIOUS_TEAM);
        character.RefreshWeaponSound();
    }
    #endregion

    #region SNOW BALL

    public void BombFlashbang()
    {
    }

    #endregion

    #region PANEL DIALOGS

    /// <summary>
    /// Opens the options.
    /// </summary>
    public void MenuOptionsShow()
    {
        // Opening options pauses the game and takes movement control away; MenuOptionsHide
        // restores both and lets the character restore its own state.
        pnlMenuOptions.gameObject.SetActive(true);
        pnlHud.gameObject.SetActive(false);
        paused = true;
        character.PlayerMotor.canControl = false;
        HideNotificationOnDisable();

        GameAnalytics.NewDesignEvent("UI:InGame:Settings InGame");
    }

    /// <summary>
    /// Closes the options.
    /// </summary>
    public void MenuOptionsHide()
    {
        pnlMenuOptions.gameObject.SetActive(false);
        pnlHud.gameObject.SetActive(true);
        character.ReturnFromOptions();
        paused = false;
        character.PlayerMotor.canControl = true;
    }
    #endregion

    #region WEAPONS

    /// <summary>
    /// Shows the weapons with scrollers.
    /// </summary>
    public void WeaponsFromHud()
    {
        // Toggles the weapons panel on weaponsActive. While it is open, movement and fire are both
        // locked, and closing unlocks them again.
        if (!weaponsActive)
        {
            GameAnalytics.NewDesignEvent("UI:InGame:Weapons button Ingame");
            spnlWeapons.gameObject.SetActive(true);
            weaponsActive = true;
            character.PlayerMotor.canControl = false;
            Constants.CAN_SHOOT = false;
            ShootOver();
        }
        else
        {
            spnlWeapons.gameObject.SetActive(false);
            weaponsActive = false;
            character.PlayerMotor.canControl = true;
            Constants.CAN_SHOOT = true;
            ShootOver();
        }
    }
    #endregion

    #region SHOP
    public void ShopHide()
    {
        // Closes the shop and turns off the gun preview prefab. Unlike HudFromShop, it also clears
        // paused and calls ReturnFromOptions.
        pnlShop.gameObject.SetActive(false);
        scrollerGuns.SetGunPrefabOnOff(false);
        pnlHud.gameObject.SetActive(true);
        character.ReturnFromOptions();
        paused = false;
        inShop = false;
    }

    public void ShopShow()
    {
        // Entering the shop also closes the options and death-match panels, but leaves paused
        // false.
        pnlShop.gameObject.SetActive(true);
        scrollerGuns.SetGunPrefabOnOff(true);
        pnlHud.gameObject.SetActive(false);
        pnlMenuOptions.gameObject.SetActive(false);
        pnlDeathMatch.SetActive(false);
        paused = false;
        inShop = true;
    }

    public void CoinsFromHud()
    {
        pnlHud.gameObject.SetActive(false);
        pnlCoins.gameObject.SetActive(true);
        pnlCoinsScroller.enabled = true;
        // Exactly one of the two back buttons is shown. From the HUD, back returns to the HUD;
        // CoinsFromShop shows the other button so back returns to the shop.
        this.btnBackShopFromCoins.gameObject.SetActive(false);
        this.btnBackHudFromCoins.gameObject.SetActive(true);
        paused = true;
        inCoins = true;

        // Opening the coins panel stops any attention tween on the coins button.
        btnCoins.GetComponent<BGTween>().Stop();

        GameAnalytics.NewDesignEvent("UI:Menu:IAP:IAP_dugme_main");
    }

    public void HudFromCoins()
    {
        pnlCoins.gameObject.SetActive(false);
        pnlHud.gameObject.SetActive(true);
        paused = false;
        inCoins = false;
    }

    public void HudFromShop()
    {
        // Only swaps panels and clears inShop; paused and the character state are left as they
        // are.
        inShop = false;
        pnlShop.gameObject.SetActive(false);
        scrollerGuns.SetGunPrefabOnOff(false);
        pnlHud.gameObject.SetActive(true);
    }

    public void ShopFromHud()
    {
        GameAnalytics.NewDesignEvent("UI:InGame:Shop Button InGame");
        inShop = true;
        pnlHud.gameObject.SetActive(false);
        pnlShop.gameObject.SetActive(true);
        scrollerGuns.SetGunPrefabOnOff(true);
        pnlGunScroller.enabled = true;
    }

    public void CoinsFromShop()
    {
        pnlShop.gameObject.SetActive(false);
        scrollerGuns.SetGunPrefabOnOff(false);
        pnlCoins.gameObject.SetActive(true);
        pnlCoinsScroller.enabled = true;
        this.btnBackShopFromCoins.gameObject.SetActive(true);
        this.btnBackHudFromCoins.gameObject.SetActive(false);

        btnCoins.GetComponent<BGTween>().Stop();
    }

    public void ShopFromCoins()
    {
        pnlCoins.gameObject.SetActive(false);
        pnlShop.gameObject.SetActive(true);
        scrollerGuns.SetGunPrefabOnOff(true);
    }

    #endregion

    #region SERVER STUFF

    private IEnumerator SendScore()
    {
        // Builds the score payload, encodes it as JSON with MiniJSON, URL-escapes it into a query
        // parameter and waits for the WWW request to finish.
        Dictionary<string, object> scoreData = new Dictionary<string, object>();
        scoreData.Add("nickname", PlayerPrefs.GetString("playerName"));
        scoreData.Add("email", PlayerPrefs.GetString("userEmail"));
        scoreData.Add("score", Achivements.singleton.AchivementPoints);
        scoreData.Add("appid", 4053);
        scoreData.Add("UDID", SystemInfo.deviceUniqueIdentifier);

        WWW request = new WWW("http://scores.example:11148/Service/UserService/SetScore?ht=" + WWW.EscapeURL(scoreData.dictionaryToJsonMiniJSON()));
        yield return request;
        scoreData.Clear();

        // An empty reply text comes back unchanged from GetStringForResponse, which is the case
        // logged below.
        string response = GetStringForResponse(request.text);

        if (response == string.Empty)
        {
            Debug.Log("Nisam uspeo da posaljem skor");
        }

    }

    private string GetStringForResponse(string text)
    {
        // Non-empty replies are parsed as XML, and the inner text of the first string element is
        // returned. A null XmlResolver stops the parser from fetching any external resources the
        // document refers to.
        if (text != string.Empty)
        {
            XmlDocument xmlResult = new XmlDocument();
            xmlResult.XmlResolver = null;
            xmlResult.LoadXml(text);
            return xmlResult.GetElementsByTagName("string")[0].InnerText;
        }

        return text;
    }

    public void SendScoreNow()
    {
        // setting achievement points
        Achivements.singleton.AchivementPoints += pDatabase.GetMyKills();

        if (LoggedIn && Achivements.singleton.AchivementPoints > 0)
        {
            // Started by name, so it can also be stopped by name.
            StartCoroutine("SendScore");
        }
    }
    #endregion

    #region PC INPUT STUFF
    private void CheckIfItIsPC()
    {
      
    }
    #endregion
    #region TAPJOY
    private void onModuleClosedEvent(string placement)
    {
        print("onModuleClosed:" + placement);
    }

    private void onModuleFailedEvent(string placement, string error, bool cached)
    {
        print("onModuleFailed:" + placement + ":" + error + ":" + cached);
    }

    private void onModuleLoadedEvent(string placement)
    {
        print("onModuleLoaded:" + placement);
    }

    private void onModuleCachedEvent(string placement)
    {
        print("onModuleCached:" + placement);
    }

    private void onMediaFinished(bool viewCompleted)
    {
        // A fully watched video grants 5 coins through the scene's Shop; otherwise only a notice
        // is shown.
        if (viewCompleted)//if the user has completely watched the ad
        {
            GlobalNotification("Watching the video successfully, you have got 5 coins!", true);
            (FindObjectOfType(typeof(Shop)) as Shop).AddCoins(5);

        }
        else
        {
            GlobalNotification("Video wasn't fully watched!", true);

        }
    }
    #endregion

    /// <summary>
    /// Increases the weapon kills.
    /// </summary>
    public void IncreaseWeaponKills()
    {
        // Each kill is counted twice: once per gun ID for this match's XP reward, and once toward
        // the weapon-kill achievement.
        if (gunSelected != null)
        {

            AddThisMatchWeaponKill(gunSelected.ID);

            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.WeaponKill, gunSelected.ID);
        }
    }

    private void AddThisMatchWeaponKill(int gunID)
    {
        // The first kill with a gun creates its entry at 1, and later kills increment it.
        if (weaponKillsPerMatch.ContainsKey(gunID))
        {
            weaponKillsPerMatch[gunID]++;
        }
        else
        {
            weaponKillsPerMatch.Add(gunID, 1);
        }
    }

    public int GetWeaponWithMostKills()
    {
        // Returns -1 when no kills were recorded. Because the test is >=, a tie goes to whichever
        // entry the dictionary enumerates last.
        int weaponTypeID = -1;
        int mostKillsForWeapon = 0;
        foreach (KeyValuePair<int, int> myWeaponKills in weaponKillsPerMatch)
        {
            if (myWeaponKills.Value >= mostKillsForWeapon)
            {
                weaponTypeID = myWeaponKills.Key;
                mostKillsForWeapon = myWeaponKills.Value;
            }
        }

        return weaponTypeID;
    }

    private void AnimateBestGunXP()
    {
         int idWeaponMostKills= GetWeaponWithMostKills();
        GunClass weaponWhichRecivesXP = GunDefinition.FindMyByID(idWeaponMostKills);
        // Falls back to the selected gun when no kills were recorded (ID -1) or the ID is not
        // found.
        if (weaponWhichRecivesXP == null) {
            weaponWhichRecivesXP = GunDefinition.FindMyByID(gunSelected.ID);
        }

        // The reward is shown only while the gun is below its top level, that is GunLevel <
        // gunLevels.Count - 1.
        if (weaponWhichRecivesXP.GunLevel < weaponWhichRecivesXP.gunLevels.Count - 1)
        {
            pnlGunXPReward.SetActive(true);

            bntRestartDMGame.gameObject.SetActive(false);
            btnCloseXPRewardPanel.gameObject.SetActive(false);
            // The panel starts at scale zero and the tween grows it. When the tween finishes, the
            // slider coroutine runs through AnimateSliderXPGunReward.
            xpGunPanelTween.transform.localScale = Vector3.zero;

            Texture2D gunIcon = Resources.Load<Texture2D>(weaponWhichRecivesXP.PathToIcon);
            xpGunImage.texture = gunIcon;
            xpGunName.text = weaponWhichRecivesXP.Name;

            // reseting text
            Vector3 xpSteps = GetStepForGun(weaponWhichRecivesXP);

            // The slider spans the bounds of the current experience bracket from GetStepForGun and
            // starts at the gun's current experience.
            xpGunSlider.minValue = xpSteps.x;
            xpGunSlider.maxValue = xpSteps.y;
            preLerpValue = weaponWhichRecivesXP.Experience;
            xpGunSlider.value = preLerpValue;

            // The reward is a random whole number from 100 to 250. The slider animates from the
            // current experience up by this amount.
            int randomWeaponReward = Mathf.RoundToInt(UnityEngine.Random.Range(100f, 250f));
            xpGunRandomAmmount.text = "XP:+" + randomWeaponReward;
            postLerpValue = preLerpValue + randomWeaponReward;

            xpGunXPText.text = xpGunSlider.value + "/" + xpGunSlider.maxValue;

            //adding points
            this.xpGunPanelTween.ClearAllEventSubscribers();
            this.xpGunPanelTween.onTweenFinished += AnimateSliderXPGunReward;
            this.xpGunPanelTween.Play();

            // An active boost multiplies the saved amount by 1.5, truncated to int; for example
            // 200 becomes 300. The result is then written to PlayerPrefs.
            if (weaponWhichRecivesXP.BoostActive)
            {
                randomWeaponReward = (int)(randomWeaponReward * 1.5f);
            }

            weaponWhichRecivesXP.Experience += randomWeaponReward;

            Helpers.DataCont.SaveGunDataToPlayerPrefs();
        }
    }

    public Vector3 GetStepForGun(GunClass gun)
    {
        int currentLevel = 0;
        int gunLevel = gun.GunLevel;

        // Uses steps list 6 and sorts it in place, so the shared list stays sorted afterwards.
        List<int> steps = Helpers.DataCont.stepLists[6];
        steps.Sort();
        // Finds c where steps[c] <= experience < steps[c+1]. Experience below the first step or at
        // or above the last leaves currentLevel at 0.
        for (int c = 0; c < steps.Count - 1; c++)
        {
            if (gun.Experience >= steps[c] && gun.Experience < steps[c + 1])
            {
                currentLevel = c;
            }
        }
        // x and y are the bracket bounds, and z is the step after the gun's stored level. Example:
        // steps [0,100,300,600], experience 150 and GunLevel 1 give (100, 300, 300). GunLevel + 1
        // must be a valid index.
        return new Vector3(steps[currentLevel], steps[currentLevel + 1], steps[gunLevel + 1]);
    }

    private void CloseXPRewardPanel()
    {
        pnlGunXPReward.SetActive(false);
        OpenDeathMatchPanel();
        // The restart button appears only on the server, and only when the data container allows
        // it.
        if (Helpers.DataCont.BTN_RESTART_VISIBLE && Network.isServer)
        {
            bntRestartDMGame.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Animates the slider XP gun reward.
    /// </summary>
    private void AnimateSliderXPGunReward()
    {
        // Stopping before starting keeps a single animation running if the tween finishes more
        // than once.
        StopCoroutine("AnimateGunXPRewardValues");
        StartCoroutine("AnimateGunXPRewardValues");
    }

    /// <summary>
    /// Animates the gun XP reward values.
    /// </summary>
    private IEnumerator AnimateGunXPRewardValues()
    {
        float timer = 0.0f;
        float time = 3.0f;
        GameObject lblRestart = null;
        if (Helpers.DataCont.AUTOMATIC_RESTART)
        {
            // In automatic-restart mode, a restart label inside the panel is shown with the shared
            // restart text.
            lblRestart = pnlGunXPReward.transform.Find("lblRestart").gameObject;
            lblRestart.GetComponent<Text>().text = Constants.RESTART_TEXT;
            lblRestart.SetActive(true);
        }


        // Lerps over 3 seconds, rounding each frame's value. Example: from 500 to 700, at 1.5 s
        // the slider shows 600.
        while (timer < time)
        {
            xpGunSlider.value = Mathf.RoundToInt(Mathf.Lerp(preLerpValue, postLerpValue, timer / time));
            xpGunXPText.text = xpGunSlider.value + "/" + xpGunSlider.maxValue;
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Snaps to the final value, since the loop stops short of timer/time = 1.
        xpGunSlider.value = postLerpValue;
        xpGunXPText.text = xpGunSlider.value + "/" + xpGunSlider.maxValue;

        if (!Helpers.DataCont.AUTOMATIC_RESTART)
        {
            btnCloseXPRewardPanel.gameObject.SetActive(true);
        }
        else
        {
            pnlGunXPReward.SetActive(false);
            // In automatic-restart mode, only the server restarts the match; every peer just hides
            // the panel.
            if (Network.isServer)
            {
                RestartDMGame();
            }
        }

    }

    #region SUPPLEMENTS
    public void IncreaseSuplemetsPickup(int id)
    {
        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Supplements, id);
    }
    #endregion

    #region MAPS
    public void MapAchivementsPlayed(int mapNum)
    {
        // mapNum is 1-based: map 1 reads MapsForGame[0].
        Map myMap = Helpers.DataCont.allMapsForGame.MapsForGame[mapNum-1];
        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.MapPlay, myMap.id);
    }

    /// <summary>
    /// Maps the achivements won.
    /// </summary>
    /// <param name="mapNum">Map number.</param>
    public void MapAchivementsWon(int mapNum)
    {
        Map myMap = Helpers.DataCont.allMapsForGame.MapsForGame[mapNum-1];
        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.MapWin, myMap.id);
    }
    #endregion

    #region TREASURE CHEST
    /// <summary>
    /// Updates the treasure chest info monster kills.
    /// </summary>
    public void UpdateTreasureChestInfoMonsterKills()
    {
    }
    #endregion

    #region BORIS
    public void BorisRaycast()
    {
    }
    #endregion

    #region LOAD BACK
    private void SetLoadingPnlImageFromDataContainer()
    {
        // Expects the loading image as the first child of pnlLoading.
        RawImage pnlLoadingImag = pnlLoading.transform.GetChild(0).GetComponent<RawImage>();
        pnlLoadingImag.texture = Helpers.DataCont.GetMeBackgroundForMap();
    }
    #endregion

    #region DefaultAssignGuiFunc
    private void DefaultUIBinder(Button btn, DefaultGuiBinder deleg)
    {
        // Clearing first makes each binding replace the earlier runtime listener instead of adding
        // another; RemoveAllListeners leaves listeners set in the Inspector in place.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() => { deleg(); });
    }
    #endregion

    #region Events
    private void ShooterIsCreated()
    {
        if (shooterCreated != null)
        {
            shooterCreated();
        }
    }
    #endregion

    #region PlayerTransaforms
    public UnityEngine.Transform GetSeekerPos()
    {
        // The first red spawn point; redSpawns must not be empty.
        return redSpawns[0];
    }
    #endregion

    #region Notification Setter
    public void ChickNotification(string message, bool booleanVal)
    {
        // The flag is ignored and the one-argument overload is used.
        ChickNotification(message);
    }
    #endregion

    #region VROption
    private void DisableVRCamera()
    {
        // Looks up the SecondCamera object by path under the shooter's Main Camera child and
        // deactivates it.
        shooter.transform.FindChild("Main Camera").FindChild("SecondCamera").gameObject.SetActive(false);
    }
    #endregion
    #region Achivemenets

    IEnumerator CountTimePlayed()
    {
        // Runs until stopped or until this object is disabled. It adds each frame's time and
        // writes the running total to PlayerPrefs every frame.
        while (true)
        {
            timePlayed = timePlayed + Time.deltaTime;
           PlayerPrefs.SetFloat("myBuildItScore", timePlayed);
            yield return new WaitForEndOfFrame();
        }
    }


    private void StartCountingTimePlayed()
    {
        StartCoroutine("CountTimePlayed");
    }
    #endregion
    #region Inventory

    /// <summary>
    /// Serializes the invontory data.
    /// </summary>
    public void SerializeInvontoryData()
    {
        // The whole invetoryGuns dictionary is binary-serialized, base64-encoded and stored under
        // "InventorySave". DeserializeInventoryData reads the same key.
        BinaryFormatter bformatter = new BinaryFormatter();
        MemoryStream stream = new MemoryStream();

        bformatter.Serialize(stream, invetoryGuns);

        string saveString = Convert.ToBase64String(stream.ToArray());
        PlayerPrefs.SetString("InventorySave", saveString);
    }

    /// <summary>
    /// Deserializes the inventory data.
    /// </summary>
    public void DeserializeInventoryData()
    {
        string myData = string.Empty;
        // Without a save, default guns go into the quick-bar slots and the method returns without
        // raising onInventoryDataLoaded. allQuickBarSlots must already be filled.
        if (PlayerPrefs.HasKey("InventorySave"))
        {
            myData = PlayerPrefs.GetString("InventorySave");
        }
        else
        {
            SetDefaultGuns();
        }

        if (myData == string.Empty)
        {
            return;
        }

        MemoryStream stream = new MemoryStream(Convert.FromBase64String(myData));

        BinaryFormatter bformatter = new BinaryFormatter();
        // The as-cast yields null if the stored data is of another type.
        invetoryGuns = bformatter.Deserialize(stream) as Dictionary<string, InventoryItemHelper>;

        // Raises the event that GetAllQuickBarSlots wired to each slot's LoadMe, so that method
        // must run first or the event has no subscribers.
        onInventoryDataLoaded();
    }

    /// <summary>
    /// Gets all quick bar slots.
    /// </summary>
    private void GetAllQuickBarSlots()
    {
        allQuickBarSlots = new List<InventoryItem>();

        // The slots are looked up by object name. "Seven" is the only one checked for existence;
        // the order added here is the order SetDefaultGuns fills them in.
        InventoryItem inventoryItem = GameObject.Find("First").GetComponent<InventoryItem>();

        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        inventoryItem = GameObject.Find("Two").GetComponent<InventoryItem>();
        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        inventoryItem = GameObject.Find("Three").GetComponent<InventoryItem>();
        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        inventoryItem = GameObject.Find("Four").GetComponent<InventoryItem>();
        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        GameObject slotSeven = GameObject.Find("Seven");
        if (slotSeven != null)
        {
            inventoryItem = slotSeven.GetComponent<InventoryItem>();
            if (inventoryItem != null)
            {
                allQuickBarSlots.Add(inventoryItem);
            }
        }

        inventoryItem = GameObject.Find("Eight").GetComponent<InventoryItem>();
        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        inventoryItem = GameObject.Find("Nine").GetComponent<InventoryItem>();
        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        inventoryItem = GameObject.Find("Five").GetComponent<InventoryItem>();
        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        inventoryItem = GameObject.Find("Six").GetComponent<InventoryItem>();
        if (inventoryItem != null)
        {
            allQuickBarSlots.Add(inventoryItem);
        }

        for (int c = 0; c < allQuickBarSlots.Count; c++)
        {
            // Each slot gets the active-gun set and a back reference to this manager, and reloads
            // itself when inventory data is loaded.
            allQuickBarSlots[c].activeGuns = GetActiveGuns();
            allQuickBarSlots[c].gManager = this;
            onInventoryDataLoaded += allQuickBarSlots[c].LoadMe;
        }
    }

    private void SetDefaultGuns()
    {
        // Fills the first min(guns, slots) slots in list order. Example: 12 active guns and 9
        // slots fill all 9 slots with guns 0–8; 5 guns fill only the first 5 slots.
        List<GunClass> glist = GunDefinition.AllActivateGuns();
        if (glist.Count > allQuickBarSlots.Count)
        {
            for (int c = 0; c < allQuickBarSlots.Count; c++)
            {
                InventoryItem inv = allQuickBarSlots[c];
                inv.WeaponIndex = glist[c].ID;
                inv.ItemName = glist[c].Name; 
                inv.Icon = glist[c].PathToIcon;
                inv.fromScrollerBar = true;
                inv.Refresh();
            }
        }
        else
        {
            for (int c = 0; c < glist.Count; c++)
            {
                InventoryItem inv = allQuickBarSlots[c];
                inv.WeaponIndex = glist[c].ID;
                inv.ItemName = glist[c].Name;
                inv.Icon = glist[c].PathToIcon;
                inv.fromScrollerBar = true;
                inv.Refresh();
            }
        }
    }
    #endregion

    #region TDM
    public int[] GetTeamPlayerCounts()
    {
        int[] result = new int[2];
        // Index 0 is the red team count and index 1 the blue team count.
        result[0] = allRedPlayers.Count;
        result[1] = allBluePlayers.Count;
        return result;
    }

    public void StartMyTDMTimer()
    {
        // Stopping first restarts the countdown instead of running two timers at once.
        StopCoroutine("StartTDMTimer");
        StartCoroutine("StartTDMTimer");
    }

    private IEnumerator StartTDMTimer()
    {
        // Only the server sets the starting value: 180 s in death match, 240 s otherwise. Other
        // peers count down from whatever tdmTimer already holds.
        if (Network.isServer)
        {
            if (Constants.DEATHMACH)
            {
                tdmTimer = 180;
            }
            else
            {
                tdmTimer = 240;
            }
        }

        while (tdmTimer > 0)
        {
            // Decrements before drawing, so the first label shown is one second below the start,
            // for example 179. The label is hidden at 0.
            tdmTimer = tdmTimer - 1;
            DrawTimer(tdmTimer);
            yield return new WaitForSeconds(1);
        }
        lblTime.gameObject.SetActive(false);

    }

    private void DrawTimer(float time)
    {
        lblTime.gameObject.SetActive(true);
        //time refresh for text
        float minutes = Mathf.Floor(time / 60);
        // Example: 125 s gives minutes 2 and seconds 5, formatted as "02:05".
        float seconds = Mathf.Floor(time % 60);
        lblTime.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
    #endregion

    #region UpdateAmmoData
    public void RefreshGunsAmmoInfo()
    {
    }
    #endregion

    #region INITIAL ADMOB STUFF
    IEnumerator WaitForAGuns()
    {
        if (aGuns == null)
        {
            // Polls once per frame until an ActiveGuns object exists in the scene.
            while (aGuns == null)
            {
                aGuns = FindObjectOfType(typeof(ActiveGuns)) as ActiveGuns;
                yield return new WaitForEndOfFrame();
            }
        }

        // Refills every active gun to a full clip and its default reserve before the match.
        for (int c = 0; c < aGuns.glist.Count; c++)
        {
            aGuns.glist[c].BulletsNow = aGuns.glist[c].BulletsInClip;
            aGuns.glist[c].BulletsMax = aGuns.glist[c].BulletsMaxDefault;
        }

        if (GunSelected == null)
        {
            // Waits a frame at a time for a gun to be selected, then shows its ammo as
            // now/reserve.
            while (GunSelected == null)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        lblItemName.text = GunSelected.BulletsNow + "/" + GunSelected.BulletsMax;

    }
    #endregion
}
