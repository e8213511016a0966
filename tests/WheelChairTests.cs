/*
 * Builds a wheelchair rider with sixteen layer-8 body parts, each with two hinges and three spring
 * joints. The tests drive WheelChair_Control and Body_Part_WheelChair by sending Unity messages.
 * They assert the rocket thrust, joint releases, cuts and the game-over state caused by keys,
 * tagged hits and head impact speeds.
 */
using UnityEngine;
using Xunit;

public class WheelChairTests : Scene
{
    readonly WheelChair_Control chair;
    readonly Rigidbody2D body;
    readonly GameObject rocket, bloodEffect;
    readonly Body_Part_WheelChair[] parts = new Body_Part_WheelChair[16];

    public WheelChairTests()
    {
        GameObject root = Make("WheelChair_Guy", null, 0, "Player");
        body = root.AddComponent<Rigidbody2D>();
        Add<WheelsControl>(root, "wheels", new[] { Make("Wheel", root).AddComponent<HingeJoint2D>() });
        rocket = Make("Rocket", root);
        rocket.SetActive(false);
        bloodEffect = Make("Total_Blood_Effect", root);
        bloodEffect.SetActive(false);
        chair = Add<WheelChair_Control>(root, "objRocket", rocket, "Total_Blood_Effect", bloodEffect,
            "Body_out", Make("Body_out").transform, "Ahh_Clips", Clips(5));
        // The controller is disabled so that host steps never run its Update and FixedUpdate. The
        // rocket test calls each one explicitly.
        chair.enabled = false;
        GameObject man = Make("Man", root, 0, "Man");
        for (int id = 0; id < 16; id++)
        {
            GameObject part = Make("Part" + id, man, 8);
            part.AddComponent<Rigidbody2D>();
            parts[id] = Add<Body_Part_WheelChair>(part, "ID", id,
                "myHingeJoints", new[] { part.AddComponent<HingeJoint2D>(), part.AddComponent<HingeJoint2D>() },
                "mySpringJoints", new[] { part.AddComponent<SpringJoint2D>(), part.AddComponent<SpringJoint2D>(), part.AddComponent<SpringJoint2D>() });
            chair.bodyList.Add(parts[id]);
        }
        Host.Step();
    }

    void Hit(int id, string tag) { Send(parts[id], "OnTriggerEnter2D", Hit(tag)); }

    [Fact]
    public void Space_fires_the_rocket_along_the_chair_until_released_or_the_level_ends()
    {
        Input.Press(KeyCode.Space);
        Send(chair, "Update");
        Send(chair, "FixedUpdate");
        Assert.True(rocket.activeSelf);
        Assert.Equal(new Vector2(5, 0), body.velocity);
        // After turning to 90 degrees, the velocity reads (5,5): thrust of 5 along the chair's new
        // direction, with the earlier x still present.
        chair.transform.eulerAngles = new Vector3(0, 0, 90);
        Send(chair, "FixedUpdate");
        Assert.Equal(5, body.velocity.x, 3);
        Assert.Equal(5, body.velocity.y, 3);

        Host.Step();
        Input.Release(KeyCode.Space);
        Send(chair, "Update");
        Send(chair, "FixedUpdate");
        Assert.False(rocket.activeSelf);

        chair.doRocket();
        // The rocket was restarted with doRocket, but victory switches it off and adds no thrust,
        // so y stays at 5.
        game.isVictory = true;
        Send(chair, "FixedUpdate");
        Assert.False(rocket.activeSelf);
        Assert.Equal(5, body.velocity.y, 3);
    }

    [Fact]
    public void Without_blood_a_hit_takes_the_head_off_throws_the_rider_and_ends_the_game()
    {
        // With blood on, a hit on part 3 only spawns blood. With blood off, the same hit cuts the
        // head instead of part 3, releases the parts 14 and 15 joints and throws part 0 up at 40.
        chair.isBlood = true;
        Hit(3, "Enemy");
        Assert.False(game.isGameOver);
        Assert.NotNull(GameObject.FindWithTag("BloodCreate"));

        chair.isBlood = false;
        Hit(3, "Enemy");
        Assert.True(parts[1].isCutted);
        Assert.False(parts[3].isCutted);
        Assert.False(parts[14].myHingeJoints[1].enabled);
        Assert.False(parts[15].mySpringJoints[2].enabled);
        Assert.Equal(40, parts[0].GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(bloodEffect.activeSelf);
        Assert.True(game.isGameOver);
    }

    [Fact]
    public void Arrows_count_the_head_as_two_and_end_the_game_past_ArrowToDie()
    {
        // The head counts two per arrow, so three head arrows make 6. That ends the game and cuts
        // the head.
        Hit(1, "Arrow");
        Hit(1, "Arrow");
        Hit(1, "Arrow");
        Assert.True(game.isGameOver);
        Assert.True(parts[1].isCutted);
    }

    [Fact]
    public void A_drag_hazard_pins_the_rider_once()
    {
        Hit(2, "Enemy_Drag");
        Assert.True(chair.isGhim);
        Assert.True(game.isGameOver);
        AudioClip other = new AudioClip();
        sound.sound(other);
        // The second drag plays no clip: the last one-shot is still the clip played just before
        // it.
        Hit(2, "Enemy_Drag");
        Assert.Same(other, sound.GetComponent<AudioSource>().lastOneShot);
    }

    [Fact]
    public void With_blood_head_impacts_above_20_cut_a_limb_above_30_the_head_and_above_45_nothing()
    {
        chair.isBlood = true;
        // A head impact at 50 is above the 45 ceiling and one at 20 is not above 20, so neither
        // cuts anything. An impact on part 2 is not a head impact, even at 35.
        Land(parts[1], ground, 50);
        Land(parts[1], ground, 20);
        Land(parts[2], ground, 35);
        Assert.DoesNotContain(parts, p => p.isCutted);
        // At 25 exactly one of the limbs 3, 5, 7 and 9 is cut. At 35 the head is cut and the game
        // ends.
        Land(parts[1], ground, 25);
        Assert.Single(new[] { 3, 5, 7, 9 }, id => parts[id].isCutted);
        Assert.False(game.isGameOver);
        Land(parts[1], ground, 35);
        Assert.True(parts[1].isCutted);
        Assert.True(game.isGameOver);
        // TouchEnemy(9) releases only part 9's second hinge. Part 10's stays enabled.
        chair.TouchEnemy(9);
        Assert.False(parts[9].myHingeJoints[1].enabled);
        Assert.True(parts[10].myHingeJoints[1].enabled);
    }
}
