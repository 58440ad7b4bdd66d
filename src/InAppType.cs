/// <summary>
/// What a non-consumable purchase unlocks.
/// </summary>
public enum InAppType
{
    Weapon,
    RemoveAds,
    NightVision,
    Thermal
}
