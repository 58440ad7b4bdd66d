using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Everyone in a network match (players, bots and monsters), kept on the "ServerCore" object.
/// This device is the server: requests reach it through the object's NetworkView, and it answers
/// every player's GameManager (ServerAllowedJoin, PlayerArrived, PlayerDisconnected).
/// </summary>
public class PlayerDatabase : MonoBehaviour
{
    public List<PlayerDataClass> PlayerList = new List<PlayerDataClass>();
    private GameManager gManager;

    private GameManager GM => gManager ? gManager : (gManager = FindObjectOfType<GameManager>());

    private NetworkView View
    {
        get { return GetComponent<NetworkView>(); }
    }

    public void InitializeMeAsServer(GameManager gameManager)
    {
        gManager = gameManager;
        PlayerList.Clear();
    }

    public void TellServerIJoined(GameManager gameManager, string playerName, int team, int charId, int id, bool isCharacter, string rank)
    {
        gManager = gameManager;
        View.RPC("JoinOnServer", RPCMode.Server, Network.player, playerName, team, charId, id, isCharacter, rank);
    }

    [RPC]
    void JoinOnServer(NetworkPlayer player, string playerName, int team, int skin, int id, bool isCharacter, string rank)
    {
        PlayerList.RemoveAll(p => !p.isAI && p.networkPlayer == player);
        PlayerDataClass pd = new PlayerDataClass();
        pd.networkPlayer = player;
        pd.playerName = playerName;
        pd.playerTeam = team;
        pd.skinID = skin;
        pd.idCharacter = id;
        pd.isCharacter = isCharacter;
        pd.playerRank = rank;
        PlayerList.Add(pd);
        View.RPC("JoinAllowed", RPCMode.All, player);
    }

    [RPC]
    void JoinAllowed(NetworkPlayer player)
    {
        if (player == Network.player)
        {
            GM.DataReceivedFromServerOnJoin();
        }
        GM.ServerAllowedJoin(player);
    }

    /// <summary>
    /// Called once the local player's fighter exists: its view ID (Helpers.NetViewID) goes into
    /// the player's entry and everyone learns of the arrival.
    /// </summary>
    public void UpdatePlayer()
    {
        View.RPC("UpdatePlayerOnServer", RPCMode.Server, Network.player, Helpers.NetViewID);
    }

    [RPC]
    void UpdatePlayerOnServer(NetworkPlayer player, string viewID)
    {
        PlayerDataClass pd = EntryOf(player, viewID);
        if (pd != null)
        {
            pd.networkViewID = viewID;
            pd.isDestroyed = false;
            View.RPC("Arrived", RPCMode.All, viewID);
        }
    }

    [RPC]
    void Arrived(string viewID)
    {
        GM.PlayerArrived(viewID);
        PlayerDataClass pd = FindCharacter(viewID);
        if (Constants.HUNTER && pd != null && pd.isMonster)
        {
            GM.MakeTrophyInfoButtons(pd.idCharacter);
        }
    }

    public void SetNameAndSkin(NetworkViewID viewID, string playerName, int avatarSkin, int id, bool isCharacter)
    {
        View.RPC("NameAndSkinOnServer", RPCMode.Server, Network.player, viewID.ToString(), playerName, avatarSkin, id, isCharacter);
    }

    [RPC]
    void NameAndSkinOnServer(NetworkPlayer player, string viewID, string playerName, int skin, int id, bool isCharacter)
    {
        PlayerDataClass pd = EntryOf(player, viewID);
        if (pd == null)
        {
            pd = new PlayerDataClass();
            pd.networkPlayer = player;
            PlayerList.Add(pd);
        }
        pd.networkViewID = viewID;
        pd.playerName = playerName;
        pd.skinID = skin;
        pd.idCharacter = id;
        pd.isCharacter = isCharacter;
    }

    /// <summary>
    /// The entry with this view ID, or else the player's own entry that has no fighter yet.
    /// </summary>
    private PlayerDataClass EntryOf(NetworkPlayer player, string viewID)
    {
        PlayerDataClass pd = FindCharacter(viewID);
        if (pd == null)
        {
            pd = PlayerList.FirstOrDefault(p => !p.isAI && p.networkPlayer == player && string.IsNullOrEmpty(p.networkViewID));
        }
        return pd;
    }

