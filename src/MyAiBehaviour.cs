/// <summary>
/// Behaviour a character runs. CharConnector.SetAnimationVar adds the component whose class has
/// the member's name, so every member names an IAnimConnector class. Raptor also marks the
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
