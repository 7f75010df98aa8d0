/*
 * Drives tanks through simulated axes. A gamepad tank is checked for position, track audio, and
 * the Base_Rotator and TrackRotator on a separate gear; a keyboard setup checks which axes each
 * player reads.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
    [Fact]
    public void A_gamepad_tank_drives_along_its_facing_turns_falls_faster_and_is_held_still_when_dead()
    {
        Player pl = Weapons.Ready(false);
        Rigidbody rb = pl.GetComponent<Rigidbody>();
        GameObject gear = Arena.SceneObject("Gear", "Untagged");
        Base_Rotator baseRotator = gear.AddComponent<Base_Rotator>();
        baseRotator.rb = rb;
        baseRotator.pl = pl;
        MeshRenderer tracks = gear.AddComponent<MeshRenderer>();
        tracks.material = new Material();
        gear.AddComponent<TrackRotator>().pl = pl;
        gear.SetActive(true);
        Vector3 start = pl.transform.position;

        Host.SetAxis("LVertical1", 0.5f);
        Frames.Run(1f);
        // Half throttle for a second moves the tank speed × 0.5 along world x and not z, so it
        // faces yaw 90, which the gear also shows.
        Assert.Equal(start.x + pl.speed * 0.5f, pl.transform.position.x, 1);
        Assert.Equal(start.z, pl.transform.position.z, 3);
        Assert.True(pl.trackSource.enabled);
        Assert.Equal(pl.tackVolume * 0.5f, pl.trackSource.volume);
        Assert.Equal(90f, gear.transform.eulerAngles.y, 2);
        // With stick 0.5 the track offset after a second is 1 + 0.5 × 10 = 6.
        Assert.Equal(1f + 0.5f * 10f, tracks.material.GetTextureOffset(Shader.PropertyToID("_DetailAlbedoMap")).x, 2);

        Host.SetAxis("LVertical1", 0f);
        Host.SetAxis("RHorizontal1", 1f);
        Frames.Run(0.5f);
        Assert.False(pl.trackSource.enabled);
        // Turning alone silences the tracks; the tank's yaw grows by turnSpeed × 0.5 while the
        // gear's falls by between 0.45 and 0.5 of turnSpeed.
        Assert.Equal(90f + pl.turnSpeed * 0.5f, pl.transform.eulerAngles.y, 2);
        Assert.InRange(gear.transform.eulerAngles.y, 90f - pl.turnSpeed * 0.5f, 90f - pl.turnSpeed * 0.45f);

        Host.SetAxis("RHorizontal1", 0f);
        float heading = gear.transform.eulerAngles.y;
        rb.velocity = new Vector3(0, -1, 0);
        Host.Step(Frames.Frame);
        // A downward velocity is replaced by fallSpeed on the next step, and with no turn input
        // the gear keeps its heading.
        Assert.Equal(new Vector3(0, pl.fallSpeed, 0), rb.velocity);
        Assert.Equal(heading, gear.transform.eulerAngles.y, 2);

        pl.dead = true;
        Host.SetAxis("LVertical1", 1f);
        Vector3 held = pl.transform.position;
        Frames.Run(0.2f);
        Assert.Equal(held, pl.transform.position);
    }

    [Fact]
    public void With_keyboard_controls_player_1_reads_the_keys_and_player_2_takes_the_first_gamepad()
    {
        Player p1 = Weapons.Ready(false, keyboard: true);
        Player p2 = GameObject.FindWithTag("GM").GetComponent<GameMaster>().player[1].GetComponent<Player>();
        Host.SetAxis("LVerticalK", 1f);
        Host.SetAxis("LHorizontal1", -1f);
        Host.SetAxis("LVertical2", 1f);
        Host.Step(Frames.Frame);
        Assert.Equal(1f, p1.LVertical);
        Assert.Equal(-1f, p2.LHorizontal);
        // Gamepad 2 is ignored here: player 2's LVertical stays 0 though LVertical2 is 1.
        Assert.Equal(0f, p2.LVertical);
    }
}
