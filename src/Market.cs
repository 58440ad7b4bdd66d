using UnityEngine;
using System.Collections.Generic;
using GameAnalyticsSDK;

public class Market : MonoBehaviour
{
    public List<GameObject> storeButtons;
    public int numOfStoreButtons = 7;

    // Use this for initialization
    void Start()
    {

    }
}
