/*
 * Checks whether an object entering this trigger has a root tagged Player.
 */
using UnityEngine;

public class SniperCollider : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.tag == "Player")
        {
        }
    }
}
