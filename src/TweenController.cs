/*
 * Plays the UI tweens under this object in stages. Start collects every BGTween found on
 * RectTransforms here or below, and records each distinct QueType. Start then launches PlayTweens.
 * Each stage plays all tweens of one QueType at once, then waits for its largest delay plus a
 * duration before the next stage.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TweenController : MonoBehaviour {
    private List <BGTween> tweenObjects = new List<BGTween>();
    private List<int> queTypes = new List<int>();
    // Use this for initialization
    void Start () {
        // By default GetComponentsInChildren includes this object and skips inactive children.
        RectTransform[] rects = gameObject.GetComponentsInChildren<RectTransform>();
        foreach(RectTransform rect in rects) {
            if(rect.GetComponent<BGTween>()) {
                tweenObjects.Add(rect.GetComponent<BGTween>());
            }
        }

        foreach(BGTween tween in tweenObjects) {
            if(!queTypes.Contains(tween.QueType)) {
                queTypes.Add(tween.QueType);
            }
        }

        StartCoroutine(PlayTweens());
    }

    IEnumerator PlayTweens () {
        // Stages run by QueType number, lowest first, one per distinct type. For example, types
        // {1,2,5} play stages 1, 2 and 5.
        foreach (int queType in queTypes.OrderBy(t => t)) {
            float Delay = 0;
            float Duration = 0;
            foreach(BGTween tween in tweenObjects.Where(a => a.QueType == queType)) {
                // A tween with a BGTweenQueue plays that queue instead of itself, and the queue's
                // delay counts toward the stage wait.
                if(tween.GetComponent<BGTweenQueue>()) {
                    tween.GetComponent<BGTweenQueue>().PlayQueue();
                    if(Delay < tween.GetComponent<BGTweenQueue>().delay) {
                        Delay = tween.GetComponent<BGTweenQueue>().delay;
                    }
                } else {
                    tween.Play();
                    if(Delay < tween.timeDelay) {
                        Delay = tween.timeDelay;
                    }
                }
                // Duration holds the last tween's value in the stage, not the largest; durations 1
                // then 0.5 leave 0.5.
                Duration = tween.timeDuration;
            }

            // A largest delay of 0.2 and a duration of 0.5 make the stage wait 0.7 s.
            yield return new WaitForSeconds(Delay + Duration);
        }
    }
}
