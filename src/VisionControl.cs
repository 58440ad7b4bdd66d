using UnityEngine;

/// <summary>
/// Night or thermal vision on the player camera. While enabled, the camera clear colour and the
/// scene's ambient light take the tint of visionType; disabling puts the saved values back. It
/// starts disabled, so vision is off until the player turns it on.
/// </summary>
public class VisionControl : MonoBehaviour
{
    public VisionType visionType;
    public Color nightVisionTint = new Color(0.2f, 1f, 0.3f, 1f);
    public Color thermalVisionTint = new Color(1f, 0.45f, 0.1f, 1f);

    private Camera cam;
    private Color savedBackground;
    private Color savedAmbient;
    private bool applied;

    void Awake()
    {
        cam = GetComponent<Camera>();
        enabled = false;
    }

    void OnEnable()
    {
        Color tint = visionType == VisionType.NightVision ? nightVisionTint : thermalVisionTint;
        applied = true;
        savedAmbient = RenderSettings.ambientLight;
        RenderSettings.ambientLight = tint;
        if (cam != null)
        {
            savedBackground = cam.backgroundColor;
            cam.backgroundColor = tint;
        }
    }

    void OnDisable()
    {
        if (!applied)
        {
            return;
        }
        applied = false;
        RenderSettings.ambientLight = savedAmbient;
        if (cam != null)
        {
            cam.backgroundColor = savedBackground;
        }
    }
}
