/// <summary>
/// Holds the values that describe a chest.
/// </summary>
public class Chest
{
	public int ID;
	public string Name;		// Name of chest or message
	public string Path;			// Path to image
	public string Picture;		// Name of chest or message

	/// <summary>
	/// Stores the four values as given, with no checks.
	/// </summary>
	public Chest(int chestID, string chestName, string chestPath, string chestPicture)
    {
        ID = chestID;
		Name = chestName;
        Path = chestPath;
        Picture = chestPicture;
    }
}
