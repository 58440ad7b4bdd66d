/*
 * MonoBehaviour with no members, usable only as a marker component.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunsItemInfo :MonoBehaviour
{
    
}
