/// <summary>
/// Weapon kinds as stored in GunClass.Type; the numbers are the ones the gun table in
/// DataContainer uses (1 pistols, 2 shotguns, 3 rifles, 4 snipers, 7 machine guns, 10 melee...).
/// </summary>
public enum GunType
{
    Pistol = 1,
    Shotgun = 2,
    AK_47 = 3,
    AWP = 4,
    SNIPER_RIFTE = 4,
    Rifle_M_16 = 7,
    MELEE = 10,
    Tommy = 11,
    LIGHTSABER = 12,
    DUAL_LIGHTSABER = 13,
    Blunt_Bat = 14,
    Tesla = 15,
    SPRAY = 16,
    MelleElectric = 18,
    Pistol_Taser = 22,
    Pistol_Flamethrower = 23
}
