/*
 * Plain data shapes for JsonUtility: the user data file holds users, each with weapon and game
 * records, and gun, level and token records have their own shapes. Each static CreateFromJSON
 * parses a JSON string into its type.
 */
using System;
using UnityEngine;

/// <summary>
/// use for userdata file
/// </summary>
[Serializable]
public class JsonPlayerData
{
    public JsonUser[] users;
    /// <summary>
    /// JsonUtility fills public fields whose names match the JSON keys exactly. Renaming a field
    /// stops that key from loading, and a missing key leaves the default, such as a null array or
    /// 0.
    /// </summary>
    public static JsonPlayerData CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<JsonPlayerData>(jsonString);
    }
}

public class JsonPlayerWeaponsData
{
    public JsonWeapon[] weapons;
    public static JsonPlayerWeaponsData CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<JsonPlayerWeaponsData>(jsonString);
    }
}

public class JsonPlayerGamesData
{
    public JsonGame[] games;
    public static JsonPlayerGamesData CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<JsonPlayerGamesData>(jsonString);
    }
}

[Serializable]
public class JsonPlayerTokenData
{
    public string token;
    public static JsonPlayerTokenData CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<JsonPlayerTokenData>(jsonString);
    }
}

[Serializable]
public class JsonUser
{
    public int id;
    public string email;
    public string password;

    public JsonWeapon[] weapons;
    public JsonGame[] games;
}

[Serializable]
public class JsonWeapon
{
    public int id_weapon;
    public int gun_level;
    public int experience;
    public bool boost_active;
    public string boost_end_time;
    public bool unlocked;
}

[Serializable]
public class JsonGun
{
    /// <summary>
    /// Every gun field, numbers and flags included, is read as a string, so callers must parse
    /// values such as damage or unlocked themselves.
    /// </summary>
    public string gun_id;
    public string name;
    public string name_static;
    public string unlocked;
    public string type;
    public string bullets_max_default;
    public string bullets_now;
    public string pause;
    public string description;
    public string path_to_prefab;
    public string path_to_icon;
    public string path_to_achievement_icon;
    public string path_to_achievement_icon_locked;
    public string damage;
    public string path_to_weapon_audio;
    public string is_available_in_this_game;
    public string gun_level;
    public string experience;
    public string boost_active;
    public string boost_cost;
    public string boost_end_time;
}

[Serializable]
public class JsonGame
{
    public int id;
    public int version;
    public int coins;
    public int id_game;
}

[Serializable]
public class JsonLevel
{
    public int id;
    public int id_weapon;
    public int level;
    public int cost;
    public int damage;
    public int bullets_in_clip;
    public int bullets_max;
}
