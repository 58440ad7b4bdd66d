using UnityEngine;

/// <summary>
/// Turns its object around the vertical axis at a steady speed, in degrees per second.
/// </summary>
public class SpinAround : MonoBehaviour
{
    public float speed = 30f;

    void Update()
    {
        transform.Rotate(0f, speed * Time.deltaTime, 0f);
    }
}
