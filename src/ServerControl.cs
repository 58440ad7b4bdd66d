using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Server side of a network match, on the "ServerCore" object. This device is the server: Start
/// opens the match and joins the local player, and the calls below carry what a GameManager asks
/// for, through the object's NetworkView, to the other players' GameManagers.
/// </summary>
public class ServerControl : MonoBehaviour
{
    private GameManager gManager;

    private GameManager GM => gManager ? gManager : (gManager = FindObjectOfType<GameManager>());

    private NetworkView View
    {
        get { return GetComponent<NetworkView>(); }
    }

    void Start()
    {
        if (!Constants.IS_SINGLE_PLAYER && Network.isServer)
        {
            GM.InitializeServer();
            GM.JustEnteredRoomOnJoin();
        }
    }

    /// <summary>
    /// The sender has already added the message to its own chat.
    /// </summary>
    public void SendMessageToOthersServer(string message)
    {
        View.RPC("ChatMessage", RPCMode.Others, message);
    }

    [RPC]
    void ChatMessage(string message)
    {
        GM.SendMessageToOthers(message);
    }

    public void ShowChat()
    {
        CommunicationWindow window = GetComponent<CommunicationWindow>();
        if (window != null)
        {
            window.enabled = true;
        }
    }

    public void StopGameServer()
    {
        View.RPC("GameStopped", RPCMode.Others);
    }

    [RPC]
    void GameStopped()
    {
        GM.StopGameOverNetwork();
    }

    public void RestartDMGameOverNetworkServer()
    {
        View.RPC("GameRestarted", RPCMode.Others);
    }

    [RPC]
    void GameRestarted()
    {
        GM.RestartDMGameOverNetwork();
    }

    /// <summary>
    /// Asks the server for the time left in the round; the answer restarts the asker's countdown.
    /// </summary>
    public void GetServerTime()
    {
        View.RPC("SendServerTime", RPCMode.Server, Network.player);
    }

    [RPC]
    void SendServerTime(NetworkPlayer player)
    {
        View.RPC("ReceiveServerTime", RPCMode.Others, player, GM.tdmTimer);
    }

    [RPC]
    void ReceiveServerTime(NetworkPlayer player, float time)
    {
        if (player == Network.player)
        {
            GM.tdmTimer = time;
            GM.StartMyTDMTimer();
        }
    }

    /// <summary>
    /// Asks the server for the supplements lying on the map; the answer is a JSON list of them.
    /// </summary>
    public void GetAllActiveSupplements()
    {
        View.RPC("SendActiveSupplements", RPCMode.Server, Network.player);
    }

    [RPC]
    void SendActiveSupplements(NetworkPlayer player)
    {
        List<object> active = GM.allSupplementsDroppedEver.Where(s => s.isActive).Select(s => (object)new Dictionary<string, object>
        {
            { "id", s.id }, { "isActive", s.isActive }, { "name", s.name }, { "timer", s.timer }, { "x", s.x }, { "y", s.y }, { "z", s.z }
        }).ToList();
        View.RPC("ReceiveActiveSupplements", RPCMode.All, player, MiniJSON.Json.Serialize(active));
    }

    [RPC]
    void ReceiveActiveSupplements(NetworkPlayer player, string json)
    {
        if (player == Network.player)
        {
            GM.ReciveAllActiveSupplements(json);
        }
    }

    /// <summary>
    /// A picked-up supplement: the server marks it taken and everyone hides it.
    /// </summary>
    public void CallTurnSupplementOverNetwork(int id)
    {
        View.RPC("SupplementTakenOnServer", RPCMode.Server, id);
    }

    [RPC]
    void SupplementTakenOnServer(int id)
    {
        GM.TurnOffSupplementOverNetwork(id);
        View.RPC("SupplementTaken", RPCMode.Others, id);
    }

    [RPC]
    void SupplementTaken(int id)
    {
        GM.TurnOffSupplementOverNetwork(id);
    }

    public void CallAssasinSpecialToOthers(string myViewID, bool active)
    {
        View.RPC("AssasinSpecialRPC", RPCMode.Others, myViewID, active);
    }

    [RPC]
    void AssasinSpecialRPC(string id, bool active)
    {
        GM.AssasinSpecialOverNetwork(id, active);
    }

    /// <summary>
    /// The player with view ID id picked up the loot of the fighter with parentViewID.
    /// </summary>
    public void CallGameManagerLoot(string id, string parentViewID)
    {
        View.RPC("LootPicked", RPCMode.All, id, parentViewID);
    }

    [RPC]
    void LootPicked(string id, string parentViewID)
    {
        GM.AttachLootToPlayerWhoPicked(id, parentViewID);
    }
}
