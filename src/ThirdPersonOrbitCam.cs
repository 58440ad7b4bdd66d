/*
 * A third-person camera. Each LateUpdate, unless paused or in the shop, it yaws the player by
 * horizontal mouse input, passes vertical input to a ControlY and places the camera at a pivot
 * plus offset around the player. Aim offsets are used while Constants.IS_AIMING is set. The
 * offset's z is pulled toward the player until raycasts both ways between the camera spot and the
 * player's mid-height are clear, and the pivot and offset then ease toward their targets. OnGUI
 * draws the crosshair only after the pivot settles near the aim pivot.
 */
using UnityEngine;

public class ThirdPersonOrbitCam : MonoBehaviour
{
    public Transform player;
    public Texture2D crosshair;
    private GameManager gManager;
    private CharConnector charConnector;
    private ControlY conY;
    private bool move;
    private float rotationX;
    private int fingerId = -1;
    /// <summary>
    /// Each axis reading is multiplied by this and by 2. A Mouse X of 5 at 0.2 turns the player 2
    /// degrees that frame.
    /// </summary>
    private float sensitivityTouch = 0.2f;

    public Vector3 pivotOffset = new Vector3(0.0f, 1.0f, 0.0f);
    public Vector3 camOffset = new Vector3(0.0f, 0.7f, -3.0f);
    public float smooth = 10f;
    public Vector3 aimPivotOffset = new Vector3(0.0f, 1.7f, -0.3f);
    public Vector3 aimCamOffset = new Vector3(0.8f, 0.0f, -1.0f);

    public float horizontalAimingSpeed = 400.0f;
    public float verticalAimingSpeed = 400.0f;
    public float maxVerticalAngle = 30.0f;
    public float minVerticalAngle = -60.0f;
    public float mouseSensitivity = 0.3f;
    public RotationAxes axes;
    private RectTransform joystickRect;

    private CharacterMotorCS motor;

    public float Sensitivity
    {
        get
        {
            return sensitivityTouch;
        }
        set
        {
            sensitivityTouch = value;
        }
    }

