using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Asset that holds the built-in character and animal definitions, together with the filtered lists
/// of the ones marked available.
/// </summary>
public class Characters : ScriptableObject
{
    public List<CharacterData> allCharacters = new List<CharacterData>();
    public List<CharacterData> allCharactersAvailable = new List<CharacterData>();
    public List<CharacterData> allMonsters = new List<CharacterData>();
    public List<CharacterData> allMonstersAvailable = new List<CharacterData>();

    /// <summary>
    /// The weapon lookups in InitializeCharacters read Helpers.DataCont, so the container is loaded
    /// from Resources first. If it is still null, the error is logged and the weapon lookups below
    /// will throw.
    /// </summary>
    public void InitializeData()
    {
        if (Helpers.DataCont == null)
        {
            Helpers.DataCont = (DataContainer)Resources.Load("dataContainer", typeof(DataContainer));
            if (Helpers.DataCont == null)
            {
                Debug.LogError("moras prvo generisati dataContainer");
            }
        }

        // Each call appends to allCharacters and allMonsters without clearing them first, so a
        // second call duplicates every entry.
        InitializeCharacters();
       
        InitializeMonsters();
    }

    void InitializeCharacters()
    {
        //na slici character selecta igra je redosled isto
        CharacterData dd = new CharacterData();
        dd.ID = 0;
        dd.IsAnimator = true;
        dd.Name = "Dogga";
        dd.Description = "No Description";
        dd.PrefabPath = "Dogga";
        dd.AudioClipsPath = "Dogga";
        dd.Strength = 30;
        dd.ArmorRating = 3;
        dd.Dexterity = 15;
        dd.Vitality = 25;
        dd.Astral = 20;
        // This character runs Load before its weapons are assigned. The others run it after. Load
        // does not touch the weapons, so the order has no effect on the result.
        dd.Load();
        // Gun IDs with no match in allGuns are skipped without any error, so a character can end
        // up with fewer than five weapons.
        int[] list = new int[] { 1, 2, 4, 6, 8 };
        List<GunClass>defaultWeapons = new List<GunClass>();
        foreach (int item in list)
        {
            var one = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == item);
            if (one != null)
            {
              defaultWeapons.Add(one);
            }
        }
        dd.AddWeaponsToWeaponList(defaultWeapons);
        allCharacters.Add(dd);

