using UnityEngine;

/// <summary>
/// Marks a character as shown on the radar. It has no members; the owner switches it off while the
/// character is hidden or dead and back on when it returns.
/// </summary>
public class RadarMarker : MonoBehaviour
{
}
