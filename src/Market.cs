/*
 * On start, fills the store buttons in order with the active in-app packs from Helpers.DataCont
 * and hides any button beyond the pack count. For example, 5 packs and 7 buttons hide the last
 * two.
 */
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
        List<InAppItem> packs = Helpers.DataCont.inApps.FindAll(p => p.Active);
        for (int i = 0; i < storeButtons.Count; i++)
            if (i < packs.Count) storeButtons[i].GetComponent<InAppItemPlaceholder>().SetInAppData(packs[i]); else storeButtons[i].SetActive(false);
    }
}
