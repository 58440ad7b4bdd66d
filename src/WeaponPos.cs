using UnityEngine;

/// <summary>
/// Sits on the root of a weapon prefab. vrh is the muzzle tip that bullets and projectiles leave
/// from, animationObj the weapon's own animation.
/// </summary>
public class WeaponPos : MonoBehaviour
{
    public Transform vrh;
    public Animation animationObj;

    void Awake()
    {
        // Without an assigned tip, a child named "vrh" or else the weapon root is used.
        if (vrh == null)
        {
            vrh = transform.Find("vrh");
            if (vrh == null)
            {
                vrh = transform;
            }
        }
        if (animationObj == null)
        {
            animationObj = GetComponentInChildren<Animation>();
        }
    }

    /// <summary>
    /// Puts the weapon and everything under it, inactive parts too, on the given layer.
    /// </summary>
    public void ObjectsLayer(int layer)
    {
        foreach (Transform t in GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = layer;
        }
    }
}
