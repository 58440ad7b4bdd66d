/*
 * Turns off the player's jumping while the player's child collider tagged TemeColider is inside
 * this trigger, and turns it back on when that collider leaves. The player is fetched through
 * Helpers.GetShooter on first use.
 */
using UnityEngine;

public class Jumping : MonoBehaviour
{
    private GameObject thePlayer;

    void OnTriggerEnter(Collider other)
    {
        if (thePlayer == null)
        {
            thePlayer = Helpers.GetShooter();
        }

        if (other.tag == "TemeColider" && other.transform.parent.gameObject == thePlayer)
        {
            thePlayer.GetComponent<CharacterMotorCS>().jumping.enabled = false;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (thePlayer == null)
        {
            thePlayer = Helpers.GetShooter();
        }

        if (other.tag == "TemeColider" && other.transform.parent.gameObject == thePlayer)
        {
            thePlayer.GetComponent<CharacterMotorCS>().jumping.enabled = true;
        }
    }
}
