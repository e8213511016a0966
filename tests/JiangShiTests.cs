/*
 * Builds a jumping figure, a Rigidbody2D root with a ground checker, a hidden blood effect and
 * fifteen jointed body parts, then feeds it key presses and trigger hits by message. The control
 * script is disabled, so Update and FixedUpdate run only when a test sends them, which keeps
 * velocities and joint lengths predictable. The tests cover hopping, leaning, leg length,
 * self-righting, cutting of parts, arrow counts and the drag pin. Game over is read from the
 * base's GameManager.
 */
using UnityEngine;
using Xunit;

public class JiangShiTests : Scene
{
    readonly JiangShi_Control figure;
    readonly Rigidbody2D body;
    readonly CheckForGround feet;
    readonly GameObject bloodEffect;
    /// <summary>
    /// Filled so that parts[id] is the part given that ID.
    /// </summary>
    readonly Body_Part_JiangShi[] parts = new Body_Part_JiangShi[15];

    public JiangShiTests()
    {
        GameObject root = Make("JiangShi", null, 0, "Player");
        body = root.AddComponent<Rigidbody2D>();
        GameObject feetObj = Make("Feet", root);
        feetObj.AddComponent<AudioSource>();
        feet = feetObj.AddComponent<CheckForGround>();
        bloodEffect = Make("Total_Blood_Effect", root);
        bloodEffect.SetActive(false);
        // Private fields are set by name in name and value pairs, among them the leg range 0.5 to
        // 1.5, the jump forces and four Ahh clips.
        figure = Add<JiangShi_Control>(root, "groundChecker", feet, "Speed_rot", 100f, "leng_min_max", new[] { 0.5f, 1.5f },
            "speed_change_leng", 2f, "Total_Blood_Effect", bloodEffect, "Body_out", Make("Body_out").transform, "Ahh_Clips", Clips(4),
            "forceJump", new Vector3(5, 5, 0), "forceJumpBack", new Vector3(-5, 5, 0));
        figure.enabled = false;
        // The body holder carries the Man tag and each part sits on layer 8, with two hinges, one
        // spring and one distance joint.
        GameObject bodyObj = Make("Body", root, 0, "Man");
        for (int id = 0; id < 15; id++)
        {
            GameObject part = Make("Part" + id, bodyObj, 8);
            parts[id] = Add<Body_Part_JiangShi>(part, "ID", id,
                "myHingeJoints", new[] { part.AddComponent<HingeJoint2D>(), part.AddComponent<HingeJoint2D>() },
                "mySpringJoints", new[] { part.AddComponent<SpringJoint2D>() },
                "myDistanceJoints", new[] { part.AddComponent<DistanceJoint2D>() });
            figure.bodyList.Add(parts[id]);
        }
        // Only part 0 has a SliderJoint2D, which the two-leg cut test expects to be switched off.
        parts[0].gameObject.AddComponent<SliderJoint2D>();
        // One frame lets start-up code run, then the feet land on the base's layer 9 ground with a
        // downward speed of -1.
        Host.Step();
        Land(feet, ground, -1);
    }

    /// <summary>
    /// Steps a frame, changes one key and then sends Update and FixedUpdate once each by hand,
    /// because the script is disabled.
    /// </summary>
    void Keys(KeyCode key, bool press)
    {
        Host.Step();
        if (press) Input.Press(key);
        else Input.Release(key);
        Send(figure, "Update");
        Send(figure, "FixedUpdate");
    }

    /// <summary>
    /// Sends a trigger entry to one part from a new collider that carries the given tag.
    /// </summary>
    void Hit(int id, string tag) { Send(parts[id], "OnTriggerEnter2D", Hit(tag)); }

    [Fact]
    public void Arrows_hop_on_the_ground_Z_leans_and_UpArrow_shortens_the_legs_until_released()
    {
        // On the ground the right arrow sets both velocity components to 0.1 and freezes rotation.
        Keys(KeyCode.RightArrow, true);
        Assert.Equal(0.1f, body.velocity.x, 4);
        Assert.Equal(0.1f, body.velocity.y, 4);
        Assert.True(body.freezeRotation);
        Keys(KeyCode.RightArrow, false);
        // The left arrow leaves x at zero, and it stays zero after the feet leave the ground.
        Keys(KeyCode.LeftArrow, true);
        Assert.Equal(0, body.velocity.x, 4);
        Send(feet, "OnCollisionExit2D", new Collision2D(ground, Vector2.right));
        Send(figure, "FixedUpdate");
        Assert.Equal(0, body.velocity.x, 4);

        // Z unfreezes rotation and sets angular velocity 2.
        Keys(KeyCode.Z, true);
        Assert.False(body.freezeRotation);
        Assert.Equal(2, body.angularVelocity, 4);

        // The up arrow enables part 12's distance joint, and each FixedUpdate shortens part 13's
        // distance by 0.04, from 1.46 to 1.42, until release disables the joint again.
        Keys(KeyCode.UpArrow, true);
        Assert.True(parts[12].myDistanceJoints[0].enabled);
        Assert.Equal(1.46f, parts[13].myDistanceJoints[0].distance, 4);
        Send(figure, "FixedUpdate");
        Assert.Equal(1.42f, parts[13].myDistanceJoints[0].distance, 4);
        Keys(KeyCode.UpArrow, false);
        Assert.False(parts[12].myDistanceJoints[0].enabled);
    }

