/// <summary>
/// Kind of item a Collectable stands for.
/// </summary>
public enum ItemType
{
    weapon
}
