/*
 * Describes one playable map, whose fields the constructor fills from the map table. Each field is
 * reached both directly and through a matching property that reads and writes that same field.
 * Equality and hashing both use only the id, so two Map objects with the same id count as one map
 * in lists and sets.
 */
using System;

/// <summary>
/// One playable map: scene number id + 1, menu picture, music, size and the icons of its
/// achievements. Two maps are equal when their IDs are.
/// </summary>
[Serializable]
public class Map
{
    public int id;
    /// <summary>
    /// The constructor never sets this, so every map it builds starts locked until something sets
    /// Unlocked.
    /// </summary>
    public bool unlocked;
    public string name;
    public string texturePath;
    public string playIcon;
    public string revealedIcon;
    public string secretIcon;
    public string winIcon;
    public int secretSpots;
    public string pathToAudio;
    public mapSize size;
    public mapEnvironment environment;

    public Map(int tId, int tValue, string tName, string tTexturePath, string tPlayIcon, string tPlayIconLocked,
               string tRevealedIcon, string tRevealedIconLocked, string tSecretIcon, string tSecretIconLocked,
               string tWinIcon, string tWinIconLocked, int tSecretSpots, string tPathToAudio, mapSize tSize,
               mapEnvironment tEnvironment)
    {
        id = tId;
        name = tName;
        texturePath = tTexturePath;
        playIcon = tPlayIcon;
        revealedIcon = tRevealedIcon;
        secretIcon = tSecretIcon;
        winIcon = tWinIcon;
        secretSpots = tSecretSpots;
        pathToAudio = tPathToAudio;
        size = tSize;
        environment = tEnvironment;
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
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    public string TexturePath
    {
        get { return texturePath; }
        set { texturePath = value; }
    }
    public int SecretSpots
    {
        get { return secretSpots; }
        set { secretSpots = value; }
    }
    public string PathToAudio
    {
        get { return pathToAudio; }
        set { pathToAudio = value; }
    }
    public mapSize Size
    {
        get { return size; }
        set { size = value; }
    }
    public mapEnvironment Environment
    {
        get { return environment; }
        set { environment = value; }
    }

    public override bool Equals(object obj)
    {
        Map other = obj as Map;
        // Names, icons and all other fields are ignored: two Map objects with id 3 are equal even
        // if everything else differs. Null or a non-Map object gives false.
        return other != null && other.id == id;
    }

    public override int GetHashCode()
    {
        // Returning the id keeps hashing in step with Equals, so a HashSet or Dictionary keyed by
        // Map finds an entry through any Map object with the same id.
        return id;
    }
}
