/*
 * Resolves one fire press for the selected gun, from the ammo check through to damage. Shoot first
 * honours the static Constants.CAN_SHOOT gate and handles an empty magazine by reloading or
 * switching away. It then picks a path by the gun's numeric Type: some types only call the
 * character's shoot routines, while the rest spend ammo, start the ChangeAccuracy spread coroutine
 * and, unless excluded by type, cast rays from a randomly offset screen point. A hit is handled by
 * its collider tag: players take damage filtered by team and guard (1.3x on a TemeColider child),
 * enemies get a GetDamaged message, Barrel colliders go to their parent's FuelBarrelRPC, and other
 * surfaces get a pooled bullet hole. GetSpotByAccuracy and GetSpotByAccuracyVR build single-shot
 * aim points from accuracyIncrementor, which the shotgun loop lowers after its six pellets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{

    /// <summary>
    /// Entry point for one press of the fire control. It returns early when there is no gun, the
    /// gate is closed or the magazine is empty, and otherwise runs exactly one of three type
    /// branches. Only the last branch casts rays and applies damage from here; the first two leave
    /// hit handling to the character's own shoot calls.
    /// </summary>
    public void Shoot()
    {
        // With no gun selected nothing happens. CAN_SHOOT is a static flag, so while any code
        // holds it false every call returns here before ammo, accuracy or the character is
        // touched.
        if (gunSelected == null) { return; }
        if (!Constants.CAN_SHOOT) { return; }

        // An empty magazine never fires. A BulletsMax above zero starts a reload; otherwise the
        // player is told and moved to another gun. Either way the method returns below without
        // calling the character's Shoot.
        if (gunSelected.BulletsNow <= 0)
        {
            if (gunSelected.BulletsMax > 0)
            {
                // The gate is closed before ReloadWeapon so further presses return at the top
                // during the reload; nothing in Shoot sets it back to true.
                Constants.CAN_SHOOT = false;
                ReloadWeapon();
            }
            else
            {
                character.ShootEmptyWeaponSound();
                lblItemName.text = "Out of ammo!";
                // The same tween component is reused on every empty press, so earlier subscribers
                // are cleared first. Without the clear, each press would add another color-reset
                // callback to onTweenFinished.
                var tween = btnFullAmmo.GetComponent<BGTween>();
                tween.ClearAllEventSubscribers();
                // When the tween finishes, the button's Image ends at opaque white (1, 1, 1, 1),
                // whatever color the tween left it with.
                tween.onTweenFinished += () =>
                {
                    btnFullAmmo.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                };
                // The tween plays only when the button is active in the hierarchy, but the
                // subscription above is made either way, so it is waiting for a later Play.
                if (btnFullAmmo.gameObject.activeInHierarchy) { tween.Play(); }
                // aGuns is fetched on first need and kept in the field, so later empty presses
                // reuse it before asking for a slot whose gun still has ammo.
                if (aGuns == null) { aGuns = GetActiveGuns(); }
                aGuns.GiveMeNextSlotGunWithAmmo();
            }
            return;
        }

        // Type 6 takes this path only while throwBomb is false; with throwBomb true it falls
        // through to the general branch. Here Shoot spends no bullet, leaves CAN_SHOOT open and
        // casts no ray. Once character.Shoot returns, the if-chain ends and so does the method.
        if ((gunSelected.Type == 6 && !throwBomb) || gunSelected.Type == 20 || gunSelected.Type == 21) // Auto Shotgun || universal beam Local || plasma beam local
        {
            if (!iAmDead) { character.Shoot(); }
        }
        else if (gunSelected.Type == 17) // Pulse Rifle Local
        {
            // A dead player's press costs nothing on this type: the bullet is spent and the count
            // redrawn only alongside ElementalShoot. The return skips the accuracy and ray logic
            // below.
            if (!iAmDead)
            {
                character.ElementalShoot();
                gunSelected.BulletsNow--;
                ShowBullets();
            }
            return;
        }
        else
        {
            // Clearing throwBomb means a type-6 press that arrived with it set is handled once in
            // this branch; the next type-6 press goes back to the first branch unless something
            // sets the flag again.
            throwBomb = false;
            // The spread coroutine is started only when accuracyOn is false, so repeated shots do
            // not start a second copy while one is marked as running. accDirection is reset to
            // false before each start.
            if (!accuracyOn)
            {
                accuracyOn = true;
                accDirection = false;
                // StartCoroutine with a string finds the method by name on this MonoBehaviour at
                // run time, so renaming ChangeAccuracy without changing this string leaves the
                // spread unchanged.
                StartCoroutine("ChangeAccuracy");
            }

            // Types 10 and 16 keep their bullet count here. Every other type spends one bullet
            // even when the player is dead, because iAmDead is checked only further down; for
            // example a dead player's press still drops BulletsNow from 5 to 4.
            if (gunSelected.Type != 10 && gunSelected.Type != 16) // no bullet reloading for bazooka
            {
                gunSelected.BulletsNow--;
                ShowBullets();
            }

            if (gunSelected.Type != 10 && gunSelected.Type != 16) // not for bazooka
            {
                // Closing the gate before ShootOver means the next Shoot call returns at the top
                // until CAN_SHOOT is set true again; types 10 and 16 leave it open.
                Constants.CAN_SHOOT = false;
                ShootOver();
            }
            // Type 4 zeroes the spread after every shot, so its own ray below aims at the exact
            // anchor: with accuracyIncrementor at 0, GetSpotByAccuracy returns (960, 540) on a
            // 1920x1080 screen. Clearing accuracyOn makes the next call start ChangeAccuracy
            // again.
            if (gunSelected.Type == 4) // Phaser
            {
                accuracyIncrementor = 0;
                accuracyOn = false;
                accDirection = true;
            }
            // While dead, the ammo and gate changes above have already happened, but no shot, ray,
            // damage or bullet hole follows.
            if (!iAmDead)
            {
                character.Shoot();

                // The three checks that follow end the call right after character.Shoot for types
                // whose hits are not resolved by a ray here. Type 6 can reach the grenade check
                // only when throwBomb was true on entry.
                if (gunSelected.Type == 10) // BAZ | | sniper | no raycast for bazooka
                {
                    return;
                }
                if (gunSelected.Type == 15 || gunSelected.Type == 16 || gunSelected.Type == 17 || gunSelected.Type == 18 || gunSelected.Type == 19) // universal beam Local || plasma beam local || pulse laser local
                {
                    return;
                }
                if (gunSelected.Type == 5 || gunSelected.Type == 6 || gunSelected.Type == 8) // Grenade, shotgun, absorber
                {
                    return;
                }

                // Layer 2 is Unity's built-in Ignore Raycast layer. The single-bit mask has value
                // 4, and inverting it gives a mask of every other layer, so colliders on layer 2
                // never stop a ray.
                int layerMask = 1 << 2;
                layerMask = ~layerMask;
                RaycastHit hit;
                // Every remaining type except the one cast from GunType.Shotgun fires a single
                // ray. A gun whose Type equals that value goes to the six-pellet loop at the end
                // instead.
                if (gunSelected.Type != (int)GunType.Shotgun) // not for shotgun
                {
                    Ray ray;
                    // The camera and anchor depend on the view mode. VR uses the main camera with
                    // the VR anchor, first person uses the main camera with the centred anchor,
                    // and third person uses a child camera. ScreenPointToRay takes pixel
                    // coordinates, and the Vector2 spot is widened with z = 0.
                    if (Helpers.DataCont.isVR)
                    {
                        ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(GetSpotByAccuracyVR());

                    }
                    else if (!Constants.TPS_CAMERA) // is FPS
                    {
                        ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(GetSpotByAccuracy());
                    }
                    else
                    {
                        // Transform.Find searches only the named path under the main camera
                        // object, so third-person shots need a child called Camera_TPS that
                        // carries a Camera component.
                        Camera cam = Helpers.GetMainCameraGO().transform.Find("Camera_TPS").GetComponent<Camera>();
                        ray = cam.ScreenPointToRay(GetSpotByAccuracy());
                    }
                    // A single ray reaches at most 100 units. On a miss nothing further happens,
                    // but the ammo, gate and accuracy changes above still stand.
                    if (Physics.Raycast(ray, out hit, 100, layerMask)) // skip the Ignore Raycast layer
                    {
                        // The tag of the collider that was struck selects the handler. Any tag not
                        // listed, including untagged objects, falls to the bullet-hole default.
                        switch (hit.transform.tag)
                        {
                            case "Player":
                                // Comparing against the shooter field keeps the local player's own
                                // body from taking damage, a hit marker or achievement progress.
                                if (hit.transform.gameObject != shooter) // not the shooter itself
                                {
                                    // The component is read without a null check in the branches
                                    // below, so every Player-tagged collider needs a
                                    // HealthAndDamage on the same object.
                                    HealthAndDamage tar = hit.transform.GetComponent<HealthAndDamage>();
                                    // The distance is measured to the character, not the camera,
                                    // and is the value tested against 15 for the Sharpshooter
                                    // counter.
                                    float distanceTo = Vector3.Distance(hit.transform.position, character.transform.position);
                                    // Outside deathmatch, only an opponent is damaged: target team
                                    // 2 while the local team is 1, or team 1 while it is 2. Any
                                    // other pairing, including teammates or a team value outside 1
                                    // and 2, is ignored and shows no marker.
                                    if (!Constants.DEATHMACH)
                                    {
                                        if ((tar.myTeam == 2 && Constants.TEAM_PLAYER == 1)) // red team
                                        {
                                            // MyGuardCharConnector is a Unity object tested as a
                                            // bool, which is true only while it is assigned and
                                            // not destroyed. When it is set, the one target whose
                                            // connector matches it is spared, and every other
                                            // opponent is hit exactly as in the else branch.
                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    // The hit marker is given the raw Damage and the
                                                    // struck transform before the damage call is made.
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    // The attacker name is stored on the target before
                                                    // JustHited runs. GetHited receives the shooter's
                                                    // transform and the target's transform, and its
                                                    // result is passed on with NetViewID.
                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                    // Health is read straight after JustHited, so the
                                                    // counter moves only if health is already at zero or
                                                    // below on this client. The distance must be
                                                    // strictly greater than 15: 20 units counts, while
                                                    // 15 does not.
                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // These are the same hit steps as the guarded case,
                                                // taken when no guard connector is set, so every
                                                // opponent hit counts.
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }
                                            }
                                        }
                                        else if ((tar.myTeam == 1 && Constants.TEAM_PLAYER == 2)) // blue team
                                        {
                                            // Mirror of the team-2 check for the other team, with
                                            // the same guard rule and the same three steps of
                                            // marker, damage and counter.
                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In deathmatch every player other than the shooter is a
                                        // target. Single-player games send damage through
                                        // JustHitedSinglePlayer with a fixed second argument of 1,
                                        // in place of the GetHited result and NetViewID.
                                        if (Constants.IS_SINGLE_PLAYER)
                                        {
                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHitedSinglePlayer(gunSelected.Damage, 1);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHitedSinglePlayer(gunSelected.Damage, 1);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Online deathmatch uses the same JustHited call as
                                            // team play, and the guarded target is still spared.
                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // A TemeColider tag marks a child collider whose parent owns the
                            // player. The parent supplies the HealthAndDamage, the distance and
                            // the name in the notice, and the shooter check is made against the
                            // parent.
                            case "TemeColider":
                                if (hit.transform.parent.gameObject != shooter) // not the shooter itself
                                {
                                    // The parent must exist and carry HealthAndDamage, because
                                    // both are used here without checks.
                                    HealthAndDamage tar = hit.transform.parent.GetComponent<HealthAndDamage>();
                                    float distanceTo = Vector3.Distance(hit.transform.parent.position, character.transform.position);
                                    if (!Constants.DEATHMACH)
                                    {
                                        if ((tar.myTeam == 2 && Constants.TEAM_PLAYER == 1))
                                        {

                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    // Head damage is scaled by 1.3 and truncated by the
                                                    // int cast: Damage 25 gives 32.5, sent as 32, and
                                                    // Damage 10 gives 13. The marker above still shows
                                                    // the unscaled value, and GetHited receives the
                                                    // parent transform rather than the collider.
                                                    tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }

                                                    // The notice sits inside the guard test, so a spared
                                                    // guarded target gets neither damage nor a head-shot
                                                    // notice.
                                                    ChickNotification("Head Shot! " + hit.transform.parent.name);
                                                }
                                            }
                                            else
                                            {
                                                // Without a guard connector, every opponent's head
                                                // hit is scaled, counted and announced.
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }

                                                ChickNotification("Head Shot! " + hit.transform.parent.name);
                                            }
                                        }
                                        else if ((tar.myTeam == 1 && Constants.TEAM_PLAYER == 2))
                                        {
                                            // This is the other-team mirror; each hit here both
                                            // deals the 1.3x damage and posts the notice with the
                                            // parent's name.
                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }

                                                    ChickNotification("Head Shot! " + hit.transform.parent.name);
                                                }
                                            }
                                            else
                                            {
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }

                                                ChickNotification("Head Shot! " + hit.transform.parent.name);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Single-player deathmatch head hits pass the scaled value
                                        // to JustHitedSinglePlayer: Damage 40 gives 52.
                                        if (Constants.IS_SINGLE_PLAYER)
                                        {
                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }

                                                    ChickNotification("Head Shot! " + hit.transform.parent.name);
                                                }
                                            }
                                            else
                                            {
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }

                                                ChickNotification("Head Shot! " + hit.transform.parent.name);
                                            }
                                        }
                                        else
                                        {
                                            // Online deathmatch head hit: a scaled JustHited
                                            // followed by the notice, unless the parent is the
                                            // guarded target.
                                            if (character.MyGuardCharConnector) // friendly fire is ON
                                            {
                                                if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                    ChickNotification("Head Shot! " + hit.transform.parent.name);
                                                }
                                            }
                                            else
                                            {
                                                ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                tar.myAttacker = Helpers.GetShooter().name;
                                                tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                if (tar.Health <= 0 && distanceTo > 15)
                                                {
                                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                }
                                                ChickNotification("Head Shot! " + hit.transform.parent.name);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Enemies are damaged through SendMessage, which calls GetDamaged on
                            // any component of the struck object that defines it.
                            // DontRequireReceiver keeps Unity from logging an error when none
                            // does.
                            case "Enemy":
                                hit.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);

                                // EnemyHp is read without a check, so Enemy-tagged colliders need
                                // that component on the same object.
                                EnemyHp enemyHp = hit.transform.gameObject.GetComponent<EnemyHp>();
                                float distanceNow = Vector3.Distance(hit.transform.position, character.transform.position);
                                // SendMessage runs receivers synchronously, so this Health read
                                // sees any change GetDamaged made. The 15-unit rule is the same as
                                // for players.
                                if (enemyHp.Health <= 0 && distanceNow > 15)
                                {
                                    Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                }

                                break;
                            // The Barrel collider is a child; its parent's FuelBarrelRPC is given
                            // the struck child object. The print writes a fixed message to the
                            // Unity console on each barrel hit.
                            case "Barrel":

                                print("yes");
                                hit.transform.parent.gameObject.GetComponent<FuelBarrelRPC>().CheckForBarrel(hit.transform.gameObject);

                                break;
                            // Any other surface gets a decal from bulletHolePool, using the first
                            // inactive entry found when scanning from index 0. The pool must hold
                            // at least one entry, because index 0 is read before any length check.
                            default:
                                int index = -1;
                                bool found = false;
                                do
                                {
                                    index++;
                                    if (bulletHolePool[index].activeInHierarchy == false)
                                    {
                                        found = true;
                                    }
                                    // Reaching the last slot with nothing free ends the scan with
                                    // index -1, so no hole is placed when all are in use. With 3
                                    // entries, [active, inactive, active] stops at 1, and all
                                    // active runs 0, 1, 2 then sets -1. A free last entry sets
                                    // found first, so this test fails and 2 is kept.
                                    if (index == bulletHolePool.Length - 1 && !found)
                                    {
                                        found = true;
                                        index = -1;
                                    }
                                }
                                while (!found);
                                if (index >= 0)
                                {
                                    bulletHolePool[index].SetActive(true);
                                    // The hole is lifted 0.01 units along the surface normal so it
                                    // sits just off the surface it marks. FromToRotation turns the
                                    // hole's -Z axis onto the normal, leaving its +Z facing into
                                    // the surface.
                                    bulletHolePool[index].transform.position = hit.point + hit.normal * 0.01f;
                                    bulletHolePool[index].transform.rotation = Quaternion.FromToRotation(-Vector3.forward, hit.normal);
                                }
                                break;
                        }
                    }
                }
                else // shotgun here
                {
                    // Six pellets are fired per press, each with its own random point from
                    // GetSpotByAccuracyShotgun and each through the main camera, whatever the VR
                    // or third-person setting. Each pellet is resolved separately, so one target
                    // can be hit up to six times in a call.
                    for (int i = 0; i < 6; i++)
                    {
                        Ray ray = Helpers.GetMainCameraGO().GetComponent<Camera>().ScreenPointToRay(GetSpotByAccuracyShotgun());
                        // Pellets reach 50 units, half the single-shot range, and use the same
                        // mask that skips layer 2.
                        if (Physics.Raycast(ray, out hit, 50, layerMask)) // skip the Ignore Raycast layer
                        {
                            // Unlike the single-shot switch, there is no Barrel case, so a
                            // Barrel-tagged collider falls to the default and gets a bullet hole.
                            switch (hit.transform.tag)
                            {
                                // Hits on the shooter's own object are ignored, as in the
                                // head collider case below.
                                case "Player":
                                    if (hit.transform.gameObject != shooter) // not the shooter itself
                                    {
                                        // The target and distance are re-read for every pellet,
                                        // and each pellet deals the full Damage: three pellets
                                        // landing on one opponent deliver three times Damage and
                                        // three markers.
                                        HealthAndDamage tar = hit.transform.GetComponent<HealthAndDamage>();
                                        float distanceTo = Vector3.Distance(hit.transform.position, character.transform.position);
                                        if (!Constants.DEATHMACH)
                                        {
                                            // The team and guard rules are identical to the
                                            // single-shot body path, applied pellet by pellet.
                                            if ((tar.myTeam == 2 && Constants.TEAM_PLAYER == 1))
                                            {

                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else if ((tar.myTeam == 1 && Constants.TEAM_PLAYER == 2))
                                            {
                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Pellet deathmatch uses the single-player call when
                                            // IS_SINGLE_PLAYER is set and JustHited otherwise, as
                                            // the single shot does.
                                            if (Constants.IS_SINGLE_PLAYER)
                                            {
                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        tar.JustHitedSinglePlayer(gunSelected.Damage, 1);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHitedSinglePlayer(gunSelected.Damage, 1);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited(gunSelected.Damage, GetHited(Helpers.GetShooter().transform, hit.transform), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "TemeColider":
                                    if (hit.transform.parent.gameObject != shooter) // not the shooter itself
                                    {
                                        // As with single shots, the parent owns the
                                        // HealthAndDamage and its position gives the distance.
                                        HealthAndDamage tar = hit.transform.parent.GetComponent<HealthAndDamage>();
                                        float distanceTo = Vector3.Distance(hit.transform.parent.position, character.transform.position);
                                        if (!Constants.DEATHMACH)
                                        {
                                            if ((tar.myTeam == 2 && Constants.TEAM_PLAYER == 1))
                                            {
                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        // Each head pellet deals 1.3x truncated: Damage 12
                                                        // gives 15.6, sent as 15. Unlike the single shot, no
                                                        // notice is posted inside these branches.
                                                        tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else if ((tar.myTeam == 1 && Constants.TEAM_PLAYER == 2))
                                            {
                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (Constants.IS_SINGLE_PLAYER)
                                            {
                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        tar.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHitedSinglePlayer((int)(gunSelected.Damage * 1.3f), 1);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (character.MyGuardCharConnector) // friendly fire is ON
                                                {
                                                    if (character.MyGuardCharConnector != tar.connector) // not guarding target
                                                    {
                                                        ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                        tar.myAttacker = Helpers.GetShooter().name;
                                                        tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                        if (tar.Health <= 0 && distanceTo > 15)
                                                        {
                                                            Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ShowHitCrossLocally(hit.transform, gunSelected.Damage);

                                                    tar.myAttacker = Helpers.GetShooter().name;
                                                    tar.JustHited((int)(gunSelected.Damage * 1.3f), GetHited(Helpers.GetShooter().transform, hit.transform.parent), Helpers.NetViewID);

                                                    if (tar.Health <= 0 && distanceTo > 15)
                                                    {
                                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                                    }
                                                }
                                            }
                                        }
                                        // As in the single-shot path, the notice appears only for
                                        // a pellet that damaged the head's owner: an opponent (any
                                        // player in deathmatch) that is not the guarded one.
                                        if ((Constants.DEATHMACH || (tar.myTeam == 2 && Constants.TEAM_PLAYER == 1) || (tar.myTeam == 1 && Constants.TEAM_PLAYER == 2))
                                            && (!character.MyGuardCharConnector || character.MyGuardCharConnector != tar.connector))
                                        {
                                            ChickNotification("Head Shot! " + hit.transform.parent.name);
                                        }
                                    }
                                    break;
                                // Each pellet that reaches an enemy sends its own GetDamaged and
                                // runs its own achievement check, so the check can run up to six
                                // times in one blast.
                                case "Enemy":
                                    hit.transform.SendMessage("GetDamaged", gunSelected.Damage, SendMessageOptions.DontRequireReceiver);
                                    EnemyHp enemyHp = hit.transform.gameObject.GetComponent<EnemyHp>();
                                    float distanceNow = Vector3.Distance(hit.transform.position, character.transform.position);
                                    if (enemyHp.Health <= 0 && distanceNow > 15)
                                    {
                                        Achivements.singleton.UpdateAchievementProgress(Achivements.AchievementType.Others, 1, 1); // Sharpshooter
                                    }
                                    break;
                                default:

                                    // This is the same pooled-decal scan as the single-shot path;
                                    // when every entry is active the pellet leaves no hole.
                                    int index = -1;
                                    bool found = false;
                                    do
                                    {
                                        index++;
                                        if (bulletHolePool[index].activeInHierarchy == false)
                                        {
                                            found = true;
                                        }
                                        if (index == bulletHolePool.Length - 1 && !found)
                                        {
                                            found = true;
                                            index = -1;
                                        }
                                    }
                                    while (!found);
                                    if (index >= 0)
                                    {
                                        bulletHolePool[index].SetActive(true);
                                        bulletHolePool[index].transform.position = hit.point + hit.normal * 0.01f;
                                        bulletHolePool[index].transform.rotation = Quaternion.FromToRotation(-Vector3.forward, hit.normal);
                                    }
                                    break;
                            }
                        }
                    }
                    // This runs once per blast, after all six pellets. 360f / 50 is 7.2, so a
                    // value of 20 becomes 12.8 and a second blast makes it 5.6. GetSpotByAccuracy
                    // draws its offsets from Random.Range(-x, x) on this field, so a smaller
                    // positive value narrows that range.
                    accuracyIncrementor -= 360f / 50; // 360 / distance of shotgun

                }
            }
        }
    }

    /// <summary>
    /// Builds the aim point from the screen centre plus a random offset of up to
    /// accuracyIncrementor pixels on each axis. Screen.width and Screen.height are ints, so the
    /// centre is integer-divided: 1921 x 1081 gives (960, 540).
    /// </summary>
    public Vector2 GetSpotByAccuracy()
    {
        Vector2 spot = new Vector2(Screen.width / 2, Screen.height / 2);

        // Each axis draws its own float from Random.Range and rounds it to a whole pixel: with
        // accuracyIncrementor 10, a draw of -3.6 becomes -4 and 2.5 becomes 2, since
        // Mathf.RoundToInt rounds halves to even.
        Vector2 deviation = new Vector2
            (
            Mathf.RoundToInt(UnityEngine.Random.Range(-accuracyIncrementor, accuracyIncrementor)),
            Mathf.RoundToInt(UnityEngine.Random.Range(-accuracyIncrementor, accuracyIncrementor))
            );
        // Because the axes are drawn separately, the spread covers a square rather than a circle.
        // With 10 on a 1920x1080 screen, the point lies anywhere from (950, 530) to (970, 550).
        // The result is not clamped to the screen.
        spot += deviation;

        return spot;
    }

    /// <summary>
    /// Same offset rule as GetSpotByAccuracy, but anchored at the centre of the screen's left half
    /// instead of the whole screen.
    /// </summary>
    public Vector2 GetSpotByAccuracyVR()
    {
        // A quarter of the width and half the height, again by integer division: 1920 x 1080 gives
        // (480, 540), and a width of 1922 still gives x = 480.
        Vector2 spot = new Vector2(Screen.width / 4, Screen.height / 2);

        Vector2 deviation = new Vector2
            (
            Mathf.RoundToInt(UnityEngine.Random.Range(-accuracyIncrementor, accuracyIncrementor)),
            Mathf.RoundToInt(UnityEngine.Random.Range(-accuracyIncrementor, accuracyIncrementor))
            );
        // With accuracyIncrementor 10, the VR point lies from (470, 530) to (490, 550) on a
        // 1920x1080 screen; no clamping is applied here either.
        spot += deviation;

        return spot;
    }
}
