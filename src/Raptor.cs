/// <summary>
/// Raptor AI. EnemyGenerator spawns raptors as a pack of four; each hunts like the bear: it
/// roams, chases the nearest character and bites it at close range.
/// </summary>
public class Raptor : Bear
{
}
