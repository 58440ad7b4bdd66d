/*
 * When the player enters this trigger, switches the main camera's footstep sounds to this object's
 * name, and switches them back to metal when the player leaves.
 */
using UnityEngine;

public class WalkingSoundSpace : MonoBehaviour {

    /// <summary>
    /// Fetched through Helpers.GetShooter on the first trigger event.
    /// </summary>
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

    void OnTriggerExit(Collider other)
    {
        if (thePlayer == null)
        {
            thePlayer = Helpers.GetShooter();
        }
        
        if (other.gameObject == thePlayer) // gde treba
        {
            Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk("metal");
        }
    }

}
