/*
 * The in-match HUD is driven by tapping UI paths, and each tap is followed by GameManager state,
 * PlayerPrefs and label checks. Match sets the enemy count and game modes in Constants, boots,
 * writes a prefs file that names the player "Me" and holds the given ints, then starts level 1 and
 * waits. Tap steps one frame after each tap so the UI can react before it is checked. Dispose
 * restores the modes after every test, including failed ones.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The HUD in a match: pause menu, shop and coins, radar, notifications, vision, hunter trophies, the hide-and-seek hint.
public class HudTests : IDisposable
{
    /// <summary>
    /// Path prefixes, each ending in a slash; Q is the text label of the HUD's notification strip.
    /// </summary>
    const string C = "DF2Canvas_Game/", H = C + "pnlHud/", O = C + "pnlMenuOptions/", S = C + "pnlShop/", K = C + "pnlCoins/", Q = H + "QuestPicoka/Text";
    /// <summary>
    /// xUnit builds and disposes a new instance for each test, so Boot.Modes runs after every test
    /// here.
    /// </summary>
    public void Dispose() => Boot.Modes();

    static string Label(string path) => Host.Find(path).GetComponent<Text>().text;
    static bool On(string path) => Host.Find(path).activeInHierarchy;
    static void Tap(string path) { Host.Tap(path); Host.Step(); }

    // A map scene in single player (with that many bots), or as the deathmatch server (it joins by itself), with some PlayerPrefs set first.
    static GameManager Match(bool multi, float wait, int bots, params (string key, int value)[] prefs)
    {
        // The constants are set before the boot, so the scene starts in the chosen mode.
        Constants.NUMBER_OF_ENEMIES = bots;
        Constants.IS_SINGLE_PLAYER = !multi;
        Constants.DEATHMACH = multi;
        Boot.Fresh(-1);
                // The prefs are written between boot and start, so the game reads them on start:
                // ("Radar", 1) gives {"strings":{"playerName":"Me"},"ints":{"Radar":1}}, and with
                // no pairs the ints object is empty.
                File.WriteAllText(Host.PrefsPath, "{\"strings\":{\"playerName\":\"Me\"},\"ints\":{" + string.Join(",", prefs.Select(p => $"\"{p.key}\":{p.value}")) + "}}");
        Host.Start(1);
        Host.Wait(wait);
        return UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    [Fact]
    public void PauseMenuSavesOptionsAndExitGoesToTheMenuWithCoinsKept()
    {
        GameManager gm = Match(true, 2, 0);
        Tap(H + "btnMenu");
        Assert.True(gm.paused && On(O + "Options") && !On(H + "btnMenu"));
        Assert.False(gm.character.PlayerMotor.canControl);
        // The options sliders are set by value, and leaving the menu through the chat button
        // stores them.
        Host.Set(O + "Options/Menu Items/Effects/Slider", "0.2");
        Host.Set(O + "Options/Menu Items/Sensitivity/Slider", "1");
        Tap(O + "Options/Menu Items/Chat1/btnShowChat");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("SoundEffects"));
        // A pause-menu sensitivity of 1 is stored as 0.3, and the main menu's slider reads 1 again
        // after exit.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Sensitivity"), 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Chat"));
        Assert.Equal("ON", Label(O + "Options/Menu Items/Chat1/btnShowChat/Label"));
        Tap(O + "Options/btnResume");
        Assert.True(!gm.paused && gm.character.PlayerMotor.canControl && On(H + "btnMenu"));

        // Coins are set directly so the main menu's coin label can be checked after exit.
        PlayerPrefs.SetInt("Coins", 42);
        Tap(H + "btnMenu");
        Tap(O + "Options/btnExit");
        Assert.True(On(O + "pnlConfirmExit") && !On(O + "Options"));
        Tap(O + "pnlConfirmExit/btnYes");
        Host.Step(2);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("42", Label("Canvas/pnlTop/btnCoins/lblCoins"));
        Assert.Equal(1, Host.Find("Canvas/pnlOptions/sldSensitivity").GetComponent<Slider>().value, 3);
    }

    [Fact]
    public void ShopAndCoinsPanelsOpenAndACoinRefillsAmmoOrHealth()
    {
        GameManager gm = Match(false, 3, 0);
        Tap(H + "QuickBar/Nine");
        GunClass gun = gm.GunSelected;
        // One bullet left, so each refill below is visible.
        gun.BulletsNow = 1;
        Tap(H + "btnWeapons");
        Tap(H + "pnlWeapons/btnShop");
        Transform cards = Host.Find(S + "ScrollerGunsContainer/ScrollerGuns").transform;
        Assert.Equal(GunDefinition.allMyGuns.Count, cards.childCount);
        Assert.True(gm.inShop && cards.Cast<Transform>().All(c => c.Find("modelParent").childCount == 1 && c.Find("modelParent").GetChild(0).gameObject.activeSelf));
        // Each refill costs one coin: 49 after this, 48 after the HUD ammo button and 47 after the
        // health button; the refused second taps cost nothing.
        Tap(S + "btnFullAmmoAll");
        Assert.Equal(gun.BulletsInClip, gun.BulletsNow);
        Assert.Equal(49, PlayerPrefs.GetInt("Coins"));
        Tap(S + "btnCoins");
        Assert.True(On(C + "pnlCoins") && On(K + "btnBackShop"));
        string grid = K + "ScrollPanelContainerPadding/ScrollPanelContainer/Coins/";
        // The price labels, in grid order, match the prices of the active in-app items.
        Assert.Equal(Helpers.DataCont.inApps.Where(p => p.Active).Select(p => p.Price), Host.Find(grid).transform.Cast<Transform>().Select(t => Label(grid + t.name + "/lblPrice")));
        Tap(grid + "Item3/battleoverplanets_item3");
        // The purchase fails in the test host and is logged, and the coins stay the same.
        Assert.Contains(Host.Logs, l => l.Contains("purchase error: ") && l.Contains("battleoverplanets_item3"));
        Assert.Equal(49, PlayerPrefs.GetInt("Coins"));
        Assert.DoesNotContain(Host.Logs, l => l.Contains("width or height is infinite"));
        Tap(K + "btnBackShop");
        Tap(S + "btnBack");
        Assert.True(On(H + "btnFulAmmo") && !gm.inShop);

        gun.BulletsNow = 1;
        Tap(H + "btnFulAmmo");
        Assert.Equal(gun.BulletsInClip, gun.BulletsNow);
        Assert.Equal("48", Label(H + "lblCoins"));
        Assert.Equal("You have purchased  clip of ammunition!", Label(Q));
        Tap(H + "btnFulAmmo");
        Assert.Equal("You already have full ammo for this weapon!", Label(Q));
        HealthAndDamage me = Helpers.GetShooter().GetComponent<HealthAndDamage>();
        me.Health -= 50;
        Tap(H + "btnHealthMax");
        Assert.Equal(me.MaxHealth, me.Health);
        Tap(H + "btnHealthMax");
        Assert.Equal("You already have full health!", Label(Q));
        Assert.Equal(47, PlayerPrefs.GetInt("Coins"));

        Tap(H + "btnCoins");
        // Opening the coins panel from the HUD pauses the game, and its back button resumes it.
        Assert.True(gm.paused && On(K + "btnBackHud"));
        Tap(K + "btnBackHud");
        Assert.True(!gm.paused && On(H + "btnCoins"));
    }

    [Fact]
    public void BoughtRadarShowsADotPerOtherFighterTurningWithThePlayer()
    {
        // A Radar pref of 1 counts as bought: the radar shows and its buy button is hidden. Eight
        // seconds let a bot join.
        GameManager gm = Match(true, 8, 0, ("Radar", 1));
        Transform me = Helpers.GetShooter().transform, bot = gm.allPlayers.Values.First(p => p.transform != me).transform;
        RectTransform dot = (RectTransform)Host.Find(H + "Radar/dotContainer").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf);
        Assert.True(On(H + "Radar") && !On(H + "btnRadar"));
        Assert.Equal((Color)new Color32(1, 165, 222, 255), dot.GetComponent<Image>().color);
        // Checked twice, two seconds apart, so the dot follows the bot as it moves.
        for (int i = 0; i < 2; i++, Host.Wait(2))
        {
            // The dot sits at the world x/z offset scaled by width/10: with the bot 5 m along x
            // and 2 m along z and a 4-wide dot, it sits at (2.0, 0.8). The comparison uses
            // strings, so only printed precision matters.
            Vector3 d = (bot.position - me.position) * (dot.rect.width / 10f);
            Assert.Equal(new Vector2(d.x, d.z).ToString(), dot.anchoredPosition.ToString());
        }
        Host.Drag(H + "LookArea", 60, 0);
        Host.Step();
        // After the drag, the dot container turns by the player's yaw; the second check shows that
        // the drag really turned him.
        Assert.Equal(me.eulerAngles.y, dot.parent.localEulerAngles.z, 1);
        Assert.NotEqual(0, me.eulerAngles.y);
    }

    [Fact]
    public void NotificationsKillFeedDamageNumbersAndHitArrowPlayAndFinish()
    {
        GameManager gm = Match(true, 8, 0);
        GameObject me = Helpers.GetShooter();
        HealthAndDamage bot = gm.allPlayers.Values.First(p => p != me).GetComponent<HealthAndDamage>();
        // What GameManager.Shoot does on a hit: the hit cross and damage number, then the damage.
        gm.ShowHitCrossLocally(bot.transform, 25);
        Host.Step();
        // Exactly one pooled damage number is active, and it shows the damage passed in.
        Transform number = Host.Find(H + "pnlDamagePoolContainer").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf);
        Assert.Equal("25", number.GetComponent<Text>().text);
        bot.myAttacker = me.name;
        // The kill is credited to the shooter, named "Me" by the prefs; the newest kill-feed entry
        // is the last child.
        bot.JustHited(1000, 0, Helpers.NetViewID);
        Host.Step();
        Transform feed = Host.Find(H + "KillContainer/KillStatistics").transform, kill = feed.GetChild(feed.childCount - 1);
        Assert.Equal("Me " + bot.name, kill.Find("txtAssasin").GetComponent<Text>().text + " " + kill.Find("txtTarget").GetComponent<Text>().text);
        Assert.Equal("Me killed " + bot.name, Label(C + "pnlGNotification/lblGNotificationText1"));

        HealthAndDamage mine = me.GetComponent<HealthAndDamage>();
        mine.myAttacker = bot.name;
        // A hit from the bot shows the hit-direction arrow.
        mine.JustHited(5, 0, bot.GetComponent<NetworkView>().viewID.ToString());
        gm.ChickNotification("Head Shot!");
        gm.Notification("You need to choose a Team!");
        Host.Step();
        Assert.True(On(H + "hitDirectionRotator") && On(C + "pnlWarning"));
        // The warning's title label holds this fixed text, not the message passed in.
        Assert.Equal("Warrning", Label(C + "pnlWarning/lblWarning"));
        Tap(C + "pnlWarning/btnOk");
        Host.Wait(1);
        // The notification strip slides to its shown position, then back to the hidden one three
        // seconds later, keeping its text.
        Assert.Equal(Host.Find(H + "ChickShown").transform.localPosition, Host.Find(H + "QuestPicoka").transform.localPosition);
        Host.Wait(3);
        Assert.Equal(Host.Find(H + "ChickHidden").transform.localPosition, Host.Find(H + "QuestPicoka").transform.localPosition);
        Assert.Equal("Head Shot!", Label(Q));
        // By now the damage number, the arrow and the warning are gone, and the kill notification
        // has faded to alpha 0.
        Assert.False(number.gameObject.activeSelf || On(H + "hitDirectionRotator") || On(C + "pnlWarning"));
        Assert.Equal(0f, Host.Find(C + "pnlGNotification/lblGNotificationText1").GetComponent<Text>().color.a);
    }

    [Fact]
    public void BoughtNightVisionTurnsOnAndOffWithTheOthersVisionSkin()
    {
        // Single player with one bot, so there is another fighter whose skin can change.
        GameManager gm = Match(false, 2, 1);
        Assert.False(On(H + "btnVision"));
        Tap(H + "btnWeapons");
        Tap(H + "pnlWeapons/btnShop");
        Tap(S + "scrlPnlFunctionalityContainer/scrlPnlFunctionality/btnNightVisionUGUI");
        // Buying night vision leaves 15 coins.
        Assert.Equal(15, PlayerPrefs.GetInt("Coins"));
        Tap(S + "btnBack");
        Tap(H + "btnVision");
        // Only the bought vision is offered in the visions panel.
        Assert.True(On(H + "pnlVisions/btnNightVision") && !On(H + "pnlVisions/btnTermalVision"));
        Tap(H + "pnlVisions/btnNightVision");
        VisionControl vision = gm.character.visionControl;
        CharConnector other = gm.allPlayers.Values.Select(p => p.GetComponent<CharConnector>()).First(c => c != gm.character);
        Assert.True(vision.enabled && vision.visionType == VisionType.NightVision && !On(H + "pnlVisions"));
        // Night vision tints the ambient light and gives the other fighters' first mesh the vision
        // skin; turning it off removes that skin.
        Assert.Equal(vision.nightVisionTint, RenderSettings.ambientLight);
        Assert.Equal(gm.visionSkin, other.avatarMeshes[0].material);
        Tap(H + "btnVision");
        Tap(H + "pnlVisions/btnVisionOff");
        Assert.False(vision.enabled);
        Assert.NotEqual(gm.visionSkin, other.avatarMeshes[0].material);
    }

    [Fact]
    public void AfterHalfAMinuteAHiderNearTheSeekersSpawnIsToldToHideCloser()
    {
        // Just before 30 seconds the hint has not appeared yet; two seconds later it has. The
        // player must be within 20 m of the seekers' spawn.
        GameManager gm = Match(false, 29, 0);
        Assert.True(Vector3.Distance(gm.GetSeekerPos().position, Helpers.GetShooter().transform.position) < 20);
        Assert.NotEqual("Hide very close to the seekers spawn point.", Label(Q));
        Host.Wait(2);
        Assert.Equal("Hide very close to the seekers spawn point.", Label(Q));
    }

    // A monster joins as EnemyGenerator sends one out in the hunter mode.
    [Fact]
    public void HunterTrophyPanelsAndTheLootAKilledMonsterLeavesTimedAfterPickup()
    {
        Constants.HUNTER = true;
        GameManager gm = Match(true, 3, 0);
        // A network-made Trex is registered through SpawnMonsterAndDino with monster data ID 1, so
        // its panel is named "1" and counts one left.
        GameObject monster = (GameObject)Network.Instantiate(Resources.Load("Characters/InGame/Trex"), new Vector3(0, 1, 5), Quaternion.identity, 1);
        UnityEngine.Object.FindObjectOfType<EnemyGenerator>().SpawnMonsterAndDino(monster, ((Characters)Resources.Load("charactersData")).GetMonsterForID(1), 0, 1);
        Host.Step();
        const string P = H + "DinoPanelContainer/1/";
        Assert.Equal("1", Label(P + "dinoInfoButton/dinoLeft"));
        Tap(P + "dinoInfoButton");
        // The info button pauses the game while the details are shown.
        Assert.True(gm.paused && On(H + "DinoPanelDetails"));
        Assert.Equal("Trex", Label(H + "DinoPanelDetails/panel/Name"));
        Tap(H + "DinoPanelDetails/panel/btnClose");

        HealthAndDamage hd = monster.GetComponent<HealthAndDamage>();
        hd.myAttacker = "Me";
        // The full health is dealt as damage, so the monster dies, leaving one loot item in the
        // world with no parent, and its counter drops to 0.
        hd.JustHited(hd.Health, 0, Helpers.NetViewID);
        RaidLoot loot = gm.lootList.Values.Single();
        Assert.True(loot.gameObject.activeInHierarchy && loot.transform.parent == null);
        Assert.Equal("0", Label(P + "dinoInfoButton/dinoLeft"));
        Helpers.GetShooter().transform.position = loot.transform.position;
        Host.Step(2);
        // Picking up the loot parents it to the shooter, announces it and starts a 1:00 timer.
        Assert.Equal(Helpers.GetShooter().transform, loot.transform.parent);
        Assert.Equal("Player picked up Trex", Label(Q));
        Assert.Equal("1:00", Label(P + "TimeContainer/timerlbl(Clone)"));
        loot.rm.SetCustomStartTime(1); // the last second of the minute, so that no monster interferes
        loot.rm.StartTime();
        Host.Wait(2);
        // When the timer ends, the trophy moves to the caught container under the monster's id,
        // and the loot list is emptied.
        Assert.Equal("1", gm.trophyPanelContainerCatched.GetChild(0).name);
        Assert.Empty(gm.lootList);
    }
}
