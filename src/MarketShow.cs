/*
 * Gives a UI event a public OnClick target whose call changes nothing.
 */
using UnityEngine;

public class MarketShow : MonoBehaviour {

    public void OnClick()
    {
    }
}
