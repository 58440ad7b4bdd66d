/*
 * Each frame turns this object to face the camera object, using its own up axis, and looks up the
 * main camera whenever none is set.
 */
using UnityEngine;

public class EggRotaation : MonoBehaviour {
    public GameObject playerCam;

    void Start() {
        if (playerCam == null) {
            playerCam = Helpers.GetMainCameraGO();
        }
    }

    public void SetCamera(GameObject cam) {
        playerCam = cam;
    }

    void Update () {
        if (playerCam != null) {
            transform.LookAt(playerCam.transform, transform.up);
        } else {
            playerCam = Helpers.GetMainCameraGO();
        }
    }
}
