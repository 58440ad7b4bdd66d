/*
 * Holds one pickup kind's data: the constructor copies its arguments into the public fields, and
 * the properties below read and write those same fields.
 */
using System;

/// <summary>
/// A kind of pickup a killed enemy can drop: its drop chance, pool prefab and achievement icon.
/// </summary>
[Serializable]
public class CollectableSuplements
{
    public int id;
    public string name;
    public float chance;
    public string prefabPath;
    public bool unLocked;
    public string achievementIcon;

    /// <summary>
    /// achievementIcon has no property and is read through the field, as Achivements.Icon does.
    /// </summary>
    public CollectableSuplements(int tId, string tName, float tChance, string tPrefabPath, bool tUnLocked,
                                 string tAchievementIcon, string tAchievementIconLocked)
    {
        id = tId;
        name = tName;
        chance = tChance;
        prefabPath = tPrefabPath;
        unLocked = tUnLocked;
        achievementIcon = tAchievementIcon;
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    public float Chance
    {
        get { return chance; }
        set { chance = value; }
    }
    public string PrefabPath
    {
        get { return prefabPath; }
        set { prefabPath = value; }
    }
    public bool UnLocked
    {
        get { return unLocked; }
        set { unLocked = value; }
    }
}
