/// <summary>
/// Map sizes; 0 is left for "no map", so Small starts at 1.
/// </summary>
public enum mapSize
{
    Small = 1,
    Medium = 2,
    Large = 3,
    ExtraLarge = 4
}
