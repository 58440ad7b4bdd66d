/*
 * Health, death, respawn, pickups and achievements are checked in a map through the StandIn host.
 * Play boots a fresh scene, points PlayerPrefs at a per-process temp file, which it deletes unless
 * told to keep it, clears the achievements singleton, starts level 1 and waits two seconds for the
 * fighters to appear. Hit names the attacker before applying the damage, so each test can blame a
 * chosen fighter. Tests that change modes in Constants call Boot.Modes in a finally block.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HealthTests
{
    /// <summary>
    /// Hud ends in a slash so child names can be appended to it; Over has none, so it is used alone
    /// or with "/btnRestart" added.
    /// </summary>
    const string Hud = "DF2Canvas_Game/pnlHud/", Over = "DF2Canvas_Game/pnlGameOver";
    static GameManager Gm => Object.FindObjectOfType<GameManager>();
    static HealthAndDamage Me => Helpers.GetShooter().GetComponent<HealthAndDamage>();
    /// <summary>
    /// Each read searches again and only returns an active AI fighter, so a bot that is hidden
    /// later is no longer found.
    /// </summary>
    static HealthAndDamage Bot => Object.FindObjectsOfType<CharConnector>().First(c => c.isAI && c.gameObject.activeInHierarchy).hDamage;
    static string Label(string path) => Host.Find(path).GetComponent<Text>().text;
    static bool Shown(string path) => Host.Find(path).activeInHierarchy;

    // A shot as a bot's (SurvivalPlayer.HitEnemy) or the player's deals it: the attacker's name, then the damage.
    static void Hit(HealthAndDamage target, string attacker, int dmg)
    {
        // The attacker is set before the damage call, so the hit is credited to this name when it
        // is applied.
        target.myAttacker = attacker;
        target.JustHitedSinglePlayer(dmg, 1);
    }

    static void Play(bool fresh = true)
    {
        Boot.Fresh(-1);
        // The process id keeps separate test processes from sharing one prefs file; Play(false)
        // reuses the same path, so saved progress survives into the next start.
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "health-tests-prefs-" + System.Environment.ProcessId + ".json");
        // A fresh run starts from empty prefs, so counters such as TimesDied read exactly 1 after
        // one death.
        if (fresh) File.Delete(Host.PrefsPath);
        // Cleared so that a later Play does not keep the previous scene's achievements instance.
        Achivements.singleton = null;
        Host.Start(1);
        Host.Wait(2);
    }

    [Fact]
    public void AHitLowersHealthShowsItsSideAndPlaysTheHurtSound()
    {
        Play();
        int max = Gm.MaxHealth;
        HealthAndDamage bot = Bot;
        // The bot is hidden so it cannot add hits of its own while the label and slider are
        // checked.
        bot.gameObject.SetActive(false);
        int health = Me.Health; // the bot, spawned beside the player, may already have stabbed him
        Hit(Me, bot.playerName, 30);
        // The label reads "health/max": with health 100 and max 100, a 30 hit shows "70/100", and
        // the slider holds 70.
        Assert.Equal(health - 30 + "/" + max, Label(Hud + "lblHealth"));
        Assert.Equal(health - 30, Host.Find(Hud + "Health").GetComponent<Slider>().value);
        // Setting Health directly also refreshes the label: 100 - 30 + 10 shows "80/100".
        Me.Health += 10; // healed a little
        Assert.Equal(health - 20 + "/" + max, Label(Hud + "lblHealth"));
        Assert.Contains(Helpers.GetMainCameraGO().GetComponents<AudioSource>(), a => a.clip != null && a.clip.name.StartsWith("Bol "));
        Image left = Host.Find(Hud + "HitPanel/left").GetComponent<Image>();
        Host.Step();
        // One step after the hit only the side panel for the hit's direction is lit; it has faded
        // back to 0 by 1.1 s.
        Assert.True(left.color.a > 0.9f);
        Assert.Equal(0f, Host.Find(Hud + "HitPanel/top").GetComponent<Image>().color.a);
        Host.Wait(1.1f);
        Assert.Equal(0f, left.color.a);
    }

    [Fact]
    public void AtNoHealthThePlayerDiesAndTheRestartButtonBringsHimBackAtASpawnPoint()
    {
        Play();
        int max = Gm.MaxHealth;
        // 1000 is more than any health here, and the label stops at 0 rather than going negative.
        Hit(Me, Bot.playerName, 1000);
        Assert.Equal("0/" + max, Label(Hud + "lblHealth"));
        Assert.False(Gm.character.PlayerMotor.canControl);
        Assert.Equal(1, PlayerPrefs.GetInt("TimesDied"));
        // Dying must leave this step list unchanged.
        Assert.Equal(new[] { 4, 9, 15, 30, 45, 60, 80 }, Helpers.DataCont.stepLists[5]); // the played-time steps as they were
        // The game-over panel only replaces the HUD after a short delay.
        Host.Wait(1.1f);
        Assert.True(Shown(Over));
        Assert.False(Shown(Hud));
        Host.Tap(Over + "/btnRestart");
        Assert.False(Shown(Over));
        Assert.Equal(max + "/" + max, Label(Hud + "lblHealth"));
        Assert.True(Gm.character.PlayerMotor.canControl);
        Vector3 p = Helpers.GetShooter().transform.position;
        // The shooter's x and z must match a grandchild of SpawnPos, such as SpawnPos/red/r1;
        // height is not compared.
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.parent?.parent?.name == "SpawnPos" && t.position.x == p.x && t.position.z == p.z);
    }

    [Fact]
    public void InMultiplayerTheDeadPlayerComesBackByItself()
    {
        Constants.IS_SINGLE_PLAYER = false;
        Constants.DEATHMACH = false;
        try
        {
            Play();
            Host.Tap("DF2Canvas_Game/pnlWarning/btnChooseTeam");
            Host.Tap("DF2Canvas_Game/pnlTeam/btnRedTeam");
            Host.Wait(3);
            CharConnector bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI);
            Me.myAttacker = bot.name;
            // The third argument is the attacker's network view id as a string.
            Me.JustHited(50, 4, bot.GetComponent<NetworkView>().viewID.ToString());
            Assert.Equal(Gm.MaxHealth - 50 + "/" + Gm.MaxHealth, Label(Hud + "lblHealth"));
            Assert.DoesNotContain(Host.Logs, l => l.StartsWith("ERROR: System.NullReference"));
            Me.JustHited(1000, 4, bot.GetComponent<NetworkView>().viewID.ToString());
            Assert.True(Gm.iAmDead);
            // In multiplayer there is no game-over panel: within two seconds the player is alive
            // again at full health.
            Host.Wait(2);
            Assert.False(Gm.iAmDead);
            Assert.False(Shown(Over));
            Assert.Equal(Gm.MaxHealth, Me.Health);
        }
        finally { Boot.Modes(); }
    }

    [Fact]
    public void AKilledBotDropsAPickupAndPickupsGiveTheirGoodOrGoAway()
    {
        Play();
        Shop shop = Object.FindObjectOfType<Shop>();
        int coins = shop.Coins;
        HealthAndDamage bot = Bot;
        // The player is hurt first so that the health pickup's refill to MaxHealth can be seen.
        Hit(Me, bot.playerName, 100);
        // The gun's ammo maximum is read before the pickups so that the increase can be compared.
        int ammo = GunDefinition.FindMyByID(Gm.GunSelected.ID).BulletsMax;
        // A three-second lifetime for unclaimed pickups lets the second drop's expiry be seen
        // after 3.1 s.
        Constants.SUPPLEMENT_DEACTIVATION_TIME = 3f;
        try
        {
            Hit(bot, Me.playerName, 1000);
            // A kill drops exactly one active pickup.
            Supplement drop = Object.FindObjectsOfType<Supplement>().Single(s => s.gameObject.activeInHierarchy);
            // The other two kinds from their pools, at the same spot, then the player walks in.
            foreach (CollectableSuplements c in Gm.collSuplementsList.Where(c => c.Id != drop.baseID))
            {
                // Each pooled pickup is moved onto the drop before it is activated, so a single
                // walk-in collects all three.
                GameObject go = Gm.GetAvailableSupplement(c.Name);
                go.transform.position = drop.transform.position;
                go.SetActive(true);
            }
            Helpers.GetShooter().transform.position = drop.transform.position;
            // Two steps let the triggers fire.
            Host.Step(2);
            Assert.DoesNotContain(Object.FindObjectsOfType<Supplement>(), s => s.gameObject.activeInHierarchy);
            Assert.Equal(coins + 1, shop.Coins);
            Assert.Contains(Object.FindObjectsOfType<AudioSource>(), a => a.clip != null && a.clip.name == "CoinCollect");
            Assert.Equal(Gm.MaxHealth, Me.Health);
            Assert.True(GunDefinition.FindMyByID(Gm.GunSelected.ID).BulletsMax > ammo);

            // This second drop is left alone and must have expired by the end.
            Host.Wait(2);
            Hit(bot, Me.playerName, 1000);
            drop = Object.FindObjectsOfType<Supplement>().Single(s => s.gameObject.activeInHierarchy);
            Host.Wait(3.1f);
            Assert.False(drop.gameObject.activeInHierarchy);
        }
        finally { Boot.Modes(); }
    }

    [Fact]
    public void AFoundSecretSpotGrantsAnAchievementThatPopsUpAndIsKeptAfterARestart()
    {
        Play();
        const string Pop = "DF2Canvas_Game/pnlDisplayAchievements/sldAchievement", Txt = Pop + "/Fill Area/Fill/pnlAchievementSldDisplay/";
        // Both secret spots start unfound; after one is found and the game restarts with its prefs
        // kept, only one finder is left.
        Assert.Equal(2, Object.FindObjectsOfType<SecretsFinder>().Length);
        Helpers.GetShooter().transform.position = GameObject.FindGameObjectsWithTag("SecretPlace")[0].transform.position;
        Host.Wait(0.5f);
        Assert.True(Host.Find(Pop).GetComponent<Slider>().value > 0);
        Assert.Equal("China Secrets", Label(Txt + "txtName"));
        Assert.Equal("Find 1 secret spots on China", Label(Txt + "txtDescription"));
        Assert.Equal("10", Label(Txt + "imgPoints/Text"));

        Play(false);
        Assert.Single(Object.FindObjectsOfType<SecretsFinder>());
    }

    [Fact]
    public void AfterTheGameOverTheBackButtonGoesToTheMenuKeepingCoinsAndProgress()
    {
        Play();
        int coins = Object.FindObjectOfType<Shop>().Coins;
        Hit(Me, Bot.playerName, 1000);
        Host.Wait(1.1f);
        // Host.Look lists each label as "path/Text: text".
        Assert.Contains(Over + "/btnMainMenu/Text: Main menu", Host.Look());
        Host.Tap(Over + "/btnMainMenu");
        Host.Step(2);
        // Level 0 is the menu scene.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("TimesDied"));
        Assert.True(PlayerPrefs.HasKey("Achievements"));
    }
}
