/*
 * Picks the footstep sound set by floor type. The walkingFloor name is used while the player is
 * inside this trigger, and the walkingSpace name once the player leaves.
 */
using UnityEngine;

public class WalkingSoundTrack : MonoBehaviour {

    private GameObject thePlayer;

    public WalkingFloor walkingFloor;
    public WalkingFloor walkingSpace;

    /// <summary>
    /// Each member's name, obtained through ToString, is the string passed to
    /// CameraAudio.ChangeWalk.
    /// </summary>
    public enum WalkingFloor
    {
        metal,
        zemlja,
        drvo,
        beton,
        pesak,
        sneg,
        trava,
        voda
    }

    void OnTriggerEnter(Collider other)
    {
        if (thePlayer == null)
        {
            thePlayer = Helpers.GetShooter();
        }

        if (other.gameObject == thePlayer) // gde treba
        {
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk(walkingFloor.ToString());
        }
    }

    /// <summary>
    /// Reapplies the floor on every physics step while the player stays inside, so it overrides any
    /// other trigger that changed the sound in the meantime.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (thePlayer == null)
        {
            thePlayer = Helpers.GetShooter();
        }

        if (other.gameObject == thePlayer) // gde treba
        {
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk(walkingFloor.ToString());
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (thePlayer == null)
        {
            thePlayer = Helpers.GetShooter();
        }

        if (other.gameObject == thePlayer) // gde treba
        {
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk(walkingSpace.ToString());
        }
    }

}
