using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemiesTests
{
    const string Hud = "DF2Canvas_Game/pnlHud/";
    static string Label(string name) => Host.Find(Hud + name).GetComponent<Text>().text;
    static Transform Player => Helpers.GetShooter().transform;
    static CharConnector Bot => Object.FindObjectsOfType<CharConnector>().First(c => c.isAI);
    static float Flat(Vector3 a, Vector3 b) => Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));

    // A network map with the player on the red team; the generator's monsters narrowed to one kind, if named.
    static void JoinRedTeamOnline(string onlyMonster)
    {
        Boot.Fresh(1);
        if (onlyMonster != null) ((Characters)Resources.Load("charactersData")).allMonstersAvailable.RemoveAll(m => m.Name != onlyMonster);
        Host.Wait(1);
        Host.Tap("DF2Canvas_Game/pnlWarning/btnChooseTeam");
        Host.Tap("DF2Canvas_Game/pnlTeam/btnRedTeam");
    }

    // A chasing bot runs straight at the point it picked near its target, not at a new one each frame.
    static void RunsStraight(CharConnector bot)
    {
        Vector3 from = bot.transform.position, step = Vector3.zero;
        for (int i = 0; i < 20; i++)
        {
            Host.Step();
            Vector3 now = bot.transform.position - from;
            from = bot.transform.position;
            if (i > 3) Assert.True(Vector3.Angle(step, now) < 1);
            step = now;
        }
    }

    [Fact]
    public void BotSpawnsNamedAndArmedChasesAndShootsThePlayer()
    {
        Boot.Fresh(1);
        CharConnector bot = Bot;
        Assert.IsType<SurvivalPlayer>(bot.AnimCtrl);
        Assert.Equal(bot.hDamage.playerName, bot.name);
        Assert.DoesNotContain(bot.name, Object.FindObjectOfType<EnemyGenerator>().enemyNames);
        Assert.Contains(new[] { "SpawnPos/red/r1", "SpawnPos/blue/b1" }, p => Flat(Host.Find(p).transform.position, bot.transform.position) < 0.5f);
        Assert.True(bot.weaponPos.transform.Find(bot.gunSelected.NameStatic).gameObject.activeSelf);
        string full = Label("lblHealth");

        Player.position = new Vector3(0, 1, 14);
        float far = Flat(Player.position, bot.transform.position);
        RunsStraight(bot);
        Host.Wait(1);
        Assert.True(Flat(Player.position, bot.transform.position) < far - 2);
        Assert.Equal(Player.position.y, bot.transform.position.y, 0.05f);
        Host.Wait(4);
        Assert.NotEqual(full, Label("lblHealth"));
    }

    // Close in, a bot's melee weapon (weapons[0], its knife slot) hits at its melee animation's event.
    [Fact]
    public void BotMeleesThePlayerWithinMeleeRange()
    {
        Boot.Fresh(1);
        CharConnector bot = Bot;
        ((SurvivalPlayer)bot.AnimCtrl).ChangeWeapon(bot.weapons[0]);
        Assert.Equal(10, bot.gunSelected.Type);
        HealthAndDamage me = Player.GetComponent<HealthAndDamage>();
        for (int i = 0; i < 8; i++)
        {
            Player.position = bot.transform.position + bot.transform.forward * 2;
            Host.Wait(0.25f);
        }
        Assert.True(me.Health < me.MaxHealth);
    }

    // Single player pits everyone against everyone: its damage (GameManager.Shoot) and retargeting sit under DEATHMACH.
    [Fact]
    public void KilledBotIsHiddenCountedForItsShooterAndRespawnsHunting()
    {
        Constants.DEATHMACH = true;
        try
        {
            Boot.Fresh(1);
            CharConnector bot = Bot;
            HealthAndDamage hd = bot.hDamage;
            int kills = PlayerPrefs.GetInt("allEnemiesKills");
            hd.myAttacker = Player.name;
            hd.JustHitedSinglePlayer(hd.Health, 1);
            Assert.False(bot.gameObject.activeSelf);
            Assert.Equal(kills + 1, PlayerPrefs.GetInt("allEnemiesKills"));
            Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "RIP(Clone)" && t.position == bot.transform.position);

            Host.Wait(1.6f);
            Assert.True(bot.gameObject.activeSelf);
            Assert.Equal(hd.MaxHealth, hd.Health);
            Assert.Equal(Player, ((SurvivalPlayer)bot.AnimCtrl).Player);
        }
        finally { Boot.Modes(); }
    }

    // Walking into the generator's trigger sends a pooled monster out; it bites, and its death counts on the HUD.
    [Fact]
    public void HunterMonsterComesAtThePlayerAndItsKillCounts()
    {
        Constants.HUNTER = true;
        try
        {
            Boot.Fresh(1);
            Player.position = Host.Find("EnemyGenerator/spot3").transform.position;
            Host.Step(2);
            EnemyHp monster = Object.FindObjectOfType<EnemyHp>();
            string full = Label("lblHealth");
            for (int i = 0; i < 80 && Flat(Player.position, monster.transform.position) > 2.5f; i++) Host.Wait(0.1f);
            Host.Wait(1.1f);
            Assert.True(Flat(Player.position, monster.transform.position) < 2.5f);
            Assert.NotEqual(full, Label("lblHealth"));

            monster.SendMessage("GetDamaged", 100, SendMessageOptions.DontRequireReceiver);
            Host.Wait(1.2f);
            Assert.Equal("1", Label("lblMonstersKilled"));
            Assert.False(monster.gameObject.activeSelf);

            // Over the network the generator spawns charactersData's monsters (here only the Bear): it bites the player near it again and again, and drops its loot when killed.
            Constants.IS_SINGLE_PLAYER = false;
            JoinRedTeamOnline("Bear");
            Host.Wait(7);
            CharConnector bear = Object.FindObjectsOfType<CharConnector>().First(c => c.isMonster);
            Assert.IsType<Bear>(bear.AnimCtrl);
            HealthAndDamage me = Player.GetComponent<HealthAndDamage>();
            int bitten = me.Health;
            Assert.True(bitten < me.MaxHealth);
            Host.Wait(2.1f);
            Assert.True(me.Health < bitten);
            bear.hDamage.myAttacker = Player.name;
            bear.hDamage.JustHited(bear.hDamage.Health, 0, Helpers.NetViewID);
            Assert.True(bear.myLoot.gameObject.activeSelf);

            // A guard bot carries no loot (only a dead monster's is picked up): it comes back after each death, each kill counted.
            CharConnector guard = null;
            for (int i = 0; i < 12 && guard == null; i++)
            {
                Object.FindObjectOfType<EnemyGenerator>().SpawnAIPlayer();
                guard = Object.FindObjectsOfType<CharConnector>().FirstOrDefault(c => c.isAI && c.character.isCharacter && c.character.Name == "Guard");
            }
            PlayerDatabase db = Object.FindObjectOfType<PlayerDatabase>();
            int kills = db.GetMyKills();
            for (int death = 0; death < 2; death++)
            {
                guard.hDamage.myAttacker = Player.name;
                guard.hDamage.JustHited(guard.hDamage.Health, 0, Helpers.NetViewID);
                Host.Wait(2);
                Assert.False(guard.hDamage.destroyed);
            }
            Assert.Equal(kills + 2, db.GetMyKills());
            Assert.Equal(bear.myLoot, Assert.Single(Object.FindObjectOfType<GameManager>().lootList.Values));
        }
        finally { Boot.Modes(); }
    }

    // The dinosaurs hunt like the bear; raptors come as a pack of four.
    [Fact]
    public void RaptorPackHuntsThePlayer()
    {
        Constants.IS_SINGLE_PLAYER = false;
        Constants.HUNTER = true;
        try
        {
            JoinRedTeamOnline("Raptor");
            Host.Wait(7);
            var pack = Object.FindObjectsOfType<CharConnector>().Where(c => c.isMonster).ToList();
            Assert.Equal(4, pack.Count);
            Assert.All(pack, r => Assert.IsType<Raptor>(r.AnimCtrl));
            Assert.True(Player.GetComponent<HealthAndDamage>().Health < Player.GetComponent<HealthAndDamage>().MaxHealth);
        }
        finally { Boot.Modes(); }
    }

    // A bear or deer picks its prey among fighters tagged "Player" only: a left fighter (tagged "Respawn") listed before them is passed over.
    [Fact]
    public void MonstersPickOnlyPlayerTaggedPrey()
    {
        Constants.IS_SINGLE_PLAYER = false;
        Constants.HUNTER = true;
        try
        {
            foreach (string kind in new[] { "Bear", "Deer" })
            {
                JoinRedTeamOnline(kind);
                Host.Wait(2.6f);
                Player.position = new Vector3(0, 1, -60);
                CharConnector monster = Object.FindObjectsOfType<CharConnector>().First(c => c.isMonster);
                EnemyGenerator eg = Object.FindObjectOfType<EnemyGenerator>();
                eg.SpawnAIPlayer();
                eg.SpawnAIPlayer();
                CharConnector[] bots = Object.FindObjectsOfType<CharConnector>().Where(c => c.isAI && !c.isMonster).ToArray();
                bots[0].StopMonsterCharacter();
                for (int i = 0; i < 240; i++)
                {
                    bots[0].transform.position = new Vector3(3, 1, 0);
                    bots[1].transform.position = new Vector3(-8, 1, 0);
                    Host.Step(1);
                }
                if (kind == "Bear") Assert.True(bots[1].hDamage.Health < bots[1].hDamage.MaxHealth && bots[0].hDamage.Health == bots[0].hDamage.MaxHealth);
                else
                {
                    // Its prey within 4 m, the deer keeps to its attack state (4) and kicks.
                    Assert.True(monster.transform.position.x > 1);
                    for (int i = 0; i < 120; i++)
                    {
                        bots[1].transform.position = monster.transform.position + new Vector3(2, 0, 0);
                        Host.Step(1);
                    }
                    Assert.True(bots[1].hDamage.Health < bots[1].hDamage.MaxHealth);
                }
            }
        }
        finally { Boot.Modes(); }
    }

    // Over the network a bot (AnimationController) chases straight too, and its thunder sword (El_Ice) casts once and then cools down for 3 s or more: one cast's two strikes in 2 s.
    [Fact]
    public void NetworkBotChasesStraightAndItsThunderSwordCastsOnceThenCoolsDown()
    {
        Constants.IS_SINGLE_PLAYER = false;
        try
        {
            JoinRedTeamOnline(null);
            Host.Wait(4);
            CharConnector bot = Object.FindObjectsOfType<CharConnector>().First(c => c.isAI && c.AnimCtrl is AnimationController);
            Player.position = bot.transform.position + bot.transform.forward * 30;
            RunsStraight(bot);
            GunClass sword = Object.FindObjectOfType<GameManager>().GetActiveGuns().GetWeaponById(86);
            bot.ChangeWeapon(sword);
            HealthAndDamage me = Player.GetComponent<HealthAndDamage>();
            int health = me.Health;
            for (int i = 0; i < 60; i++)
            {
                Player.position = bot.transform.position + bot.transform.forward * 3;
                ((AnimationController)bot.AnimCtrl).Attack(); // as its Shoot state does each frame
                Host.Step();
            }
            Assert.Equal(health - 2 * sword.Damage, me.Health);
        }
        finally { Boot.Modes(); }
    }

    // Over the network a Guard bot runs GuardMecanim: it guards the first fighter tagged "Player" (here the local player).
    [Fact]
    public void GuardFollowsItsFighterAndItsHitTurnsThePairOnTheVictim()
    {
        Constants.IS_SINGLE_PLAYER = false;
        try
        {
            JoinRedTeamOnline(null);
            Host.Wait(1);
            EnemyGenerator eg = Object.FindObjectOfType<EnemyGenerator>();
            CharConnector me = Player.GetComponent<CharConnector>(), victim = null;
            GuardMecanim guard = null;
            for (int i = 0; i < 8 && victim == null; i++)
            {
                CharConnector[] before = Object.FindObjectsOfType<CharConnector>();
                eg.SpawnAIPlayer();
                guard = me.MyGuardCharConnector ? (GuardMecanim)me.MyGuardCharConnector.AnimCtrl : null;
                victim = guard ? Object.FindObjectsOfType<CharConnector>().Except(before).FirstOrDefault(c => c.isAI && c.hDamage.myTeam != guard.GetComponent<HealthAndDamage>().myTeam) : null;
            }
            Assert.Equal(Player, guard.GuardingTarget);

            // The victim has just spawned: the server listed it after its HealthAndDamage looked itself up.
            guard.Player = victim.transform;
            int health = victim.hDamage.Health;
            guard.HitEnemy();
            Assert.True(victim.hDamage.Health < health);
            Assert.Equal(victim.transform, ((AnimationController)me.AnimCtrl).Player);

            Player.position = guard.transform.position + new Vector3(10, 0, 0);
            Host.Wait(4);
            Assert.True(Flat(Player.position, guard.transform.position) < 4.5f);

            // Back from a death the guard hunts: it turns on its enemy, not on its fighter (north), never takes its fighter (then in front) for an enemy, and its run shows.
            HealthAndDamage gh = guard.GetComponent<HealthAndDamage>();
            gh.myAttacker = victim.name;
            gh.JustHited(gh.Health, 0, Helpers.NetViewID);
            Host.Wait(2);
            guard.Player = victim.transform;
            Vector3 g0 = guard.transform.position;
            for (int i = 0; i < 120; i++)
            {
                victim.transform.position = g0 + new Vector3(15, 0, 0);
                Player.position = i < 60 ? g0 + new Vector3(0, 0, 6) : guard.transform.position + new Vector3(3, 0, 0);
                Host.Step(1);
                Assert.NotEqual(Player, guard.Player);
                if (i == 59) Assert.True(Vector3.Angle(guard.transform.forward, new Vector3(15, 0, 0)) < 20);
            }
            Assert.True(guard.anim.GetBool("move"));
        }
        finally { Boot.Modes(); }
    }
}
