using System.Collections.Generic;

/// <summary>
/// Names of the scene hazards that hurt players through HealthAndDamage.GetDamagedEnviroment; such
/// an attacker is not a player, so it is not looked up in the player list.
/// </summary>
public static class EnviromentalDamage
{
    private static readonly HashSet<string> sources = new HashSet<string> { "Lava", "Barrel" };

    public static bool contains(string myAttacker)
    {
        return myAttacker != null && sources.Contains(myAttacker);
    }
}
