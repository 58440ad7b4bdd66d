/*
 * Switches footstep sounds to this object's name when the player enters the trigger. Leaving does
 * not switch them back.
 */
using UnityEngine;

public class WalkingSoundTrigger : MonoBehaviour {

    private GameObject thePlayer;
    
    void OnTriggerEnter(Collider other)
    {
        if (thePlayer == null)
        {
            thePlayer = Helpers.GetShooter();
        }

        if (other.gameObject == thePlayer) // gde treba
        {
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk(transform.name);
        }
    }
}
