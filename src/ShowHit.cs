/*
 * Flashes a hit indicator on one screen edge. In Start it subscribes to GameManager.HitEvent, and
 * each event whose side matches this component's side replays its BGTween.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHit : MonoBehaviour
{
    BGTween myTween;
    UnityEngine.UI.Image img;

    public int side = -1; // 0 - top, 1 - left, 2 - right, 3 - bottom

    private void Start()
    {
        GameManager manager = FindObjectOfType<GameManager>();

        myTween = GetComponent<BGTween>();
        img = GetComponent<UnityEngine.UI.Image>();

        if (manager != null)
        {
            manager.HitEvent += onShowHit;
        }
        else
        {
            Debug.LogError("GameManager is null");
        }
    }
    public void onShowHit(int hitSide)
    {
        if (hitSide == side)
        {
            if (myTween.gameObject.activeInHierarchy)//dali je aktivan
            {
                // Clearing subscribers first keeps a single fade-out callback per play. That
                // callback makes the image fully transparent when the tween ends.
                myTween.ClearAllEventSubscribers();
                myTween.onTweenFinished += () =>
                {
                    img.color = new Color(1, 1, 1, 0);
                };
                myTween.Play();
            }
        }

    }
}
