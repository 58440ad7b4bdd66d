/// <summary>
/// Animation events of the survival player, handled in SurvivalPlayer.AnimationEvent.
/// </summary>
public enum AnimEnumSurvival
{
    Shoot,
    Reload,
    walk,
    idle
}
