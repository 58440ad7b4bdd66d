/*
 * Holds one gun's stats, its level table and the player's progress with it. AddGunLevel appends
 * rows to gunLevels, and SetGunLevel copies one row's numbers over the live stats and refills the
 * gun. The copy constructor gives each holder its own gun object to change, with a new list over
 * the same level rows.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A gun's stats, its level table and the player's progress with it. GunLevel is an index into
/// gunLevels (0 is the first row); SetGunLevel applies that row's damage, ammo and cost.
/// </summary>
[Serializable]
public class GunClass
{
    public int ID;
    public string Name;
    public string NameStatic;
    public int Cost;
    public bool Unlocked;
    public int GunLevel;
    public int Type;
    public int BulletsInClip;
    public int BulletsMax;
    public int BulletsNow;
    public int BulletsMaxDefault;
    public float Pause;
    public int Damage;
    public int Experience;
    public string Description;
    public string PathToPrefab;
    public string PathToIcon;
    public string AchievementIcon;
    public string PathToWeaponAudio;
    public bool BoostActive;
    public int BoostCost;
    /// <summary>
    /// Only the copy constructor overwrites these two initial values, so a gun built by either
    /// other constructor starts with an empty boost end time and counts as available in this game.
    /// </summary>
    public string boostEndTime = string.Empty;
    public bool isAvailableInThisGame = true;
    /// <summary>
    /// SetGunLevel picks rows by their position in this list, not by each row's level field, so
    /// rows must be added in level order starting at position 0.
    /// </summary>
    public List<GunLevel> gunLevels = new List<GunLevel>();

    public GunClass()
    {
    }

    public GunClass(int tId, string tName, string tNameStatic, int tCost, bool tUnlocked, int tGunLevel, int tType,
                    int tBulletsInClip, int tBulletsMax, int tBulletsNow, int tBulletsMaxDefault, float tPause, int tDamage,
                    int tExperience, string tDescription, string tPathToPrefab, string tPathToIcon, string tAchievementIcon,
                    string tAchievementIconLocked, string tPathToWeaponAudio, bool tBoostActive, int tBoostCost)
    {
        ID = tId;
        Name = tName;
        NameStatic = tNameStatic;
        Cost = tCost;
        Unlocked = tUnlocked;
        GunLevel = tGunLevel;
        Type = tType;
        BulletsInClip = tBulletsInClip;
        BulletsMax = tBulletsMax;
        BulletsNow = tBulletsNow;
        BulletsMaxDefault = tBulletsMaxDefault;
        Pause = tPause;
        Damage = tDamage;
        Experience = tExperience;
        Description = tDescription;
        PathToPrefab = tPathToPrefab;
        PathToIcon = tPathToIcon;
        AchievementIcon = tAchievementIcon;
        PathToWeaponAudio = tPathToWeaponAudio;
        BoostActive = tBoostActive;
        BoostCost = tBoostCost;
    }

    public GunClass(GunClass statGun)
    {
        // With a null source the field initializers still apply, giving an empty list,
        // availability on and an empty boost end time, while every other field keeps its type
        // default.
        if (statGun == null)
        {
            return;
        }
        ID = statGun.ID;
        Name = statGun.Name;
        NameStatic = statGun.NameStatic;
        Cost = statGun.Cost;
        Unlocked = statGun.Unlocked;
        GunLevel = statGun.GunLevel;
        Type = statGun.Type;
        BulletsInClip = statGun.BulletsInClip;
        BulletsMax = statGun.BulletsMax;
        BulletsNow = statGun.BulletsNow;
        BulletsMaxDefault = statGun.BulletsMaxDefault;
        Pause = statGun.Pause;
        Damage = statGun.Damage;
        Experience = statGun.Experience;
        Description = statGun.Description;
        PathToPrefab = statGun.PathToPrefab;
        PathToIcon = statGun.PathToIcon;
        AchievementIcon = statGun.AchievementIcon;
        PathToWeaponAudio = statGun.PathToWeaponAudio;
        BoostActive = statGun.BoostActive;
        BoostCost = statGun.BoostCost;
        boostEndTime = statGun.boostEndTime;
        isAvailableInThisGame = statGun.isAvailableInThisGame;
        // A new list, so adding rows to the copy leaves the source's table alone; the GunLevel
        // rows themselves are shared, which holds up because SetGunLevel only reads them.
        gunLevels = new List<GunLevel>(statGun.gunLevels);
    }

    public void AddGunLevel(int level, int cost, int damage, int bulletsInClip, int bulletsMax)
    {
        gunLevels.Add(new GunLevel(level, cost, damage, bulletsInClip, bulletsMax));
    }

    /// <summary>
    /// Sets the level and takes damage, clip, reserve and cost from its row, refilling the gun.
    /// A level outside the table (a fresh buy sits at -1) uses the nearest row.
    /// </summary>
    public void SetGunLevel(int gunLevel)
    {
        // The raw value is kept even when it falls outside the table, so a gun set to -1 still
        // reports -1 here.
        GunLevel = gunLevel;
        if (gunLevels.Count == 0)
        {
            // With no rows, damage, cost and ammo keep their current values.
            return;
        }
        // Clamped to the table: with 3 rows, level 5 reads row 2 and level -1 reads row 0.
        GunLevel row = gunLevels[Math.Max(0, Math.Min(gunLevel, gunLevels.Count - 1))];
        Damage = row.damage;
        Cost = row.cost;
        BulletsInClip = row.bulletsInClip;
        BulletsMaxDefault = row.bulletsMax;
        // The reserve resets to the row's default and the clip is full, so any ammo the gun had is
        // replaced.
        BulletsMax = row.bulletsMax;
        BulletsNow = row.bulletsInClip;
    }
}
