using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's name label in the team panels. Labels made for players through SetPlayerName may be
/// destroyed when the teams are rebuilt; a label placed in the scene (canDestroy off) is kept.
/// </summary>
public class Drag_PlayerLabel : MonoBehaviour
{
    public bool canDestroy;

    public void SetPlayerName(GameManager gameManager, string playerName, NetworkPlayer networkPlayer)
    {
        canDestroy = true;
        gameObject.name = playerName;
        Text label = GetComponentInChildren<Text>();
        if (label != null)
        {
            label.text = playerName;
        }
    }
}
