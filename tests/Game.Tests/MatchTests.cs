/*
 * Plays a single-player match on level 1 through its HUD. The tests cover the spawn point, the
 * health, ammo and time labels, and the background music. They also cover joystick walking and
 * jumping, look-area turning in first and third person, and footstep clips that change at floor
 * triggers. Each test starts with Boot.Fresh(1) and advances time with Host.Wait or single frames
 * with Host.Step before reading state. Player looks up the shooter again on every access, so it
 * follows a new shooter after a restart.
 */
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    const string Hud = "DF2Canvas_Game/pnlHud/", Stick = Hud + "Left Thumbstick";

    static string Label(string name) => Host.Find(Hud + name).GetComponent<Text>().text;
    static Transform Player => Helpers.GetShooter().transform;

    // A finger held on the joystick at (dx, dy) from its centre, as the event system hands it on while the finger stays down.
    static void Hold(float dx, float dy)
    {
        RectTransform rt = (RectTransform)Host.Find(Stick).transform;
        // The point starts half a width left and half a height up from the rect's position, then
        // dx and dy are added. With a centred pivot, that start is the top-left corner.
        Vector2 at = (Vector2)rt.position + new Vector2(-rt.rect.width / 2 + dx, rt.rect.height / 2 + dy);
        // Activator picks a non-public instance constructor that takes the point as its single
        // argument.
        var e = (PointerEventData)Activator.CreateInstance(typeof(PointerEventData), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { at }, null);
        // OnDrag is called directly, without the event system, so nothing ends the drag; callers
        // release the stick themselves.
        rt.GetComponent<JoystickUGUI>().OnDrag(e);
    }

    [Fact]
    public void SinglePlayerMatchSpawnsThePlayerAndFillsTheHud()
    {
        Boot.Fresh(1);
        Host.Wait(3);
        GameManager gm = UnityEngine.Object.FindObjectOfType<GameManager>();
        Vector3 spawn = Host.Find("SpawnPos/red/r1").transform.position;
        // Height is left out of the comparison; only the ground position has to match spawn point
        // r1.
        Assert.Equal(new Vector2(spawn.x, spawn.z), new Vector2(Player.position.x, Player.position.z));
        Assert.Equal(gm.Health + "/" + gm.MaxHealth, Label("lblHealth"));
        Assert.True(gm.MaxHealth > 0);
        Assert.Equal(gm.GunSelected.BulletsNow + "/" + gm.GunSelected.BulletsMax, Label("lblItemName"));
        // The clock counts from the start of the match: 3 s of waiting reads 00:00:03, and two
        // more seconds give 00:00:05.
        Assert.Equal("00:00:03", Label("lblTime"));
        Host.Wait(2);
        Assert.Equal("00:00:05", Label("lblTime"));
        AudioSource music = gm.CameraAudio.backgroundAudioSource;
        Assert.True(music.isPlaying);
        Assert.Equal("active_Scene", music.clip.name);
        // Slot First must hold the first gun returned by GunDefinition.AllActivateGuns.
        Assert.Equal(GunDefinition.AllActivateGuns()[0].ID, Host.Find(Hud + "QuickBar/First").GetComponent<InventoryItem>().WeaponIndex);
    }

    [Fact]
    public void JoystickWalksReleaseStopsJumpButtonJumpsButNotInANoJumpZone()
    {
        Boot.Fresh(1);
        Host.Wait(1);
        Vector3 start = Player.position;
        Host.Drag(Stick, 0, 50);
        Host.Step();
        Vector3 moved = Player.position;
        // A 50-unit upward drag on the stick must carry the player more than 0.5 along z by the
        // next frame.
        Assert.True(moved.z - start.z > 0.5f);
        Host.Wait(1);
        // Once the drag is over, the position must stay exactly the same a second later, with no
        // sliding.
        Assert.Equal(moved, Player.position);

        Host.Press(Hud + "btnJump");
        Host.Step(3);
        Host.Release(Hud + "btnJump");
        // Holding jump for three frames must lift the player more than 0.3 above its height after
        // walking.
        Assert.True(Player.position.y > moved.y + 0.3f);
        Host.Wait(2);

        // Walks left for two seconds. Afterwards the motor's jumping component must be off, and a
        // jump press must leave y exactly unchanged.
        Hold(-50, 0);
        Host.Wait(2);
        Host.Release(Stick);
        Host.Wait(0.5f);
        Assert.False(Player.GetComponent<CharacterMotorCS>().jumping.enabled);
        float y = Player.position.y;
        Host.Press(Hud + "btnJump");
        Host.Step(3);
        Host.Release(Hud + "btnJump");
        Assert.Equal(y, Player.position.y);
    }

    [Fact]
    public void DraggingTheLookAreaTurnsAndPitchesUpTo90AndTheOrbitCameraFollowsTheMouseAxes()
    {
        Boot.Fresh(1);
        Host.Wait(1);
        Transform cam = Camera.main.transform;
        Host.Drag(Hud + "LookArea", 100, 30);
        // Each dragged unit turns 0.45 degrees. 100 along x gives 45 degrees of yaw, and 30 along
        // y pitches the camera up 13.5 degrees, read back as 346.5.
        Assert.Equal(100 * 0.45f, Player.eulerAngles.y, 2);
        Assert.Equal(360f - 30 * 0.45f, cam.localEulerAngles.x, 2);
        Host.Drag(Hud + "LookArea", 0, 400);
        // 400 units would be 180 degrees, but the pitch stops at 90 up, which reads back as 270.
        Assert.Equal(270f, cam.localEulerAngles.x, 2);

        // TPS_CAMERA is a shared static, so the finally block restores it through Boot.Modes even
        // if an assertion fails.
        Constants.TPS_CAMERA = true;
        try
        {
            Boot.Fresh(1);
            Host.Wait(1);
            Transform orbit = Player.Find("Main Camera/Camera_TPS");
            Assert.True(orbit.gameObject.activeInHierarchy);
            Assert.False(Player.Find("Main Camera/Camera_FPS").gameObject.activeInHierarchy);
            Host.Axis("Mouse X", 10);
            Host.Step(5);
            // The test expects that input to yield 20 degrees of yaw, shared by the player and the
            // orbit camera, which stays more than 2 units away.
            Assert.Equal(20f, Player.eulerAngles.y, 2);
            Assert.Equal(20f, orbit.eulerAngles.y, 2);
            Assert.True(Vector3.Distance(orbit.position, Player.position) > 2f);
        }
        finally { Boot.Modes(); }
    }

    [Fact]
    public void WalkingPlaysStepsAndTheFloorTriggersSwitchTheirClip()
    {
        Boot.Fresh(1);
        Host.Wait(1);
        AudioSource steps = Helpers.GetMainCameraGO().GetComponent<CameraAudio>().audioSourceWalking;
        Assert.Equal("Beton 1", steps.clip.name);
        // Walking right crosses the floor triggers at times the test fixes, and each crossing
        // swaps the walking source's clip.
        Hold(50, 0);
        Host.Wait(2);
        Assert.True(steps.isPlaying);
        Assert.Equal("Trava 1", steps.clip.name);
        Host.Wait(1);
        Assert.Equal("Pesak (dirt) 1", steps.clip.name);
        Host.Wait(1.5f);
        Assert.Equal("Sneg 1", steps.clip.name);
        Host.Release(Stick);
        Host.Step(2);
        // Two frames after the stick is released, the walking source must have stopped.
        Assert.False(steps.isPlaying);
    }
}
