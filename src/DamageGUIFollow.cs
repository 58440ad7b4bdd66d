/*
 * Animates a damage number on a UI canvas. After StartAnimate, the element tracks a world-space
 * target's screen position, rises for two seconds and then deactivates itself. The caller must set
 * followTransform, renderingCamera and mCanvas before starting, because AnimateMe reads all three.
 */
using UnityEngine;
using System.Collections;

public class DamageGUIFollow : MonoBehaviour
{
    [HideInInspector]
    public Transform followTransform;
    [HideInInspector]
    public Camera renderingCamera;
    [HideInInspector]
    public RectTransform mCanvas;
    
    private float widthPercentageFactor;
    private float heightPercentageFactor;
    private HealthAndDamage targetHealth;
    private RectTransform myRect;

    void OnEnable()
    {
        if(myRect == null)
        {
            myRect = GetComponent<RectTransform>();
        }
    }

    IEnumerator AnimateMe()
    {
        if(!gameObject.activeInHierarchy)
        {
            yield break;
        }

        // The spread and rise scale with canvas size. Example: a 1920 by 1080 canvas gives a
        // horizontal offset within ±192, a rise of 432 and a size between 54 and 216.
        widthPercentageFactor = mCanvas.sizeDelta.x * 0.1f;
        heightPercentageFactor = mCanvas.sizeDelta.y * 0.4f;
        targetHealth = followTransform.GetComponent<HealthAndDamage>();

        float timer = 0.0f;
        float duration = 2.0f;

        float xOffset = Random.Range(-widthPercentageFactor, widthPercentageFactor);
        float randomSize = Random.Range(mCanvas.sizeDelta.y * 0.05f , mCanvas.sizeDelta.y * 0.2f);

        Vector3 lastFramePosition = followTransform.position;
        bool targetDied = false;

        while (timer < duration)
        {
            if(targetHealth != null)
            {
                // After the target is marked destroyed, or is gone, the last recorded world
                // position is used, so the number keeps rising from where the target was.
                if(targetHealth.destroyed)
                {
                    targetDied = true;
                }
            }
            else if(followTransform == null)
            {
                targetDied = true;
            }
            else
            {
                // While no HealthAndDamage has been found, the lookup repeats each frame, so a
                // component added later is picked up.
                targetHealth = followTransform.GetComponent<HealthAndDamage>();
            }

            Vector2 screenPosition;
            if(!targetDied)
            {
                lastFramePosition = followTransform.position;
                screenPosition = renderingCamera.WorldToScreenPoint(followTransform.position);
            }
            else
            {
                screenPosition = renderingCamera.WorldToScreenPoint(lastFramePosition);
            }


            myRect.sizeDelta = new Vector2(randomSize, randomSize);
            // Interpolates on timer / duration, which goes from 0 to 1 over two seconds, so the rise
            // finishes as the loop ends.
            myRect.anchoredPosition = Vector2.Lerp(new Vector2(screenPosition.x + xOffset, screenPosition.y), new Vector2(screenPosition.x + xOffset, screenPosition.y + heightPercentageFactor), timer / duration );
            timer += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(false);
        yield break;
    }


    public void StartAnimate()
    {
        // Stopping first makes a second call restart the animation from the beginning. A string
        // StopCoroutine only stops coroutines that were started with the same string.
        StopCoroutine("AnimateMe");
        StartCoroutine("AnimateMe");
    }
}
