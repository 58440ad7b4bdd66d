/*
 * Tests weapons in matches on level 1. It covers body and head hits, bullet holes and held fire,
 * sword bolts, reloading and running dry, and quick-bar selection with saved slot order. It also
 * covers the sniper scope and thrown weapons that blast where they land. Match buys the named guns
 * in the menu with 500 coins and clears the cached data and gun list. It then starts the level, so
 * the quick bar comes from what was saved. Tests that change mode flags restore them through
 * Boot.Modes in finally, since these statics outlive a test.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponsTests
{
    const string Hud = "DF2Canvas_Game/pnlHud/", Fire = Hud + "btnAttack";
    /// <summary>
    /// Both are looked up on every access, so they stay valid after Match restarts the level.
    /// </summary>
    static GameManager Gm => Object.FindObjectOfType<GameManager>();
    static Transform Me => Helpers.GetShooter().transform;
    static string Label(string path) => Host.Find(Hud + path).GetComponent<Text>().text;

    // Buys the guns in the menu, then plays map 1 with the quick bar they fill.
    static void Match(params string[] buy)
    {
        Boot.Fresh(-1);
        Host.Start(0);
        // Coins are set once the menu has loaded, so the buy taps below can afford the guns.
        PlayerPrefs.SetInt("Coins", 500);
        foreach (string gun in buy) Host.Tap("Canvas/pnlGuns/GunsGrid/" + gun + "/btnBuy");
        Helpers.DataCont = null;
        GunDefinition.allMyGuns = null;
        Host.Start(1);
        // Three seconds let the player spawn before the test acts.
        Host.Wait(3);
    }

    // Single player is everyone against everyone: GameManager.Shoot damages another fighter only under DEATHMACH.
    [Fact]
    public void TheSelectedGunHitsBodyAndHeadLeavesHolesAndFiresWhileHeld()
    {
        Constants.DEATHMACH = true;
        try
        {
            Match("Glock");
            // Slot Three holds the bought Glock in this setup.
            Host.Tap(Hud + "QuickBar/Three");
            GunClass glock = Gm.GunSelected;
            Assert.Equal("Glock", glock.NameStatic);
            HealthAndDamage bot = GameObject.FindGameObjectsWithTag("Player").First(g => g.transform != Me).GetComponent<HealthAndDamage>();
            int hp = bot.Health;
            bot.transform.position = Me.position + Me.forward * 20; // across the generator's trigger zone, which stops no shot
            Host.Tap(Fire);
            // One body hit takes exactly Damage, and one round leaves the clip.
            Assert.Equal(hp - glock.Damage, bot.Health);
            Assert.Equal(glock.BulletsInClip - 1 + "/" + glock.BulletsMax, Label("lblItemName"));

            bot.transform.position = Me.position + Me.forward * 6 - Vector3.up * 0.4f;
            Host.Tap(Fire);
            // Placed 6 ahead and 0.4 lower, the bot is hit in the head for (int)(Damage * 1.3):
            // Damage 20 would give 26.
            Assert.Equal(hp - glock.Damage - (int)(glock.Damage * 1.3f), bot.Health);
            Assert.Equal("Head Shot! " + bot.name, Label("QuestPicoka/Text"));

            Host.Tap(Hud + "QuickBar/First");
            hp = bot.Health;
            bot.transform.position = Me.position + Me.forward * 1.5f;
            Host.Tap(Fire);
            // Slot First is the fist, whose swing reaches a bot 1.5 units ahead.
            Assert.Equal(hp - Gm.GunSelected.Damage, bot.Health); // the fist's swing
            Host.Tap(Hud + "QuickBar/Three");

            bot.transform.position = Me.position - Me.forward * 20;
            // With the bot behind and the view pitched down, held fire goes into the floor.
            Host.Drag(Hud + "LookArea", 0, -100);
            Host.Press(Fire);
            Host.Wait(1);
            Host.Release(Fire);
            Host.Wait(1);
            // 6 rounds are gone in all: the two earlier shots plus four while the button was held.
            Assert.Equal(glock.BulletsInClip - 6 + "/" + glock.BulletsMax, Label("lblItemName"));
            // A hole must sit about 0.01 above height 0, just over the floor.
            Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "BulletHole(Clone)" && Mathf.Abs(t.position.y - 0.01f) < 0.001f);

            // The Ice and Thunder swords' bolts strike a fighter in reach twice a swing, alone and over the network.
            foreach (bool single in new[] { true, false })
            {
                Constants.IS_SINGLE_PLAYER = single;
                // No guns are bought; the swords are put in hand by their IDs.
                Match();
                if (!single)
                {
                    Host.Tap("DF2Canvas_Game/pnlWarning/btnChooseTeam");
                    Host.Tap("DF2Canvas_Game/pnlTeam/btnRedTeam");
                    Host.Wait(4); // the server's bots join 1 to 3 s apart
                }
                bot = GameObject.FindGameObjectsWithTag("Player").First(g => g.transform != Me).GetComponent<HealthAndDamage>();
                foreach (int sword in new[] { 86, 87 })
                {
                    // GetWeaponById searches the active guns, so the sword need not be on the
                    // quick bar.
                    Gm.GunSelected = Gm.GetActiveGuns().GetWeaponById(sword);
                    hp = bot.Health;
                    bot.transform.position = Me.position + Me.forward * 5;
                    Host.Tap(Fire);
                    Host.Wait(1);
                    // Two bolts per swing take twice the sword's Damage.
                    Assert.Equal(hp - 2 * Gm.GunSelected.Damage, bot.Health);
                }
            }
        }
        finally { Boot.Modes(); }
    }

    [Fact]
    public void ReloadRefillsFromTheReserveAndAnEmptyGunHandsOverToTheNextSlot()
    {
        Match("Glock");
        Host.Tap(Hud + "QuickBar/Three");
        Host.Tap(Fire);
        Host.Tap(Fire);
        Host.Tap(Hud + "btnReload");
        Assert.Equal("RELOADING", Label("lblItemName"));
        Host.Wait(0.5f);
        // After two shots and half a second of reloading, the label reads 13/11.
        Assert.Equal("13/11", Label("lblItemName"));

        Host.Press(Fire);
        Host.Wait(4);
        Assert.Equal("RELOADING", Label("lblItemName"));
        Host.Wait(0.5f);
        Host.Release(Fire);
        // Holding fire through the clip triggers a reload that moves the last 11 rounds in,
        // leaving the reserve at 0.
        Assert.Equal("11/0", Label("lblItemName"));

        Host.Press(Fire);
        Host.Wait(4);
        Host.Release(Fire);
        // Running dry with no reserve puts the gun from slot Four in hand.
        Assert.Equal(Host.Find(Hud + "QuickBar/Four").GetComponent<InventoryItem>().WeaponIndex, Gm.GunSelected.ID);
    }

    [Fact]
    public void ASlotPutsItsGunInHandWithItsSoundAndDraggedSlotsAreKept()
    {
        Match();
        Host.Tap(Hud + "QuickBar/Eight");
        Host.Tap(Fire); // the first shot hands WeaponAudio its camera; from then on a switch loads the gun's sound
        Host.Tap(Hud + "QuickBar/First");
        Assert.Equal("Fist", Gm.GunSelected.NameStatic);
        Transform hand = Gm.character.weaponPosFPS.transform;
        Assert.True(hand.Find("Fist").gameObject.activeSelf);
        Assert.False(hand.Find("Shuriken").gameObject.activeSelf);
        // The shooter's AudioSource now holds the fist's sound.
        Assert.Equal("Fist", Me.GetComponent<AudioSource>().clip.name);

        int four = Host.Find(Hud + "QuickBar/Four").GetComponent<InventoryItem>().WeaponIndex;
        // Four is dropped over nothing and must keep its gun; Two dragged to the right must end up
        // empty, with its gun in Three.
        Host.Drag(Hud + "QuickBar/Four", 0, -300); // let go over nothing
        Host.Drag(Hud + "QuickBar/Two", 60, 0);
        Host.Press(Hud + "QuickBar/Four"); // picked up and let go over itself
        // OnDrop(null) on the slot itself stands for letting go over the same slot.
        Host.Find(Hud + "QuickBar/Four").GetComponent<InventoryItem>().OnDrop(null);
        Host.Release(Hud + "QuickBar/Four");
        // Clearing the cached data makes the slots load back from what was saved.
        Helpers.DataCont = null;
        GunDefinition.allMyGuns = null;
        Host.Start(1);
        Host.Step();
        Assert.Equal(-1, Host.Find(Hud + "QuickBar/Two").GetComponent<InventoryItem>().WeaponIndex);
        Assert.Equal(1, Host.Find(Hud + "QuickBar/Three").GetComponent<InventoryItem>().WeaponIndex);
        Host.Tap(Hud + "QuickBar/Four");
        Assert.Equal(four, Gm.GunSelected.ID);
        Host.Tap(Hud + "QuickBar/Three");
        Assert.Equal(1, Gm.GunSelected.ID);
        // The slot is given the first gun that is not unlocked; tapping it must leave gun 1 in
        // hand.
        Host.Find(Hud + "QuickBar/Two").GetComponent<InventoryItem>().WeaponIndex = GunDefinition.allMyGuns.First(g => !g.Unlocked).ID; // a saved slot with a gun not owned
        Host.Tap(Hud + "QuickBar/Two");
        Assert.Equal(1, Gm.GunSelected.ID);
    }

    [Fact]
    public void TheSniperButtonTogglesTheScope()
    {
        Match("AWP");
        Host.Tap(Hud + "QuickBar/Nine");
        Camera cam = Helpers.GetMainCameraGO().GetComponent<Camera>();
        Host.Tap(Hud + "btnSniper");
        // Scope on: field of view 20, sniper overlay shown and crosshair hidden. Tapping again
        // returns to 60 and hides the overlay.
        Assert.Equal(20f, cam.fieldOfView);
        Assert.True(Gm.sniper.gameObject.activeSelf);
        Assert.False(Gm.cross.gameObject.activeSelf);
        Host.Tap(Hud + "btnSniper");
        Assert.Equal(60f, cam.fieldOfView);
        Assert.False(Gm.sniper.gameObject.activeSelf);
    }

    [Fact]
    public void AThrownShurikenOrDynamiteBlastsWhereItLandsAndHurtsAMonsterInRange()
    {
        // HUNTER is a shared static and is restored in finally.
        Constants.HUNTER = true;
        try
        {
            Match();
            Me.position = Host.Find("EnemyGenerator/spot3").transform.position;
            Host.Step();
            // The test expects a monster to exist once the player stands at spot3 for a frame.
            EnemyHp monster = Object.FindObjectOfType<EnemyHp>();
            Host.Tap(Hud + "QuickBar/Eight");
            monster.transform.position = Me.position + Me.forward * 4;
            Host.Tap(Fire);
            Transform shuriken = Object.FindObjectOfType<BombPool>().transform.GetChild(0);
            float z = shuriken.position.z;
            Host.Step();
            // The shuriken is the pool's first child, and one frame must carry it more than 0.1
            // forward along z.
            Assert.True(shuriken.position.z > z + 0.1f);
            Host.Wait(0.5f);
            Assert.False(shuriken.gameObject.activeSelf);
            // Within 0.5 s it is back off, and the monster, starting at 100 health, has lost the
            // shuriken's Damage.
            Assert.Equal(100 - Gm.GunSelected.Damage, monster.Health);

            // Over the network, a dynamite (owned, off the quick bar) blasts where it lands: on the monster, or on the floor.
            Constants.IS_SINGLE_PLAYER = false;
            Match();
            Host.Tap("DF2Canvas_Game/pnlWarning/btnChooseTeam");
            Host.Tap("DF2Canvas_Game/pnlTeam/btnRedTeam");
            Me.position = Host.Find("EnemyGenerator/spot3").transform.position;
            Host.Step();
            monster = Object.FindObjectOfType<EnemyHp>();
            Gm.GunSelected = Gm.GetActiveGuns().GetWeaponById(91);
            int hp = monster.Health;
            monster.transform.position = Me.position + Me.forward * 4;
            Host.Tap(Fire);
            Host.Wait(0.5f);
            // The dynamite thrown at the monster 4 ahead takes exactly its Damage.
            Assert.Equal(hp - Gm.GunSelected.Damage, monster.Health);
            monster.transform.position = Me.position - Me.forward * 10;
            Host.Tap(Fire);
            // The last child of the pool is taken as the dynamite just thrown.
            Transform tnt = Object.FindObjectOfType<BombPool>().transform.Cast<Transform>().Last();
            Host.Wait(1);
            Assert.False(tnt.gameObject.activeSelf);
            // With the monster moved behind, the blast happens on the floor: the dynamite ends off
            // at a height of about 0.1.
            Assert.Equal(0.1f, tnt.position.y, 0.01f);
        }
        finally { Boot.Modes(); }
    }
}
