/*
 * Checks the camera scripts against the shared scene base. It covers the follow camera easing
 * toward its target, switching targets and freezing after game over, a CameraMove zone panning the
 * camera while the Player is inside, and a Multi_Trigger shake that must put the camera back.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
    [Fact]
    public void The_camera_eases_toward_its_target_keeps_framing_returns_to_its_first_target_and_stops_after_game_over()
    {
        // With cameraSpeed 5, each step covers a tenth of the gap to a goal offset (+1, +7.5) from
        // the target: the bike at (10, 0) gives the goal (11, 7.5), so one step from the origin
        // reaches (1.1, 0.75).
        Host.Set(follow, "cameraSpeed", 5f);
        GameObject bike = Make("Bike");
        bike.transform.position = new Vector3(10, 0, 0);
        follow.target = bike.transform;
        Host.Step();
        Assert.Equal(1.1f, follow.transform.position.x, 3);
        Assert.Equal(0.75f, follow.transform.position.y, 3);

        GameObject other = Make("Other");
        other.transform.position = new Vector3(3, 4, 0);
        follow.Update_Target(other.transform);
        // On the step right after Update_Target, the camera holds at (1.1, 0.75).
        Host.Step();
        Assert.Equal(1.1f, follow.transform.position.x, 3);
        Assert.Equal(0.75f, follow.transform.position.y, 3);

        other.name = "Died";
        // Renaming the new target to "Died" sends the camera back to the bike and eases in the
        // same step: 1.1 + 0.1 × (11 − 1.1) = 2.09.
        Host.Step();
        Assert.Same(bike.transform, follow.target);
        Assert.Equal(2.09f, follow.transform.position.x, 3);

        game.Gameover();
        Host.Step(100);
        Vector3 stopped = follow.transform.position;
        Host.Step();
        Assert.Equal(stopped, follow.transform.position);
    }

    [Fact]
    public void A_CameraMove_zone_pans_the_main_camera_while_the_Player_is_inside()
    {
        follow.enabled = false;
        CameraMove zone = Add<CameraMove>(Make("Zone"), "Go_X", 1f, "Go_Y", -0.5f);
        Host.Step();
        Collider2D player = Hit("Player");
        Send(zone, "OnTriggerEnter2D", player);
        // With follow disabled, only the zone moves the camera: five steps inside bring it to (1,
        // −0.5), and five steps after the exit leave x at 1.
        Host.Step(5);
        Assert.Equal(1, follow.transform.position.x, 3);
        Assert.Equal(-0.5f, follow.transform.position.y, 3);
        Send(zone, "OnTriggerExit2D", player);
        Host.Step(5);
        Assert.Equal(1, follow.transform.position.x, 3);
    }

    [Fact]
    public void A_Multi_Trigger_with_isShake_Camera_shakes_the_camera_and_puts_it_back_overlapping_or_following()
    {
        follow.enabled = false;
        follow.transform.position = new Vector3(2, 3, 0);
        Multi_Trigger trigger = Add<Multi_Trigger>(Make("Trigger"), "isShake_Camera", true);
        // Two entries back to back overlap their shakes; the camera must be off (2, 3) at once and
        // back at (2, 3) to four places after the steps.
        Send(trigger, "OnTriggerEnter2D", Hit("Part", 8));
        Send(trigger, "OnTriggerEnter2D", Hit("Part", 8));
        Assert.NotEqual(new Vector3(2, 3, 0), follow.transform.position);
        Host.Step(5);
        Send(trigger, "OnTriggerEnter2D", Hit("Part", 8));
        Host.Step(20);
        Assert.Equal(2, follow.transform.position.x, 4);
        Assert.Equal(3, follow.transform.position.y, 4);

        // Shaken while it eases toward (20, 0) by a tenth a frame, it goes on as if unshaken.
        Host.Set(follow, "cameraSpeed", 5f);
        follow.target.position = new Vector3(19, -7.5f, 0);
        follow.enabled = true;
        Send(trigger, "OnTriggerEnter2D", Hit("Part", 8));
        Host.Step(35);
        // From (2, 3) the gap to (20, 0) shrinks to 0.9 of itself each step, so after 35 steps it
        // is (18, −3) × 0.9^35, about 0.025 of the start.
        float left = (float)System.Math.Pow(0.9, 35);
        Assert.True(Vector3.Distance(new Vector3(20 - 18 * left, 3 * left, 0), follow.transform.position) < 0.05f);
    }
}
