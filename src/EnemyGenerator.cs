/*
 * Spawns AI opponents into the match. Awake collects the child transforms as spawn spots and loads
 * the Characters asset. Start finds the GameManager and, in single player, launches the
 * SpawnMonsters coroutine. That coroutine either releases one bot per interval (single player) or
 * runs several networked rounds, each choosing a character or monster by the Constants flags,
 * balancing teams and instantiating over the network. SpawnAIPlayer and SpawnMonsterAndDino
 * configure each new CharConnector and HealthAndDamage, add it to the enemies list and, when
 * networked, register it with the PlayerDatabase. SpawnMonster is a separate pooled-monster path
 * driven by Spawning and by trigger volumes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyGenerator : MonoBehaviour
{
    private GameManager gManager;
    private PlayerDatabase pDatabase;

    /// <summary>
    /// Rebuilt in Awake from this object's direct children, so any values assigned in the inspector
    /// are replaced; the order of the children is the order of the spots.
    /// </summary>
    public List<Transform> spawningSpots;

    /// <summary>
    /// Display names for networked bots; SpawnAIPlayer removes each name it hands out, so no two
    /// bots from this generator get the same name.
    /// </summary>
    public List<string> enemyNames = new List<string>
    {"dreamora", "Come to PAPA", "RoKeY(-)", "@echo", "FOUL!", "Dont Make Me Sad =(", "H2O", "SMASH!!!", "VerteX l",
        "MACK", "ivo", "No Swear", "SpawN?", "NFINITY O_o", "nemesis", "DonT KnoW", "aNg3l oF DeAtH", "Cs-SuperHero Mod",
        "WarCraft3Ft", "Blood", "Sh!va'", "P!!ubuziLLa", "chd", "lOl", "AnDrEw Is KoReAn", "a", "G-SnAKe", "Donkey>>Punch",
        "TheDevilQQ", "Emokid", "ScOrPiOn", "HunteR", "s!gMa", "-StRanger", "++)( S_O_N_Y )(++", ">>BlooD>[~]<RabbiT<<",
        "I", ">>>", "$$$S$$$", "NoKiA", "DR.TNT.", "Scooby Doo", "cRaZy|TaLiBaN [fRoM] fK cAiR*", "AK_47 BEST", "sPe3d^oN.",
        "Da_buZZ", "^GangBang^", "S1mp|3^oN", "hellboy", "GuessWho", "<My mOu*Se In Ur* ASSSssss>>", "*AcL* Lolita(mQ", "Ap0c@lips3",
        "|cLaSs| ruB Za noOb ;x", "B3L3A", "<3 deEA ;x", "John", "Steph", "ion_ bobes_ErAsEr ", "[No-MyaC]No Swear ", "[G.H.O.S.T.]>>> " , "sLice.", "- wHaT !?",
        "GooDL|k3", "d0d0 ;x", "Spy^", "D3XT3R","virus", "TheBlaDe", "adr3naL!n*a3riOn", "|DoM!n4T3|Ir3zIsT!B!L", "Miles", "B", "Destoyer", "killer",
        "stampylongnose","CaptainSparklez","BajanCanadian","Skydoesminecraft","TheDiamondMinecart\u200E","iBallisticSquid\u200E","JeromeASF","Turner","SSundee","PopularMMOs\u200E","Tobuscus","akaMe"};

    private Vector3 spawningSpot = Vector3.zero;

    /// <summary>
    /// Holds every CharConnector created by SpawnAIPlayer or SpawnMonsterAndDino, so
    /// TellEnemiesIArived can reach all of them; entries are only ever added here.
    /// </summary>
    private List<CharConnector> enemies = new List<CharConnector>();
    /// <summary>
    /// Source of the character and monster lists that every spawn path draws from.
    /// </summary>
    private Characters chars;
    /// <summary>
    /// Cleared after a hunter-mode monster spawn and set back by TurnOnSpawnMonsterBool 15 to 29
    /// seconds later.
    /// </summary>
    private bool spawnMonster = true;
    
    void Awake()
    {
        spawningSpots = new List<Transform>();

        for (int i=0;i<transform.childCount;i++)
        {
            spawningSpots.Add(transform.GetChild(i));
        }

        // Loaded in Awake so the lists are ready before Start or any spawn call uses them.
        chars = (Characters)Resources.Load("charactersData");
    }

    void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        // In networked mode nothing starts here; spawning begins only when SpawnMonstersAsync is
        // called.
        if (Constants.IS_SINGLE_PLAYER)
        {
            SpawnMonstersAsync();
        }
    }


    /// <summary>
    /// Coroutine that drives all timed spawning; the branch depends on IS_SINGLE_PLAYER, and every
    /// networked round re-checks whether the game has finished before it spawns.
    /// </summary>
    public IEnumerator SpawnMonsters()
    {
        var spawningSpotNumber = 0;

        // The coroutine can be started before Start has run, so the GameManager is looked up again
        // here if it is still missing.
        if (gManager == null)
        {
            gManager = FindObjectOfType(typeof(GameManager)) as GameManager;    
        }

        if (Constants.IS_SINGLE_PLAYER)
        {
            for (int i = 0; i < Constants.NUMBER_OF_ENEMIES; i++)
            {
                SpawnAIPlayer();
                // Integer Random.Range excludes the max, so the wait is 10 to 19 whole seconds;
                // the first bot appears at once and each later one follows after that wait.
                var waitSeconds = Random.Range(10, 20);
                yield return new WaitForSeconds(waitSeconds);
                spawningSpotNumber++;
            }
        }
        else
        {
            
            int spawnRounds;

            spawnRounds = Random.Range(Constants.NUMBER_OF_ENEMIES-2, Constants.NUMBER_OF_ENEMIES+1);
            if (spawnRounds < 2)
            {
                spawnRounds = 3;
            }
            else if (spawnRounds > 10)
            {
                spawnRounds = 10;
            }

            // Integer range with an exclusive max, so 5, 6 or 7 rounds run.
            spawnRounds = Random.Range(5, 8);

            for (int i = 0; i < spawnRounds; i++)
            {
                // Drawn before the finished check and applied at the end of the round, so rounds
                // after the game ends still wait out their time without spawning.
                float randomWaitTime = Random.Range(3.0f, 20.0f);
                if (!gManager.IsGameFinished)
                {
                    // Extra 1 to 3 second delay before each spawn inside a round.
                    yield return new WaitForSeconds(Random.Range(1.0f, 3.0f));
                    
                    CharacterData charData;
                    GameObject prefab;
                    
                    // With MORE_CHARACTERS set, HUNTER picks uniformly from the available
                    // monsters; otherwise the pick is uniform over the available characters.
                    if (Constants.MORE_CHARACTERS)
                    {
                        if (Constants.HUNTER)
                        {
                            int characterIndex = Random.Range(0, chars.allMonstersAvailable.Count);
                            charData = chars.allMonstersAvailable[characterIndex];
                            prefab = (GameObject)Resources.Load("Characters/InGame/" + chars.allMonstersAvailable[characterIndex].PrefabPath, typeof(GameObject));
                        }
                        else
                        {
                            int characterIndex = Random.Range(0, chars.allCharactersAvailable.Count);
                            charData = chars.allCharactersAvailable[characterIndex];
                            prefab = (GameObject)Resources.Load("Characters/InGame/" + chars.allCharactersAvailable[characterIndex].PrefabPath, typeof(GameObject));
                        }
                    }
                    else if (Constants.HUNTER && !Constants.IS_SINGLE_PLAYER)
                    {
                        // Roughly a 70 percent chance of a monster; the remaining 30 percent spawn
                        // an ordinary AI bot.
                        if (Random.Range(0.0f, 1.0f) > 0.3f)
                        {
                            int characterIndex = Random.Range(0, chars.allMonstersAvailable.Count);
                            charData = chars.allMonstersAvailable[characterIndex];
                            prefab = (GameObject) Resources.Load("Characters/InGame/" + chars.allMonstersAvailable[characterIndex].PrefabPath,
                                typeof (GameObject));
                            
                            spawnMonster = false;
                            var waitSeconds = Random.Range(15, 30);
                            Invoke("TurnOnSpawnMonsterBool", waitSeconds);
                        }
                        else
                        {
                            SpawnAIPlayer();
                            float botWaitTime = Random.Range(3.0f, 6.0f);
                            yield return new WaitForSeconds(botWaitTime);
                            // continue skips the team logic and the round's end wait, so a bot
                            // round lasts only the 1 to 3 second pre-delay plus this 3 to 6 second
                            // wait.
                            continue;
                        }
                    }
                    else 
                    {
                        // Fallback when neither flag applies: a fixed entry, index 4, of the full
                        // character list.
                        charData = chars.allCharacters[4];                        
                        prefab = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));
                    }

                    // Integer range with an exclusive max, so the team is 1 or 2 and serves as the
                    // default when the counts are equal.
                    int team = Random.Range(1, 3);

                    if (!Constants.DEATHMACH)
                    {
                        // Team balancing outside deathmatch: counts of 3 and 2 send the spawn to
                        // team 2, counts of 1 and 4 send it to team 1, and equal counts keep the
                        // random pick.
                        int[] allCount = gManager.GetTeamPlayerCounts();
                        if (allCount[0] > allCount[1])
                        {
                            team = 2;
                        }
                        else if (allCount[0] < allCount[1])
                        {
                            team = 1;
                        }
                    }


                    // Entries that are not characters always go to team 0, overriding the
                    // balancing above.
                    if (!charData.isCharacter)
                    {
                        team = 0;
                    }

                    // Raptors spawn as a pack of four: one at the spawn point plus three offset by
                    // (j,0,j) for j = 1..3, so none shares the leader's position.
                    if (charData.myBehaviour == MyAiBehaviour.Raptor)
                    {
                        // A single spawn position is computed for the whole pack so the offsets
                        // below stay relative to the leader.
                        Vector3 pos = gManager.GetSpawnPosition(team);

                        GameObject gObject =
                            (GameObject) Network.Instantiate(prefab, pos, Quaternion.identity, 1);
                        SpawnMonsterAndDino(gObject, charData, team, charData.ID);

                        for (int j = 0; j < 3; j++)
                        {
                            gObject =
                                (GameObject)
                                    Network.Instantiate(prefab, pos + new Vector3(j + 1, 0, j + 1), Quaternion.identity, 1);
                            SpawnMonsterAndDino(gObject, charData, team, charData.ID);
                        }
                    }
                    else if (Constants.HUNTER)
                    {
                        GameObject gObject = (GameObject)Network.Instantiate(prefab, gManager.GetSpawnPosition(team), Quaternion.identity, 1);
                        SpawnMonsterAndDino(gObject, charData, team, charData.ID);
                    }
                    else           
                    {
                        // This branch spawns through SpawnAIPlayer, which picks its own character
                        // and team instead of the charData and team chosen above.
                        SpawnAIPlayer();
                    }
                }

                yield return new WaitForSeconds(randomWaitTime);
            }
        }
        spawningSpotNumber = 0;
    }

    /// <summary>
    /// Target of an Invoke by method-name string, so renaming this method breaks that call without
    /// a compile error.
    /// </summary>
    private void TurnOnSpawnMonsterBool()
    {
        spawnMonster = true;
    }

    /// <summary>
    /// Started by name, which lets the coroutine be stopped by the same name string.
    /// </summary>
    public void SpawnMonstersAsync()
    {
        StartCoroutine("SpawnMonsters");
    }

    /// <summary>
    /// Schedules one pooled monster 3 seconds later; EnemyHp calls this after a monster returns to
    /// the pool, so each kill is followed by a replacement.
    /// </summary>
    public void Spawning()
    {
        Invoke("SpawnMonster", 3f);
    }

    public void SpawnMonster()
    {
        GameObject monster;
        // Uses the first GameManager monster prefab from the Monsters pool at a randomly chosen
        // spot from the child spawn spots.
        monster = PoolManager.Pools["Monsters"].Spawn(gManager.monsters[0], spawningSpots[Helpers.RandomNumber(0, spawningSpots.Count)].transform.position, Quaternion.identity);

        // The index is bounded by the skinMaterial array, but the material itself is loaded by the
        // name "skin" plus the index, so the resource names must line up with that array's length.
        int skinNo = UnityEngine.Random.Range(0, gManager.skinMaterial.Length);

        // Requires a child named exactly "zombi001" that has a SkinnedMeshRenderer.
        monster.transform.FindChild("zombi001").GetComponent<SkinnedMeshRenderer>().material =
            Resources.Load("avatar i teksture/Materials/skin" + skinNo) as Material;

        // A pooled instance was hidden by TurnOffRenderer when it died, so the renderer is turned
        // back on for reuse.
        monster.GetComponent<EnemyHp>().TurnOnRenderer();
        monster.GetComponent<EnemyHp>().SetProgressBar();

        // Restarts the AI's detection coroutine by name on every spawn, including reused pool
        // instances.
        monster.GetComponent<EnemyAI>().StartCoroutine("ISeeYou");
    }

    /// <summary>
    /// Calls SetShooter on every AI this generator has spawned.
    /// </summary>
    public void TellEnemiesIArived()
    {
        foreach (var enemy in enemies)
        {
            enemy.SetShooter();
        }
    }

    /// <summary>
    /// Creates one AI character, local in single player or networked otherwise; it does nothing
    /// once the game has finished and only logs an error if no characters are available.
    /// </summary>
    public void SpawnAIPlayer()
    {
        if (!gManager.IsGameFinished)
        {
            if (chars.allCharactersAvailable.Count > 0)
            {
                var characterIndex = Random.Range(0, chars.allCharactersAvailable.Count);

                // Builds a new CharacterData from the chosen entry before SetDataForAI adjusts it
                // for AI use.
                CharacterData charData = new CharacterData(chars.allCharactersAvailable[characterIndex]);
                charData.SetDataForAI();

                GameObject prefab;
                prefab = (GameObject)Resources.Load("Characters/InGame/" + charData.PrefabPath, typeof(GameObject));

                int team = Random.Range(1, 3);

                if (!Constants.IS_SINGLE_PLAYER)
                {
                    // The prefab variable is reused to hold the spawned instance from here on.
                    prefab = (GameObject) Network.Instantiate(prefab, gManager.GetSpawnPosition(team), Quaternion.identity, 1);
                }
                else
                {
                    // Single player spawns locally and removes the NetworkView from the new
                    // instance.
                    prefab = Instantiate(prefab, gManager.GetSpawnPosition(team), Quaternion.identity);
                    Destroy(prefab.GetComponent<NetworkView>());
                }
                
                var charConnector = prefab.GetComponent<CharConnector>();

                charConnector.isAI = true;
                charConnector.AwakeFromAbove(gManager, charData,true);
                // The bot's AudioListeners are disabled so they do not compete with the player's
                // listener.
                AudioListener[] listeners = prefab.GetComponentsInChildren<AudioListener>();
                for (int i = 0; i < listeners.Length; i++)
                {
                    listeners[i].enabled = false;
                }
                                        
                // Tracking the bot here lets TellEnemiesIArived reach it later.
                enemies.Add(charConnector);
                
                var hAndD = prefab.GetComponent<HealthAndDamage>();
                hAndD.SetTeam(team);

                // Stays empty in single player; only networked bots draw a name from enemyNames.
                string playerName = string.Empty;
                if (!Constants.IS_SINGLE_PLAYER)
                {
                    var nameIndex = Random.Range(0, enemyNames.Count);
                    playerName = enemyNames[nameIndex];
                    enemyNames.Remove(enemyNames[nameIndex]);
                    hAndD.playerName = playerName;
                    prefab.name = playerName;
                    hAndD.SetNamePlateName();
                }

                // One random index drives both stored skin fields and the material applied below.
                int skinNo = Random.Range(0, gManager.skinMaterial.Length);
                hAndD.skinID = skinNo;
                hAndD.avatarSkin = skinNo;

                charConnector.SetMySkin(gManager.skinMaterial[skinNo]);

                if (!Constants.IS_SINGLE_PLAYER)
                {
                    // The PlayerDatabase is looked up lazily on the object tagged ServerCore and
                    // cached in a field that SpawnMonsterAndDino also uses.
                    if (pDatabase == null)  { pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>(); }

                    bool isMonster = false;

                    // Registers the bot with isMonster set to false; SpawnMonsterAndDino passes
                    // true for the same call.
                    pDatabase.AIPlayer(gManager, prefab, playerName, hAndD.myTeam, skinNo, true, charData.ID, charData.isCharacter, isMonster, string.Empty);
                }
                else
                {
                    charConnector.gManager.RefreshPlayersSinglePlayer();
                }
            }
            else
            {
                Debug.LogError("chars.allCharactersAvailable is EMPTY!!!!");
            }
        }
    }

    /// <summary>
    /// Finishes setting up an already network-instantiated monster: it flags it as AI and monster,
    /// names it, sets its team, registers it with the PlayerDatabase and adds it to the radar.
    /// </summary>
    public void SpawnMonsterAndDino(GameObject gObject, CharacterData charData, int team, int id)
    {
        var charConnector = gObject.GetComponent<CharConnector>();
        charConnector.AwakeFromAbove(gManager, charData, true);

        enemies.Add(charConnector);
        charConnector.isAI = true;
        charConnector.isMonster = true;
        charConnector.prefabID = id;
        // Requires a child named "Main Camera" that carries a CameraAudio component.
        var cAudio = gObject.transform.FindChild("Main Camera").gameObject.GetComponent<CameraAudio>();
        cAudio.StartSound(true);

        var hAndD = gObject.GetComponent<HealthAndDamage>();
        // The name comes from the character data, so all four members of a raptor pack share one
        // name.
        var playerName = charData.Name;
        hAndD.playerName = playerName; 
        hAndD.SetNamePlateName();

        // This skin index is passed only to the database registration and is not applied to the
        // mesh here.
        int skinNo = Random.Range(0, gManager.skinMaterial.Length);
                
        if (pDatabase == null) { pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>(); }
        hAndD.SetTeam(team);
        bool isMonster = true;
        pDatabase.AIPlayer(gManager, gObject, playerName, hAndD.myTeam, skinNo, true, charData.ID, charData.isCharacter, isMonster, string.Empty);

        // The radar entry is keyed by the string form of the object's network view ID.
        RadarUGUI.rInstance.AddMonster(gObject.transform, gObject.GetComponent<NetworkView>().viewID.ToString());
    }    
}
