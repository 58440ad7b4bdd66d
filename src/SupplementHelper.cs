using System;

/// <summary>
/// Server-side record of a dropped supplement: which one, where, whether it is still lying there
/// and how long it has left.
/// </summary>
[Serializable]
public class SupplementHelper
{
    public int id;
    public bool isActive;
    public string name;
    public float timer;
    public float x;
    public float y;
    public float z;
}
