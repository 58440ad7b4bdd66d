/*
 * Holds one character's or monster's definition and its level-up state: identity and asset paths,
 * four base stats, derived combat values, a weapon list and a pool of GP points. Derived values
 * are not updated when a stat is assigned. Load, or one of the single Set methods, has to run
 * afterwards to refresh Attack, ArmorRating and the vitality and astral pools. The PlayerIncrease
 * and PlayerDecrease methods move one point at a time between GP and a stat, then refresh whatever
 * depends on that stat. ChanceToHit and the two Max properties are computed on each read instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Unity stores the public fields of this serializable class, but it skips GP and the private
/// equipment slots because they have no SerializeField attribute.
/// </summary>
[System.Serializable()]
public class CharacterData
{
    public int id;
    public bool unlocked = true;
    public bool available = true;
    public bool isCharacter = true;
    public bool isAnimator = false;
    public string characterName;
    public string characterDescription = string.Empty;
    public string prefabPath;
    public string iconStateFind;
    public string iconStateCatched; // icons when player is inside catched state
    public string iconStateDetails; //icons when character is under his details
    public string audioClipsPath;
    public bool hasTrophyOffsets = false;
    public float cameraSize;
    public string offsetPosition;
    public int astral;
    public int dexterity;
    public int vitality;
    public int strength;
    public int astralPoints;
    public int vitalityPoints;
    public int baseAttack;
    public int baseArmorRating;
    public int armorRating;
    public int attack;
    public MyAiBehaviour myBehaviour;
    public MyAiBehaviour mySurvivalBehaviour;
    public List<GunClass>weapons = new List<GunClass>();
    /// <summary>
    /// Unspent points. SetGP and SetNextLevelGP fill it, and the PlayerIncrease and PlayerDecrease
    /// methods move them into or out of stats one at a time.
    /// </summary>
    private int GP;
    public bool isGuard;

    public CharacterData()
    {

    }

    /// <summary>
    /// Copies identity, paths, behaviours and stats from another instance, then runs Load so the
    /// derived values match. The weapon list, AudioClipsPath, GP and trophy camera fields are not
    /// copied and keep their defaults.
    /// </summary>
    public CharacterData(CharacterData charData)
    {
        Vitality = charData.Vitality;
        Astral = charData.Astral;
        Dexterity = charData.Dexterity;
        BaseAttack = charData.BaseAttack;
        Strength = charData.Strength;
        baseArmorRating = charData.baseArmorRating;        
        id = charData.ID;
        Unlocked = charData.Unlocked;
        Available = charData.Available;
        IsAnimator = charData.IsAnimator;
        Name = charData.Name;
        Description = charData.Description;
        PrefabPath = charData.PrefabPath;
        IconStateFind = charData.IconStateFind;
        IconStateCatched = charData.IconStateCatched;
        IconStateDetails = charData.IconStateDetails;
        myBehaviour = charData.myBehaviour;
        mySurvivalBehaviour = charData.mySurvivalBehaviour;
        Load();     
    }

    public int Astral
    {
        get { return astral; }
        set { astral = value; }
    }
    public int Dexterity
    {
        get { return dexterity; }
        set { dexterity = value; }
    }
    public int Vitality
    {
        get { return vitality; }
        set { vitality = value; }
    }
    public int Strength
    {
        get { return strength; }
        set { strength = value; }
    }
    public int BaseAttack
    {
        get { return baseAttack; }
        set { baseAttack = value; }
    }
    public int MaxAstralPoints
    {
        get
        {

            // Example: Astral 20 gives 40 + 160 = 200.
            return 40 + (Astral * 8);
        }
    }
    public int MaxVitalityPoints
    {
        get
        {
            return 40 + (Vitality * 8);
        }
    }
    public double ChanceToHit
    {
        get
        {
            // Example: Dexterity 15 gives 50 + 37.5 = 87.5.
            return 50 + (Dexterity * 2.5f);
        }
    }
    public int Attack
    {
        get { return attack; }
        set { attack = value; }
    }
    public int ArmorRating
    {
        get { return armorRating; }
        set { armorRating = value; }
    }
    public int ID
    {
        get { return id; }
        set { id = value; }
    }
    public bool Unlocked
    {
        get { return unlocked; }
        set { unlocked = value; }
    }
    public bool Available
    {
        get { return available; }
        set { available = value; }
    }
    public bool IsAnimator
    {
        get { return isAnimator; }
        set { isAnimator = value; }
    }
    public string Name
    {
        get { return characterName; }
        set { characterName = value; }
    }
    public string Description
    {
        get { return characterDescription; }
        set { characterDescription = value; }
    }
    public string PrefabPath
    {
        get { return prefabPath; }
        set { prefabPath = value; }
    }
    public string IconStateFind
    {
        get { return iconStateFind; }
        set { iconStateFind = value; }
    }
    public string IconStateCatched
    {
        get { return iconStateCatched; }
        set { iconStateCatched = value; }
    }
    public string IconStateDetails
    {
        get { return iconStateDetails; }
        set { iconStateDetails = value; }
    }
    public string AudioClipsPath
    {
        get { return audioClipsPath; }
        set { audioClipsPath = value; }
    }
    public void AddWeaponToWeaponList(GunClass oneGun)
    {
        // A gun already in the list is skipped, so repeated calls add it once.
        if (!this.weapons.Contains(oneGun))
        {
            this.weapons.Add(oneGun);
        }
    }
    public List<GunClass>ReturnWeapons()
    {
        // Returns the live list, not a copy, so a caller's changes show up here.
        return weapons;
    }

    public void AddWeaponsToWeaponList(List<GunClass> guns)
    {
        // Replaces the whole list with a new one holding the given guns. Earlier weapons are
        // dropped, and later changes to the caller's list do not reach this one.
        this.weapons = new List<GunClass>(guns);
    }
       
    /// <summary>
    /// Refills both pools to their maximum and recomputes Attack and ArmorRating from the current
    /// stats. Call it after setting stats directly.
    /// </summary>
    public void Load()
    {
        SetVitalityPoints();
        SetAstralPoints();
        SetAttack();
        SetArmorRating();
    }

    public void SetAttack()
    {
        // Example: Strength 30 and BaseAttack 0 give Attack 30.
        Attack = Strength + BaseAttack;
    }

    public void SetVitalityPoints()
    {
        vitalityPoints = MaxVitalityPoints;
    }

    public void SetAstralPoints()
    {
        // Uses the same formula as MaxAstralPoints, so the pool is filled to its maximum.
        astralPoints = 40 + (Astral * 8);
    }

    public void SetArmorRating()
    {
        // baseArmorRating is reset to 2 on each call, so any other stored value is replaced.
        // Example: Strength 30 gives ArmorRating 32.
        baseArmorRating = 2;//level 1
        ArmorRating = Strength + baseArmorRating;
    }

    int NumberForChanceToHit()
    {
        // The integer overload of Range excludes its upper bound, so the result runs from 1 to 99.
        return UnityEngine.Random.Range(1, 100);
    }

    public void RegenerateVitalityAstralPoints()
    {
        SetVitalityPoints();
        SetAstralPoints();
    }

    public int CheckGP()
    {
        return GP;
    }

    public void SetGP(int loadGP)
    {
        GP = loadGP;
    }
    public void SetNextLevelGP(int NextLevelGP)
    {
        GP = GP + NextLevelGP;
    }

    public void PlayerIncreaseStrength()
    {
        // A stat rises only while GP is above zero, and each rise costs one GP.
        if (CheckGP() > 0)
        {
            GP--;
            Strength++;
            // Strength feeds both Attack and ArmorRating, so both are recomputed.
            SetAttack();
            SetArmorRating();
        }
    }

    public void PlayerIncreaseDexterity()
    {
        if (CheckGP() > 0)
        {
            GP--;
            // Nothing else needs refreshing, because ChanceToHit reads Dexterity on each access.
            Dexterity++;
        }
    }

    public void PlayerIncreaseVitality()
    {
        if (CheckGP() > 0)
        {
            GP--;
            Vitality++;
            // The vitality pool is refilled to the new maximum, not just raised by the added 8.
            SetVitalityPoints();
        }
    }

    public void PlayerIncreaseAstral()
    {
        if (CheckGP() > 0)
        {
            GP--;
            Astral++;
            SetAstralPoints();
        }
    }
    public void PlayerDecreaseStrength()
    {
        // Lowering works while the stat is above zero and refunds one GP.
        if (Strength > 0)
        {
            GP++;
            Strength--;
            SetAttack();
            SetArmorRating();
        }
    }

    public void PlayerDecreaseDexterity()
    {
        if (Dexterity > 0)
        {
            GP++;
            Dexterity--;
        }
    }

    public void PlayerDecreaseVitality()
    {
        if (Vitality > 0)
        {
            GP++;
            Vitality--;
            SetVitalityPoints();
        }
    }

    public void PlayerDecreaseAstralEnergy()
    {
        if (Astral > 0)
        {
            GP++;
            Astral--;
            SetAstralPoints();
        }
    }
    public void SetDataForAI()
    {
        // Sets Vitality to a fixed 5 whatever it was before, so the pool becomes 40 + 40 = 80.
        Vitality = 5;
        SetVitalityPoints();
    }

    /// <summary>
    /// Stores the gun's ID with the weapon type in the right-hand slot, not the gun object itself.
    /// The slot object is created on first use and its ID is overwritten afterwards.
    /// </summary>
    public void AddToRighthand(GunClass wep)
    {
        if (weaponInRightHand == null)
        {
            weaponInRightHand = new Collectable();
            weaponInRightHand.ID = wep.ID;
            weaponInRightHand.TypeOfItem = ItemType.weapon;
        }
        else
        {
            //zameni sa vec oznacenim
            weaponInRightHand.ID = wep.ID;
            weaponInRightHand.TypeOfItem = ItemType.weapon;
        }
    }

    /// <summary>
    /// Equipment slots. Of these, only weaponInRightHand is written, by AddToRighthand.
    /// </summary>
    private Collectable weaponInRightHand;
    private Collectable weaponInLeftHand;
    private Collectable ringLeft;
    private Collectable ringRight;
    private Collectable boots;
    private Collectable neckless;
    private Collectable hat;
    private Collectable body;
    private Collectable pants;
}
