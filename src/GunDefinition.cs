using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's own guns (allMyGuns) plus look-ups into the game's gun table in DataContainer.
/// The list is filled from the "GunData" save, or from the guns available in this game the first
/// time, as soon as anything reads it while the data container is there.
/// </summary>
public static class GunDefinition
{
    private static List<GunClass> myGuns;

    public static List<GunClass> allMyGuns
    {
        get
        {
            if (myGuns == null && Data() != null)
            {
                myGuns = new List<GunClass>();
                if (Data().allGunsAvailable.Count == 0)
                {
                    Data().SetAchivments();
                }
                if (PlayerPrefs.HasKey("GunData"))
                {
                    Data().LoadGunData();
                }
                if (myGuns.Count == 0)
                {
                    SetMyGunsFirstTime();
                }
            }
            return myGuns ?? new List<GunClass>();
        }
        set { myGuns = value; }
    }

    private static DataContainer Data()
    {
        if (Helpers.DataCont == null)
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer");
        }
        return Helpers.DataCont;
    }

    private static List<GunClass> GameGuns()
    {
        return Data() == null ? new List<GunClass>() : Data().allGuns.Where(g => g.isAvailableInThisGame).ToList();
    }

    private static GunClass Copy(GunClass gun)
    {
        if (gun == null)
        {
            return null;
        }
        GunClass copy = new GunClass(gun);
        copy.SetGunLevel(gun.GunLevel);
        return copy;
    }

    public static void SetMyGunsFirstTime()
    {
        myGuns = GameGuns().Select(g => Copy(g)).ToList();
    }

    public static void SetGunsFromPrefs(List<GunClass> playersGuns)
    {
        myGuns = playersGuns;
    }

    public static GunClass FindMyByID(int gunID)
    {
        return allMyGuns.FirstOrDefault(g => g.ID == gunID);
    }

    /// <summary>
    /// Bought guns, in list order, as a new list holding the same gun objects.
    /// </summary>
    public static List<GunClass> AllActivateGuns()
    {
        return allMyGuns.Where(g => g.Unlocked && g.isAvailableInThisGame).ToList();
    }

    /// <summary>
    /// A fresh copy from the gun table, for another player's or a bot's hands.
    /// </summary>
    public static GunClass FindByID(int yourWeaponId)
    {
        return Copy(GameGuns().FirstOrDefault(g => g.ID == yourWeaponId) ?? Data()?.allGuns.FirstOrDefault(g => g.ID == yourWeaponId));
    }

    /// <summary>
    /// The first gun of the given type (e.g. 10 melee, 1 pistol) in the table, as a fresh copy.
    /// </summary>
    public static GunClass FindFirstByType(int gunType)
    {
        return Copy(GameGuns().FirstOrDefault(g => g.Type == gunType) ?? Data()?.allGuns.FirstOrDefault(g => g.Type == gunType));
    }

    /// <summary>
    /// A random firearm for a bot: of the data container's preferred bot type when one is set,
    /// otherwise any pistol, shotgun, rifle, sniper or machine gun of this game.
    /// </summary>
    public static GunClass ShooseAIWepon()
    {
        List<GunClass> guns = GameGuns();
        int[] firearms = { (int)GunType.Pistol, (int)GunType.Shotgun, (int)GunType.AK_47, (int)GunType.SNIPER_RIFTE, (int)GunType.Rifle_M_16 };
        List<GunClass> pool = null;
        if (Data() != null && Data().botSelectedType != DataContainer.BotPreferedType.none)
        {
            pool = guns.Where(g => g.Type == (int)Data().botSelectedType).ToList();
        }
        if (pool == null || pool.Count == 0)
        {
            pool = guns.Where(g => firearms.Contains(g.Type)).ToList();
        }
        if (pool.Count == 0)
        {
            pool = guns;
        }
        return pool.Count == 0 ? null : Copy(pool[Random.Range(0, pool.Count)]);
    }

    public static void UpgradeById(int id, int currentGunLevel)
    {
        GunClass gun = FindMyByID(id);
        if (gun != null)
        {
            gun.Unlocked = true;
            gun.SetGunLevel(currentGunLevel);
            // The card shows Cost as the price of the next upgrade, as Gun.AwakeCall sets it.
            if (currentGunLevel + 1 < gun.gunLevels.Count) gun.Cost = gun.gunLevels[currentGunLevel + 1].cost;
        }
    }

    /// <summary>
    /// Puts every gun back to its level's stats with full clip and reserve.
    /// </summary>
    public static void DefaultStats()
    {
        foreach (GunClass gun in allMyGuns)
        {
            gun.SetGunLevel(gun.GunLevel);
        }
    }

    public static void FullAmmo()
    {
        foreach (GunClass gun in allMyGuns)
        {
            gun.BulletsNow = gun.BulletsInClip;
            gun.BulletsMax = gun.BulletsMaxDefault;
        }
    }

    /// <summary>
    /// A bought clip: the gun is loaded and its reserve is at least the default one.
    /// </summary>
    public static void BuyClip(int gunID, int bulletsMax)
    {
        GunClass gun = FindMyByID(gunID);
        if (gun != null)
        {
            gun.BulletsNow = gun.BulletsInClip;
            gun.BulletsMax = Mathf.Max(bulletsMax, gun.BulletsMaxDefault);
        }
    }

    /// <summary>
    /// A picked-up supplement: adds that many clips to the gun's reserve, here and in the
    /// active-gun list when that holds its own copy.
    /// </summary>
    public static void AddKlip(int id, int clips, ActiveGuns activeGuns)
    {
        GunClass gun = FindMyByID(id);
        if (gun == null)
        {
            return;
        }
        gun.BulletsMax += clips * gun.BulletsInClip;
        if (activeGuns != null && activeGuns.glist != null)
        {
            foreach (GunClass other in activeGuns.glist.Where(g => g.ID == id && g != gun))
            {
                other.BulletsMax = gun.BulletsMax;
            }
        }
    }
}
