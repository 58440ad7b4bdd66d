using UnityEngine;

/// <summary>
/// What every character behaviour offers to CharConnector, which reaches it by reflection.
/// </summary>
public interface IAnimConnector
{
    void StartFromCharConnector(CharConnector cCon);
    void SetAnimsOnAvatar(GameObject goAvatar, CharConnector con);
    void Shoot();
    void ReloadWeapon();
    void SomeoneDied(string netviewId, string destroyedPlayer, string attacker);
    void StopMonster();
}
