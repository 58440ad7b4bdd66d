using System;

/// <summary>
/// One row of a gun's level table: what the level costs and the stats it gives.
/// </summary>
[Serializable]
public class GunLevel
{
    public int level;
    public int cost;
    public int damage;
    public int bulletsInClip;
    public int bulletsMax;

    public GunLevel(int tLevel, int tCost, int tDamage, int tBulletsInClip, int tBulletsMax)
    {
        level = tLevel;
        cost = tCost;
        damage = tDamage;
        bulletsInClip = tBulletsInClip;
        bulletsMax = tBulletsMax;
    }
}
