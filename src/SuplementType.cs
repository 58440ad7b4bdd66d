/// <summary>
/// Pickup kinds, in the order of DataContainer's collectable supplements (ids 0 to 2).
/// </summary>
public enum SuplementType
{
    Bullet,
    Coin,
    MedicKit
}
