using System;
using UnityEngine;

/// <summary>
/// One GUI animation entry of the data container: a texture animation (with its speed and whether
/// it is on) or a particle effect, named after its resource. Ids run on across both kinds.
/// </summary>
[Serializable]
public class GUIAnimationHelper {
    [SerializeField]
    private int id;
    [SerializeField]
    private string name;
    [SerializeField]
    private float speed;
    [SerializeField]
    private bool active;
    [SerializeField]
    private string kind;

    public GUIAnimationHelper(int tId, string tName, float tSpeed, bool tActive, string tKind){
        id = tId;
        name = tName;
        speed = tSpeed;
        active = tActive;
        kind = tKind;
    }

    public GUIAnimationHelper(int tId, string tName, string tKind) : this(tId, tName, 0f, false, tKind){
    }
}
