using UnityEngine;

/// <summary>
/// Keeps a networked character's movement in step: the owning side sends its position and
/// rotation to the others every sendInterval seconds, and the other sides glide the character
/// toward the last values received. Disabled while the character is hidden.
/// </summary>
public class MovementUpdate : MonoBehaviour
{
    public float sendInterval = 0.1f;
    public float smoothing = 10f;

    private NetworkView view;
    private float nextSend;
    private bool received;
    private Vector3 targetPosition;
    private Quaternion targetRotation;

    void Awake()
    {
        view = GetComponent<NetworkView>();
    }

    void Update()
    {
        if (Constants.IS_SINGLE_PLAYER || view == null)
        {
            return;
        }
        if (view.isMine)
        {
            if (Time.time >= nextSend)
            {
                nextSend = Time.time + sendInterval;
                view.RPC("UpdateMovement", RPCMode.Others, transform.position, transform.rotation);
            }
        }
        else if (received)
        {
            float t = Mathf.Min(1f, smoothing * Time.deltaTime);
            transform.position = Vector3.Lerp(transform.position, targetPosition, t);
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, t);
        }
    }

    [RPC]
    void UpdateMovement(Vector3 position, Quaternion rotation)
    {
        targetPosition = position;
        targetRotation = rotation;
        received = true;
    }
}