    [Fact]
    public void Idle_on_the_ground_it_stands_itself_up_and_after_game_over_nothing_is_applied()
    {
        // At 300 degrees the expected angular velocity is 5 × 55 / 90, about 3.056. At 95 degrees
        // it is 2.5 lower, at 220 degrees it is unchanged, and near upright at 1 degree rotation
        // freezes.
        figure.transform.eulerAngles = new Vector3(0, 0, 300);
        Send(figure, "FixedUpdate");
        Assert.Equal(5 * 55 / 90f, body.angularVelocity, 3);
        figure.transform.eulerAngles = new Vector3(0, 0, 95);
        Send(figure, "FixedUpdate");
        Assert.Equal(5 * 55 / 90f - 2.5f, body.angularVelocity, 3);
        figure.transform.eulerAngles = new Vector3(0, 0, 220);
        Send(figure, "FixedUpdate");
        Assert.Equal(5 * 55 / 90f - 2.5f, body.angularVelocity, 3);
        figure.transform.eulerAngles = new Vector3(0, 0, 1);
        Send(figure, "FixedUpdate");
        Assert.True(body.freezeRotation);

        body.freezeRotation = false;
        // After game over, leaning back and a 300-degree tilt leave rotation unfrozen and angular
        // velocity as it was.
        game.isGameOver = true;
        figure.doLeanBack();
        figure.transform.eulerAngles = new Vector3(0, 0, 300);
        Send(figure, "FixedUpdate");
        Assert.False(body.freezeRotation);
        Assert.Equal(5 * 55 / 90f - 2.5f, body.angularVelocity, 3);
    }

    [Fact]
    public void With_blood_hits_cut_their_own_part_with_a_half_second_pause_and_both_legs_end_the_game()
    {
        // With blood a hit cuts only the part it lands on: part 9 is cut and its neighbour 8 is
        // not.
        figure.isBlood = true;
        Hit(9, "Enemy");
        Assert.True(parts[9].isCutted);
        Assert.False(parts[8].isCutted);
        // Half a second, 25 steps, passes before the next hit counts; a hit on 11 straight after
        // 10 cuts nothing.
        Host.Step(25);
        Hit(10, "Enemy");
        Assert.True(parts[10].isCutted);
        Assert.False(parts[10].mySpringJoints[0].enabled);
        Hit(11, "Enemy");
        Assert.False(parts[11].isCutted);
        Host.Step(25);
        // Another half second on, a hit on part 13 leaves part 11 cut too, ends the game and
        // disables part 0's slider joint.
        Hit(13, "Enemy");
        Assert.True(parts[11].isCutted);
        Assert.True(game.isGameOver);
        Assert.False(parts[0].GetComponent<SliderJoint2D>().enabled);
    }

    [Fact]
    public void Without_blood_an_enemy_hit_takes_the_figure_apart_and_ends_the_game()
    {
        // Without blood one enemy hit ends the game and shows the blood effect. It also changes
        // joints on other parts: the spring on 2 and the distance joint on 12 go off, and limits
        // go on for 12's second hinge.
        Hit(2, "Enemy");
        Assert.True(game.isGameOver);
        Assert.True(bloodEffect.activeSelf);
        Assert.False(parts[2].mySpringJoints[0].enabled);
        Assert.False(parts[12].myDistanceJoints[0].enabled);
        Assert.True(parts[12].myHingeJoints[1].useLimits);
    }

    [Fact]
    public void Arrows_count_the_head_as_two_and_end_the_game_past_ArrowToDie()
    {
        // Five arrows on part 3 leave the game running and one more on part 1 ends it, which the
        // name explains as the head counting as two.
        for (int i = 0; i < 5; i++) Hit(3, "Arrow");
        Assert.False(game.isGameOver);
        Hit(1, "Arrow");
        Assert.True(game.isGameOver);
        Assert.True(bloodEffect.activeSelf);
    }

    [Fact]
    public void A_drag_hazard_pins_the_figure_once_and_the_hat_drops_to_Body_out_when_its_joint_breaks()
    {
        // A drag hazard sets isGhim, ends the game and plays the second Ahh clip as a one-shot.
        Hit(4, "Enemy_Drag");
        Assert.True(figure.isGhim);
        Assert.True(game.isGameOver);
        Assert.Same(figure.Ahh_Clips[1], sound.GetComponent<AudioSource>().lastOneShot);

        // A Hat under part 1 whose joint breaks is moved under Body_out.
        Hat hat = Make("Hat", parts[1].gameObject).AddComponent<Hat>();
        Send(hat, "OnJointBreak2D", hat.gameObject.AddComponent<HingeJoint2D>());
        Assert.Same(figure.Body_out, hat.transform.parent);
    }
}
