using UnityEngine;

/// <summary>
/// Chat window of a network match, on the "ServerCore" object. HealthAndDamage gives it the local
/// player's name when the player's fighter starts, and ServerControl.ShowChat enables it when the
/// chat is switched on; the messages themselves go through GameManager.MessageBox.
/// </summary>
public class CommunicationWindow : MonoBehaviour
{
    public string playerName;
}