    /// <summary>
    /// Registers a bot or monster that this server spawned and hands it its view ID (its
    /// HealthAndDamage looked itself up before this); in team games the bots are balanced
    /// between the teams again.
    /// </summary>
    public void AIPlayer(GameManager gManager, GameObject prefab, string playerName, int myTeam, int skinNo, bool isAI, int id, bool isCharacter, bool isMonster, string rank)
    {
        this.gManager = gManager;
        PlayerDataClass pd = new PlayerDataClass();
        pd.networkViewID = prefab.GetComponent<NetworkView>().viewID.ToString();
        pd.networkPlayer = Network.player;
        pd.playerName = playerName;
        pd.playerTeam = myTeam;
        pd.skinID = skinNo;
        pd.isAI = isAI;
        pd.idCharacter = id;
        pd.isCharacter = isCharacter;
        pd.isMonster = isMonster;
        pd.playerRank = rank;
        PlayerList.Add(pd);
        prefab.GetComponent<HealthAndDamage>().networkViewID = pd.networkViewID;
        View.RPC("Arrived", RPCMode.All, pd.networkViewID);
        if (!Constants.DEATHMACH)
        {
            GM.TryAutobalance();
        }
    }

    /// <summary>
    /// player is the network player's number, team the team it moves to.
    /// </summary>
    public void ChangeTeam(int player, int team)
    {
        View.RPC("TeamOnServer", RPCMode.Server, player, team);
    }

    [RPC]
    void TeamOnServer(int player, int team)
    {
        foreach (PlayerDataClass pd in PlayerList.Where(p => !p.isAI && p.networkPlayer.ToString() == player.ToString()))
        {
            pd.playerTeam = team;
        }
    }

    /// <summary>
    /// A killed monster stays listed, marked destroyed, so later joiners can show it dead.
    /// </summary>
    public void DeleteCharacter(string myNetViewID)
    {
        PlayerDataClass pd = FindCharacter(myNetViewID);
        if (pd != null && !pd.isDestroyed)
        {
            pd.isDestroyed = true;
            if (Constants.HUNTER && pd.isMonster)
            {
                GM.RemoveTrophyInfoButtons(pd.idCharacter);
            }
        }
    }

    void OnPlayerDisconnected(NetworkPlayer player)
    {
        View.RPC("PlayerLeft", RPCMode.All, player);
    }

    [RPC]
    void PlayerLeft(NetworkPlayer player)
    {
        GM.PlayerDisconnected(player);
        PlayerList.RemoveAll(p => !p.isAI && p.networkPlayer == player);
    }

    public List<string> GetAllDiscPlayers(NetworkPlayer disconnectedPlayer)
    {
        return PlayerList.Where(p => !p.isAI && p.networkPlayer == disconnectedPlayer).Select(p => p.networkViewID).ToList();
    }

    public PlayerDataClass FindCharacter(string viewID)
    {
        return PlayerList.FirstOrDefault(p => p.networkViewID == viewID);
    }

    public PlayerDataClass GetSkinForSpecifiedPlayer(string viewID)
    {
        return FindCharacter(viewID);
    }

    public List<PlayerDataClass> GetAll()
    {
        return new List<PlayerDataClass>(PlayerList);
    }

    public List<PlayerDataClass> GetAllNotMonsters()
    {
        return PlayerList.Where(p => !p.isMonster).ToList();
    }

    /// <summary>
    /// Monsters still alive.
    /// </summary>
    public List<PlayerDataClass> GetAllMonsters()
    {
        return PlayerList.Where(p => p.isMonster && !p.isDestroyed).ToList();
    }

    /// <summary>
    /// Monsters already killed, which the server keeps for the loot they leave.
    /// </summary>
    public List<PlayerDataClass> GetAllMonstersForServer()
    {
        return PlayerList.Where(p => p.isMonster && p.isDestroyed).ToList();
    }

    /// <summary>
    /// Kills of the local human player, 0 while it has no entry.
    /// </summary>
    public int GetMyKills()
    {
        PlayerDataClass me = PlayerList.FirstOrDefault(p => !p.isAI && p.networkPlayer == Network.player);
        return me == null ? 0 : me.playerKills;
    }

    /// <summary>
    /// The team (1 red, 2 blue) with more kills, or -1 on a draw.
    /// </summary>
    public int GetVinnerTeam()
    {
        List<PlayerDataClass> all = GetAllNotMonsters();
        int red = all.Where(p => p.playerTeam == 1).Sum(p => p.playerKills);
        int blue = all.Where(p => p.playerTeam == 2).Sum(p => p.playerKills);
        return red > blue ? 1 : blue > red ? 2 : -1;
    }

    public void ResetAllKills()
    {
        foreach (PlayerDataClass pd in PlayerList)
        {
            pd.playerKills = 0;
            pd.playerDead = 0;
            pd.playerAssists = 0;
        }
    }
}
