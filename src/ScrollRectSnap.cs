/*
 * Drives a horizontal snapping carousel. Start gathers the children of this object's first child
 * as items and sizes the distance arrays. Each frame Update measures every item's horizontal
 * offset from centerOfTheScreen and picks the nearest as currentSelectedIndex. Until the first
 * drag, an item whose name matches a saved PlayerPrefs string is picked instead. StartDrag
 * restores free inertial scrolling. EndDrag schedules SnapMe, which lerps the holder so the chosen
 * item moves into place. ResetObject halts the per-frame selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScrollRectSnap : MonoBehaviour {
    /// <summary>
    /// Picks which PlayerPrefs key names the item that is focused before any drag.
    /// </summary>
    public int scrollerType = 0; // 0 = Items, 1 = League, 2 = Cup
    public RectTransform holder;
    public List<GameObject> objectsInScroller;
    public RectTransform centerOfTheScreen;
    /// <summary>
    /// Per-item absolute offset from the center marker, refilled every Update.
    /// </summary>
    public float[] distance;
    public float[] distanceRepostion;

    private bool dragging = false;
    private int objectsDistance = 0;
    private int nearestIndex;
    private int objectsLenght = 0;
    public bool objectsLoaded = false;
    /// <summary>
    /// Stays false until StartDrag runs; while false, the saved item overrides the nearest one.
    /// </summary>
    public bool movedScroller = false;
    private ScrollRect scroller;
    private IEnumerator snapRoutine;
    private GameManager gman;
    public int currentSelectedIndex;
    private int focusIndex;
    private bool scaleRoutineRunning = false;
    private Transform scrollParent;

    // Use this for initialization
    void Start () {
        objectsInScroller = new List <GameObject>();
        // Items are the children of this object's first child, so at least one child is required.
        scrollParent = transform.GetChild(0);
        for(int i = 0; i < scrollParent.childCount;i++) {
            objectsInScroller.Add(scrollParent.GetChild(i).gameObject);
        }
        objectsLoaded = true;
        objectsLenght = objectsInScroller.Count;
        distance = new float[objectsLenght];
        distanceRepostion = new float[objectsLenght];

        scroller = GetComponent<ScrollRect>();
        gman = (GameManager)FindObjectOfType(typeof(GameManager));
        // With no items, Start returns before it builds the snap routine, measures spacing or
        // re-anchors the holder.
        if (objectsInScroller.Count <= 0)
            return;

        // nearestIndex is still 0 here, because Update has not run yet, so the first snap
        // aims at the first child.
        snapRoutine = LerpToObject (-objectsInScroller [nearestIndex].GetComponent <RectTransform> ().anchoredPosition.x);

        if (objectsInScroller.Count > 1) {
            // Spacing is taken from the first two items and truncated to int; anchored x values of
            // 0 and 250.7 give 250.
            objectsDistance = (int)Mathf.Abs (objectsInScroller [1].GetComponent <RectTransform> ().anchoredPosition.x - objectsInScroller [0].GetComponent <RectTransform> ().anchoredPosition.x);
        }

        SnapMe ();

        // Anchor (0,1) pins the holder to its parent's top-left corner.
        holder.GetComponent<RectTransform> ().anchorMin = new Vector2 (0f,1f);
        holder.GetComponent<RectTransform> ().anchorMax = new Vector2 (0f,1f);

    }

    // Update is called once per frame
    void Update () {
        if (objectsLoaded) {
            for (int i = 0; i < objectsInScroller.Count; i++) {
                // Positive when the item lies left of the center marker, in world-space x.
                distanceRepostion [i] = centerOfTheScreen.position.x - objectsInScroller [i].GetComponent <RectTransform> ().position.x;
                distance [i] = Mathf.Abs (distanceRepostion [i]);
                if (!movedScroller) {
                    switch (scrollerType) {
                        case 0: // Items
                            // FindIndex yields -1 when no name matches, so then no item is forced
                            // and the plain nearest item wins.
                            focusIndex = objectsInScroller.FindIndex(g => g.gameObject.name == PlayerPrefs.GetString("BallTexture"));
                            break;
                        case 1: // Leagues
                            focusIndex = objectsInScroller.FindIndex(g => g.gameObject.name == PlayerPrefs.GetString("LastUnlockedLeague"));
                            break;
                        case 2: // Cup
                            focusIndex = objectsInScroller.FindIndex(g => g.gameObject.name == PlayerPrefs.GetString("LastUnlockedCup"));
                            break;
                    }
                    if (i == focusIndex) {
                        // The saved item's distance is set below any real distance, so it always
                        // wins the minimum.
                        distance[i] = -1;
                    }
                }
            }

            float minDistance = Mathf.Min(distance);

            // On ties the last matching index wins; distances {5,3,3} give nearestIndex 2.
            for (int i = 0; i < objectsInScroller.Count; i++) {
                if (minDistance == distance [i]) {
                    nearestIndex = i;
                }
            }

            // Only the nearest item gets a LerpScale call and becomes currentSelectedIndex. The
            // last argument is 1 for a middle, 2 for a first and 3 for a last item. A single item
            // takes the first-item branch. As shown, LerpScale finishes at once.
            for (int i = 0; i < objectsInScroller.Count; i++) {
                if(i > 0 && i < objectsInScroller.Count - 1) { // Middle
                    if(i == nearestIndex) {
                        StartCoroutine(LerpScale(i, i - 1, i + 1, 1));
                        currentSelectedIndex = i;
                    }
                    if(i != nearestIndex && i != (nearestIndex-1) && i != (nearestIndex+1)) {
                    }
                } else if(i == 0) { // First
                    if (i == nearestIndex) {
                        StartCoroutine(LerpScale(i, i + 1, 0, 2));
                        currentSelectedIndex = i;
                    }
                    if (i != nearestIndex && i != 1) {
                    }
                } else if(i == objectsInScroller.Count - 1) { // Last
                    if (i == nearestIndex) {
                        StartCoroutine(LerpScale(i, i - 1, 0, 3));
                        currentSelectedIndex = i;
                    }
                    if (i != nearestIndex && i != (objectsInScroller.Count - 2)) {
                    }
                }
            }
        }
	}

    /// <summary>
    /// Each frame moves the holder's x by the fraction timer/time of the gap that remains, for 0.4
    /// s. At timer 0.2 it covers half of what is left. Zero deceleration stops ScrollRect inertia
    /// from fighting the lerp.
    /// </summary>
    IEnumerator LerpToObject (float position) {
        scroller.decelerationRate = 0;
        float timer = 0;
        float time = 0.4f;
        while (timer < time) {
            holder.anchoredPosition = new Vector2 (Mathf.Lerp (holder.anchoredPosition.x, position, timer / time), holder.anchoredPosition.y);
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame ();
        }
    }
    /// <summary>
    /// Stops any running or pending snap, and turns inertia back on for the drag.
    /// </summary>
    public void StartDrag() {
        dragging = true;
        movedScroller = true;
        StopCoroutine (snapRoutine);
        CancelInvoke ("SnapMe");
        scroller.decelerationRate = 0.12f;
    }
    /// <summary>
    /// Snapping waits 0.5 s so inertia and nearestIndex can settle; a new StartDrag cancels it.
    /// </summary>
    public void EndDrag() {
        dragging = false;
        Invoke ("SnapMe", 0.5f);
    }
    /// <summary>
    /// Update skips all work until objectsLoaded is true again; within this class only Start sets
    /// it.
    /// </summary>
    public void ResetObject() {
        movedScroller = false;
        objectsLoaded = false;
    }

    void SnapMe () {
        StopCoroutine (snapRoutine);
        // Negating the item's local x moves the holder so that the item sits where the holder's
        // origin was.
        snapRoutine = LerpToObject (-objectsInScroller[nearestIndex].GetComponent <RectTransform> ().anchoredPosition.x);
        // The routine is built either way but started only on an active object, since Unity will
        // not start coroutines on inactive ones.
        if (gameObject.activeInHierarchy) {
            StartCoroutine (snapRoutine);
        }

    }

    IEnumerator LerpScale(int index1, int index2, int index3, int type) {
        yield break;
    }

    void OnEnable () {
        scaleRoutineRunning = false;
    }
}
