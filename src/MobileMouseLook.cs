/*
 * Rotates the object from the shared joystick vector each frame: yaw adds to the current local y
 * angle, while pitch accumulates in rotationY, is clamped and applied negated. The axes setting
 * picks yaw, pitch or both.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mobile Mouse Look")]
public class MobileMouseLook : MonoBehaviour
{
    public enum RotationAxes { MouseXAndY, MouseX, MouseY }

    public RotationAxes axes = RotationAxes.MouseXAndY;
    private float rotationY = 0f;

    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    void Awake()
    {
        // Networked copies not owned locally stop updating here.
        if (GetComponent<NetworkView>() != null && !GetComponent<NetworkView>().isMine)
        {
            enabled = false;
        }
    }


    void Update()
    {
        // Assigning the Vector3 to a Vector2 keeps x and y and drops z.
        Vector2 pos = JoystickUGUI.GetJoystickPositions();
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + pos.x * sensitivityX;

            rotationY += pos.y * sensitivityY;
            // At the default sensitivity of 15, an input of 0.5 adds 7.5 degrees per frame, kept
            // between minimumY and maximumY.
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, pos.x * sensitivityX, 0);
        }
        else
        {
            rotationY += pos.y * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }

    void Start()
    {
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
}
