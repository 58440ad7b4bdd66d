/*
 * Tracks one character's health on a Unity object and keeps it in step across the network through
 * NetworkView RPCs; it also handles hit flashes, death, supplement drops, team colours and
 * single-player damage. Setup starts in StartFromCharConnector, which stores the connector and
 * runs Initialize: the owner loads its character's maximum health and broadcasts it, while remote
 * copies ask the server for the current values. Damage arrives through JustHited,
 * JustHitedSinglePlayer or the environmental methods, which lower health through the Health
 * property; that property clamps the value and pushes it to the name plate and then to the HUD or
 * the progress bar. In multiplayer, JustHited sends UpdateMyCurrentAttackerEverywhere to every
 * peer, which applies the health and updates kills, deaths and assists in the shared
 * PlayerDatabase. A copy that receives an RPC before it has a connector fills its references
 * through SetDataForJoin.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class HealthAndDamage : MonoBehaviour {

    /// <summary>
    /// Source of isMine, isAI, character data and name-plate references; most methods dereference
    /// it, and the RPC handlers rebuild it through SetDataForJoin when it is still null.
    /// </summary>
    public CharConnector connector;
    /// <summary>
    /// Current health, kept within 0..maxHealth by the Health setter.
    /// </summary>
    public int myHealth = 100;

    [HideInInspector]
    public GameManager gManager;
    /// <summary>
    /// Slider that the Health setter updates only on copies this machine does not own.
    /// </summary>
    private Slider progressBar;

    [HideInInspector]
    public PlayerDatabase dataScript;

    /// <summary>
    /// Marker whose MeshRenderer gets a red material for team 1 or a blue one for team 2.
    /// </summary>
    public GameObject teamColor;
    public int myTeam;
    /// <summary>
    /// Death marker, instantiated once in Initialize and kept inactive until Die moves it to this
    /// object's pose.
    /// </summary>
    private GameObject RIP;
    private GameObject Suplement;
    public string playerName;
    public string networkViewID;
    [HideInInspector]
    public int skinID;
    /// <summary>
    /// Name of the last damage source, either a player name or an environmental source; it is
    /// compared with transform.name to spot self-inflicted deaths and with PlayerList names to
    /// credit kills.
    /// </summary>
    public string myAttacker;
    public string myAttackerViewID;
    /// <summary>
    /// Set when health reaches zero; cleared by SetMaxHealth or by a health record equal to
    /// maxHealth.
    /// </summary>
    public bool destroyed;
    public bool takEnvDamage;
    private bool initialized;

    /// <summary>
    /// Set when a supplement drops and cleared 0.1 s later by TurnOffSpawnedSupplement, so Die
    /// cannot drop a second one within that window.
    /// </summary>
    private bool isSpawned;
    public bool isHidden;
    private float healthRegenRate = 1.3f;
    /// <summary>
    /// Last health value applied through SetMaxHealth or UpdateMyHealthRecordEverywhere;
    /// UpdateMyCurrentAttackerEverywhere compares against it to decide whether a hit effect and a
    /// rebroadcast are needed.
    /// </summary>
    private int previousHealth = 100;
    /// <summary>
    /// Starts at 100; replaced by the character's MaxVitalityPoints on the owner, or by the
    /// server's value on a joining copy.
    /// </summary>
    private int maxHealth = 100;
    /// <summary>
    /// Keeps DmGByLava from starting a second LavaDmg coroutine while one is running.
    /// </summary>
    private bool startedLavaCorutine;
    private static Dictionary<string, int> kg;
    /// <summary>
    /// -1 means no skin has been chosen yet; the join paths only pick one while it is still -1.
    /// </summary>
    public int avatarSkin = -1;
    /// <summary>
    /// Network view IDs of players that hit this object while it stayed alive; read when it dies to
    /// hand out assists.
    /// </summary>
    public List<string> assistants = new List<string>();  
    //Properties

    public int MaxHealth
    {
        get
        {
            return maxHealth;
        }
    }

    public Slider ProgressBar
    {
        get
        {
            return progressBar;
        }
        set
        {
            progressBar = value;
        }
    }

    public GameManager GameManager
    {
        get
        {
            return gManager;
        }
        set
        {
            gManager = value;
        }
    }

    public int PreviousHealth
    {
        get
        {
            return previousHealth;
        }
        set
        {
            previousHealth = value;
        }
    }

    public int Health
    {
        get
        {
            return myHealth;
        }
        set
        {
            // Clamps to 0..maxHealth, for example with maxHealth 100 a value of -20 becomes 0 and
            // 130 becomes 100.
            myHealth = Mathf.Max(0, Mathf.Min(maxHealth, value));
            // Name-plate references are looked up lazily the first time they are needed.
            if (connector != null && connector.worldPlayerHealth == null) {
                connector.FindNamePlateIndicatorReferences();
            }
            connector.worldPlayerHealth.value = myHealth;

            // The owning human player shows health on the GameManager HUD, while copies owned
            // elsewhere use the progress bar if one has been set.
            if (connector.isMine) {
                if (!connector.isAI) {
                    gManager.Health = myHealth;
                } else {
                    if (Health < 0) {
                    }   
                }
            } else if (progressBar != null) {
                ProgressBar.value = myHealth;
            }
        }
    }

    /// <summary>
    /// Refills health, clears destroyed and resets the name-plate slider to 0..maxHealth. In
    /// multiplayer it also broadcasts the value to other peers, so their copies clear destroyed
    /// too. Needs connector and gManager to be set first; Initialize assigns gManager before
    /// calling it.
    /// </summary>
    public void SetMaxHealth()
    {
        Health = maxHealth;
        // Matching previousHealth to the new value keeps the next
        // UpdateMyCurrentAttackerEverywhere from treating the refill as a hit.
        previousHealth = Health;
        if (!connector.isAI) {
            gManager.SetMaxHealth();
        } else {
            Health = maxHealth;
        }
        connector.worldPlayerHealth.minValue = 0;
        connector.worldPlayerHealth.maxValue = maxHealth;
        connector.worldPlayerHealth.value = maxHealth;
         
        destroyed = false;

        if (connector.isAI) {
            connector.DisableNameplates(connector, destroyed);
        }

        if (!Constants.IS_SINGLE_PLAYER) {
            GetComponent<NetworkView>().RPC("UpdateMyHealthRecordEverywhere", RPCMode.Others, Health);
        }

    }

    public int GetMaxHealth() {
        return maxHealth;
    }

    /// <summary>
    /// Builds references for a remote-owned copy that gets an RPC before Initialize has run. Looks
    /// up this object's PlayerDatabase record by its view ID string, loads character or monster
    /// data depending on isCharacter, wakes the connector, takes the recorded name and applies a
    /// skin. Without a record, only connector is assigned.
    /// </summary>
    void SetDataForJoin() {
        connector = transform.GetComponent<CharConnector>();
        if (!Constants.IS_SINGLE_PLAYER) {
            GameObject serverCore = GameObject.Find("ServerCore");
            dataScript = serverCore.GetComponent<PlayerDatabase>();
            PlayerDataClass pd = dataScript.GetSkinForSpecifiedPlayer(GetComponent<NetworkView>().viewID.ToString());
            if (pd != null) {
                networkViewID = pd.networkViewID;
                GameManager gm = FindObjectOfType<GameManager>();
                Characters characters = (Characters)Resources.Load("charactersData", typeof(Characters));
            
                CharacterData chData = null;
                if (pd.isCharacter) {
                    chData = characters.GetCharDataById(pd.idCharacter);
                } else {
                    chData = characters.GetMonsterForID(pd.idCharacter);
                }

                connector.AwakeFromAbove(gm, chData, true);

                gameObject.name = pd.playerName;
                playerName = pd.playerName;

                // The recorded skin is used when more characters are enabled or for AI; otherwise
                // the local PlayerPrefs value is taken.
                if (avatarSkin == -1) {
                    if (Constants.MORE_CHARACTERS || connector.isAI) {
                        avatarSkin = pd.skinID;
                    } else {
                        SetAvatarSkinFromPlayerPrefs();
                    }
                }

                if (gManager == null) {
                    gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
                }
                connector.SetSkinOfSpecificAvatar(avatarSkin);
            }

       }

        Debug.Log("Awake            " + transform.name);
    }

    /// <summary>
    /// Entry point called by the CharConnector; Initialize relies on the connector given here.
    /// </summary>
    public void StartFromCharConnector(CharConnector cCon) {
        initialized = true;
        connector = cCon;
        Initialize();
    }

    /// <summary>
    /// Runs on the server, which Initialize targets with RPCMode.Server, and relays the server's
    /// copy of health and maximum to the other peers, tagged with the requesting player.
    /// </summary>
    [RPC]
    void GiveMeMyHealthForJoinServer(NetworkPlayer netPlayer) {
        GetComponent<NetworkView>().RPC("GiveMeMyHealthForJoin", RPCMode.Others, netPlayer, myHealth, maxHealth);
    }

    /// <summary>
    /// Every receiver gets this RPC, but only the peer whose Network.player matches applies it.
    /// maxHealth is set before Health so the clamp uses the new maximum: with health 120 and
    /// healthMax 150, setting Health first would cut it to the old limit of 100.
    /// </summary>
    [RPC]
    void GiveMeMyHealthForJoin(NetworkPlayer netPlayer, int health, int healthMax) {
        if (Network.player == netPlayer) {
            maxHealth = healthMax;
            Health = health;
        }
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key has never been saved.
    /// </summary>
    private void SetAvatarSkinFromPlayerPrefs() {
        avatarSkin = PlayerPrefs.GetInt("AvatarSkin");
    }

    /// <summary>
    /// gManager is copied from the connector first because SetMaxHealth and the team subscription
    /// both use it. In multiplayer the local human registers its name and skin in PlayerDatabase
    /// before the record is read back, so its own record is normally found at once.
    /// </summary>
    private void Initialize () {
        gManager = connector.gManager;      

        // Only the owner knows the true maximum; other copies request the current values from the
        // server.
        if (connector.isMine) {
            connector.character.Load();
            maxHealth = connector.character.MaxVitalityPoints;
            SetMaxHealth();      
        } else {
            GetComponent<NetworkView>().RPC("GiveMeMyHealthForJoinServer", RPCMode.Server, Network.player);
        }

        RIP = (GameObject)Resources.Load("prefabs/RIP", typeof(GameObject));
        RIP = Instantiate(RIP, transform.position, transform.rotation);
        RIP.SetActive(false);

        if (!Constants.IS_SINGLE_PLAYER) {
            GameObject serverCore = GameObject.Find("ServerCore");
            dataScript = serverCore.GetComponent<PlayerDatabase>();
            // Lets ChangeTeamIfNecesarry react when the manager reports a team change for any
            // player name.
            gManager.onTeamChanged += ChangeTeamIfNecesarry;

            if (!connector.isAI) {
                playerName = PlayerPrefs.GetString("playerName");
                SetAvatarSkinFromPlayerPrefs();
                if (avatarSkin == -1) {
                    if (Constants.MORE_CHARACTERS || connector.isAI) {
                        avatarSkin = connector.character.id;
                    } else {
                        SetAvatarSkinFromPlayerPrefs();
                    }
                   
                }
                // Publishes this player's name, skin and character so other peers can find them
                // through GetSkinForSpecifiedPlayer.
                dataScript.SetNameAndSkin(GetComponent<NetworkView>().viewID, playerName, avatarSkin, connector.character.ID, connector.character.isCharacter);
                CommunicationWindow comW = serverCore.GetComponent<CommunicationWindow>();
                comW.playerName = playerName;

                connector.SetSkinOfSpecificAvatar(avatarSkin);
            }

            PlayerDataClass pd = dataScript.GetSkinForSpecifiedPlayer(GetComponent<NetworkView>().viewID.ToString());
            if (pd != null) {
                networkViewID = pd.networkViewID;
                gameObject.name = pd.playerName;
                playerName = pd.playerName;
                // The stored record decides whether this copy is AI, replacing whatever the
                // connector had.
                connector.isAI = pd.isAI;
                if (avatarSkin == -1) {
                    if (Constants.MORE_CHARACTERS || connector.isAI) {
                        avatarSkin = pd.skinID;
                    } else {
                        SetAvatarSkinFromPlayerPrefs();
                    }
                }
                if (gManager == null) {
                    gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
                }
                connector.SetSkinOfSpecificAvatar(avatarSkin);
            } else {
                // When the record has not arrived yet, it is tried once more after 2 s in Delay.
                Invoke("Delay", 2f);
            }
        } else {
            if (progressBar != null) {
                ProgressBar.value = maxHealth;
            }
            if (!connector.isAI) {
                playerName = PlayerPrefs.GetString("playerName");
                SetAvatarSkinFromPlayerPrefs();
                gameObject.name = playerName;
            } else {
                EnemyGenerator eg = FindObjectOfType<EnemyGenerator>();
                // Random.Range with integers excludes the upper bound, so the index stays inside
                // the list; the name is then removed so later AI players draw from the names that
                // are left.
                int nameIndex = Random.Range(0, eg.enemyNames.Count);
                string enemyName = eg.enemyNames[nameIndex];
                eg.enemyNames.Remove(eg.enemyNames[nameIndex]);
                playerName = enemyName;
                gameObject.name = enemyName;
            }
        }
    }

    private void IDied(GameObject someoneDied) {
    }

    /// <summary>
    /// Retries the record lookup that Initialize could not complete. Unlike that path, it also sets
    /// connector.character from charactersData.
    /// </summary>
    void Delay() {
        PlayerDataClass pd = dataScript.GetSkinForSpecifiedPlayer(GetComponent<NetworkView>().viewID.ToString());
        if (pd != null) {
            networkViewID = pd.networkViewID;
            gameObject.name = pd.playerName;
            playerName = pd.playerName;
            connector.isAI = pd.isAI;
            Characters characters = (Characters)Resources.Load("charactersData", typeof(Characters));
            if (pd.isCharacter) {
                connector.character = characters.GetCharDataById(pd.idCharacter);
            } else {
                connector.character = characters.GetMonsterForID(pd.idCharacter);
            }
            if (avatarSkin == -1) {
                if (Constants.MORE_CHARACTERS || connector.isAI) {
                    avatarSkin = pd.skinID;
                } else {
                    SetAvatarSkinFromPlayerPrefs();
                }
            }
            if (gManager == null) {
                gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
            }
            connector.SetSkinOfSpecificAvatar(avatarSkin);
        }
    }

    /// <summary>
    /// Shows the hit flash by switching the avatar to skin -1 and restoring it 0.2 s later in
    /// EndHit; it is skipped while the manager's character has visionControl enabled.
    /// </summary>
    private void StartHit() {
        if (gManager.character.visionControl.enabled) {
            return;
        }


        connector.SetSkinOfSpecificAvatar(-1);
        Invoke("EndHit", 0.2f);
    }

    private void EndHit() {
        if (gManager.character.visionControl.enabled) {
            return;
        }

        // In single player the skin to restore comes from skinID.
        if (Constants.IS_SINGLE_PLAYER) {
            avatarSkin = skinID;
        }  
        connector.SetSkinOfSpecificAvatar(avatarSkin);
    }

    /// <summary>
    /// Multiplayer damage entry, ignored once health is zero. It searches PlayerList for this
    /// object's own view ID, or proceeds when EnviromentalDamage reports myAttacker, and stops
    /// after the first match. A lethal hit calls Die unless myAttacker equals this object's own
    /// name; in that case it only marks destroyed.
    /// </summary>
    public void JustHited (int hitDamage, int effectOnScreen, string attackerViewID) {
        if (myHealth > 0) {
            StartHit();

            for (int i = 0; i < dataScript.PlayerList.Count; i++) {

                if (GetComponent<NetworkView>().viewID.ToString() == dataScript.PlayerList[i].networkViewID || EnviromentalDamage.contains(myAttacker)) {
                    myAttackerViewID = attackerViewID;
                    if (!destroyed) {
                        // In hunter mode a monster that is hit calls ExecuteDeffend against the
                        // attacker.
                        if (Constants.HUNTER && !connector.character.isCharacter) {
                            connector.ExecuteDeffend(myAttackerViewID);
                        }
                       
                        Health -= hitDamage;

                        if (myHealth <= 0) {
                            if (myAttacker != transform.name) {
                                Die();
                            } else {
                                destroyed = true;
                               
                                if (Constants.IS_SINGLE_PLAYER && !connector.isAI) {
                                    gManager.IamDead();
                                    gManager.ShowHitedEffect(effectOnScreen);
                                }
                            }
                        }

                        if (!Constants.IS_SINGLE_PLAYER) {
                            // RPCMode.All includes the sender, so the death bookkeeping in
                            // UpdateMyCurrentAttackerEverywhere also runs on this machine.
                            GetComponent<NetworkView>().RPC("UpdateMyCurrentAttackerEverywhere", RPCMode.All, myAttacker, Health, effectOnScreen, attackerViewID, transform.name, GetComponent<NetworkView>().viewID.ToString(), connector.prefabID, connector.isMonster); 
                        }     
                    }
                    break;
                }
                  
            }
         
        }      
    }

    /// <summary>
    /// When this is not the local shooter, it shows the death marker at the current pose if it is
    /// not already showing, and in single player hides the object and calls RespawnAIPlayer after
    /// 1.5 s. When it is the local shooter, single player reports the death to the manager. Either
    /// way a supplement drops if the manager lists any kinds and none dropped in the last 0.1 s.
    /// </summary>
    void Die() {
        
        if (gameObject != Helpers.GetShooter()) {
            if (!RIP.activeInHierarchy) {
                RIP.transform.position = transform.position;
                RIP.transform.rotation = transform.rotation;
                RIP.SetActive(true);
            }
            if (Constants.IS_SINGLE_PLAYER) {
                gameObject.SetActive(false);
                Invoke("RespawnAIPlayer", 1.5f);
            }
            if (gManager.collSuplementsList.Count > 0 && !isSpawned) {
                SpawnSupplement();
            }
            if (Constants.HUNTER) {
            }
        } else {
            if (Constants.IS_SINGLE_PLAYER) {
                connector.gManager.IamDead();
            }
            if (gManager.collSuplementsList.Count > 0 && !isSpawned) {
                SpawnSupplement();
            }
            if (Constants.HUNTER) {
            }
        }
    }

    /// <summary>
    /// Sent to every copy when something dies. A copy whose assistants list holds the dead player's
    /// ID removes it and adds one assist to the PlayerList entry matching its own view ID.
    /// </summary>
    [RPC]
    void UpdateAssists(string whoDiedId, string attackerId) { 
        PlayerDatabase pdb = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();

        if (assistants.Contains(whoDiedId)) {
            assistants.Remove(whoDiedId);
            for (int i = 0; i < pdb.PlayerList.Count; i++) {
                if (pdb.PlayerList[i].networkViewID == GetComponent<NetworkView>().viewID.ToString()) {
                    pdb.PlayerList[i].playerAssists++;
                    Debug.Log(pdb.PlayerList[i].playerName + " adding assists. Total: " + pdb.PlayerList[i].playerAssists);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs on every peer after a hit. It records the attacker and applies the health. On death it
    /// marks destroyed, updates the name plates, informs the connector, sends UpdateAssists and
    /// makes one pass over PlayerList to count assists, kills and deaths. Monsters are then removed
    /// from the database and stopped. On the owner, a human gets the death screen and an AI
    /// character is moved back to the start.
    /// </summary>
    [RPC]
    private void UpdateMyCurrentAttackerEverywhere(string attacker, int curHealth, int effectOnScreen, string attackerViewID, string destroyedPlayer, string myNetViewID, int prefabID, bool isMonster) {
        myAttacker = attacker;
        if (connector == null) {
            SetDataForJoin();
        }
        Health = curHealth;
        if (Health <= 0) {
            destroyed = true;
            connector.DisableNameplates(connector, destroyed);
            connector.SomeoneDied(myNetViewID, destroyedPlayer, attacker, attackerViewID);

           
            GetComponent<NetworkView>().RPC("UpdateAssists", RPCMode.All, myNetViewID, attackerViewID);

            for (int i = 0; i < dataScript.PlayerList.Count; i++) {
                // The killer is taken out of assistants so the kill and an assist are not both
                // credited for the same death.
                if (assistants.Contains(attackerViewID)) {
                    assistants.Remove(attackerViewID);
                }
                if (assistants.Contains(dataScript.PlayerList[i].networkViewID)) {
                    dataScript.PlayerList[i].playerAssists++;
                    Debug.LogError("Dajem assist " + dataScript.PlayerList[i].playerName);
                    assistants.Remove(dataScript.PlayerList[i].networkViewID);
                }
                // A self-inflicted death (attacker equal to destroyedPlayer) adds only a death.
                // Otherwise the entry whose name matches the attacker gains a kill and the
                // victim's entry gains a death.
                if (attacker != destroyedPlayer) {
                    if (myAttacker == dataScript.PlayerList[i].playerName) {
                        dataScript.PlayerList[i].playerKills++;
                        // Weapon kills and achievements are counted only when the killer's view ID
                        // also matches and the killer is not AI.
                        if (myAttackerViewID == dataScript.PlayerList[i].networkViewID && !dataScript.PlayerList[i].isAI) {
                            if (gManager == null) {
                                gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
                            }

                            gManager.IncreaseWeaponKills();

                            // An achievement needs a real prefab ID; -1 only logs an error.
                            if (prefabID != -1) {
                                if (!isMonster) {
                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.KillsPlayers, prefabID, 1);
                                } else {
                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.KillsMonsters, prefabID, 1);
                                }
                            } else {
                                Debug.LogError("Wrong prefabID, it can't be -1");
                            }
                        }
                    } else if (destroyedPlayer == dataScript.PlayerList[i].playerName) {

                            dataScript.PlayerList[i].playerDead += 1;
                        
                    }
                } else if (destroyedPlayer == dataScript.PlayerList[i].playerName) {
                            dataScript.PlayerList[i].playerDead += 1;
                }
            }      
            PlayerDataClass pd = dataScript.GetSkinForSpecifiedPlayer(myNetViewID);
                if (!connector.character.isCharacter) {
                    dataScript.DeleteCharacter(myNetViewID);
                    DeactivateThisMonster();
                }
           
            if (GetComponent<NetworkView>().isMine) {
                if (!connector.isAI) {
                    gManager.IamDead();
                    gManager.ShowHitedEffect(effectOnScreen);
                } else {
                    if (connector.character.isCharacter) {
                        connector.MovePlayerToStartingPos();
                    }
                }
            }    
        }

        // While still alive, the owner notes the attacker for assists and, when this is the local
        // shooter and the attacker is known, points the hit indicator at them.
        if (Health > 0 && GetComponent<NetworkView>().isMine) {
            if (!assistants.Contains(attackerViewID)) {
                assistants.Add(attackerViewID);
            }
            
            if (myNetViewID == Helpers.GetShooter().GetComponent<NetworkView>().viewID.ToString() && gManager.allPlayers.ContainsKey(attackerViewID)) {
                gManager.tmpTrackedPlayer = gManager.allPlayers[attackerViewID].transform;
                gManager.ShowHitIndicator();
            }

            // Comparing with previousHealth skips effects when nothing changed. The broadcast also
            // sets previousHealth everywhere, so resending the same value does not trigger it
            // again.
            if (Health != previousHealth) {
                if (!connector.isAI) {
                    gManager.ShowHitedEffect(effectOnScreen);
                } else {
                    if (connector.character.isCharacter) {
                        // An AI character reacts to a hit by changing weapon based on the
                        // attacker.
                        connector.ChangeWeaponWhenHit(attackerViewID);
                    }
                }
                GetComponent<NetworkView>().RPC("UpdateMyHealthRecordEverywhere", RPCMode.All, Health);
            }
        }

        if (Health < maxHealth) {
            Health += (int)(healthRegenRate * Time.deltaTime);
        }

        if (Health > maxHealth) {
            Health = maxHealth;
        }
    }


    /// <summary>
    /// Monsters are stopped through the connector rather than disabled here.
    /// </summary>
    private void DeactivateThisMonster() {
        connector.StopMonsterCharacter();
    }

    /// <summary>
    /// Keeps health and previousHealth the same on every copy. A value equal to maxHealth counts as
    /// a respawn, so destroyed is cleared and the name plates are refreshed.
    /// </summary>
    [RPC]
    void UpdateMyHealthRecordEverywhere(int health) {
        if (connector == null) {
            SetDataForJoin();
        }
        previousHealth = health;
        Health = health;
        if (Health == maxHealth) {
            destroyed = false;
            connector.DisableNameplates(connector, destroyed);
        }
        
    }

    /// <summary>
    /// Sets the team locally and, in multiplayer, broadcasts it to every copy, this one included.
    /// </summary>
    public void SetTeam(int team) {
        myTeam = team;
        if (!Constants.IS_SINGLE_PLAYER) {
            GetComponent<NetworkView>().RPC("UpdateMyTeamEverywhere", RPCMode.All, team);
        }
    }

    /// <summary>
    /// Human characters get a new Diffuse material, red for team 1 and blue for team 2; any other
    /// team leaves the marker as it was. In deathmatch every health slider is red; otherwise team 1
    /// is red and any other team green.
    /// </summary>
    [RPC]
    void UpdateMyTeamEverywhere(int team) {
        if (connector == null) {
            SetDataForJoin();
        }

        if (!connector.isAI) {
            Material mat = new Material(Shader.Find("Diffuse"));
            switch (team) {
                case 1:
                    mat.color = Color.red;
                    teamColor.GetComponent<MeshRenderer>().material = mat;
                    break;
                case 2:
                    mat.color = Color.blue;
                    teamColor.GetComponent<MeshRenderer>().material = mat;
                    break;
                default:
                    break;
            }
        }

        // Characters in deathmatch hide the team marker entirely.
        if (Constants.DEATHMACH && connector.character.isCharacter) {
            teamColor.SetActive(false);
        }
        myTeam = team;
        if (Constants.DEATHMACH) {
            connector.sliderColorReference.color = connector.colorRedTeam;
        } else {
            if (myTeam == 1) {
                connector.sliderColorReference.color = connector.colorRedTeam;
            } else {
                connector.sliderColorReference.color = connector.colorGreenTeam;
            }
        }
    }

    /// <summary>
    /// Environmental damage. Elemental weapons credit the player who used them; any other source is
    /// recorded under its own name. Below 50 health the full-health button pulses if it is visible;
    /// at 50 or above its tween stops and its colour is reset to opaque white.
    /// </summary>
    public void GetDamagedEnviroment(int damage, string name, string attacker) {
        if (Health > 0) {
            StartHit();
            if (FromElementalWeapons(name)) {
                myAttacker = attacker;
            } else {
                myAttacker = name;
            }
            
            Health -= damage;
            if (Health < 50) {
                if(gManager.btnFullHP.gameObject.activeInHierarchy)
                {
                    gManager.btnFullHP.GetComponent<BGTween> ().Play();
                }
            } else {
                gManager.btnFullHP.GetComponent<BGTween> ().Stop();
                 gManager.btnFullHP.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }

            // Lethal damage is turned into a death through the normal hit path. Health is set to 1
            // because JustHited and JustHitedSinglePlayer ignore targets at zero. For example,
            // health 20 and damage 30 clamps to 0, becomes 1, then a 300-point hit clamps back to
            // 0 and triggers Die or destroyed.
            if (Health <= 0) {
                Health = 1;
              
                if (!Constants.IS_SINGLE_PLAYER) {
                    JustHited(300, 6, Helpers.NetViewID);
                } else {
                    JustHitedSinglePlayer(300, 0);
                }
            }
        }
    }

    /// <summary>
    /// Handler for gManager.onTeamChanged that only reacts when the name matches this player.
    /// SetTeam broadcasts the change, and the marker is recoloured here as well, for AI too.
    /// </summary>
    public void ChangeTeamIfNecesarry(string name, int team) {
        if (playerName == name) {
            myTeam = team;
            SetTeam(team);
            Material mat = new Material(Shader.Find("Diffuse"));
            switch (team) {
                case 1:
                    mat.color = Color.red;
                    teamColor.GetComponent<MeshRenderer>().material = mat;
                    break;
                case 2:
                    mat.color = Color.blue;
                    teamColor.GetComponent<MeshRenderer>().material = mat;
                    break;
                default:
                    break;
            }
            Debug.Log("JA SAM " + playerName + " MENJAM TEAM NA " + team);
        }
    }

    /// <summary>
    /// Lighter environmental damage: no attacker is recorded, nothing is sent over the network, and
    /// a lethal hit calls the manager's IamDead directly. Ignored once the manager reports the
    /// player dead.
    /// </summary>
    public void GetDamagedEnvirement(int damage) {
        if (Health > 0 && !gManager.iAmDead) {
            Health -= damage;
            if (Health < 50) {
                if (gManager.btnFullHP.gameObject.activeInHierarchy) {
                    gManager.btnFullHP.GetComponent<BGTween>().Play();
                }
            } else {
                gManager.btnFullHP.GetComponent<BGTween>().Stop();
                gManager.btnFullHP.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }

            if (Health <= 0) {
                gManager.IamDead();
            }
        }
    }

    /// <summary>
    /// Starts LavaDmg by name; StopDmgByLava stops it with the same string, which is how Unity
    /// stops a coroutine started by name.
    /// </summary>
    public void DmGByLava() {
        if (!startedLavaCorutine) {
            Debug.Log("Startovao sam corutinu");
            StartCoroutine("LavaDmg");
            startedLavaCorutine = true;
        }
    }

    public void StopDmgByLava() {
        if (startedLavaCorutine) {
            Debug.Log("Zaustavio sam corutinu");
            StopCoroutine("LavaDmg");
            startedLavaCorutine = false;
        }
    }

    /// <summary>
    /// Reports the death, then gathers the active direct children tagged Loot before notifying any
    /// of them, so the loop over children ends before RaidLoot code runs.
    /// </summary>
    private void DropAllActiveTrophy() {
        gManager.IamDead();
        int count = gameObject.transform.GetChildCount();
        List<GameObject> allTrophies = new List<GameObject>();
        for (int i = 0; i < count; i++) {
            GameObject go = gameObject.transform.GetChild(i).gameObject;
            if (go.tag == "Loot" && go.activeInHierarchy) {
                allTrophies.Add(go);
            }
        }

        for (int i = 0; i < allTrophies.Count; i++) {
            allTrophies[i].GetComponent<RaidLoot>().ParentDied(false, string.Empty);
        }
    }

    /// <summary>
    /// Picks the supplement kind whose Chance is closest to a random value in 0.1..1; for chances
    /// 0.2, 0.5 and 0.9 with a roll of 0.62, the distances are 0.42, 0.12 and 0.28, so 0.5 wins. On
    /// equal distances Aggregate keeps the later entry, and FirstOrDefault then takes the first
    /// kind with that chance.
    /// </summary>
    private void SpawnSupplement() {
  
        float closestRandom = Random.Range(0.1f, 1f);
        List<float> allElements = new List<float>();
        for (int i = 0; i < gManager.collSuplementsList.Count; i++) {
            allElements.Add(gManager.collSuplementsList[i].Chance);
        }
        float closest = allElements.Aggregate((x, y) => Mathf.Abs(x - closestRandom) < Mathf.Abs(y - closestRandom) ? x : y);

                var suplement = gManager.collSuplementsList.FirstOrDefault(c => c.Chance == closest);
        
                isSpawned = true;
                Invoke("TurnOffSpawnedSupplement", .1f);
                GameObject go = gManager.GetAvailableSupplement(suplement.Name);
                if (go != null) {
                    go.transform.parent = null;
                    // Random.onUnitSphere lies on the unit sphere surface, so the drop lands up to
                    // one unit away in x and z, with its height fixed at 0.5 above this object.
                    Vector3 ranPos = Random.onUnitSphere + transform.position;
                    go.transform.position = new Vector3(ranPos.x, transform.position.y + .5f, ranPos.z);
                    go.transform.rotation = transform.rotation;
                    go.SetActive(true);

                    Supplement supl = go.GetComponent<Supplement>();
                    // Only the server keeps the list of every dropped supplement.
                    if (Network.isServer) {
                        SupplementHelper dropRecord = new SupplementHelper();
                        dropRecord.id = supl.id;
                        dropRecord.isActive = true;
                        dropRecord.x = ranPos.x;
                        dropRecord.y = 0.5f;
                        dropRecord.z = ranPos.z;
                        dropRecord.name = suplement.Name;
                        dropRecord.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
                        gManager.allSupplementsDroppedEver.Add(dropRecord);
                    }

                    supl.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
                    supl.StartTimer(supl.timer);
                
            // Other peers get the kind's Id and the x and z position, and only when a pooled
            // object was found here.
            if (!Constants.IS_SINGLE_PLAYER) {
                GetComponent<NetworkView>().RPC("SpawnSupplementNetwork", RPCMode.Others, GetComponent<NetworkView>().viewID.ToString(), suplement.Id, ranPos.x, ranPos.z);
            }
        }
    }

    /// <summary>
    /// Mirrors a drop on a receiving peer. It builds the pool if needed, finds the kind by Id and
    /// places it at the sent x and z, taking the height from the dead player's position on this
    /// machine.
    /// </summary>
    [RPC]
    void SpawnSupplementNetwork(string id, int supplementId, float xPos, float zPos) {
        if (!gManager.poolIsCreated) {
            gManager.GetAvailableCollectableSuplements();
        }

        var suplement = gManager.collSuplementsList.FirstOrDefault(c => c.Id == supplementId);

        GameObject go = gManager.GetAvailableSupplement(suplement.Name);
        isSpawned = true;
        Invoke("TurnOffSpawnedSupplement", .1f);
        Transform deadPlayer = gManager.GetPlayerFromNetViewID(id);
        

        go.transform.parent = null;

        go.transform.position = new Vector3(xPos, deadPlayer.transform.position.y + .5f, zPos);
        go.transform.rotation = deadPlayer.transform.rotation;
        go.SetActive(true);

        Supplement supl = go.GetComponent<Supplement>();

        if (Network.isServer) {
            SupplementHelper dropRecord = new SupplementHelper();
            dropRecord.id = supl.id;
            dropRecord.isActive = true;
            dropRecord.x = xPos;
            dropRecord.y = 0.5f;
            dropRecord.z = zPos;
            dropRecord.name = suplement.Name;
            dropRecord.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
            gManager.allSupplementsDroppedEver.Add(dropRecord);
        }

        supl.timer = Constants.SUPPLEMENT_DEACTIVATION_TIME;
        supl.StartTimer(supl.timer);
    }

    /// <summary>
    /// Looks up the kind's pool parent (its name plus "Pool") and the named object before waiting,
    /// then after the deactivation time puts the object back under the pool and disables it.
    /// </summary>
    private IEnumerator TurnOffActiveSupplement(string suplName, string name) {
        var supplementKind = gManager.collSuplementsList.FirstOrDefault(g => g.Name == suplName);
        Transform poolParent = GameObject.Find(supplementKind.Name + "Pool").transform;
        
        GameObject suplGO = GameObject.Find(name);
       
        yield return new WaitForSeconds(Constants.SUPPLEMENT_DEACTIVATION_TIME);
        suplGO.transform.parent = poolParent;
        suplGO.SetActive(false);
    }

    private void TurnOffSpawnedSupplement () {
        isSpawned = false;
    }

    public void TurnOffMeshAfter () {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Single-player damage entry. It refreshes the player list when it holds at most one entry,
    /// then reads allPlayers with keys "0" to Count-1 and applies the damage for each entry whose
    /// playerName matches myAttacker. A kill by the local shooter adds one to the saved
    /// allEnemiesKills count.
    /// </summary>
    public void JustHitedSinglePlayer(int dmg, int effect) {

        if (connector == null) {
            connector = gameObject.GetComponent<CharConnector>();
        }
        if (Constants.IS_SINGLE_PLAYER) {
            if (connector.gManager.allPlayers.Count <= 1) {
                connector.gManager.RefreshPlayersSinglePlayer();
            }
            if (myHealth > 0) { 
                StartHit();
                for (int i = 0; i < connector.gManager.allPlayers.Count; i++) {    
                    if(myAttacker == connector.gManager.allPlayers[i.ToString()].GetComponent<HealthAndDamage>().playerName){
                        Health -= dmg;
                        if (!connector.isAI) {
                            gManager.ShowHitedEffect(effect);
                        }

                        if (myHealth <= 0) {
                            if (myAttacker != transform.name) {
                                if (myAttacker == Helpers.GetShooter().name) {
                                    PlayerPrefs.SetInt("allEnemiesKills", PlayerPrefs.GetInt("allEnemiesKills") + 1);
                                }
                                Die();
                            } else {
                                destroyed = true;
                                if(!connector.isAI)
                                 {
                                    gManager.IamDead();
                                    gManager.ShowHitedEffect(effect);
                                  }
                            }
                        }
                    }
                }
            }
         
        }

    }

    /// <summary>
    /// Called 1.5 s after Die in single player; objects without a SurvivalPlayer component are not
    /// respawned.
    /// </summary>
    void RespawnAIPlayer() {
        SurvivalPlayer sp = connector.GetComponent<SurvivalPlayer>();
        if (sp != null) {
            sp.RespawnPlayer();
        }
    }

    /// <summary>
    /// Names that count as elemental weapons; for these GetDamagedEnviroment credits the attacker
    /// instead of the source name.
    /// </summary>
    bool FromElementalWeapons(string name) {
        switch(name) {
            case "Fart":
                return true;
            case "Earth":
                return true;
            case "Fire":
                return true;
            case "Toxic":
                return true;
            case "Water":
                return true;
            default:
                return false;
        }
    } 

    /// <summary>
    /// Shows playerName on the world name plate, looking up the plate references first if needed.
    /// </summary>
    public void SetNamePlateName() {
        if (connector != null) {
            if (connector.worldPlayerHealth == null) {
                connector.FindNamePlateIndicatorReferences();
            }
            connector.worldPlayerName.text = playerName;
        }
    }
}
