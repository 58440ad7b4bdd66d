using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TweenController : MonoBehaviour {
    private List <BGTween> tweenObjects = new List<BGTween>();
    private List<int> queTypes = new List<int>();
    // Use this for initialization
    void Start () {
        // Includes this object itself and only active children.
        RectTransform[] objs = gameObject.GetComponentsInChildren<RectTransform>();
        foreach(RectTransform obj in objs) {
            if(obj.GetComponent<BGTween>()) {
                tweenObjects.Add(obj.GetComponent<BGTween>());
            }
        }

        foreach(BGTween obj in tweenObjects) {
            if(!queTypes.Contains(obj.QueType)) {
                queTypes.Add(obj.QueType);
            }
        }

        StartCoroutine(PlayTweens());
    }

    IEnumerator PlayTweens () {
        // Stages run by QueType number, lowest first, one per distinct type. For example, types
        // {1,2,5} play stages 1, 2 and 5.
        foreach (int i in queTypes.OrderBy(t => t)) {
            float Delay = 0;
            float Duration = 0;
            foreach(BGTween obj in tweenObjects.Where(a => a.QueType == i)) {
                if(obj.GetComponent<BGTweenQueue>()) {
                    obj.GetComponent<BGTweenQueue>().PlayQueue();
                    if(Delay < obj.GetComponent<BGTweenQueue>().delay) {
                        Delay = obj.GetComponent<BGTweenQueue>().delay;
                    }
                } else {
                    obj.Play();
                    if(Delay < obj.timeDelay) {
                        Delay = obj.timeDelay;
                    }
                }
                // Duration is that of the last object in the stage, and the wait is the largest
                // delay plus it.
                Duration = obj.timeDuration;
            }

            yield return new WaitForSeconds(Delay + Duration);
        }
    }
}
