/*
 * Static field and auto-property initializers run before the static constructor's body, so the
 * defaults below are set first and any value from the file overwrites them. The constructor runs
 * once, on the first access to any member. Every property keeps a public setter, so game code can
 * still change a value later.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

/// <summary>
/// Game settings. The mode flags (and the other values the build chooses) come from the
/// settings.txt shipped in the game's data folder, one NAME=value a line, read once here; the rest
/// are the defaults below, and the game changes some of them while it runs.
/// </summary>
public static class Constants
{
    /// <summary>
    /// A property is matched by the exact, case-sensitive text before the first '='. Lines without
    /// '=', lines starting with '=', and names that are not public static properties are skipped.
    /// </summary>
    static Constants()
    {
        string path = Path.Combine(UnityEngine.Application.dataPath ?? string.Empty, "settings.txt");
        if (!File.Exists(path))
        {
            // With no file, properties without an initializer keep false, 0 or null.
            return;
        }
        foreach (string line in File.ReadAllLines(path))
        {
            int eq = line.IndexOf('=');
            PropertyInfo p = eq > 0 ? typeof(Constants).GetProperty(line.Substring(0, eq).Trim(), BindingFlags.Public | BindingFlags.Static) : null;
            if (p != null)
            {
                string value = line.Substring(eq + 1).Trim();
                // Enums take a member name or number, other types use invariant conversion:
                // "NUMBER_OF_ENEMIES=8" sets 8 and "TPS_CAMERA=true" sets true. A value that
                // cannot convert throws out of the static constructor, and later reads of
                // Constants then throw TypeInitializationException.
                p.SetValue(null, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, value) : Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>
    /// These have no initializer and stay false, 0 or null unless settings.txt or the game sets
    /// them.
    /// </summary>
    public static bool IS_SINGLE_PLAYER { get; set; }
    public static bool HUNTER { get; set; }
    public static bool DEATHMACH { get; set; }
    public static bool MORE_CHARACTERS { get; set; }
    public static bool TPS_CAMERA { get; set; }
    public static int DIFICULTY { get; set; }
    public static int NUMBER_OF_ENEMIES { get; set; }
    public static DataContainer.Gameplay GAMEPLAY { get; set; }
    public static string GAMEPLAY_NAME { get; set; }
    public static bool AUTOMATIC_LOAD_SCENE { get; set; }
    public static int LEVEL_NUMBER_FROM_SCENES { get; set; }
    public static bool CAN_SHOOT { get; set; } = true;
    public static bool IS_AIMING { get; set; }
    public static int TEAM_PLAYER { get; set; }
    public static int BOOST_ACTIVE_DAYS { get; set; } = 3;
    public static float SUPPLEMENT_DEACTIVATION_TIME { get; set; } = 30f;
    public static int DAILY_PLAYER_PRIZE { get; set; } = 10;
    public static int REWARD_FOR_KILLS { get; set; } = 5;
    public static int REWARD_VICTORIOUS { get; set; } = 10;
    public static int REWARD_VICTORIOUS_TEAM { get; set; } = 5;
    public static string RESTART_TEXT { get; set; } = "The next round starts in a moment...";

    /// <summary>
    /// The thresholds rise from 50 to 4000. Every rank below has a matching name string, while
    /// Private has a name but no threshold.
    /// </summary>
    public static int TO_PRIVATE2 { get; set; } = 50;
    public static int TO_SPECIALIST { get; set; } = 150;
    public static int TO_CORPORAL { get; set; } = 300;
    public static int TO_SERGEANT { get; set; } = 500;
    public static int TO_OFFICER { get; set; } = 800;
    public static int TO_LIEUTENANT { get; set; } = 1200;
    public static int TO_CAPTAIN { get; set; } = 1700;
    public static int TO_MAJOR { get; set; } = 2300;
    public static int TO_COLONEL { get; set; } = 3000;
    public static int TO_GENERAL { get; set; } = 4000;
    public static string TO_PRIVATE_STRING { get; set; } = "Private";
    public static string TO_PRIVATE2_STRING { get; set; } = "Private 2";
    public static string TO_SPECIALIST_STRING { get; set; } = "Specialist";
    public static string TO_CORPORAL_STRING { get; set; } = "Corporal";
    public static string TO_SERGEANT_STRING { get; set; } = "Sergeant";
    public static string TO_OFFICER_STRING { get; set; } = "Officer";
    public static string TO_LIEUTENANT_STRING { get; set; } = "Lieutenant";
    public static string TO_CAPTAIN_STRING { get; set; } = "Captain";
    public static string TO_MAJOR_STRING { get; set; } = "Major";
    public static string TO_COLONEL_STRING { get; set; } = "Colonel";
    public static string TO_GENERAL_STRING { get; set; } = "General";
}
