/*
 * Handles the in-match HUD and end-of-match stats for GameManager. It holds startup timers until
 * the HUD panel is shown, attaches picked-up raid loot to the picker over RPC, and toggles player
 * renderers for the assassin special. It also reads kills and ranks from the PlayerDatabase. Hit
 * feedback runs as coroutines started and stopped by name (direction indicator, hit cross fade,
 * achievement banner), so each new event restarts its animation. Kill feed entries and damage
 * labels come from pools that SetKillInfos and SetupDamageDisplay fill, so those must run first.
 * allPlayers is shared state that several methods refresh with RefreshPlayers before a lookup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MiniJSON;
using System.Collections;
using UnityEngine.UI;
using System;

public partial class GameManager : MonoBehaviour
{
    #region THE BIG START

    /// <summary>
    /// Holds the startup timers until pnlHud is active, then shifts them by the time spent waiting.
    /// Example: it starts at 2.0 s after level load and the panel appears at 3.5 s, so each timer's
    /// customStartTime drops by 1.5 before StartTime runs.
    /// </summary>
    IEnumerator WaitForPnlHud()
    {
        float timeSinceStart = Time.timeSinceLevelLoad;
        // Checked once per frame, so timeDiff is a whole number of frames' worth of time.
        while (!pnlHud.gameObject.activeInHierarchy)
        {
            yield return new WaitForEndOfFrame();
        }


        float timeAfterPnlLoad = Time.timeSinceLevelLoad;
        float timeDiff = timeAfterPnlLoad - timeSinceStart;
        for (int i = 0; i < tmpStartupTimers.Count; i++)
        {
            tmpStartupTimers[i].customStartTime -= timeDiff;
            tmpStartupTimers[i].StartTime();
        }

        // The list is dropped after one use, so a second run of this coroutine would hit a null
        // list.
        tmpStartupTimers = null;

    }

    /// <summary>
    /// Remote call carrying the picker's allPlayers key and the loot owner's NetworkView id as
    /// text. The owner is found by matching that text against every object tagged Respawn.
    /// </summary>
    [RPC]
    public void AttachLootToPlayerWhoPicked(string id, string parentViewID)
    {
        GameObject[] respawnObjects = GameObject.FindGameObjectsWithTag("Respawn");
        CharConnector lootOwner = null;
        for (int i = 0; i < respawnObjects.Length; i++)
        {
            if (respawnObjects[i].GetComponent<NetworkView>().viewID.ToString() == parentViewID)
            {
                lootOwner = respawnObjects[i].GetComponent<CharConnector>();
                break;
            }
        }

        GameObject picker = null;
        CharConnector pickerConnector = null;

        // Refreshed first so a player who joined since the last refresh can still be found by id.
        RefreshPlayers();
        if (this.allPlayers.ContainsKey(id))
        {
            picker = this.allPlayers[id];
            pickerConnector = picker.GetComponent<CharConnector>();
        }

        if (picker != null)
        {
            if (lootOwner != null)
            {
                lootOwner.myLoot.transform.parent = picker.transform;
                ChickNotification(pickerConnector.character.characterName + " picked up " + lootOwner.character.characterName);
                // Reparents the loot, announces the pickup, and pushes the new holder to other
                // clients before the timer is set up.
                lootOwner.myLoot.UpdateEverywhere(true, id);

                // The timer is placed under the trophy panel named after the loot owner's
                // character id, not the picker's. If no panel has that name, ownerPanel is null and
                // FindChild throws.
                GameObject timerLabel = GetFirstAvailableTrophyTimer(id.ToString());
                Transform ownerPanel = trophyPanelList.FirstOrDefault((n) => n.name == lootOwner.character.id.ToString());
                timerLabel.transform.parent = ownerPanel.FindChild("TimeContainer");
                timerLabel.gameObject.SetActive(true);
                RemainingTimer rmPlayerPicked = timerLabel.GetComponent<RemainingTimer>();
                rmPlayerPicked.StartTime();

                // This runs after the timer is started, so anything hooked to the pickup event
                // already sees a running timer.
                lootOwner.myLoot.InvokePickedUp();

                // Every RaidLoot sharing the owner's view id gets the same timer, and the timer
                // points back to the owner's loot, so both sides can reach each other.
                foreach (RaidLoot item in lootList.Values)
                {
                    if (item.myParentViewID == parentViewID)
                    {
                        item.rm = rmPlayerPicked;
                        rmPlayerPicked.loot = lootOwner.myLoot;
                    }
                }

            }
            else
            {
                Debug.LogError("DOESN'T HAVE CharConnector!");
            }
        }
        else
        {
            Debug.LogError("PLAYER IS NULL!!!!");
        }
    }

    #endregion
    /*Weapon Selector Start*/

    private void SetWeaponsScrollRect()
    {
        // Copies the scrollbar value into the scroll rect so the weapon list follows the bar.
        srWeapons.verticalNormalizedPosition = sbWeapons.value;
    }


    #region Initialization

    /// <summary>
    /// Rebuilds the list from the CoinsControl objects present at call time. Ones created later are
    /// not updated until this runs again.
    /// </summary>
    private void FindAllCoins()
    {
        CoinsControl[] all = FindObjectsOfType<CoinsControl>();
        allCoinsFromGame = new List<Text>();

        for (int i = 0; i < all.Length; i++)
        {
            Text txt = all[i].GetComponent<Text>();
            allCoinsFromGame.Add(txt);
        }
    }

    public void UpdateAllCoinsTextValues(int currentCoins)
    {
        for (int i = 0; i < allCoinsFromGame.Count; i++)
        {
            allCoinsFromGame[i].text = currentCoins.ToString();
        }
    }

    /// <summary>
    /// Sends the local shooter's view id and the on/off flag to the other clients through
    /// serverCtrl.
    /// </summary>
    public void AssasinSpecial(bool active)
    {
        string myViewID = Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString();
        serverCtrl.CallAssasinSpecialToOthers(myViewID, active);
    }

    /// <summary>
    /// When active is false and the player is known, it turns off the renderers on active children
    /// and drops the player from allPlayers. Otherwise it refreshes allPlayers, finds the player
    /// again and, if active is true, turns the renderers back on.
    /// </summary>
    public void AssasinSpecialOverNetwork(string id, bool active)
    {
        GameObject playerObject = null;
        if (allPlayers.ContainsKey(id))
        {
            playerObject = allPlayers[id];
        }

        if (playerObject != null && !active)
        {
            // Without includeInactive, only renderers on active GameObjects are returned.
            SkinnedMeshRenderer[] enabled = playerObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (enabled.Length > 1)
            {
                SkinAction(enabled, active);
            }
            else
            {
                SkinAction(enabled, active);
            }
            if (allPlayers.ContainsKey(id))
            {
                // Removing the entry is why the show path has to call RefreshPlayers before it can
                // find this player again.
                allPlayers.Remove(id);
            }
        }
        else
        {
            RefreshPlayers();

            if (allPlayers.ContainsKey(id))
            {
                playerObject = allPlayers[id];
            }

            // An unknown id with active false reaches this branch too, and after the refresh it
            // does nothing.
            if (playerObject != null && active)
            {
                SkinnedMeshRenderer[] enabled = playerObject.GetComponentsInChildren<SkinnedMeshRenderer>();
                SkinAction(enabled, true);
                if (Helpers.GetShooter() != playerObject)
                {
                    // For other players, renderers on inactive children are enabled as well,
                    // through the includeInactive overload.
                    SkinnedMeshRenderer[] disabled = playerObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                    SkinAction(disabled, true);
                }
                else
                {
                    // On the client that owns this shooter, the renderers just enabled are
                    // switched off again, so the local player's own mesh stays hidden.
                    SkinAction(enabled, false);
                }
            }
        }
    }

    private void SkinAction(SkinnedMeshRenderer[] arr, bool active)
    {
        foreach (SkinnedMeshRenderer smr in arr)
        {
            smr.enabled = active;
        }
    }

    #endregion

    #region Facebook

    /// <summary>
    /// Hides the button on every call; no condition is checked.
    /// </summary>
    private void SetFacebookVisibility()
    {
        btnFacebook.gameObject.SetActive(false);
    }
    #endregion


    #region Data For Offline Players
    /// <summary>
    /// Outside single player the database is looked up by the ServerCore tag when not yet cached.
    /// In single player pDatabase must already be set. Returns the first non-AI entry whose
    /// playerName equals this manager's playerName, or null.
    /// </summary>
    private PlayerDataClass GetMyData()
    {
        if (!Constants.IS_SINGLE_PLAYER)
        {
            if (pDatabase == null)
            {
                pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
            }

        }

        List<PlayerDataClass> all = pDatabase.GetAllNotMonsters();

        for (int i = 0; i < all.Count; i++)
        {
            if (!all[i].isAI)
            {
                if (all[i].playerName == playerName) { return all[i]; }
            }

        }

        return null;

    }
    /// <summary>
    /// Returns -1 when no matching entry exists, which a caller looping up to this value treats as
    /// zero iterations.
    /// </summary>
    private int GetMyKills()
    {
        PlayerDataClass myData = GetMyData();
        if (myData != null) return myData.playerKills;
        else return -1;
    }

    /// <summary>
    /// Same lookup as GetMyKills, returning deaths or -1 when there is no entry.
    /// </summary>
    private int GetMyDeaths()
    {
        PlayerDataClass myData = GetMyData();
        if (myData != null) return myData.playerDead;
        else return -1;
    }

    /// <summary>
    /// This is integer division, so the average is rounded down. Example: bots with 3, 4 and 4
    /// kills give 11 / 3 = 3. With no bots the average is 0.
    /// </summary>
    private int GetBotAvaregeKills()
    {
        // The database lookup matches GetMyData.
        if (!Constants.IS_SINGLE_PLAYER)
        {
            if (pDatabase == null)
            {
                pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
            }

        }

        List<PlayerDataClass> all = pDatabase.GetAllNotMonsters();
        List<PlayerDataClass> bots = new List<PlayerDataClass>();
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].isAI)
            {
                bots.Add(all[i]);
            }

        }
        int kills = 0;
        for (int i = 0; i < bots.Count; i++)
        {
            kills = kills + bots[i].playerKills;
        }
        Debug.LogError("bot avg kills = " + kills / Mathf.Max(1, bots.Count) + " bot count = " + bots.Count + " all bot kills = " + kills);
        return (kills / Mathf.Max(1, bots.Count));

    }

    /// <summary>
    /// Averages kills over non-AI entries using integer division. The count is used as the divisor
    /// as it is, so at least one human entry is expected. Example: 5 and 2 kills give 7 / 2 = 3.
    /// </summary>
    private int GetPlayersAvaregeKills()
    {
        if (!Constants.IS_SINGLE_PLAYER)
        {
            if (pDatabase == null)
            {
                pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
            }

        }

        List<PlayerDataClass> all = pDatabase.GetAllNotMonsters();
        List<PlayerDataClass> players = new List<PlayerDataClass>();
        for (int i = 0; i < all.Count; i++)
        {
            if (!all[i].isAI)
            {
                players.Add(all[i]);
            }

        }
        int kills = 0;
        for (int i = 0; i < players.Count; i++)
        {
            kills = kills + players[i].playerKills;
        }
        Debug.LogError("Players avg kills = " + kills / players.Count + " bot count = " + players.Count + " all bot kills = " + kills);

        return (kills / players.Count);

    }
    #endregion

    /// <summary>
    /// Signature of onGameIsFinished, which GameStopStart raises.
    /// </summary>
    public delegate void GameIsFinished(bool endOrStart);
    /// <summary>
    /// Forwards the flag to onGameIsFinished only when it has subscribers.
    /// </summary>
    public void GameStopStart(bool isFinished)
    {
        if (onGameIsFinished != null) { onGameIsFinished(isFinished); }
    }

    #region CheckDamage
    /// <summary>
    /// Handler signature for hit events, taking a side value.
    /// </summary>
    public delegate void HitEventHandler(int side);


    /// <summary>
    /// Turns the hit indicator in screen Z by the shooter's yaw minus the yaw of the direction from
    /// shooter to trs. Example: shooter yaw 90 and target direction yaw 0 give a Z angle of 90.
    /// </summary>
    public void SetImageRotation(Transform trs)
    {
        Vector3 screenPos = trs.position - Helpers.GetShooter().transform.position;
        // A target at the shooter's exact position has no direction, so the indicator keeps its
        // last angle.
        if (screenPos != Vector3.zero)
        {
            Quaternion rot = Quaternion.LookRotation(screenPos);

            hitDirectionRotator.transform.localEulerAngles = new Vector3(0, 0, Helpers.GetShooter().transform.localEulerAngles.y - rot.eulerAngles.y);
             
        }
    }

    /// <summary>
    /// Reads tmpTrackedPlayer, so that field must be set before this starts. It re-aims the
    /// indicator every frame for about one second, then hides it and clears the field.
    /// </summary>
    IEnumerator HitIndicatiorCoroutine()
    {
        if (tmpTrackedPlayer == null)
        {
            Debug.LogError("Tracked player is null, exiting");
            yield break;
        }


        float timer = 0f;
        float time = 1f;
        hitDirectionRotator.gameObject.SetActive(true);
       
        while (timer < time)
        {
            SetImageRotation(tmpTrackedPlayer);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        hitDirectionRotator.gameObject.SetActive(false);
        tmpTrackedPlayer = null;
       



    }

    /// <summary>
    /// Stopping by name only affects coroutines started by name, which is why both calls use the
    /// string form. Restarting gives the indicator a fresh one-second window.
    /// </summary>
    public void ShowHitIndicator()
    {
        if (!Helpers.DataCont.useHitIndicator)
        {
            return;
        }

        // Hidden first so no stale angle shows before the new coroutine updates it.
        hitDirectionRotator.gameObject.SetActive(false);
        StopCoroutine("HitIndicatiorCoroutine");
        StartCoroutine("HitIndicatiorCoroutine");
    }
    #endregion

    /// <summary>
    /// Thresholds are checked from highest to lowest with a strict "&gt;", so points equal to a
    /// threshold fall to the rank below; General is reached at TO_GENERAL and above. Each branch
    /// updates both rank images and the label, and returns the rank name.
    /// </summary>
    public string GetRankFromPoints(int points)
    {
        Sprite sHelper;
        if (points >= Constants.TO_GENERAL)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/General");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_GENERAL_STRING;
            return Constants.TO_GENERAL_STRING;
        }
        else if(points > Constants.TO_COLONEL)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Colonel");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_COLONEL_STRING;
            return Constants.TO_COLONEL_STRING;
        }
        else if (points > Constants.TO_MAJOR)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Major");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_MAJOR_STRING;
            return Constants.TO_MAJOR_STRING;
        }
        else if (points > Constants.TO_CAPTAIN)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Captain");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_CAPTAIN_STRING;
            return Constants.TO_CAPTAIN_STRING;
        }
        else if (points > Constants.TO_LIEUTENANT)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Lieutenant");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_LIEUTENANT_STRING;
            return Constants.TO_LIEUTENANT_STRING;
        }
        else if (points > Constants.TO_OFFICER)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Officer");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_OFFICER_STRING;
            return Constants.TO_OFFICER_STRING;
        }
        else if (points > Constants.TO_SERGEANT)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Corporal");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_SERGEANT_STRING;
            return Constants.TO_SERGEANT_STRING;
        }
        else if (points > Constants.TO_CORPORAL)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Corporal");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_CORPORAL_STRING;
            return Constants.TO_CORPORAL_STRING;
        }
        else if (points > Constants.TO_SPECIALIST)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Specialist");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_SPECIALIST_STRING;
            return Constants.TO_SPECIALIST_STRING;
        }
        else if (points > Constants.TO_PRIVATE2)
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Private 2");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_PRIVATE2_STRING;
            return Constants.TO_PRIVATE2_STRING;
        }
        else
        {
            Image Img = btnScore.gameObject.transform.FindChild("rankImage").GetComponent<Image>();
            sHelper = Resources.Load<Sprite>("Rank/Private");
            btnResumeGame.gameObject.transform.FindChild("rankImage").GetComponent<Image>().sprite = sHelper;
            Img.sprite = sHelper;
            lblRankName.text = Constants.TO_PRIVATE_STRING;
            return Constants.TO_PRIVATE_STRING;
        }

      

      
    }

    /// <summary>
    /// Nameplates are only refreshed when the useNameplates setting is on. Humans get their stored
    /// rank again; an AI without a rank gets a random one, and an AI with a rank keeps it.
    /// </summary>
    private void RefreshNamePlatesAndRank()
    {
        foreach (KeyValuePair<string, GameObject> pair in allPlayers)
        {
            CharConnector chConn = pair.Value.GetComponent<CharConnector>();
            if (chConn != null && Helpers.DataCont.useNameplates)
            {
                if (chConn.isAI == false)
                {
                    chConn.SetPlayerRank(chConn.myRank);
                }
                else
                {
                    if (string.IsNullOrEmpty(chConn.myRank))
                    {
                        chConn.SetRandomAIRank();
                    }
                    else
                    {
                        chConn.SetPlayerRank(chConn.myRank);
                    }
                }
                chConn.SetMyNameplates();
            }
        }
    }

    /// <summary>
    /// Takes a pooled object from the scene object named after the supplement plus Pool. Returns
    /// the first inactive child, or null when every child is active. The name must match an entry
    /// in collSuplementsList, or helper is null and reading its Name throws.
    /// </summary>
    public GameObject GetAvailableSupplement(string name)
    {
        CollectableSuplements helper = collSuplementsList.FirstOrDefault(g => g.Name == name);

        Transform poolRoot = GameObject.Find(helper.Name + "Pool").transform;
        GameObject retVal = null;

        for (int i = 0; i < poolRoot.transform.GetChildCount(); i++)
        {
            if (!poolRoot.GetChild(i).gameObject.activeInHierarchy)
            {
                retVal = poolRoot.GetChild(i).gameObject;
                return retVal;
            }

        }
        return retVal;
    }

    /// <summary>
    /// Runs once per session; isInitSupplement blocks later calls. Each JSON array element is
    /// reserialized so JsonUtility can build a SupplementHelper from it. Only active supplements
    /// are spawned, at their saved position with their saved timer.
    /// </summary>
    public void ReciveAllActiveSupplements(string response)
    {
        if (isInitSupplement)
        {
            return;
        }
        List<SupplementHelper> all = ((List<object>)MiniJSON.Json.Deserialize(response)).Select(o => JsonUtility.FromJson<SupplementHelper>(MiniJSON.Json.Serialize(o))).ToList();

        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].isActive)
            {
                GameObject spawn = null;
                spawn = GetAvailableSupplement(all[i].name);

                // The pool needs a free object for every active supplement; otherwise spawn is
                // null here.
                spawn.SetActive(true);
                spawn.transform.position = new Vector3(all[i].x, all[i].y, all[i].z);
                Supplement helper = spawn.GetComponent<Supplement>();
                helper.id = all[i].id;
                helper.timer = all[i].timer;
                helper.StartTimer(helper.timer);
                allSupplementsDroppedEver.Add(all[i]);
            }

        }

        isInitSupplement = true;

    }

    /// <summary>
    /// The index comes from the caller, not from a random pick. Materials load from Resources on
    /// first use, and again on each call while the folder yields none. An index outside the list
    /// throws.
    /// </summary>
    public Material RandomEggMaterial(int index)
    {
        if (allMaterialForEggs.Count == 0)
        {
            allMaterialForEggs = Resources.LoadAll<Material>("EggMaterials").ToList();
        }

        return allMaterialForEggs[index];
    }

    /// <summary>
    /// Loads the kill feed prefab and pools five entries under killStatsParent. The
    /// GridChildrenScaler stays enabled for one second and is then turned off by the delayed
    /// Invoke.
    /// </summary>
    private void SetKillInfos()
    {
        if (!Helpers.DataCont.useKillInfo)
        {

            return;
        }
        killStatsParent.GetComponent<GridChildrenScaler>().enabled = true;
        killStatsPrefab = Resources.Load<GameObject>("KillInfoPrefab");
        Helpers.Pool(killStatsPrefab, killStatsParent, ref statsPool, 5);
        Invoke("ResetLayoutAdjustingKillInfo", 1f);


    }

    private void ResetLayoutAdjustingKillInfo()
    {
        killStatsParent.GetComponent<GridChildrenScaler>().enabled = false;
    }

    /// <summary>
    /// Needs SetKillInfos to have run so the prefab and pool exist. Fills the pooled entry's
    /// attacker, target and weapon children by name.
    /// </summary>
    public void SetNewKillInfo(string attacker, Sprite weapon, string target)
    {
        if (!Helpers.DataCont.useKillInfo)
        {
            return;
        }
        GameObject killInfo = Helpers.GetFromPool(killStatsPrefab, killStatsParent, ref statsPool);
        Text txtAttacker = killInfo.transform.Find("txtAssasin").GetComponent<Text>();
        Text txtTarget = killInfo.transform.Find("txtTarget").GetComponent<Text>();
        Image imgWeapon = killInfo.transform.Find("weapon").GetComponent<Image>();

        txtAttacker.text = attacker;
        txtTarget.text = target;
        imgWeapon.sprite = weapon;
        // Moves the entry to the end of its parent's children, so the newest kill is ordered last.
        killInfo.transform.SetAsLastSibling();


    }
    /// <summary>
    /// Restarts the hit cross fade by name, so repeated hits keep it fully visible, then shows the
    /// damage number at the hit point.
    /// </summary>
    public void ShowHitCrossLocally(Transform mPoint,int damage)
    {
        StopCoroutine("AnimateHitCross");
        StartCoroutine("AnimateHitCross");

        DisplayDamageAtPoint(mPoint, damage);
    }
    /// <summary>
    /// Alpha is held at 1 for 0.5 s, then fades linearly over 1 s. Example: 0.25 s into the fade
    /// the alpha is 0.75. The last line sets 0 because the final frame stops just short of it.
    /// </summary>
    private IEnumerator AnimateHitCross()
    {
        hitCross.alpha = 1;
        yield return new WaitForSeconds(0.5f);
        float timer = 0f; float time = 1f;
        while (timer < time)
        {
            hitCross.alpha = Mathf.Lerp(1, 0, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        hitCross.alpha = 0f;
    }

    /// <summary>
    /// Must run before DisplayDamageAtPoint; it finds the HUD container, loads the label prefab and
    /// pools five labels.
    /// </summary>
    private void SetupDamageDisplay()
    {
        damageDisplayParent = Hud.transform.Find("pnlDamagePoolContainer");
        damageDisplayPrefab = Resources.Load<GameObject>("txtDamagePrefab");
        Helpers.Pool(damageDisplayPrefab, damageDisplayParent, ref damageDisplayPool, 5);
    }
    /// <summary>
    /// Does nothing when the useDisplayDamage setting is off. Otherwise it hands a pooled label the
    /// main camera, the transform to follow and the HUD canvas rect, so the label can track mPoint
    /// on screen.
    /// </summary>
    public void DisplayDamageAtPoint(Transform mPoint,int damage)
    {
        if (!Helpers.DataCont.useDisplayDamage)
        {
            return;
        }

    
        GameObject damageLabel = Helpers.GetFromPool(damageDisplayPrefab, damageDisplayParent, ref damageDisplayPool);

        Text txtDisplay = damageLabel.GetComponent<Text>();
        Camera cam = Helpers.GetMainCameraGO().GetComponent<Camera>();
        DamageGUIFollow displayFollow = damageLabel.GetComponent<DamageGUIFollow>();
        displayFollow.renderingCamera = cam;
        displayFollow.followTransform = mPoint;

        displayFollow.mCanvas = HudParent.GetComponent<RectTransform>();
        txtDisplay.text = damage.ToString();
        displayFollow.StartAnimate();
    }
    public delegate void DataReceivedFromServer();

    #region Achievements
    /// <summary>
    /// Fills the banner fields, loading the image as a Texture2D from Resources by imagePath. It
    /// then resets the banner and restarts its animation, so a new achievement replaces one still
    /// showing.
    /// </summary>
    public void DisplayAchievement(string name, string description, string imagePath, int points)
    {
        txtAchievementDisplayName.text = name;
        txtAchievementDisplayDescription.text = description;
        imgAchievementDisplay.texture = Resources.Load<Texture2D>(imagePath);
        txtAchievementDisplayPoints.text = points.ToString();

        StopAchievementsDisplayAnimation();
        StartCoroutine("AnimateAchievementDisplay");
    }


    /// <summary>
    /// Runs for about 3.9 s. Over 1 s the panel slides in while the image scales from 0 to 1 and
    /// spins 1440 degrees (z is 720 at the halfway point). It then pulses to 1.2 and back over 0.2
    /// s each, holds 2 s and slides out over 0.5 s.
    /// </summary>
    private IEnumerator AnimateAchievementDisplay()
    {
        float timer = 0f;
        float time = 1f;
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
        while (timer < time)
        {
            pnlAchievementDisplay.value = Mathf.Lerp(pnlAchievementDisplay.minValue, pnlAchievementDisplay.maxValue, timer / time);
            imgAchievementDisplay.transform.localEulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 1440f), timer / time);

            imgAchievementDisplay.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, timer / time);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Each phase ends by setting its end value, because the last frame's fraction is below 1.
        pnlAchievementDisplay.value = pnlAchievementDisplay.maxValue;
        imgAchievementDisplay.transform.localEulerAngles = Vector3.zero;
        imgAchievementDisplay.transform.localScale = Vector3.one;

        timer = 0f;
        time = 0.2f;
        while (timer < time)
        {
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(1.2f, 1.2f, 1.2f), timer / time);

            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        imgAchievementDisplay.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        timer = 0f;
        time = 0.2f;
        while (timer < time)
        {
            imgAchievementDisplay.transform.localScale = Vector3.Lerp(new Vector3(1.2f, 1.2f, 1.2f), Vector3.one, timer / time);

            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        imgAchievementDisplay.transform.localScale = Vector3.one;

        yield return new WaitForSeconds(2f);
        timer = 0f;
        time = 0.5f;
        while (timer < time)
        {
            pnlAchievementDisplay.value = Mathf.Lerp(pnlAchievementDisplay.maxValue, pnlAchievementDisplay.minValue, timer / time);


            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;

    }

    public delegate void DefaultGuiBinder();
    public delegate void ShootEnabled(bool canShoot);
    public delegate void EnemyDisconnected(Transform enemy);
    public delegate void GetTimeReceived(string timeGlobal);
    public delegate void InventoryDataLoaded();
    public delegate void NewEnemyArived(Transform enemy);
    public delegate void ShooterCreated();
    public delegate void TeamChanged(string name, int team);

    /// <summary>
    /// Resets the slider before stopping the coroutine by name, so an interrupted banner does not
    /// stay half shown.
    /// </summary>
    private void StopAchievementsDisplayAnimation()
    {
        pnlAchievementDisplay.value = pnlAchievementDisplay.minValue;
        StopCoroutine("AnimateAchievementDisplay");

    }

    #endregion

    /// <summary>
    /// pDatabase must already be set, since it is used without a lookup. Players are sorted by
    /// avarageScore in ascending order, so the last element is the top scorer. With equal scores,
    /// the stable sort leaves the later one in the source list last.
    /// </summary>
    private void CheckMapPlayWon()
    {
        MapAchivementsPlayed(Application.loadedLevel);

        List<PlayerDataClass> all = pDatabase.GetAllNotMonsters();
        List<PlayerDataClass> sortedArr = all.OrderBy((s) => s.avarageScore).ToList();




        Debug.LogError("Map played");
        // Calls RewardKills once per kill. A result of -1 from GetMyKills runs it zero times.
        for (int i = 0, kills = GetMyKills(); i < kills; i++) RewardKills();
        if (Constants.DEATHMACH)
        {
            // In deathmatch the local shooter wins only if its view id equals the top scorer's
            // networkViewID. An empty list makes ElementAt throw.
            if (sortedArr.ElementAt(sortedArr.Count - 1).networkViewID == shooter.GetComponent<NetworkView>().viewID.ToString())
            {
                MapAchivementsWon(Application.loadedLevel);
                Debug.LogError("Map won");
                RewardVictorious();
            }
        }
        else
        {
            // In team mode the win test compares the local team constant with the database's
            // winning team.
            if (Constants.TEAM_PLAYER == pDatabase.GetVinnerTeam())
            {
                MapAchivementsWon(Application.loadedLevel);
                Debug.LogError("Map won");
                RewardVictoriousTeam();
            }
        }

    }

    /// <summary>
    /// Both slide methods hand off to the SimpleSlideshow on pnlScrollerGuns.
    /// </summary>
    public void SlideWeaponRight()
    {
        SimpleSlideshow ss = pnlScrollerGuns.GetComponent<SimpleSlideshow>();
        ss.Next();

    }

    public void SlideWeaponLeft()
    {
        SimpleSlideshow ss = pnlScrollerGuns.GetComponent<SimpleSlideshow>();

        ss.Prev();

    }

    /// <summary>
    /// Minutes since timerForAchievementStart, rounded to the nearest whole number. Example: 100 s
    /// gives 1.67, reported as 2; 80 s gives 1.33, reported as 1.
    /// </summary>
    private void TrackTimePlayedAchievement()
    {
        float currentTime = Time.time;
        int minsInMatch = Mathf.RoundToInt((currentTime - timerForAchievementStart) / 60f);
        Debug.LogError("TimePlayed in this match " + minsInMatch + "Minutes");
        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, (int)Achivements.Others.TimePlayed, minsInMatch);
    }

    /// <summary>
    /// Calls RefreshAllSlots once, on the first non-null slot, which refreshes every slot. Nothing
    /// happens if all slots are null.
    /// </summary>
    public void RefreshQuickBarSlots()
    {
        InventoryItem inv = null;
        for (int i = 0; i < allQuickBarSlots.Count; i++)
        {
            if (allQuickBarSlots[i] != null)
            {
                inv = allQuickBarSlots[i];
                break;
            }
        }

        if (inv != null)
        {
            inv.RefreshAllSlots();
        }
    }

    /// <summary>
    /// Restores the local shooter's health to its maximum; skipped when no shooter exists.
    /// </summary>
    public void PickedUpFullHealth()
    {
        if (shooter != null)
        {
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
    }

}
