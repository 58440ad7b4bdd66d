/// <summary>
/// Ten map environment kinds, numbered 0 (Urban) to 9 (Traditional).
/// </summary>
public enum mapEnvironment
{
    Urban,
    Nature,
    Rural,
    Snow,
    Fantasy,
    Scifi,
    Medieval,
    Dungeon,
    Postapocalyptic,
    Traditional
}
