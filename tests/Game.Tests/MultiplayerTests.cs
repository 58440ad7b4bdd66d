/*
 * Runs multiplayer matches on level 1 with this device as the server. Team deathmatch covers
 * choosing a team, bots joining, team colours on plates and radar, hiding, autobalance and the
 * Tesla's enemy search. Deathmatch covers the scoreboard and ranks, chat, the timed end with
 * rewards and restart, a stop on a client, target picking, and pickups sent to a joiner. Map sets
 * the mode flags after Boot.Fresh(-1) and before Host.Start(1), so the level starts with them.
 * Dispose resets them for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Multiplayer on this device as the server: tests switch the settings' single-player flag off, Dispose puts every setting back.
public class MultiplayerTests : IDisposable
{
    const string C = "DF2Canvas_Game/";

    public void Dispose()
    {
        Boot.Modes();
    }

    static GameManager Map(bool deathmatch)
    {
        Boot.Fresh(-1);
        Constants.IS_SINGLE_PLAYER = false;
        Constants.DEATHMACH = deathmatch;
        // The name Me is what the team lists and scoreboard rows are later searched for.
        PlayerPrefs.SetString("playerName", "Me");
        Host.Start(1);
        Host.Wait(1);
        return UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    static string Text(string path) => Host.Find(C + path).GetComponent<Text>().text;
    static PlayerDatabase Db => UnityEngine.Object.FindObjectOfType<PlayerDatabase>();
    /// <summary>
    /// Bots are all objects tagged Player except the local shooter.
    /// </summary>
    static HealthAndDamage[] Bots => GameObject.FindGameObjectsWithTag("Player").Where(g => g != Helpers.GetShooter()).Select(g => g.GetComponent<HealthAndDamage>()).ToArray();

    // The local player's shot that kills a bot (GameManager.Shoot hands the hit on this way).
    static HealthAndDamage KillABot()
    {
        // First throws if no bot is alive, so callers wait long enough for bots to spawn.
        HealthAndDamage bot = Bots.First(b => b.Health > 0);
        // The attacker's name is set before the damage, so the kill is credited to the shooter.
        bot.myAttacker = Helpers.GetShooter().name;
        // 10000 damage is meant to kill in one hit; the following step lets the death be handled.
        bot.JustHited(10000, 0, Helpers.NetViewID);
        Host.Step();
        return bot;
    }

    [Fact]
    public void TeamDeathmatchTeamPanelSpawnsThePlayerForItsTeamAndBotsJoinBothTeamsInColour()
    {
        GameManager gm = Map(false);
        Assert.Equal("You need to choose a Team!", Text("pnlWarning/lblWarningText"));
        Host.Tap(C + "pnlWarning/btnChooseTeam");
        Host.Step();
        Assert.Equal("Me", Text("pnlTeam/spnlNeutralTeamContainer/spnlNeutralTeam/Me/Text"));
        // Until a team is chosen, no fighter exists yet, and the player appears in the neutral
        // panel under its name.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));

        Host.Tap(C + "pnlTeam/btnRedTeam");
        // Red is team 1. The choice must reach Constants, the shooter's HealthAndDamage and the
        // player's database entry.
        Assert.Equal(1, Constants.TEAM_PLAYER);
        Assert.NotNull(Host.Find(C + "pnlTeam/spnlRedTeamContainer/spnlRedTeam/Me"));
        Assert.Equal(1, Helpers.GetShooter().GetComponent<HealthAndDamage>().myTeam);
        Assert.Equal(1, Db.PlayerList.Single(p => !p.isAI).playerTeam);
        Assert.True(Host.Find(C + "pnlHud").activeInHierarchy);

        Host.Wait(90);
        Assert.All(Bots, b => Assert.InRange(b.myTeam, 1, 2));
        // Example: 3 red bots plus the player against 4 green bots gives 3 + 1 - 4 = 0, which is
        // within the allowed range.
        Assert.InRange(Bots.Count(b => b.myTeam == 1) + 1 - Bots.Count(b => b.myTeam == 2), -1, 1); // balanced, the player counted on red
        gm.myRadar.gameObject.SetActive(true); // the bought radar
        Host.Step(2);
        // The last active dot named after each bot is read, so inactive leftover dots are passed
        // over.
        gm.RefreshPlayers();
        foreach (HealthAndDamage b in Bots)
        {
            Color plate = b.myTeam == 1 ? b.connector.colorRedTeam : b.connector.colorGreenTeam;
            // Name plates use the connector's own team colours; radar dots use fixed colours per
            // team.
            Assert.Equal(plate, b.connector.sliderColorReference.color);
            Transform dot = gm.myRadar.transform.Find("dotContainer").Cast<Transform>().Last(t => t.name == b.name && t.gameObject.activeSelf);
            Assert.Equal((Color)(b.myTeam == 1 ? new Color32(1, 222, 87, 255) : new Color32(222, 1, 1, 255)), dot.GetComponent<Image>().color);
        }

        HealthAndDamage hidden = Bots[0]; // hides as an assassin: its renderers go off on the other devices
        gm.AssasinSpecialOverNetwork(hidden.networkViewID, false);
        Assert.DoesNotContain(hidden.GetComponentsInChildren<SkinnedMeshRenderer>(), r => r.enabled);
        foreach (PlayerDataClass p in Db.GetAllNotMonsters().Where(p => p.isAI)) p.playerTeam = 2; // every bot on one team, as a new bot comes
        // With every bot forced onto team 2, TryAutobalance must bring the two team counts within
        // one of each other.
        gm.TryAutobalance();
        Assert.InRange(Db.GetAllNotMonsters().Count(p => p.playerTeam == 1) - Db.GetAllNotMonsters().Count(p => p.playerTeam == 2), -1, 1);
        UnityEngine.Object.Destroy(Bots[1].gameObject); // gone since the team lists were made: the Tesla's search passes over it
        Host.Step();
        // Unity's bool conversion is false for a destroyed object, so neither team's Tesla list
        // may hold one.
        Assert.DoesNotContain(gm.GetEnemiesForTeslaExcludeMe(Helpers.GetShooter().transform, null, 1).Concat(gm.GetEnemiesForTeslaExcludeMe(Helpers.GetShooter().transform, null, 2)), g => !g);
    }

    [Fact]
    public void DeathmatchScoreboardListsKillsAndDeathsByScoreWithThePlayersRowAndRank()
    {
        GameManager gm = Map(true);
        Assert.NotNull(Helpers.GetShooter());
        // 20 s gives bots time to spawn, so KillABot finds one that is alive.
        Host.Wait(20);
        HealthAndDamage bot = KillABot();
        Host.Tap(C + "pnlHud/btnScore");

        Text[] rows = Host.Find(C + "pnlDeathMatch/spnlDeathMatchContainer/spnlDeathMatch").GetComponentsInChildren<Text>().Where(t => t.name == "Score").ToArray();
        Assert.Equal(Db.GetAllNotMonsters().Count, rows.Length);
        // Each row reads kills/deaths. The score is kills divided by deaths, or kills alone when
        // deaths are 0: 3/2 gives 1.5 and 4/0 gives 4.
        float[] scores = rows.Select(t => t.text.Split('/').Select(float.Parse).ToArray()).Select(kd => kd[1] == 0 ? kd[0] : kd[0] / kd[1]).ToArray();
        // The rows must already be sorted by descending score.
        Assert.Equal(scores.OrderByDescending(s => s), scores);
        Text mine = rows.Single(t => t.transform.parent.Find("Name").GetComponent<Text>().text == "Me");
        PlayerDataClass me = Db.PlayerList.Single(p => !p.isAI);
        Assert.Equal("1/" + me.playerDead, mine.text);
        // The player's row shows its single kill and is coloured yellow to mark it.
        Assert.Equal(Color.yellow, mine.color);
        Assert.EndsWith("/" + Db.FindCharacter(bot.networkViewID).playerDead, rows.Single(t => t.transform.parent.Find("Name").GetComponent<Text>().text == bot.playerName).text);
        // One kill is still rank Private, on the panel and on the score button's image. TO_GENERAL
        // + 500 points must map to General.
        Assert.Equal("Private", Text("pnlDeathMatch/lblRankName"));
        Assert.Equal("Private", Host.Find(C + "pnlHud/btnScore/rankImage").GetComponent<Image>().sprite.name);
        Assert.Equal("General", gm.GetRankFromPoints(Constants.TO_GENERAL + 500));

        List<PlayerDataClass> all = Db.GetAllNotMonsters(); // one average score for all: each listed once, most kills first
        // For k = 0, 1, 2 this gives 1/1, 2/2, 3/3, so every average is 1 and the order falls to
        // kills.
        for (int k = 0; k < all.Count; k++) { all[k].playerKills = k + 1; all[k].playerDead = k + 1; }
        gm.SetDMPanel();
        // The expected order is the database order reversed, with each name listed once.
        Assert.Equal(all.Select(p => p.playerName).Reverse(), Host.Find(C + "pnlDeathMatch/spnlDeathMatchContainer/spnlDeathMatch").GetComponentsInChildren<Text>().Where(t => t.name == "Name").Select(t => t.text));
    }

    [Fact]
    public void ChatShowsTheSentLineWithTheSendersName()
    {
        Map(true);
        Host.Tap(C + "pnlHud/btnMenu");
        Host.Tap(C + "pnlMenuOptions/Options/Menu Items/Chat1/btnShowChat");
        // Chat is switched on from the pause menu, and the menu is closed again before the checks.
        Host.Tap(C + "pnlMenuOptions/Options/btnResume");
        Assert.Equal("ON", Text("pnlMenuOptions/Options/Menu Items/Chat1/btnShowChat/Label"));
        Assert.True(Host.Find("ServerCore").GetComponent<CommunicationWindow>().enabled);

        Host.Set(C + "pnlHud/Chat/TextPanel/TextBox", "hello");
        // The sent line shows the sender's name in bold with a three-digit hex colour, then the
        // text, a space and a newline.
        Assert.Matches("^<b><color=#[0-9A-F]{3}>Me:</color></b> hello \n$", Text("pnlHud/Chat/Messages/MessageBox"));
    }

    [Fact]
    public void MatchEndsAtItsTimeRewardsCoinsAndRestartsWithFullAmmo()
    {
        GameManager gm = Map(true);
        Host.Wait(4);
        Assert.Equal("02:54", Text("pnlHud/lblTime")); // 180 s from the join
        UnityEngine.Object.FindObjectOfType<EnemyGenerator>().StopCoroutine("SpawnMonsters"); // one bot, killed and gone: the player is the best
        // Destroying the killed bot leaves the player alone at the top of the scores.
        UnityEngine.Object.Destroy(KillABot().gameObject);
        int coins = PlayerPrefs.GetInt("Coins");
        GunClass gun = gm.GunSelected;
        // An empty clip makes the refill on restart visible.
        gun.BulletsNow = 0;

        // 176 more seconds reach the end of the match: the reward panel replaces the HUD, and the
        // coins rise by the kill reward plus the victory reward.
        Host.Wait(176);
        Assert.True(Host.Find(C + "pnlGunXPReward").activeSelf);
        Assert.False(Host.Find(C + "pnlHud").activeSelf);
        Assert.Equal(Constants.RESTART_TEXT, Text("pnlGunXPReward/lblRestart"));
        Assert.Equal("You are the best player!", Text("pnlWarning/lblWarningText"));
        Assert.Equal(coins + Constants.REWARD_FOR_KILLS + Constants.REWARD_VICTORIOUS, PlayerPrefs.GetInt("Coins"));

        // Six seconds later the automatic restart has run: the HUD is back, the clip is refilled
        // to BulletsInClip and the kill count is 0.
        Host.Wait(6);
        Assert.False(Host.Find(C + "pnlGunXPReward").activeSelf);
        Assert.True(Host.Find(C + "pnlHud").activeSelf);
        Assert.Equal(gun.BulletsInClip, gun.BulletsNow);
        Assert.Equal(0, Db.GetMyKills());
    }

    // Without the automatic restart the reward panel's button closes it onto the scores, where the server's restart button starts the next match.
    [Fact]
    public void ClosedRewardPanelShowsTheScoresWithTheServersRestartButton()
    {
        GameManager gm = Map(true);
        Helpers.DataCont.AUTOMATIC_RESTART = false;
        // With automatic restart off, the reward panel stays until it is closed. StopGame is
        // invoked after 4 s instead of waiting out the clock.
        gm.Invoke("StopGame", 4f);
        Host.Wait(8);
        Host.Tap(C + "pnlGunXPReward/btnCloseXPRewardPanel");
        Assert.True(Host.Find(C + "pnlDeathMatch/spnlDeathMatchContainer/spnlDeathMatch").activeInHierarchy);
        Assert.True(Host.Find(C + "pnlDeathMatch/bntRestartDMGame").activeSelf);
        Host.Tap(C + "pnlDeathMatch/bntRestartDMGame");
        Assert.True(Host.Find(C + "pnlHud").activeSelf);
        // Restarting from the scores panel resumes play: the HUD shows again and IsGameFinished is
        // false.
        Assert.False(gm.IsGameFinished);
    }

    [Fact]
    public void AMatchWithoutBotsEndsOnAClient()
    {
        GameManager gm = Map(true);
        UnityEngine.Object.FindObjectOfType<EnemyGenerator>().StopCoroutine("SpawnMonsters");
        Host.Wait(3);
        gm.StopGameOverNetwork(); // the server's GameStopped
        // With no bots spawned, a stop handled as on a client must still send an analytics event
        // with zero bot kills.
        Assert.Contains("design:GamePlay:Kills:Bots=0", GameAnalytics.Events);
    }

    [Fact]
    public void AFightersTargetIsNeitherItsGuardNorItself()
    {
        GameManager gm = Map(true);
        Host.Wait(20);
        CharConnector guard = Bots[0].connector;
        // The pick is repeated 20 times, so a choice that varies between calls is checked more
        // than once. It must never be the guard itself.
        for (int i = 0; i < 20; i++) Assert.NotSame(guard.transform, gm.GetEnemyForMeExclude(null, guard, 1));
        Transform me = Helpers.GetShooter().transform;
        guard.transform.position = me.position + new Vector3(0, 3, 0); // straight above: the sniper's ray passes its own head
        // The sniper's pick from the player's FPS camera must never return the player's own
        // object.
        for (int i = 0; i < 20; i++) Assert.NotSame(me.gameObject, gm.GetMeEnemyforSniper(me.GetComponent<CharConnector>().cameraFPS.gameObject));
    }

    [Fact]
    public void ServersActivePickupsReachAJoinerAndTakingOneTurnsItOff()
    {
        GameManager gm = Map(true);
        // A recorded active pickup with ID 20 at (30, 0.5, 30) stands for one the server has
        // already dropped.
        gm.allSupplementsDroppedEver.Add(new SupplementHelper { id = 20, isActive = true, name = "Coin", timer = 30, x = 30, y = 0.5f, z = 30 });
        gm.isInitSupplement = false; // as on a player joining
        // Each active recorded pickup is created again at its stored x, y and z.
        Host.Find("ServerCore").GetComponent<ServerControl>().GetAllActiveSupplements();
        Supplement coin = UnityEngine.Object.FindObjectsOfType<Supplement>().Single(s => s.id == 20);
        Assert.Equal(new Vector3(30, 0.5f, 30), coin.transform.position);

        int coins = PlayerPrefs.GetInt("Coins");
        Helpers.GetShooter().transform.position = coin.transform.position;
        Host.Step(2);
        Assert.False(coin.gameObject.activeSelf);
        Assert.False(gm.allSupplementsDroppedEver.First(s => s.id == 20).isActive);
        // Standing on the coin for two frames picks it up: the object is off, its record is
        // inactive, and one coin is added.
        Assert.Equal(coins + 1, PlayerPrefs.GetInt("Coins"));
    }
}
