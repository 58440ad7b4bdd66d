using System;
using System.Collections.Generic;

/// <summary>
/// Progress of one achievement (a type and the id of its gun, map, pickup...): the count so far,
/// how many of its steps are reached, and for unique ones (secret spots) which were counted.
/// </summary>
[Serializable]
public class Achievement
{
    public Achivements.AchievementType type;
    public int id;
    public string name;
    public int progress;
    public int level;
    public List<int> uniques = new List<int>();
    public bool completed;

    public bool Completed
    {
        get { return completed; }
        set { completed = value; }
    }
}
