using UnityEngine;

/// <summary>
/// One player, bot or monster as the server's PlayerDatabase lists it, keyed by the string form
/// of its NetworkView viewID.
/// </summary>
public class PlayerDataClass
{
    public string networkViewID = string.Empty;
    public NetworkPlayer networkPlayer;
    public string playerName;
    public string playerRank;
    public int playerTeam;
    public int skinID;
    public int idCharacter;
    public bool isCharacter;
    public bool isAI;
    public bool isMonster;
    public bool isDestroyed;
    public int playerKills;
    public int playerDead;
    public int playerAssists;

    /// <summary>
    /// Kills per death; with no deaths yet it is the kill count.
    /// </summary>
    public float avarageScore
    {
        get { return playerDead == 0 ? playerKills : (float)playerKills / playerDead; }
    }
}
