/// <summary>
/// Behaviour a character runs. CharConnector.SetAnimationVar adds the component whose class has
/// the member's name, so every member but Raptor names an IAnimConnector class. Raptor marks the
/// dinosaurs that EnemyGenerator spawns as a pack.
/// </summary>
public enum MyAiBehaviour
{
    MecanimController,
    AnimationController,
    GuardMecanim,
    SurvivalPlayer,
    Bear,
    Deer,
    Raptor
}
