/*
 * Draws a top-down radar of other players, and in hunter mode of monsters, as pooled UI dots under
 * a container. RefreshAllTrackers rebuilds the map from player transform to dot and colors each
 * dot by team. AddMonster and RemoveMonster keep a second map keyed by view ID. Update moves every
 * dot each frame relative to a reference transform taken from the local shooter. A dot's position
 * is the world X/Z offset divided by maxDistance and scaled by the dot's width, and the container
 * is turned by the shooter's yaw. A stored preference sets visibility, and single-player hides the
 * radar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RadarUGUI : MonoBehaviour
{
    private GameObject pointPrefab;
    private Transform objectParent;
    private Transform referencePoint;
    private int myTeam;
    public static RadarUGUI rInstance;
    private GameManager gman;
    private List<GameObject> pointPool = new List<GameObject>();
    private List<Transform> allTrackers = new List<Transform>();
    /// <summary>
    /// Maps each tracked player transform to its dot. Its Count gates all work in Update, so
    /// monster dots also stay still until at least one player dot exists.
    /// </summary>
    private Dictionary<Transform, GameObject> pointConnectorDict = new Dictionary<Transform, GameObject>();
    /// <summary>
    /// Keyed by helper instance rather than by view ID, so AddMonster and RemoveMonster find
    /// entries by scanning for a matching viewID.
    /// </summary>
    private Dictionary<RadarMonsterHelper, GameObject> pointConnectorDictMonster = new Dictionary<RadarMonsterHelper, GameObject>();
    /// <summary>
    /// World distance that equals one dot width on the radar. A target 20 units along X gives a
    /// normalized x of 2, which puts a 10-wide dot 20 units from the centre.
    /// </summary>
    private float maxDistance = 10;
    private Color32[] colors = new Color32[]
    {
        new Color32(255, 0, 0, 255),
        new Color32(255, 105, 180, 255),
        new Color32(255, 160, 122, 255),
        new Color32(255, 140, 0, 255),
        new Color32(255, 215, 0, 255),
        new Color32(189, 183, 107, 255),
        new Color32(230, 230, 250, 255),
        new Color32(148, 0, 211, 255),
        new Color32(75, 0, 130, 255),
        new Color32(173, 255, 47, 255),
        new Color32(50, 205, 50, 255),
        new Color32(102, 205, 170, 255),
        new Color32(0, 255, 255, 255),
        new Color32(70, 130, 180, 255),
        new Color32(169, 169, 169, 255),
        new Color32(105, 105, 105, 255),
        new Color32(0, 0, 0, 255)
    };

    private void Awake()
    {
        // Awake needs a child named dotContainer. Its first child is the dot template, handed to
        // Helpers.Pool with pointPool and a count of 10.
        objectParent = transform.Find("dotContainer");
        pointPrefab = objectParent.GetChild(0).gameObject;
        Helpers.Pool(pointPrefab, objectParent, ref pointPool, 10);

        gman = FindObjectOfType<GameManager>();
        if (gman != null)
        {
            gman.myRadar = this;
            if (Constants.IS_SINGLE_PLAYER)
            { gameObject.SetActive(false); }

        }
        // Holds whichever radar woke last.
        rInstance = this;

        SetupRadarVisibility();
    }

    private void Update()
    {
        if (pointConnectorDict.Count > 0)
        {
            if (referencePoint != null)
            {
                SetAllTrackerPositions();
                if (Constants.HUNTER)
                { SetAllMonsterTrackerPositions(); }
            }
            else
            {
                // The reference is resolved lazily, so the frame that finds it positions nothing.
                // myTeam is read here, so dots colored by RefreshAllTrackers before this point
                // compare against myTeam's default of 0.
                referencePoint = Helpers.GetShooter().transform;
                myTeam = referencePoint.GetComponent<HealthAndDamage>().myTeam;
            }
        }
    }

    public void RefreshAllTrackers(List<GameObject> newList)
    {
        // Rebuilt on each call. The previous dots are deactivated rather than destroyed, and the
        // old map is replaced.
        allTrackers = new List<Transform>();
        for (int i = 0; i < newList.Count; i++)
        {
            allTrackers.Add(newList[i].transform);
        }

        foreach (KeyValuePair<Transform, GameObject> kvp in pointConnectorDict)
        {
            kvp.Value.SetActive(false);
        }

        pointConnectorDict = new Dictionary<Transform, GameObject>();
        for (int j = 0; j < allTrackers.Count; j++)
        {
            // The reference transform gets no dot. While referencePoint is still null, every
            // tracker gets one.
            if (allTrackers[j] != referencePoint)
            {
                GameObject point = Helpers.GetFromPool(pointPrefab, objectParent, ref pointPool);
                point.name = allTrackers[j].name;

                Image pointImage = point.GetComponent<Image>();
                // In deathmatch every dot shares one color. Otherwise enemies and teammates get
                // different colors by comparing the target's HealthAndDamage team with myTeam.
                if (Constants.DEATHMACH)
                {
                    pointImage.color = new Color32(1, 165, 222, 255);

                }
                else
                {
                    int targetTeam = allTrackers[j].GetComponent<HealthAndDamage>().myTeam;
                
                   

                    if (targetTeam != myTeam)
                    {
                        pointImage.color = new Color32(222, 1, 1, 255);
                    }
                    else
                    {
                        pointImage.color = new Color32(1, 222, 87, 255);
                    }
                }

                // newList must not hold the same object twice, because Dictionary.Add throws on a
                // duplicate key.
                pointConnectorDict.Add(allTrackers[j], point);
            }


        }
    }

    /// <summary>
    /// Height is ignored. With the reference at (0,0,0) and a target at (5,3,-10), the result is
    /// (0.5,-1).
    /// </summary>
    private Vector2 GetNormalizedPosition(Transform otherTransform)
    {
        float xDiff = otherTransform.position.x - referencePoint.position.x;

        float zDiff = otherTransform.position.z - referencePoint.position.z;


        Vector2 relative = new Vector2(
                                            xDiff / maxDistance,
                                            zDiff / maxDistance);

        return relative;
    }

    private void SetAllTrackerPositions()
    {
        foreach (KeyValuePair<Transform, GameObject> kvp in pointConnectorDict)
        {
            if (kvp.Key != referencePoint)
            {
                Vector2 norm = GetNormalizedPosition(kvp.Key);
                RectTransform dot = kvp.Value.GetComponent<RectTransform>();

                float dotWidth = dot.rect.width;
                dot.anchoredPosition = dotWidth * norm;
            }
        }
        // Applied after the dots are placed. Monster dots sit under the same container, so they
        // turn with it too.
        objectParent.localEulerAngles = new Vector3(0, 0, referencePoint.transform.eulerAngles.y);
    }

    /// <summary>
    /// Relies on the container rotation set at the end of SetAllTrackerPositions, which Update
    /// always calls first.
    /// </summary>
    private void SetAllMonsterTrackerPositions()
    {
        foreach (KeyValuePair<RadarMonsterHelper, GameObject> kvp in pointConnectorDictMonster)
        {
            Vector2 norm = GetNormalizedPosition(kvp.Key.monsterTransform);
            RectTransform dot = kvp.Value.GetComponent<RectTransform>();

            float dotWidth = dot.rect.width;
            dot.anchoredPosition = dotWidth * norm;
        }
    }

    /// <summary>
    /// A new helper is built on every call but kept only when no entry has the same viewID, so
    /// repeated adds of one monster create a single dot.
    /// </summary>
    public void AddMonster(Transform monster, string viewID)
    {
        RadarMonsterHelper radarHelper = new RadarMonsterHelper();
        radarHelper.monsterTransform = monster;
        radarHelper.viewID = viewID;


        bool exists = false;
        foreach (KeyValuePair<RadarMonsterHelper, GameObject> kvp in pointConnectorDictMonster)
        {
            if (kvp.Key.viewID == radarHelper.viewID)
            {
                exists = true;
                break;
            }
        }

        if (!exists)
        {
            GameObject point = Helpers.GetFromPool(pointPrefab, objectParent, ref pointPool);

            Image pointImage = point.GetComponent<Image>();
            pointImage.color = Color.red;

            pointConnectorDictMonster.Add(radarHelper, point);

        }


    }
    /// <summary>
    /// An unknown viewID does nothing. A found monster's dot is deactivated and its entry removed.
    /// </summary>
    public void RemoveMonster(string viewID)
    {
        RadarMonsterHelper foundMonster = null;
        foreach (KeyValuePair<RadarMonsterHelper, GameObject> kvp in pointConnectorDictMonster)
        {
            if (kvp.Key.viewID == viewID)
            {
                foundMonster = kvp.Key;
                break;
            }
        }
        if (foundMonster != null)
        {
            pointConnectorDictMonster[foundMonster].SetActive(false);
            pointConnectorDictMonster.Remove(foundMonster);
        }
    }

    /// <summary>
    /// A stored value of 1 shows the radar and any other value hides it. With no stored key, 0 is
    /// saved and the radar is hidden, so it starts off.
    /// </summary>
    private void SetupRadarVisibility()
    {
        if (PlayerPrefs.HasKey("Radar"))
        {
            if (PlayerPrefs.GetInt("Radar") == 1)
            { gameObject.SetActive(true); }
            else
            { gameObject.SetActive(false); }

            if (Constants.IS_SINGLE_PLAYER)
            { gameObject.SetActive(false); }
        }
        else
        {
            PlayerPrefs.SetInt("Radar", 0);
            gameObject.SetActive(false);
        }
    }
}

public class RadarMonsterHelper
{
    public Transform monsterTransform;
    public string viewID;
}
