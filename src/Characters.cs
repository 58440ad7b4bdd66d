/*
 * Builds and serves a fixed roster of playable characters and monsters as a ScriptableObject.
 * InitializeData first makes sure the shared DataContainer is loaded from Resources. It then fills
 * allCharacters and allMonsters with hard-coded entries and rebuilds the filtered Available lists.
 * Lookups by ID, name or position read only the filtered lists, while the Copy methods replace
 * entries in the full lists. So SetAvailableCharacters or SetAvailableMonsters must run again
 * before a replaced entry can be found. Character and monster IDs overlap and are searched in
 * separate lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Characters : ScriptableObject
{
    /// <summary>
    /// The full roster in insertion order. Each Available list holds the subset whose Available
    /// flag is true.
    /// </summary>
    public List<CharacterData> allCharacters = new List<CharacterData>();
    public List<CharacterData> allCharactersAvailable = new List<CharacterData>();
    public List<CharacterData> allMonsters = new List<CharacterData>();
    public List<CharacterData> allMonstersAvailable = new List<CharacterData>();

    /// <summary>
    /// Each call appends fresh entries to allCharacters and allMonsters without clearing them
    /// first. A second call therefore leaves two entries per ID, and lookups return the earlier
    /// one.
    /// </summary>
    public void InitializeData()
    {
        if (Helpers.DataCont == null)
        {
            // The asset named dataContainer is loaded only when no container is set yet, and it is
            // shared through Helpers.DataCont.
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer", typeof(DataContainer));
            if (Helpers.DataCont == null)
            {
                // This only logs, and execution continues into InitializeCharacters, whose weapon
                // lookups read Helpers.DataCont.allGuns.
                Debug.LogError("moras prvo generisati dataContainer");
            }
        }

        InitializeCharacters();
       
        InitializeMonsters();
    }

    /// <summary>
    /// Adds six playable entries with IDs 0 to 4 and 6, each with base stats and a default weapon
    /// set, then rebuilds allCharactersAvailable.
    /// </summary>
    void InitializeCharacters()
    {
        //na slici character selecta igra je redosled isto
        CharacterData character = new CharacterData();
        character.ID = 0;
        character.IsAnimator = true;
        character.Name = "Dogga";
        character.Description = "No Description";
        character.PrefabPath = "Dogga";
        character.AudioClipsPath = "Dogga";
        character.Strength = 30;
        // Load replaces this value with Strength + 2, which gives 32 for this entry.
        character.ArmorRating = 3;
        character.Dexterity = 15;
        character.Vitality = 25;
        character.Astral = 20;
        // Here Load runs before the weapons are added, and for later entries it runs after. The
        // order makes no difference because Load reads only stats.
        character.Load();
        // Each ID is looked up in allGuns, and an ID with no matching gun is skipped. The list can
        // end up shorter than the array, but it keeps the array's order.
        int[] doggaWeaponIds = new int[] { 1, 2, 4, 6, 8 };
        List<GunClass>defaultWeapons = new List<GunClass>();
        foreach (int gunId in doggaWeaponIds)
        {
            var gun = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == gunId);
            if (gun != null)
            {
              defaultWeapons.Add(gun);
            }
        }
        character.AddWeaponsToWeaponList(defaultWeapons);
        allCharacters.Add(character);

        // The same variable is reassigned to a new instance for each entry, so each added object
        // is distinct.
        character = new CharacterData();
        character.ID = 1;
        character.IsAnimator = true;
        character.Name = "Smuggler";
        character.Description = "No Description";
        character.PrefabPath = "Smuggler";
        character.AudioClipsPath = "Smuggler";
        character.Strength = 32;
        character.ArmorRating = 4;
        character.Dexterity = 11;
        character.Vitality = 30;
        character.Astral = 23;
        // Smuggler, Policeman and Guard share these stats and weapon IDs, and Dogga and Player
        // share theirs.
        int[] smugglerWeaponIds = new int[] { 1, 2,5,9,29 };
        defaultWeapons = new List<GunClass>();
        foreach (int gunId in smugglerWeaponIds)
        {
            var gun = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == gunId);
            if (gun != null)
            {
                defaultWeapons.Add(gun);
            }
        }
        character.AddWeaponsToWeaponList(defaultWeapons);
        character.Load();
        allCharacters.Add(character);

        character = new CharacterData();
        character.ID = 2;
        character.IsAnimator = true;
        character.Name = "Soldier";
        character.Description = "No Description";
        character.PrefabPath = "Soldier";
        character.AudioClipsPath = "Soldier";
        character.Strength = 35;
        character.ArmorRating = 6;
        character.Dexterity = 9;
        character.Vitality = 7;
        character.Astral = 6;

        int[] soldierWeaponIds = new int[] { 13, 12, 15,8,19 };
        defaultWeapons = new List<GunClass>();
        foreach (int gunId in soldierWeaponIds)
        {
            var gun = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == gunId);
            if (gun != null)
            {
                defaultWeapons.Add(gun);
            }
        }
        character.AddWeaponsToWeaponList(defaultWeapons);
        character.Load();
        allCharacters.Add(character);

        //Character Policeman
        character = new CharacterData();
        character.ID = 3;
        character.IsAnimator = true;
        character.Name = "Policeman";
        character.Description = "No Description";
        character.PrefabPath = "Policeman";
        character.AudioClipsPath = "Policeman";
        character.Strength = 32;
        character.ArmorRating = 4;
        character.Dexterity = 11;
        character.Vitality = 30;
        character.Astral = 23;
        int[] policemanWeaponIds = new int[] { 1, 2, 5, 9, 29 };
        defaultWeapons = new List<GunClass>();
        foreach (int gunId in policemanWeaponIds)
        {
            var gun = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == gunId);
            if (gun != null)
            {
                defaultWeapons.Add(gun);
            }
        }
        character.AddWeaponsToWeaponList(defaultWeapons);
        character.Load();
        allCharacters.Add(character);

        //IZMEDJU OVIH PRAVI PLAYER
        character = new CharacterData();
        character.ID = 4;
        // Player is the only character entry with IsAnimator set to false.
        character.IsAnimator = false;
        character.Name = "Player";
        character.Description = "No Description";
        character.PrefabPath = "Player";
        character.AudioClipsPath = "Player";
        character.Strength = 30;
        character.ArmorRating = 3;
        character.Dexterity = 15;
        character.Vitality = 25;
        character.Astral = 20;
        int[] playerWeaponIds = new int[] { 1, 2, 4, 6, 8 };
        defaultWeapons = new List<GunClass>();
        foreach (int gunId in playerWeaponIds)
        {
            var gun = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == gunId);
            if (gun != null)
            {
                defaultWeapons.Add(gun);
            }
        }
        character.AddWeaponsToWeaponList(defaultWeapons);
        character.Load();
        allCharacters.Add(character);

        //GUARD
        character = new CharacterData()
        {
            ID = 6,
            IsAnimator = true,
            Name = "Guard",
            Description = "No Description",
            PrefabPath = "Guard",
            AudioClipsPath = "Guard",
            Strength = 32,
            ArmorRating = 4,
            Dexterity = 11,
            Vitality = 30,
            Astral = 23
        };
        // The object initializer above sets the same properties as the step-by-step blocks. No
        // character entry uses ID 5.
        int[] guardWeaponIds = new int[] { 1, 2,5,9,29 };
        defaultWeapons = new List<GunClass>();
        foreach (int gunId in guardWeaponIds)
        {
            var gun = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == gunId);
            if (gun != null)
            {
                defaultWeapons.Add(gun);
            }
        }
        character.AddWeaponsToWeaponList(defaultWeapons);
        character.Load();
        allCharacters.Add(character);

        SetAvailableCharacters();
    }

   
    
    /// <summary>
    /// Adds six monsters with IDs 1 to 6, each marked isCharacter false and given trophy camera
    /// data, then rebuilds allMonstersAvailable. Monsters get no weapons and skip Load. Their
    /// Attack and pools stay 0, and ArmorRating keeps the value set here.
    /// </summary>
    void InitializeMonsters()
    {
        CharacterData monster = new CharacterData();
        monster.ID = 1;
        monster.IsAnimator = true;
        monster.Name = "Trex";
        monster.Description = "Tyrannosaurus, also known as T-Rex, was one the largest carnivorous (meat-eating) dinosaurs. Its height measures up to 40 ft (12.3 m) and its weight up to 11.2 tons. With a 4 ft crushing jaw, scientists believe T-Rex could eat up to 500 pounds of meat in one bite. It live throughout the western North America.";
        monster.PrefabPath = "Trex";
        monster.AudioClipsPath = "Dino";
        monster.Strength = 30;
        monster.ArmorRating = 3;
        monster.Dexterity = 15;
        monster.Vitality = 25;
        monster.Astral = 20;
        monster.isCharacter = false;
        monster.hasTrophyOffsets = true;
        monster.cameraSize = 19.2f;
        // Holds three numbers separated by semicolons, kept as text.
        monster.offsetPosition = "-0.289;-38.6;235.1";
        allMonsters.Add(monster);

        monster = new CharacterData();
        monster.ID = 2;
        monster.IsAnimator = true;
        monster.Name = "Raptor";
        monster.Description = "Velociraptor was small and fast with an enlarged sickle-shaped claw on each foot, used to tackle prey. A recent discovery confirmed that this species had feathers, but just for display and added speed, not for flying. Velociraptor fossils have been found in Mongolia and northern China.";
        monster.PrefabPath = "Raptor";
        monster.AudioClipsPath = "Dino";
        monster.Strength = 32;
        monster.ArmorRating = 4;
        monster.Dexterity = 11;
        monster.Vitality = 30;
        monster.Astral = 23;
        monster.isCharacter = false;        
        monster.hasTrophyOffsets = true;
        monster.cameraSize = 6.6f;
        monster.offsetPosition = "-0.289;-24.3;220.1";
        allMonsters.Add(monster);

        monster = new CharacterData();
        monster.ID = 3;
        monster.IsAnimator = true;
        monster.Name = "Triceratops";
        monster.Description = "Triceratops was a herbivore (plant-eating) dinosaur, lived in giant herds and was among the last dinosaurs to become extinct. Its 3 horns protected it from predators like T-Rex, which lived during the same time period and its strong jaw muscles helped it to chew tough plants.";
        monster.PrefabPath = "Triceratops";
        monster.AudioClipsPath = "Dino";
        monster.Strength = 35;
        monster.ArmorRating = 6;
        monster.Dexterity = 9;
        monster.Vitality = 7;
        monster.Astral = 6;
        monster.isCharacter = false;        
        monster.hasTrophyOffsets = true;
        monster.cameraSize = 12.4f;
        monster.offsetPosition = "-0.289;-29.3;225.54";
        allMonsters.Add(monster);

        monster = new CharacterData();
        monster.ID = 4;
        monster.IsAnimator = false;
        monster.Name = "Deer";
        monster.Description = "Deer (singular and plural) are the ruminant mammals forming the family Cervidae. The two main groups are the Cervinae, including the muntjac, the fallow deer and the chital, and the Capreolinae, including the elk, reindeer (caribou), the Western roe deer, and the Eurasian elk (moose).";
        monster.PrefabPath = "Deer";
        monster.AudioClipsPath = "Deer";
        monster.Strength = 10;
        monster.ArmorRating = 2;
        monster.Dexterity = 5;
        monster.Vitality = 3;
        monster.Astral = 2;
        monster.isCharacter = false;
        // This direct field write follows the IsAnimator property and wins, so Deer ends with
        // isAnimator true. The Guard monster ends the same way, while Bear stays false.
        monster.isAnimator = true;
        monster.hasTrophyOffsets = true;
        monster.cameraSize = 6.8f;
        monster.offsetPosition = "-0.289;-26.1;225.54";
        allMonsters.Add(monster);

        monster = new CharacterData();
        monster.ID = 5;
        monster.IsAnimator = false;
        // Guard also exists as character ID 6. The two entries are separate objects, each with its
        // own stats.
        monster.Name = "Guard";
        monster.Description = "Guards for players";
        monster.PrefabPath = "Guard";
        monster.AudioClipsPath = "Guard";
        monster.Strength = 32;
        monster.ArmorRating = 4;
        monster.Dexterity = 11;
        monster.Vitality = 30;
        monster.Astral = 23;
        monster.isCharacter = false;
        monster.isAnimator = true;
        monster.hasTrophyOffsets = true;
        monster.cameraSize = 6.6f;
        monster.offsetPosition = "-0.289;-24.3;220.1";
        allMonsters.Add(monster);

        monster = new CharacterData();
        monster.ID = 6;
        monster.IsAnimator = false;
        monster.Name = "Bear";
        monster.Description = "Bear description";
        monster.PrefabPath = "Bear";
        monster.AudioClipsPath = "Bear";
        monster.Strength = 15;
        monster.ArmorRating = 5;
        monster.Dexterity = 5;
        monster.Vitality = 10;
        monster.Astral = 2;
        monster.isCharacter = false;
        monster.hasTrophyOffsets = true;
        monster.cameraSize = 10.0f;
        monster.offsetPosition = "-0.289;-29.4;225.54";
        allMonsters.Add(monster);

        SetAvailableMonsters();
    }

    /// <summary>
    /// Rebuilds the filtered list from scratch in roster order. Since Available defaults to true,
    /// every built entry is included unless its flag was changed.
    /// </summary>
    public void SetAvailableCharacters()
    {
        allCharactersAvailable.Clear();
        foreach (var item in allCharacters)
        {
            if (item.Available)
            {
                allCharactersAvailable.Add(item);
            }
        }
    }

    public void SetAvailableMonsters()
    {
        allMonstersAvailable.Clear();
        foreach (var item in allMonsters)
        {
            if (item.Available)
            {
                allMonstersAvailable.Add(item);
            }
        }
    }

    /// <summary>
    /// Puts charData in place of the first allCharacters entry with the same ID, and with no match
    /// nothing changes. allCharactersAvailable keeps the earlier object until
    /// SetAvailableCharacters runs again.
    /// </summary>
    public void CopyCharDataFromAvailable(CharacterData charData)
    {
        var resCharData = allCharacters.FirstOrDefault(g => g.ID == charData.ID);
        if (resCharData != null)
        {
            allCharacters[allCharacters.IndexOf(resCharData)] = charData;
        }
    }

    /// <summary>
    /// Does the same replacement in allMonsters. allMonstersAvailable is left untouched.
    /// </summary>
    public void CopyMonsterDataFromAvailable(CharacterData monsterData)
    {
        var monsData = allMonsters.FirstOrDefault(g => g.ID == monsterData.ID);
        if (monsData != null)
        {
            allMonsters[allMonsters.IndexOf(monsData)] = monsterData;
        }
    }

    /// <summary>
    /// Searches only available characters and returns null when no ID matches.
    /// </summary>
    public CharacterData GetCharDataById(int id)
    {
        return allCharactersAvailable.FirstOrDefault(g => g.ID == id);
    }

    public CharacterData GetMonsterForID(int id)
    {
       return allMonstersAvailable.FirstOrDefault(g => g.ID == id);
    }

    /// <summary>
    /// Names are compared with ==, an exact, case-sensitive match. Returns null when none matches.
    /// </summary>
    public CharacterData GetMonsterDataByName(string name)
    {
        CharacterData charData = allMonstersAvailable.FirstOrDefault(g => g.Name == name);        
        return charData;
    }

    public CharacterData GetCharacterDataByName(string name)
    {
        return allCharactersAvailable.FirstOrDefault(g => g.Name == name);
    }

    public CharacterData GetFirstCharacter()
    {
        // Throws ArgumentOutOfRangeException when no character is available.
        return allCharactersAvailable[0];
    }

    /// <summary>
    /// posInList must lie within allCharactersAvailable, or the indexer throws. -1 is returned only
    /// when that slot holds null.
    /// </summary>
    public int GetCharacterForPositionInAvailableList(int posInList)
    {
        CharacterData chData = null;
        chData = allCharactersAvailable[posInList];
        if(chData != null)
        {            
            return chData.ID;
        }
        return -1;
    }
}