    private float angleH;
    private float angleV;
    private Transform cam;
    private Vector3 relCameraPos;
    private float relCameraPosMag;
    private Vector3 smoothPivotOffset;
    private Vector3 smoothCamOffset;
    private Vector3 targetPivotOffset;
    private Vector3 targetCamOffset;
    private float defaultFOV;
    private float targetFOV;

    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }

    private void Awake()
    {
        cam = transform;
        gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        charConnector = FindObjectOfType(typeof(CharConnector)) as CharConnector;
        conY = FindObjectOfType(typeof(ControlY)) as ControlY;

        // player must be assigned before Awake. Ray length is the starting distance minus 0.5, so
        // a 3.5-unit start gives rays of 3.
        relCameraPos = transform.position -player.position;
        relCameraPosMag = relCameraPos.magnitude - 0.5f;

        smoothPivotOffset = pivotOffset;
        smoothCamOffset = camOffset;
        // Reused each frame as the target FOV, so any other FOV drifts back at a rate of
        // deltaTime.
        defaultFOV = cam.GetComponent<Camera>().fieldOfView;

    }

    private void LateUpdate()
    {
        if (joystickRect == null)
        { joystickRect = gManager.pnlJoystick.transform.GetComponent<RectTransform>(); }

        // Fetched again if the player was destroyed or never set.
        if (player == null)
        { player = Helpers.GetShooter().transform; }

        if (!gManager.paused && !gManager.inShop)
        {

            if (axes == RotationAxes.MouseXAndY)
            {

                rotationX = player.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityTouch * 2;
                // ControlY receives this frame's scaled vertical input, and the pitch used below
                // is read back from conY.RotationY.
                conY.RotationY = Input.GetAxis("Mouse Y") * sensitivityTouch * 2;
                player.localEulerAngles = new Vector3(0, rotationX, 0);
                cam.localEulerAngles = new Vector3(-conY.RotationY, 0, 0);
            }
            else if (axes == RotationAxes.MouseX)
            {
                rotationX = player.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityTouch * 2;
                player.localEulerAngles = new Vector3(0, rotationX, 0);
            }
            else
            {
                conY.RotationY = Input.GetAxis("Mouse Y") * sensitivityTouch * 2;
                cam.localEulerAngles = new Vector3(-conY.RotationY, 0, 0);
            }

            // XYQt carries pitch and turns the camera offset. XQt is yaw only, so the pivot stays
            // level when looking up or down.
            Quaternion XYQt = Quaternion.Euler(-conY.RotationY, rotationX, 0);
            Quaternion XQt = Quaternion.Euler(0, rotationX, 0);

            cam.rotation = XYQt;

            if (Constants.IS_AIMING)
            {
                targetPivotOffset = aimPivotOffset;
                targetCamOffset = aimCamOffset;

            }
            else
            {
                targetPivotOffset = pivotOffset;
                targetCamOffset = camOffset;
            }

            targetFOV = defaultFOV;

            cam.GetComponent<Camera>().fieldOfView = Mathf.Lerp(cam.GetComponent<Camera>().fieldOfView, targetFOV, Time.deltaTime);

            Vector3 basePos = player.position + XQt * targetPivotOffset;
            Vector3 noCollisionOffset = targetCamOffset;
            // Steps the z offset 0.5 at a time toward the player and keeps the first clear spot. A
            // z of 0 is accepted without a check. For -3 the tries are -3, -2.5 and so on. A
            // positive z skips the loop.
            for (float zOffset = targetCamOffset.z; zOffset <= 0; zOffset += 0.5f)
            {
                noCollisionOffset.z = zOffset;
                if (DoubleViewingPosCheck(basePos + XYQt * noCollisionOffset) || zOffset == 0)
                {
                    targetCamOffset.z = noCollisionOffset.z;
                    break;
                }
            }

            // About 10/60 of the remaining gap closes per frame at 60 fps. Frames over 0.1 s snap
            // the value, since Lerp clamps its factor to 1.
            smoothPivotOffset = Vector3.Lerp(smoothPivotOffset, targetPivotOffset, smooth * Time.deltaTime);
            smoothCamOffset = Vector3.Lerp(smoothCamOffset, targetCamOffset, smooth * Time.deltaTime);

            cam.position = player.position + XQt * smoothPivotOffset + XYQt * smoothCamOffset;
        }

        // Amounts to: HUD hidden or FPS camera active. In either case aiming is switched off.
        if (!gManager.pnlHud.gameObject.activeInHierarchy || (gManager.pnlHud.gameObject.activeInHierarchy && charConnector.cameraFPS.isActiveAndEnabled))
        {
            Constants.IS_AIMING = false;

        }
    }

    /// <summary>
    /// The focus point is half the capsule height above the player's origin, and the spot counts as
    /// clear only if both rays pass.
    /// </summary>
    bool DoubleViewingPosCheck(Vector3 checkPos)
    {
        float playerFocusHeight = player.GetComponent<CapsuleCollider>().height * 0.5f;
        return ViewingPosCheck(checkPos, playerFocusHeight) && ReverseViewingPosCheck(checkPos, playerFocusHeight);
    }

    bool ViewingPosCheck(Vector3 checkPos, float deltaPlayerHeight)
    {
        RaycastHit hit;
        // Casts from the candidate toward the focus point. Hits on the player or on trigger
        // colliders don't block.
        if (Physics.Raycast(checkPos, player.position + Vector3.up * deltaPlayerHeight - checkPos, out hit, relCameraPosMag))
        {
            if (hit.transform != player && !hit.transform.GetComponent<Collider>().isTrigger)
            { return false; }
        }

        return true;
    }

    bool ReverseViewingPosCheck(Vector3 checkPos, float deltaPlayerHeight)
    {
        RaycastHit hit;
        // The reverse ray also ignores the camera's own transform.
        if (Physics.Raycast(player.position + Vector3.up * deltaPlayerHeight, checkPos - player.position, out hit, relCameraPosMag))
        {
            if (hit.transform != player && hit.transform != transform && !hit.transform.GetComponent<Collider>().isTrigger)
            {
                return false;
            }
        }

        return true;
    }
    void OnGUI()
    {
        // The crosshair waits until the eased pivot is within 0.05 of aimPivotOffset, so it
        // appears only once the aim move has nearly finished.
        float cOffset = Mathf.Abs((aimPivotOffset - smoothPivotOffset).magnitude);
        if (Constants.IS_AIMING)
        {
            if (cOffset < 0.05f)
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 - (crosshair.width * 0.5f),
                    Screen.height / 2 - (crosshair.height * 0.5f), crosshair.width, crosshair.height), crosshair);
            }
        }
    }
}
