/*
 * Runs the in-match interface flow: joining a team or deathmatch game, the warning, global and
 * quest-chick notifications, ending and restarting timed matches, rebuilding team lists and
 * scoreboards, bot autobalancing, chat sending and sniper zoom. Player data comes from
 * pDatabase.GetAllNotMonsters, and SetTeamMembers, TryAutobalance and SetDMPanel all read it to
 * rebuild their label panels on each call. State is shared through static Constants flags
 * (TEAM_PLAYER, DEATHMACH, CAN_SHOOT, IS_SINGLE_PLAYER), IsGameFinished and the
 * allRedPlayers/allBluePlayers ID lists. RestartDMGame schedules StopGame by name through Invoke,
 * and StopGame cancels any further pending StopGame call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Sets joinedGame before the team check, so the flag is true even when the join is refused. A
    /// player can enter only with TEAM_PLAYER 1 (red) or 2 (blue), which the AddPlayerTo methods
    /// set. Neutral (0) closes the team panel and shows the team warning instead.
    /// </summary>
    public void JoinGame()
    {
        joinedGame = true;
        if (Constants.TEAM_PLAYER > 0)
        {
            // Activate join
            pnlWarning.gameObject.SetActive(false);
            SetupMultiplayerGame();
            hud.SetActive(true);
            hud.SetActive(true);
            pnlOptions.SetActive(false);
            // Relies on a MenuOptions component being present in the scene, because CheckChat is
            // called on the result without a check.
            var menuOptions = FindObjectOfType<MenuOptions>();
            menuOptions.CheckChat();
            Constants.CAN_SHOOT = true;
            ShootOver();
            pnlTeam.SetActive(false);
            pnlTeam.SetActive(false);
        }
        else
        {
            pnlTeam.SetActive(false);
            Notification("You need to choose a Team!");
        }
    }

    #region Notifications
    /// <summary>
    /// Picks the panel style by exact text match. Only the literal team-choice warning that
    /// JoinGame sends gets the warning title with the gift hidden. Any other message is shown as a
    /// reward, with the gift sprite visible.
    /// </summary>
    public void Notification(string message)
    {
        pnlWarning.gameObject.SetActive(true);

        if (message == "You need to choose a Team!")
        {
            lblWarningTitle.text = "Warrning";
            giftSprite.gameObject.SetActive(false);
        }
        else
        {
            lblWarningTitle.text = "Congratulations";
            giftSprite.gameObject.SetActive(true);
        }

        lblWarningText.text = message;
    }

    public void NotificationVisibility()
    {
        pnlWarning.gameObject.SetActive(false);
    }

    /// <summary>
    /// Caches the tween queue on first use. If the chick object is inactive in the hierarchy, the
    /// message is dropped and nothing is shown.
    /// </summary>
    public void ChickNotification(string message)
    {
        if (chickShow == null)
        {
            chickShow = questChick.GetComponent<BGTweenQueue>();
        }

        if (!chickShow.gameObject.activeInHierarchy)
        {
            return;
        }

        questChick.GetComponentInChildren<Text>().text = message;
        // Removes earlier start handlers before subscribing again, so repeated notifications don't
        // stack several copies of HideNotificationOnDisable on the queue.
        chickShow.ClearAllTweenStartingEvents();
        chickShow.onQueueNextItemStarted += HideNotificationOnDisable;
        chickShow.PlayQueue();
    }

    /// <summary>
    /// Needs at least two BGTween components on the label. The first fades the text in from
    /// transparent to the chosen colour, and the second fades it out from that colour back to
    /// transparent. The order of the components therefore decides which tween fades in and which
    /// fades out.
    /// </summary>
    public void GlobalNotification(string message, bool good)
    {
        var tweenComps = lblGNotificationText.GetComponents<BGTween>();
        if (good)
        {
            var goodColor = Color.green;
            lblGNotificationText.color = Color.green;
            tweenComps[0].colorValueEnd = goodColor;
            tweenComps[1].colorValueStart = goodColor;
            // Keeps the colour and sets alpha to zero. For example, green (0,1,0,1) becomes
            // (0,1,0,0), which is the invisible end of both fades.
            goodColor = new Color(goodColor.r, goodColor.g, goodColor.b, 0);
            tweenComps[0].colorValueStart = goodColor;
            tweenComps[1].colorValueEnd = goodColor;
        }
        else
        {
            var badColor = Color.red;
            lblGNotificationText.color = Color.red;
            tweenComps[0].colorValueEnd = badColor;
            tweenComps[1].colorValueStart = badColor;
            badColor = new Color(badColor.r, badColor.g, badColor.b, 0);
            tweenComps[0].colorValueStart = badColor;
            tweenComps[1].colorValueEnd = badColor;

            // Bad news also animates the coins button. Old subscribers are cleared first so finish
            // handlers don't pile up, and the handler puts the button image back to opaque white
            // when the tween ends. The tween plays only while the button is active in the
            // hierarchy.
            var bgTw = btnCoins.GetComponent<BGTween>();

            bgTw.ClearAllEventSubscribers();
            bgTw.onTweenFinished += () => btnCoins.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            if (btnCoins.gameObject.activeInHierarchy)
            {
                bgTw.Play();
            }
        }
        pnlGlobalNotification.gameObject.SetActive(true);
        lblGNotificationText.text = message;
        tweenComps[0].Play();
        tweenComps[1].Play();
    }

    public void GlobalNotificationVisibility()
    {
        pnlGlobalNotification.gameObject.SetActive(false);
    }

    #endregion

    #region Time
    /// <summary>
    /// Called by the timer that RestartDMGame sets with Invoke. It saves achievements, marks the
    /// match finished and closes menus. On the server it also sends scores and stops the game
    /// server, then runs the reward and achievement checks.
    /// </summary>
    private void StopGame()
    {
        Achivements.singleton.SaveAchievements();
        // Cancels any other pending StopGame invoke so the match-end sequence doesn't run a second
        // time.
        CancelInvoke("StopGame");
        IsGameFinished = true;
        timerRunning = false;
        MenuOptionsHide();
        ShopHide();
        CloseWithoutDMPanelClose();
        pnlDeathMatch.SetActive(false);
        bntJoinDMGame.gameObject.SetActive(false);
        if (Network.isServer)
        {
            SendScoreNow();
            serverCtrl.StopGameServer();
        }
        if (Helpers.DataCont.useChest)
        {
            AnimateBestGunXP();
        }
        CheckMapPlayWon();
        TrackTimePlayedAchievement();
    }

    /// <summary>
    /// Ends the match on this machine when the end comes over the network. It does the same UI and
    /// achievement cleanup as StopGame, also hides the restart button, sends scores without a
    /// server check, and reports the match statistics to GameAnalytics.
    /// </summary>
    public void StopGameOverNetwork()
    {
        pnlDeathMatch.SetActive(false);
        IsGameFinished = true;
        Achivements.singleton.SaveAchievements();
        timerRunning = false;
        MenuOptionsHide();
        ShopHide();
        CloseWithoutDMPanelClose();
        pnlDeathMatch.SetActive(false);
        if (Helpers.DataCont.useChest)
        {
            AnimateBestGunXP();
        }
        CheckMapPlayWon();
        TrackTimePlayedAchievement();
        bntJoinDMGame.gameObject.SetActive(false);
        bntRestartDMGame.gameObject.SetActive(false);
        SendScoreNow();

        var myKills = GetMyKills();
        var myDeaths = GetMyDeaths();
        var botKills = GetBotAvaregeKills();
        var playersKills = GetPlayersAvaregeKills();

        // A value of -1 from the kill or death helper means no figure is available, so that event
        // is skipped rather than logged as -1.
        if (myKills != -1)
        {
            GameAnalytics.NewDesignEvent("GamePlay:DeathMatch:Kill nr. DM", myKills);
        }
        if (myDeaths != -1)
        {
            GameAnalytics.NewDesignEvent("GamePlay:DeathMatch:Death Nr. DM", myDeaths);
        }
        GameAnalytics.NewDesignEvent("GamePlay:Map: Map " + Application.loadedLevelName + " Played");
        if (Constants.DEATHMACH)
        {
            // These logged durations are the same values RestartDMGame uses for its StopGame
            // timers: 180 seconds for deathmatch and 240 for team deathmatch.
            GameAnalytics.NewDesignEvent("GamePlay:DeathMatch:Time Played DM Finished", 180f);
        }
        else
        {
            GameAnalytics.NewDesignEvent("GamePlay:TeamDeathMatch:Time Played TDM Finished", 240f);
        }
        GameAnalytics.NewDesignEvent("GamePlay:Kills:Bots", botKills);
        GameAnalytics.NewDesignEvent("GamePlay:Kills:Players", playersKills);
    }

    /// <summary>
    /// Starts a new round locally. It resets all kills, restarts the match timer, schedules
    /// StopGame for the mode's length and tells the server to restart the round for others. It then
    /// restores shooting, default gun stats, full health and ammo.
    /// </summary>
    public void RestartDMGame()
    {
        IsGameFinished = false;
        pnlDeathMatch.SetActive(false);
        hud.SetActive(true);
        pDatabase.ResetAllKills();
        StartMyTDMTimer();
        if (!Constants.DEATHMACH)
        {
            Invoke("StopGame", 240f);
        }
        else
        {
            Invoke("StopGame", 180f);
        }
        serverCtrl.RestartDMGameOverNetworkServer();
        Constants.CAN_SHOOT = true;
        GunDefinition.DefaultStats();
        // Both branches restore max health. Only single player also resets TempMonsterKills.
        if (Constants.IS_SINGLE_PLAYER)
        {
            TempMonsterKills = 0;
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        else
        {
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        // Refills every gun in the first ActiveGuns found: the current clip goes back to its clip
        // size and the reserve to its default. If no ActiveGuns exists, the ammo is left as it
        // was.
        ActiveGuns otherActiveGuns = FindObjectOfType(typeof(ActiveGuns)) as ActiveGuns;
        if (otherActiveGuns != null)
        {
            for (var i = 0; i < otherActiveGuns.glist.Count; i++)
            {
                otherActiveGuns.glist[i].BulletsNow = otherActiveGuns.glist[i].BulletsInClip;
                otherActiveGuns.glist[i].BulletsMax = otherActiveGuns.glist[i].BulletsMaxDefault;
            }
        }
        ShowBullets();
    }

    /// <summary>
    /// The receiving side of a networked restart. It performs the same player reset as
    /// RestartDMGame but sets no timer and does not reset kills. It also unpauses time, requests
    /// the server time and hides the gun XP reward panel.
    /// </summary>
    public void RestartDMGameOverNetwork()
    {
        IsGameFinished = false;
        pnlDeathMatch.SetActive(false);
        hud.SetActive(true);
        Constants.CAN_SHOOT = true;
        GunDefinition.DefaultStats();
        if (Constants.IS_SINGLE_PLAYER)
        {
            TempMonsterKills = 0;
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        else
        {
            shooter.GetComponent<HealthAndDamage>().SetMaxHealth();
        }
        ActiveGuns otherActiveGuns = FindObjectOfType(typeof(ActiveGuns)) as ActiveGuns;
        if (otherActiveGuns != null)
        {
            for (var i = 0; i < otherActiveGuns.glist.Count; i++)
            {
                otherActiveGuns.glist[i].BulletsNow = otherActiveGuns.glist[i].BulletsInClip;
                otherActiveGuns.glist[i].BulletsMax = otherActiveGuns.glist[i].BulletsMaxDefault;
            }
        }
        ShowBullets();
        Time.timeScale = 1;
        serverCtrl.GetServerTime();
        pnlGunXPReward.SetActive(false);
    }
    #endregion

    #region Update Teams
    /// <summary>
    /// Rebuilds the three team panels from the player database. Labels flagged canDestroy are
    /// removed, and then one label is created for each non-monster player.
    /// </summary>
    public void SetTeamMembers()
    {
        List<PlayerDataClass> players = pDatabase.GetAllNotMonsters();
        var curentPLayerInteam = 0;
        // Destroy takes effect at the end of the frame, so childCount does not change while these
        // loops run and the index walks every child once.
        while (curentPLayerInteam < spnlRedTeam.childCount)
        {
            if (spnlRedTeam.GetChild(curentPLayerInteam).GetComponent<Drag_PlayerLabel>().canDestroy)
            {
                var curChild = spnlRedTeam.GetChild(curentPLayerInteam);
                Destroy(curChild.gameObject);
            }
            curentPLayerInteam++;
        }
        var curentPLayerInNeutral = 0;
        while (curentPLayerInNeutral < spnlNeutralTeam.childCount)
        {
            if (spnlNeutralTeam.GetChild(curentPLayerInNeutral).GetComponent<Drag_PlayerLabel>().canDestroy)
            {
                var curChild = spnlNeutralTeam.GetChild(curentPLayerInNeutral);
                Destroy(curChild.gameObject);
            }
            curentPLayerInNeutral++;
        }
        var curentPLayerInBlue = 0;
        while (curentPLayerInBlue < spnlBlueTeam.childCount)
        {
            if (spnlBlueTeam.GetChild(curentPLayerInBlue).GetComponent<Drag_PlayerLabel>().canDestroy)
            {
                var curChild = spnlBlueTeam.GetChild(curentPLayerInBlue);
                Destroy(curChild.gameObject);
            }
            curentPLayerInBlue++;
        }

        // Team 1 goes to the red panel and team 2 to the blue panel. Any other value, including 0,
        // goes to the neutral panel.
        foreach (var playerData in players)
        {
            if (playerData.playerTeam == 1)
            {
                // Adds non-empty IDs only, and without duplicates. The lists are not cleared here,
                // so an ID stays in its old team list until UpdateAllPlayersList rebuilds both
                // lists.
                if (!string.IsNullOrEmpty(playerData.networkViewID) && !allRedPlayers.Contains(playerData.networkViewID))
                {
                    allRedPlayers.Add(playerData.networkViewID);
                }
                Transform label = Instantiate(playerInTeam.gameObject).transform;
                label.SetParent(spnlRedTeam);
                label.gameObject.GetComponent<Drag_PlayerLabel>().SetPlayerName(this, playerData.playerName, playerData.networkPlayer);
                // Once the loop ends, playerTeam refers to the label of the last player in the
                // list. The AddPlayerTo methods move that label.
                playerTeam = label;
            }
            else if (playerData.playerTeam == 2)
            {
                if (!string.IsNullOrEmpty(playerData.networkViewID) && !allBluePlayers.Contains(playerData.networkViewID))
                {
                    allBluePlayers.Add(playerData.networkViewID);
                }
                Transform label = Instantiate(playerInTeam.gameObject).transform;
                label.SetParent(spnlBlueTeam);
                label.gameObject.GetComponent<Drag_PlayerLabel>().SetPlayerName(this, playerData.playerName, playerData.networkPlayer);
                playerTeam = label;
            }
            else
            {
                Transform label = Instantiate(playerInTeam.gameObject).transform;
                label.SetParent(spnlNeutralTeam);
                label.gameObject.GetComponent<Drag_PlayerLabel>().SetPlayerName(this, playerData.playerName, playerData.networkPlayer);
                playerTeam = label;
            }
        }
    }

    public void TryAutobalance()
    {
        ChickNotification("Autobalancing Teams!");
        List<PlayerDataClass> players = pDatabase.GetAllNotMonsters();
        List<PlayerDataClass> blue = new List<PlayerDataClass>();
        List<PlayerDataClass> red = new List<PlayerDataClass>();
        List<PlayerDataClass> botFromBlue = new List<PlayerDataClass>();
        List<PlayerDataClass> botFromRed = new List<PlayerDataClass>();

        // Players whose team is neither 1 nor 2 are ignored, so neutral players don't count toward
        // either side.
        for (var i = 0; i < players.Count; i++)
        {
            if (players[i].playerTeam == 1)
            {
                red.Add(players[i]);
                if (players[i].isAI)
                {
                    botFromRed.Add(players[i]);
                }
            }
            if (players[i].playerTeam == 2)
            {
                blue.Add(players[i]);
                if (players[i].isAI)
                {
                    botFromBlue.Add(players[i]);
                }
            }
        }
        // Only bots are moved, never humans, and only when one side leads by two or more. At most
        // (difference / 2) bots move. For example, blue 6 and red 2 gives a difference of 4, so up
        // to 2 blue bots join red, for 4 against 4. If the larger team has no bots, nothing moves.
        var difeInPlayers = 0;
        if (blue.Count > red.Count)
        {
            difeInPlayers = blue.Count - red.Count;
            if (difeInPlayers > 1)
            {
                var botIndex = 0;
                for (var i = 0; i < difeInPlayers / 2 && botFromBlue.Count > 0; i++)
                {
                    // Random.Range with int bounds excludes the maximum, so the index is always
                    // valid. The chosen bot is removed from botFromBlue and can't be picked twice.
                    botIndex = UnityEngine.Random.Range(0, botFromBlue.Count);
                    botFromBlue[botIndex].playerTeam = 1;
                    red.Add(botFromBlue[botIndex]);
                    onTeamChanged.Invoke(botFromBlue[botIndex].playerName, 1);
                    blue.Remove(botFromBlue[botIndex]);
                    botFromBlue.RemoveAt(botIndex);
                }
                // The panels are redrawn only when the gap is at least two, that is, only when a
                // move was possible.
                SetTeamMembers();
            }
        }
        else if (red.Count > blue.Count)
        {
            difeInPlayers = red.Count - blue.Count;
            if (difeInPlayers > 1)
            {
                int botIndex = 0;
                for (var i = 0; i < difeInPlayers / 2 && botFromRed.Count > 0; i++)
                {
                    botIndex = UnityEngine.Random.Range(0, botFromRed.Count);

                    botFromRed[botIndex].playerTeam = 2;
                    blue.Add(botFromRed[botIndex]);
                    onTeamChanged.Invoke(botFromRed[botIndex].playerName, 2);
                    red.Remove(botFromRed[botIndex]);
                    botFromRed.RemoveAt(botIndex);
                }
                SetTeamMembers();
            }
        }
        // Runs in every case, so both ID lists are rebuilt from the current red and blue counts
        // even when no bot moved.
        UpdateAllPlayersList(blue, red);
    }

    /// <summary>
    /// Replaces both ID lists with new instances built from the given team lists. Unlike
    /// SetTeamMembers, it adds empty or null IDs too.
    /// </summary>
    private void UpdateAllPlayersList(List<PlayerDataClass> blue, List<PlayerDataClass> red)
    {
        allRedPlayers = new List<string>();
        allBluePlayers = new List<string>();
        for (var i = 0; i < red.Count; i++)
        {
            allRedPlayers.Add(red[i].networkViewID);
        }
        for (var i = 0; i < blue.Count; i++)
        {
            allBluePlayers.Add(blue[i].networkViewID);
        }
    }

    public void ChangeTeam(int player, int stop)
    {
        pDatabase.ChangeTeam(player, stop);
    }
    #endregion

    /// <summary>
    /// Moves the player label to the red panel and sets TEAM_PLAYER, which JoinGame checks. It then
    /// records the change in the database, using the network player's string form parsed as the
    /// player number.
    /// </summary>
    public void AddPlayerToRedTeam()
    {
        playerTeam.transform.parent = spnlRedTeam.transform;
        Constants.TEAM_PLAYER = 1;
        ChangeTeam(int.Parse(Network.player.ToString()), 1);
    }

    public void AddPlayerToBlueTeam()
    {
        playerTeam.transform.parent = spnlBlueTeam.transform;
        Constants.TEAM_PLAYER = 2;
        ChangeTeam(int.Parse(Network.player.ToString()), 2);
    }

    public void AddPlayerToNeutralTeam()
    {
        playerTeam.transform.parent = spnlNeutralTeam.transform;
        Constants.TEAM_PLAYER = 0;
        ChangeTeam(int.Parse(Network.player.ToString()), 0);
    }

    /// <summary>
    /// Destroys the player label if it sits directly under any of the three team panels. Otherwise
    /// it leaves the label alone.
    /// </summary>
    private void ClearTeamPanel()
    {
        if (player.transform.parent == spnlNeutralTeam)
        {
            Destroy(player.gameObject);
        }
        if (player.transform.parent == spnlBlueTeam)
        {
            Destroy(player.gameObject);
        }
        if (player.transform.parent == spnlRedTeam)
        {
            Destroy(player.gameObject);
        }
    }

    /// <summary>
    /// Disconnects first and then loads scene 0, so the player leaves the network session before
    /// the scene changes.
    /// </summary>
    public void LeaveSelectTeam()
    {
        pnlTeam.SetActive(false);
        pnlLoading.gameObject.SetActive(true);
        Network.Disconnect();
        Application.LoadLevel(0);
    }

    public void OpenDeathMatchPanel()
    {
        pnlLoading.gameObject.SetActive(false);
        pnlDeathMatch.SetActive(true);
        pnlTeam.SetActive(false);
        Hud.SetActive(false);
        bntRestartDMGame.gameObject.SetActive(false);
        btnResumeGame.gameObject.SetActive(false);
        lblRankName.gameObject.SetActive(false);
        SetDMPanel();
    }

    /// <summary>
    /// Same as OpenDeathMatchPanel except that it leaves pnlDeathMatch as it is and shows the join
    /// button. StopGame calls it and then hides the panel itself.
    /// </summary>
    private void CloseWithoutDMPanelClose()
    {
        pnlLoading.gameObject.SetActive(false);
        pnlTeam.SetActive(false);
        Hud.SetActive(false);
        bntJoinDMGame.gameObject.SetActive(true);
        bntRestartDMGame.gameObject.SetActive(false);
        btnResumeGame.gameObject.SetActive(false);
        lblRankName.gameObject.SetActive(false);
        SetDMPanel();
    }

    /// <summary>
    /// Opens the scoreboard as an in-match overlay. It hides the HUD, menus, shop and gun prefabs
    /// and turns off sniper zoom so the scope does not stay on under the panel. Only the resume
    /// button is offered.
    /// </summary>
    public void ShowScoreDeathMatchPanel()
    {
        pnlDeathMatch.SetActive(true);
        hud.SetActive(false);
        txtSpriteBackground.gameObject.SetActive(false);
        lblScoreTitle.gameObject.SetActive(true);

        bntJoinDMGame.gameObject.SetActive(false);
        bntRestartDMGame.gameObject.SetActive(false);
        btnBack.gameObject.SetActive(false);
        btnResumeGame.gameObject.SetActive(true);
        lblRankName.gameObject.SetActive(true);
        pnlMenuOptions.gameObject.SetActive(false);
        pnlShop.gameObject.SetActive(false);
        scrollerGuns.SetGunPrefabOnOff(false);
        SniperHide();
        SetDMPanel();
        bntRestartDMGame.gameObject.SetActive(false);
    }

    public void HideScoreDeathMatchPanel()
    {
        character.ReturnFromOptions();
        pnlDeathMatch.SetActive(false);
        hud.SetActive(true);
        txtSpriteBackground.gameObject.SetActive(true);
        lblScoreTitle.gameObject.SetActive(false);

        bntRestartDMGame.gameObject.SetActive(true);
        btnResumeGame.gameObject.SetActive(false);
        lblRankName.gameObject.SetActive(false);
        btnBack.gameObject.SetActive(true);
    }

    /// <summary>
    /// Deathmatch shows one shared score list. Team mode shows the red and blue lists side by side.
    /// </summary>
    private void ScorePanelCheck()
    {
        if (Constants.DEATHMACH)
        {
            spnlScoreRed.parent.gameObject.SetActive(false);
            spnlScoreBlue.parent.gameObject.SetActive(false);
            spnlDeathMatch.parent.gameObject.SetActive(true);
        }
        else
        {
            spnlDeathMatch.parent.gameObject.SetActive(false);
            spnlScoreRed.parent.gameObject.SetActive(true);
            spnlScoreBlue.parent.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// In multiplayer, a missing database or server controller is looked up once on the object
    /// tagged ServerCore.
    /// </summary>
    public void SetDMPanel()
    {
        GameAnalytics.NewDesignEvent("UI:InGame:Score Button Ingame");
        ScorePanelCheck();
        if (!Constants.IS_SINGLE_PLAYER)
        {
            if (pDatabase == null)
            {
                pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
            }
            if (serverCtrl == null)
            {
                serverCtrl = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<ServerControl>();
            }
        }
        List<PlayerDataClass> players = pDatabase.GetAllNotMonsters();

        // Sorts by average score, lowest first. The nested loop then puts players with equal
        // scores in ascending kill order, and Reverse turns the whole list into highest first. For
        // example, tied players with kills 1, 3, 2 become 1, 2, 3 after the loops, then 3, 2, 1
        // after Reverse.
        List<PlayerDataClass> data = players.OrderBy(s => s.avarageScore).ToList();

        for (int i = 0; i < data.Count; i++)
        {
            var current = data[i];
            for (int j = 0; j < data.Count; j++)
            {
                var next = data[j];
                if (data[i].avarageScore == data[j].avarageScore)
                {
                    if (data[i].playerKills < data[j].playerKills)
                    {
                        data[i] = next;
                        data[j] = current;
                        current = next;
                    }
                }
            }
        }
        data.Reverse();

        // Score rows are pooled: every row is switched off first, and each GetFree call hands out
        // an unused one.
        TurnOffAllScoreElements();
        if (Constants.DEATHMACH)
        {
            for (var i = 0; i < data.Count; i++)
            {
                var dmLabel = GetFreeDeathMatchScore();
                // A reused row may still be yellow from an earlier call, so its colours are set
                // back to white before the text is filled in.
                dmLabel.transform.FindChild("Name").GetComponent<Text>().color = Color.white;
                dmLabel.transform.FindChild("Score").GetComponent<Text>().color = Color.white;
                dmLabel.transform.FindChild("Name").GetComponent<Text>().text = data[i].playerName;
                // The score reads kills/deaths. For example, 5 kills and 2 deaths shows as "5/2".
                dmLabel.transform.FindChild("Score").GetComponent<Text>().text = data[i].playerKills.ToString() + "/" + data[i].playerDead.ToString();
                // The local player is highlighted by matching the name of a non-AI entry against
                // playerName.
                if (!data[i].isAI && data[i].playerName == playerName)
                {
                    dmLabel.transform.FindChild("Name").GetComponent<Text>().color = Color.yellow;
                    dmLabel.transform.FindChild("Score").GetComponent<Text>().color = Color.yellow;
                }
            }
        }
        else
        {
            // Team 1 rows go to the red list. Every other team value, including neutral, goes to
            // the blue list.
            for (var i = 0; i < data.Count; i++)
            {
                if (data[i].playerTeam == 1)
                {
                    var plr = GetFreeRedScore();
                    plr.transform.FindChild("Name").GetComponent<Text>().text = data[i].playerName;
                    plr.transform.FindChild("Score").GetComponent<Text>().text = data[i].playerKills.ToString() + "/" + data[i].playerDead.ToString();
                    if (!data[i].isAI && data[i].playerName == playerName)
                    {
                        plr.transform.FindChild("Name").GetComponent<Text>().color = Color.yellow;
                        plr.transform.FindChild("Score").GetComponent<Text>().color = Color.yellow;
                    }
                }
                else
                {
                    var plr = GetFreeBlueScore();
                    plr.transform.FindChild("Name").GetComponent<Text>().text = data[i].playerName;
                    plr.transform.FindChild("Score").GetComponent<Text>().text = data[i].playerKills.ToString() + "/" + data[i].playerDead.ToString();
                    if (!data[i].isAI && data[i].playerName == playerName)
                    {
                        plr.transform.FindChild("Name").GetComponent<Text>().color = Color.yellow;
                        plr.transform.FindChild("Score").GetComponent<Text>().color = Color.yellow;
                    }
                }
            }
        }
    }

    public void AddPlayerToDeathMatch()
    {
        ClearDeathMatch();
        player.text = playerName;
        player.gameObject.SetActive(true);
    }

    private void ClearDeathMatch()
    {
        if (player.transform.parent == spnlDeathMatch)
        {
            Destroy(player.gameObject);
        }
    }

    /// <summary>
    /// Unlike JoinGame, there is no team check here, because deathmatch has no teams.
    /// </summary>
    public void JoinDMGame()
    {
        joinedGame = true;
        SetupDMGame();
        pnlWarning.gameObject.SetActive(false);
        hud.SetActive(true);
        pnlOptions.SetActive(false);
        pnlDeathMatch.SetActive(false);
        var menuOptions = FindObjectOfType<MenuOptions>();
        menuOptions.CheckChat();
        Constants.CAN_SHOOT = true;
    }

    public void LeaveDeathMatch()
    {
        ClearDeathMatch();
        pnlDeathMatch.SetActive(false);
        Network.Disconnect();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Hands out the first inactive bar from the bars pool. It binds the bar to the target's
    /// HealthAndDamage if there is one, then activates and returns it. Returns null when every bar
    /// is in use.
    /// </summary>
    public GameObject EnableProgresBar(GameObject target)
    {
        foreach (GameObject bar in bars)
        {
            if (bar.activeSelf) continue;

            var health = target.GetComponent<HealthAndDamage>();
            if (health != null)
            {
                health.ProgressBar = bar.GetComponent<Slider>();
            }
            bar.SetActive(true);
            return bar;
        }

        return null;
    }

    public void SendMessageToEveryone(string message)
    {
        if (serverCtrl == null)
            serverCtrl = FindObjectOfType<ServerControl>();

        // Prefixes the sender's name in bold rich text. For example, shooter "P1" with
        // colorChatName "#F80" and message "hi" gives "<b><color=#F80>P1:</color></b> hi".
        message = "<b><color=" + colorChatName + ">" + shooter.name + ":</color></b> " + message;

        serverCtrl.SendMessageToOthersServer(message);
        // The text is also stored locally, because the server call sends it to the other players.
        MessageBox = message;
    }

    /// <summary>
    /// Random.Range(1, 0xfff) gives 1 to 4094, written as uppercase hex. Short results are padded
    /// on the left with '1' instead of '0'. For example, 0x2A gives "2A", then "12A", and the
    /// method returns "#12A".
    /// </summary>
    private string getRandColor()
    {
        string retStr = String.Format("{0:X}", UnityEngine.Random.Range(1, 0xfff));
        while (retStr.Length < 3)
        {
            retStr = "1" + retStr;
        }
        return "#" + retStr;
    }

    public void SendMessageToOthers(string message)
    {
        MessageBox = message;
    }

    public GunClass GunSelected
    {
        get { return gunSelected; }
        // Assigns the new gun before ChangeWeapon runs, so ChangeWeapon works on the new
        // selection. The analytics event is named after the gun.
        set
        {
            gunSelected = value;
            GameAnalytics.NewDesignEvent("GamePlay:Weapon used " + value.Name);
            ChangeWeapon();
        }
    }

    public void Sniper()                                            // Set crosshair active/inactive
    {
        if (cross != null)
        {
            // A visible crosshair means the scope is off. In that case it zooms to a 20 degree
            // field of view, disables the FPS camera script and lowers sensitivity. Otherwise it
            // goes back to 60 degrees and normal control. Nothing happens when cross is null.
            if (cross.gameObject.activeInHierarchy)
            {
                sniperClicked = true;
                character.cameraFPS.enabled = false;
                sniper.gameObject.SetActive(true);
                cross.gameObject.SetActive(false);
                Helpers.GetMainCameraGO().GetComponent<Camera>().fieldOfView = 20f;
                camOptions.SniperSensitivity(true);
            }
            else
            {
                sniperClicked = false;
                sniper.gameObject.SetActive(false);
                cross.gameObject.SetActive(true);
                character.cameraFPS.enabled = true;
                Helpers.GetMainCameraGO().GetComponent<Camera>().fieldOfView = 60f;
                camOptions.SniperSensitivity(false);
            }
        }
    }

    public void SniperHide()                                        // Sniper - hide
    {
        // Only acts while zoomed, that is, while the crosshair is hidden, so calling it when not
        // scoped changes nothing.
        if (cross != null && !cross.gameObject.activeInHierarchy)
        {
            sniperClicked = false;
            sniper.gameObject.SetActive(false);
            cross.gameObject.SetActive(true);
            character.cameraFPS.enabled = true;
            Helpers.GetMainCameraGO().GetComponent<Camera>().fieldOfView = 60f;
            camOptions.SniperSensitivity(false);
        }
    }

    /// <summary>
    /// Moves accuracyIncrementor by 0.125 per wait while accuracyOn is true. Rising stops at 100
    /// but keeps looping until the flags change from outside. Falling ends the coroutine when the
    /// value reaches zero or below, without clamping it. Going from 0 to 100 takes 800 steps, which
    /// is at least 8 seconds and longer when a frame takes more than 0.01 s.
    /// </summary>
    private IEnumerator ChangeAccuracy()
    {
        while (accuracyOn)
        {
            if (accDirection == false)
            {
                accuracyIncrementor += 0.125f;
                if (accuracyIncrementor >= 100)
                {
                    accuracyIncrementor = 100;
                }
            }
            else
            {
                accuracyIncrementor -= 0.125f;
                if (accuracyIncrementor <= 0)
                {
                    accuracyOn = false;
                }
            }

            yield return new WaitForSeconds(0.01f);
        }
    }
}
