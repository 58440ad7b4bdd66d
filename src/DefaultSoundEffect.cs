using UnityEngine;

/// <summary>
/// Placed in a map scene to pick the surface whose footstep sound the camera audio starts with.
/// </summary>
public class DefaultSoundEffect : MonoBehaviour
{
    public WalkingSoundTrack.WalkingFloor defaultSoundEffect;
}
