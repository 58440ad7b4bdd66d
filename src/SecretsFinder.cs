/*
 * Marks a secret spot. When a Player-tagged collider enters, it adds one unit of Secret
 * achievement progress for the current map with this spot's ID, then deactivates itself so it
 * counts once.
 */
using UnityEngine;

public class SecretsFinder : MonoBehaviour
{
    public int ID;
    public string Name;
    GameManager gManager;
    CameraAudio cAudio;
    // Use this for initialization
    void Start()
    {
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
        CheckSecretSpots();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {

            // The map is picked by loaded scene index minus one, so scene 3 uses MapsForGame[2].
            Map currentMap = Helpers.DataCont.allMapsForGame.MapsForGame[Application.loadedLevel - 1];

            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Secret, currentMap.id, 1,ID);


            this.gameObject.SetActive(false);

        }
    }

    void CheckSecretSpots()
    {
    }
}