        dd = new CharacterData();
        dd.ID = 1;
        dd.IsAnimator = true;
        dd.Name = "Smuggler";
        dd.Description = "No Description";
        dd.PrefabPath = "Smuggler";
        dd.AudioClipsPath = "Smuggler";
        dd.Strength = 32;
        dd.ArmorRating = 4;
        dd.Dexterity = 11;
        dd.Vitality = 30;
        dd.Astral = 23;
        int[] list2 = new int[] { 1, 2,5,9,29 };
        defaultWeapons = new List<GunClass>();
        foreach (int item in list2)
        {
            var one = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == item);
            if (one != null)
            {
                defaultWeapons.Add(one);
            }
        }
        dd.AddWeaponsToWeaponList(defaultWeapons);
        dd.Load();
        allCharacters.Add(dd);

        dd = new CharacterData();
        dd.ID = 2;
        dd.IsAnimator = true;
        dd.Name = "Soldier";
        dd.Description = "No Description";
        dd.PrefabPath = "Soldier";
        dd.AudioClipsPath = "Soldier";
        dd.Strength = 35;
        dd.ArmorRating = 6;
        dd.Dexterity = 9;
        dd.Vitality = 7;
        dd.Astral = 6;

        int[] list3 = new int[] { 13, 12, 15,8,19 };
        defaultWeapons = new List<GunClass>();
        foreach (int item in list3)
        {
            var one = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == item);
            if (one != null)
            {
                defaultWeapons.Add(one);
            }
        }
        dd.AddWeaponsToWeaponList(defaultWeapons);
        dd.Load();
        allCharacters.Add(dd);

        //Character Policeman
        dd = new CharacterData();
        dd.ID = 3;
        dd.IsAnimator = true;
        dd.Name = "Policeman";
        dd.Description = "No Description";
        dd.PrefabPath = "Policeman";
        dd.AudioClipsPath = "Policeman";
        dd.Strength = 32;
        dd.ArmorRating = 4;
        dd.Dexterity = 11;
        dd.Vitality = 30;
        dd.Astral = 23;
        int[] list4 = new int[] { 1, 2, 5, 9, 29 };
        defaultWeapons = new List<GunClass>();
        foreach (int item in list4)
        {
            var one = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == item);
            if (one != null)
            {
                defaultWeapons.Add(one);
            }
        }
        dd.AddWeaponsToWeaponList(defaultWeapons);
        dd.Load();
        allCharacters.Add(dd);

        //IZMEDJU OVIH PRAVI PLAYER
        dd = new CharacterData();
        // Rebuilds the Dogga stats and weapon set under ID 4.
        dd.ID = 4;
        dd.IsAnimator = false;
        dd.Name = "Player";
        dd.Description = "No Description";
        dd.PrefabPath = "Player";
        dd.AudioClipsPath = "Player";
        dd.Strength = 30;
        dd.ArmorRating = 3;
        dd.Dexterity = 15;
        dd.Vitality = 25;
        dd.Astral = 20;
        int[] list5 = new int[] { 1, 2, 4, 6, 8 };
        defaultWeapons = new List<GunClass>();
        foreach (int item in list5)
        {
            var one = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == item);
            if (one != null)
            {
                defaultWeapons.Add(one);
            }
        }
        dd.AddWeaponsToWeaponList(defaultWeapons);
        dd.Load();
        allCharacters.Add(dd);

        //GUARD
        dd = new CharacterData()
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
        // Guard is given ID 6, so no character uses ID 5. Lookups go by ID, not by position in the
        // list.
        int[] list6 = new int[] { 1, 2,5,9,29 };
        defaultWeapons = new List<GunClass>();
        foreach (int item in list6)
        {
            var one = Helpers.DataCont.allGuns.FirstOrDefault(g => g.ID == item);
            if (one != null)
            {
                defaultWeapons.Add(one);
            }
        }
        dd.AddWeaponsToWeaponList(defaultWeapons);
        dd.Load();
        allCharacters.Add(dd);

        SetAvailableCharacters();
    }

   
    
    /// <summary>
    /// Load is never called for monsters, so their Attack, pools and ArmorRating keep the values
    /// assigned here, with BaseAttack at 0.
    /// </summary>
    void InitializeMonsters()
    {
        CharacterData dd = new CharacterData();
        // Monster IDs start at 1 and overlap character IDs. They are only looked up in the monster
        // lists.
        dd.ID = 1;
        dd.IsAnimator = true;
        dd.Name = "Trex";
        dd.Description = "Tyrannosaurus, also known as T-Rex, was one the largest carnivorous (meat-eating) dinosaurs. Its height measures up to 40 ft (12.3 m) and its weight up to 11.2 tons. With a 4 ft crushing jaw, scientists believe T-Rex could eat up to 500 pounds of meat in one bite. It live throughout the western North America.";
        dd.PrefabPath = "Trex";
        dd.AudioClipsPath = "Dino";
        dd.Strength = 30;
        dd.ArmorRating = 3;
        dd.Dexterity = 15;
        dd.Vitality = 25;
        dd.Astral = 20;
        dd.isCharacter = false;
        dd.hasTrophyOffsets = true;
        dd.cameraSize = 19.2f;
        // The three numbers are separated by semicolons and read with the camera size for the
        // trophy view.
        dd.offsetPosition = "-0.289;-38.6;235.1";
        allMonsters.Add(dd);

        dd = new CharacterData();
        dd.ID = 2;
        dd.IsAnimator = true;
        dd.Name = "Raptor";
        dd.Description = "Velociraptor was small and fast with an enlarged sickle-shaped claw on each foot, used to tackle prey. A recent discovery confirmed that this species had feathers, but just for display and added speed, not for flying. Velociraptor fossils have been found in Mongolia and northern China.";
        dd.PrefabPath = "Raptor";
        dd.AudioClipsPath = "Dino";
        dd.Strength = 32;
        dd.ArmorRating = 4;
        dd.Dexterity = 11;
        dd.Vitality = 30;
        dd.Astral = 23;
        dd.isCharacter = false;        
        dd.hasTrophyOffsets = true;
        dd.cameraSize = 6.6f;
        dd.offsetPosition = "-0.289;-24.3;220.1";
        allMonsters.Add(dd);

        dd = new CharacterData();
        dd.ID = 3;
        dd.IsAnimator = true;
        dd.Name = "Triceratops";
        dd.Description = "Triceratops was a herbivore (plant-eating) dinosaur, lived in giant herds and was among the last dinosaurs to become extinct. Its 3 horns protected it from predators like T-Rex, which lived during the same time period and its strong jaw muscles helped it to chew tough plants.";
        dd.PrefabPath = "Triceratops";
        dd.AudioClipsPath = "Dino";
        dd.Strength = 35;
        dd.ArmorRating = 6;
        dd.Dexterity = 9;
        dd.Vitality = 7;
        dd.Astral = 6;
        dd.isCharacter = false;        
        dd.hasTrophyOffsets = true;
        dd.cameraSize = 12.4f;
        dd.offsetPosition = "-0.289;-29.3;225.54";
        allMonsters.Add(dd);

        dd = new CharacterData();
        dd.ID = 4;
        // The property is set to false here, and the field a few lines below sets it back to true.
        // The last assignment wins.
        dd.IsAnimator = false;
        dd.Name = "Deer";
        dd.Description = "Deer (singular and plural) are the ruminant mammals forming the family Cervidae. The two main groups are the Cervinae, including the muntjac, the fallow deer and the chital, and the Capreolinae, including the elk, reindeer (caribou), the Western roe deer, and the Eurasian elk (moose).";
        dd.PrefabPath = "Deer";
        dd.AudioClipsPath = "Deer";
        dd.Strength = 10;
        dd.ArmorRating = 2;
        dd.Dexterity = 5;
        dd.Vitality = 3;
        dd.Astral = 2;
        dd.isCharacter = false;
        dd.isAnimator = true;
        dd.hasTrophyOffsets = true;
        dd.cameraSize = 6.8f;
        dd.offsetPosition = "-0.289;-26.1;225.54";
        allMonsters.Add(dd);

        dd = new CharacterData();
        dd.ID = 5;
        dd.IsAnimator = false;
        dd.Name = "Guard";
        dd.Description = "Guards for players";
        dd.PrefabPath = "Guard";
        dd.AudioClipsPath = "Guard";
        dd.Strength = 32;
        dd.ArmorRating = 4;
        dd.Dexterity = 11;
        dd.Vitality = 30;
        dd.Astral = 23;
        dd.isCharacter = false;
        dd.isAnimator = true;
        dd.hasTrophyOffsets = true;
        dd.cameraSize = 6.6f;
        dd.offsetPosition = "-0.289;-24.3;220.1";
        allMonsters.Add(dd);

        dd = new CharacterData();
        dd.ID = 6;
        dd.IsAnimator = false;
        dd.Name = "Bear";
        dd.Description = "Bear description";
        dd.PrefabPath = "Bear";
        dd.AudioClipsPath = "Bear";
        dd.Strength = 15;
        dd.ArmorRating = 5;
        dd.Dexterity = 5;
        dd.Vitality = 10;
        dd.Astral = 2;
        dd.isCharacter = false;
        dd.hasTrophyOffsets = true;
        dd.cameraSize = 10.0f;
        dd.offsetPosition = "-0.289;-29.4;225.54";
        allMonsters.Add(dd);

        SetAvailableMonsters();
    }

    /// <summary>
    /// Rebuilds the list from scratch, so toggling Available only takes effect after this runs
    /// again.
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

    public void CopyCharDataFromAvailable(CharacterData charData)
    {
        var resCharData = allCharacters.FirstOrDefault(g => g.ID == charData.ID);
        if (resCharData != null)
        {
            allCharacters[allCharacters.IndexOf(resCharData)] = charData;
        }
    }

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
    /// Name matching is exact and case-sensitive. The first match wins and null is returned when
    /// nothing matches.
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

    /// <summary>
    /// Throws when no character is available.
    /// </summary>
    public CharacterData GetFirstCharacter()
    {
        return allCharactersAvailable[0];
    }

    /// <summary>
    /// An index out of range throws rather than returning -1. -1 is returned only when the slot
    /// holds null.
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
