/*
 * UpdateAchievementProgress drives the rest: Get finds or creates the entry in the nested
 * type-to-id dictionary, and Steps builds the sorted thresholds from Helpers.DataCont. Each
 * threshold passed raises the level, adds to AchivementPoints and fires the event, with text from
 * Describe and an icon from Icon. Names, descriptions and icons come from the gun, map or
 * supplement with the same id, else from the type and id. AchivementPoints has its own PlayerPrefs
 * key, while GetTotalAchivementPoints recomputes the granted part from levels alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's achievements. Progress is counted per type and id (gun, map, pickup, character
/// prefab...) against DataContainer's step lists; each step reached is granted (onAchievementGranted)
/// and is worth 10 points times its number. Saved to PlayerPrefs (SaveAchievements) on each update and
/// loaded back when the singleton is first read.
/// </summary>
public class Achivements
{
    /// <summary>
    /// Arguments are the achievement's name, the text of the step just reached, an icon path (empty
    /// when none) and the points of that level.
    /// </summary>
    public delegate void AchievementGranted(string name, string description, string imagePath, int points);

    public enum AchievementType
    {
        WeaponKill,
        WeaponUpgrade,
        MapPlay,
        MapWin,
        Secret,
        KillsMonsters,
        KillsPlayers,
        Supplements,
        Others
    }

    public enum Others
    {
        TimePlayed = 0
    }

    private const string SaveKey = "Achievements";
    private const string PointsKey = "AchivementPoints";
    /// <summary>
    /// Indexed by Others id: id 0 is TimePlayed, and the seeded entries 0 to 2 take their names
    /// from here.
    /// </summary>
    private static readonly string[] otherNames = { "TimePlayed", "Sharpshooter", "MaybeTheyAreBlind" };
    private static Achivements instance;
    /// <summary>
    /// Keyed by type, then id; this dictionary is the only state written under SaveKey.
    /// </summary>
    private Dictionary<AchievementType, Dictionary<int, Achievement>> all = new Dictionary<AchievementType, Dictionary<int, Achievement>>();

    public event AchievementGranted onAchievementGranted;

    public static Achivements singleton
    {
        get
        {
            if (instance == null)
            {
                instance = new Achivements();
            }
            return instance;
        }
        set { instance = value; }
    }

    private Achivements()
    {
        // The save is loaded first, so the seeding below only adds entries the save lacks instead
        // of replacing saved progress.
        Helpers.DeserializeBinaryDataFromPrefs(ref all, SaveKey);
        for (int i = 0; i < otherNames.Length; i++)
        {
            // Seeds the three Others entries so they exist, and FindByName can find them, before
            // any progress is counted.
            Get(AchievementType.Others, i);
        }
    }

    /// <summary>
    /// The score sent to the server: granted points plus what the game adds (kills).
    /// </summary>
    public int AchivementPoints
    {
        // Kept apart from the saved dictionary, so it can hold more than the granted points that
        // GetTotalAchivementPoints derives.
        get { return PlayerPrefs.GetInt(PointsKey, 0); }
        set { PlayerPrefs.SetInt(PointsKey, value); }
    }

    public void ResetAllGUIEventListeners()
    {
        onAchievementGranted = null;
    }

    public void SaveAchievements()
    {
        Helpers.SerializeBinaryDataToPrefs<Dictionary<AchievementType, Dictionary<int, Achievement>>>(all, SaveKey);
    }

    public Achievement FindByName(string text)
    {
        // Returns the first match in dictionary order, or null when no entry has that name.
        return all.Values.SelectMany(d => d.Values).FirstOrDefault(a => a.name == text);
    }

    public bool CheckIfHasUnique(AchievementType type, int id, int uniqueId)
    {
        Dictionary<int, Achievement> byId;
        Achievement a;
        // Only reads: a missing type or id gives false without creating an entry, unlike Get.
        return all.TryGetValue(type, out byId) && byId.TryGetValue(id, out a) && a.uniques.Contains(uniqueId);
    }

    public int GetTotalAchivementPoints()
    {
        // 5·L·(L+1) equals 10·(1+2+…+L); level 3 gives 5·3·4 = 60 = 10+20+30.
        return all.Values.SelectMany(d => d.Values).Sum(a => 5 * a.level * (a.level + 1));
    }

    /// <summary>
    /// Adds amount to the count, or with a uniqueId counts that unique thing once, then grants
    /// every step the count has reached.
    /// </summary>
    public void UpdateAchievementProgress(AchievementType type, int id, int amount = 1, int uniqueId = -1)
    {
        Achievement a = Get(type, id);
        // A uniqueId of -1 means a plain count. A unique already counted returns before any grant
        // or save, and amount is ignored for uniques.
        if (uniqueId != -1)
        {
            if (a.uniques.Contains(uniqueId))
            {
                return;
            }
            a.uniques.Add(uniqueId);
            // Progress is the number of distinct uniques, not a running sum.
            a.progress = a.uniques.Count;
        }
        else
        {
            a.progress += amount;
        }
        // Thresholds are ascending, so one call can grant several levels: with steps {10, 50,
        // 100}, level 0 and progress reaching 60, levels 1 and 2 are granted for 10+20 = 30 points
        // and 100 stops the loop.
        List<int> steps = Steps(type, id);
        while (a.level < steps.Count && a.progress >= steps[a.level])
        {
            a.level++;
            int points = 10 * a.level;
            AchivementPoints += points;
            if (onAchievementGranted != null)
            {
                // steps[a.level - 1] is the threshold just reached; the icon flag is true only on
                // the final step.
                onAchievementGranted(a.name, Describe(type, id, steps[a.level - 1]), Icon(type, id, a.level == steps.Count), points);
            }
        }
        // With no steps (for example no DataContainer) the achievement never counts as completed.
        a.Completed = steps.Count > 0 && a.level >= steps.Count;
        // Saved on every counted call, even when no level was granted.
        SaveAchievements();
    }

    /// <summary>
    /// The name is set once at creation from the data present then and is kept as saved afterwards.
    /// </summary>
    private Achievement Get(AchievementType type, int id)
    {
        Dictionary<int, Achievement> byId;
        if (!all.TryGetValue(type, out byId))
        {
            all[type] = byId = new Dictionary<int, Achievement>();
        }
        Achievement a;
        if (!byId.TryGetValue(id, out a))
        {
            byId[id] = a = new Achievement { type = type, id = id, name = NameOf(type, id) };
        }
        return a;
    }

    private List<int> Steps(AchievementType type, int id)
    {
        DataContainer dc = Helpers.DataCont;
        if (dc == null)
        {
            // Without data, progress is still counted but nothing is granted.
            return new List<int>();
        }
        if (dc.stepLists.Count == 0)
        {
            dc.SetAchivments();
        }
        if (type == AchievementType.Secret)
        {
            // A map with 4 secret spots gives {1, 4}; an unknown map or one with a single spot
            // gives {1}.
            int spots = MapOf(id) == null ? 1 : Math.Max(1, MapOf(id).SecretSpots);
            return spots == 1 ? new List<int> { 1 } : new List<int> { 1, spots };
        }
        if (type == AchievementType.WeaponUpgrade)
        {
            // One step per upgrade: a gun with 4 levels gives {1, 2, 3}; an unknown gun gives {1}.
            return Enumerable.Range(1, GunOf(id) == null ? 1 : Math.Max(1, GunOf(id).gunLevels.Count - 1)).ToList();
        }
        if (type == AchievementType.Others && id >= 2)
        {
            return new List<int> { 1 };
        }
        // Others id 0 uses list 5, Others id 1 falls to list 3 like the kill counters, and Others
        // ids 2 and up were answered above with a single step.
        int key = type switch
        {
            AchievementType.WeaponKill => 0,
            AchievementType.MapPlay => 1,
            AchievementType.MapWin => 2,
            AchievementType.Supplements => 4,
            AchievementType.Others when id == (int)Others.TimePlayed => 5,
            _ => 3
        };
        List<int> steps;
        if (!dc.stepLists.TryGetValue(key, out steps))
        {
            // A key with no list gives no steps, so nothing can be granted.
            return new List<int>();
        }
        // Sorted on a copy, so DataContainer's own list keeps its order.
        steps = new List<int>(steps);
        steps.Sort();
        return steps;
    }

    private static GunClass GunOf(int id)
    {
        return Helpers.DataCont == null ? null : Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == id);
    }

    private static Map MapOf(int id)
    {
        // allMapsEver is searched before the game's maps, and the first id match wins.
        return Helpers.DataCont == null ? null : Helpers.DataCont.allMapsEver.Concat(Helpers.DataCont.allMapsForGame.mapsForGame).FirstOrDefault(m => m.id == id);
    }

    private static CollectableSuplements SupplementOf(int id)
    {
        return Helpers.DataCont == null ? null : Helpers.DataCont.collectableSuplemetsList.FirstOrDefault(s => s.id == id);
    }

    private static string Subject(AchievementType type, int id)
    {
        string subject = type switch
        {
            AchievementType.WeaponKill or AchievementType.WeaponUpgrade => GunOf(id)?.Name,
            AchievementType.MapPlay or AchievementType.MapWin or AchievementType.Secret => MapOf(id)?.Name,
            AchievementType.Supplements => SupplementOf(id)?.Name,
            AchievementType.Others when id < otherNames.Length => otherNames[id],
            _ => null
        };
        // Falls back to type and id, for example "MapWin 7".
        return subject ?? type + " " + id;
    }

    private static string NameOf(AchievementType type, int id)
    {
        string subject = Subject(type, id);
        // The two kill counters ignore the subject; other Others ids use the subject alone.
        return type switch
        {
            AchievementType.WeaponKill => subject + " Killer",
            AchievementType.WeaponUpgrade => subject + " Master",
            AchievementType.MapPlay => subject + " Visitor",
            AchievementType.MapWin => subject + " Winner",
            AchievementType.Secret => subject + " Secrets",
            AchievementType.KillsMonsters => "Monster Hunter",
            AchievementType.KillsPlayers => "Player Hunter",
            AchievementType.Supplements => subject + " Collector",
            _ => subject
        };
    }

    private static string Describe(AchievementType type, int id, int step)
    {
        string subject = Subject(type, id);
        // Others ids besides TimePlayed read as subject and step, for example "Sharpshooter 1".
        return type switch
        {
            AchievementType.WeaponKill => "Kill " + step + " enemies with " + subject,
            AchievementType.WeaponUpgrade => "Upgrade " + subject + " " + step + " times",
            AchievementType.MapPlay => "Play " + subject + " " + step + " times",
            AchievementType.MapWin => "Win on " + subject + " " + step + " times",
            AchievementType.Secret => "Find " + step + " secret spots on " + subject,
            AchievementType.KillsMonsters => "Kill " + step + " monsters",
            AchievementType.KillsPlayers => "Kill " + step + " players",
            AchievementType.Supplements => "Collect " + subject + " " + step + " times",
            AchievementType.Others when id == (int)Others.TimePlayed => "Play for " + step + " minutes",
            _ => subject + " " + step
        };
    }

    private static string Icon(AchievementType type, int id, bool last)
    {
        string icon = type switch
        {
            AchievementType.WeaponKill or AchievementType.WeaponUpgrade => GunOf(id)?.AchievementIcon,
            AchievementType.MapPlay => MapOf(id)?.playIcon,
            AchievementType.MapWin => MapOf(id)?.winIcon,
            AchievementType.Secret => last ? MapOf(id)?.secretIcon : MapOf(id)?.revealedIcon,
            AchievementType.Supplements => SupplementOf(id)?.achievementIcon,
            _ => null
        };
        // No icon gives an empty string rather than null.
        return icon ?? string.Empty;
    }
}
