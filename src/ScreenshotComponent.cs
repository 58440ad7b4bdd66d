/*
 * Empty component that also runs in edit mode, listed under Scripts/Screenshot.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Scripts/Screenshot")]
public class ScreenshotComponent : MonoBehaviour 
{
    
}
