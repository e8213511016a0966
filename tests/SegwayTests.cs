/*
 * Builds a rider on a segway with fourteen layer-8 body parts and drives PlayerController,
 * BodyPartController and Change_Player_Property_Trigger by sending Unity messages directly. The
 * tests assert how wheel keys, hits by tagged colliders and property zones change joints,
 * velocities and the game-over state. The fixture is rebuilt for each test, so every test starts
 * with the blood option off, all joints enabled and the default brake force of 10.
 */
using UnityEngine;
using Xunit;

public class SegwayTests : Scene
{
    /// <summary>
    /// parts[id] is indexed by the same ID that each BodyPartController is given. The Hit helper
    /// and the hinge asserts rely on that.
    /// </summary>
    readonly PlayerController rider;
    readonly Rigidbody2D segway;
    readonly HingeJoint2D wheel;
    readonly CheckForGround checker;
    readonly GameObject bloodEffect;
    readonly BodyPartController[] parts = new BodyPartController[14];
    readonly Rigidbody2D piece;

    public SegwayTests()
    {
        GameObject root = Make("SegwayGuy", null, 0, "Player");
        segway = root.AddComponent<Rigidbody2D>();
        GameObject wheelObj = Make("Wheel", root);
        wheel = wheelObj.AddComponent<HingeJoint2D>();
        checker = wheelObj.AddComponent<CheckForGround>();
        wheelObj.AddComponent<AudioSource>();
        bloodEffect = Make("Total_Blood_Effect", root);
        bloodEffect.SetActive(false);
        rider = Add<PlayerController>(root, "wheel", wheel, "segwayBody", segway, "groundChecker", checker,
            "Total_Blood_Effect", bloodEffect, "Body_out", Make("Body_out").transform, "Ahh_Clips", Clips(6));
        // The controller is disabled so host steps do not run its Update or FixedUpdate. The input
        // tests call both explicitly, so each one runs an exact number of times.
        rider.enabled = false;
        GameObject body = Make("Body", root);
        for (int id = 0; id < 14; id++)
        {
            GameObject part = Make("Part" + id, body, 8);
            part.AddComponent<Rigidbody2D>();
            // Parts 0, 4 and 7 get a second hinge. The tests watch index 1 on parts 4 and 7 for
            // letting go of the handlebar, and index 1 on part 0 for the stand hinge.
            HingeJoint2D[] joints = id == 0 || id == 4 || id == 7
                ? new[] { part.AddComponent<HingeJoint2D>(), part.AddComponent<HingeJoint2D>() }
                : new[] { part.AddComponent<HingeJoint2D>() };
            parts[id] = Add<BodyPartController>(part, "ID", id, "myHingeJoints", joints);
            rider.bodyList.Add(parts[id]);
        }
        // The inactive Pieces object under part 1 is what an Explorer burst activates and sets
        // moving.
        GameObject pieces = Make("Pieces", parts[1].gameObject);
        pieces.SetActive(false);
        piece = Make("Piece", pieces).AddComponent<Rigidbody2D>();
        Host.Set(parts[1], "Part_Parent", pieces);
        Host.Step();
    }

    /// <summary>
    /// Sends a trigger from a fresh collider with the given tag into one body part, as an impact on
    /// that part.
    /// </summary>
    void Hit(int id, string tag) { Send(parts[id], "OnTriggerEnter2D", Hit(tag)); }

    [Fact]
    public void Keys_drive_the_wheel_jump_once_on_the_ground_and_brake_when_released()
    {
        Land(checker, ground, -5);
        Input.Press(KeyCode.RightArrow);
        Send(rider, "Update");
        Send(rider, "FixedUpdate");
        Assert.True(wheel.useMotor);
        Assert.Equal(1000, wheel.motor.motorSpeed);
        // keyLeft reverses the motor to -1000 without any key press. FixedUpdate applies it.
        rider.keyLeft();
        Send(rider, "FixedUpdate");
        Assert.Equal(-1000, wheel.motor.motorSpeed);

        Host.Step();
        Input.Release(KeyCode.RightArrow);
        Send(rider, "Update");
        // With the key released and the rider grounded, one FixedUpdate turns the motor off and
        // brakes x from 5 to 4.
        segway.velocity = new Vector2(5, 0);
        Send(rider, "FixedUpdate");
        Assert.False(wheel.useMotor);
        Assert.Equal(4, segway.velocity.x, 3);

        Host.Step();
        Input.Press(KeyCode.UpArrow);
        Send(rider, "Update");
        Send(rider, "FixedUpdate");
        // A second FixedUpdate does not jump again, so y stays at 10.
        Send(rider, "FixedUpdate");
        Assert.Equal(10, segway.velocity.y, 3);

        Send(checker, "OnCollisionExit2D", new Collision2D(ground, Vector2.right));
        // The rider is off the ground now, so keyJump does nothing. No grounded brake is applied
        // either, and the velocity stays at exactly (5,0).
        rider.keyJump();
        segway.velocity = new Vector2(5, 0);
        Send(rider, "FixedUpdate");
        Assert.Equal(new Vector2(5, 0), segway.velocity);
    }

    [Fact]
    public void With_blood_an_enemy_cuts_the_part_it_hits_and_both_legs_off_end_the_game()
    {
        rider.isBlood = true;
        // With blood on, each Enemy hit cuts only the part it hits. Part 3 plays Ahh_Clips[3]
        // through the sound object and spawns a BloodCreate-tagged object.
        Hit(3, "Enemy");
        Assert.True(parts[3].isCutted);
        Assert.False(parts[3].myHingeJoints[0].enabled);
        Assert.Same(rider.Ahh_Clips[3], sound.GetComponent<AudioSource>().lastOneShot);
        Assert.NotNull(GameObject.FindWithTag("BloodCreate"));
        Hit(9, "Enemy");
        Assert.False(game.isGameOver);
        Hit(12, "Enemy");
        // The game ends only once both parts 9 and 12 are cut. The rider then lets go of the
        // handlebar hinge on part 4, and 101 steps later the cut part 3 has been moved under
        // Body_out.
        Assert.True(game.isGameOver);
        Assert.False(parts[4].myHingeJoints[1].enabled);
        Host.Step(101);
        Assert.Same(rider.Body_out, parts[3].transform.parent);
    }

    [Fact]
    public void With_blood_a_head_hit_ends_the_game()
    {
        rider.isBlood = true;
        Hit(1, "Enemy");
        Assert.True(parts[1].isCutted);
        Assert.True(game.isGameOver);
    }

    [Fact]
    public void Without_blood_the_first_enemy_hit_takes_the_rider_off_and_ends_the_game()
    {
        // With blood off, the first hit cuts nothing. It activates the whole-body blood effect,
        // frees both hands and part 0's seat hinge, and ends the game.
        Hit(5, "Enemy");
        Assert.True(bloodEffect.activeSelf);
        Assert.False(parts[4].myHingeJoints[1].enabled);
        Assert.False(parts[7].myHingeJoints[1].enabled);
        Assert.False(parts[0].myHingeJoints[0].enabled);
        Assert.False(parts[5].isCutted);
        Assert.True(game.isGameOver);
    }

    [Fact]
    public void Arrows_count_once_each_with_the_head_as_two_and_end_the_game_past_ArrowToDie()
    {
        // The same arrow collider reaches parts 1 and 2 but is retagged Untagged on the first hit,
        // so it counts once. The head counts two, giving totals of 2, 4, 5 and 7. The game
        // survives 5 and ends at 7.
        Collider2D arrow = Hit("Arrow");
        Send(parts[1], "OnTriggerEnter2D", arrow);
        Send(parts[2], "OnTriggerEnter2D", arrow);
        Assert.Equal("Untagged", arrow.tag);
        Hit(1, "Arrow");
        Hit(3, "Arrow");
        Assert.False(game.isGameOver);
        Hit(1, "Arrow");
        Assert.True(game.isGameOver);
        Assert.True(bloodEffect.activeSelf);
    }

    [Fact]
    public void An_Enemy_Drag_with_blood_lets_go_of_the_handlebar_once()
    {
        rider.isBlood = true;
        // The drag with blood frees both hands but keeps part 0 seated. A second drag, even with
        // blood off, has no further effect.
        Hit(0, "Enemy_Drag");
        Assert.True(rider.isGhim);
        Assert.False(parts[4].myHingeJoints[1].enabled);
        Assert.False(parts[7].myHingeJoints[1].enabled);
        Assert.True(parts[0].myHingeJoints[0].enabled);
        Assert.False(game.isGameOver);

        rider.isBlood = false;
        Hit(0, "Enemy_Drag");
        Assert.False(game.isGameOver);
    }

    [Fact]
    public void An_Explorer_with_blood_bursts_every_part_and_a_burst_part_turns_static_3_s_later()
    {
        rider.isBlood = true;
        // One Explorer hit bursts all fourteen parts, frees their first hinges and launches the
        // piece. The head turns static at step 150 and not before, which the test name gives as 3
        // s.
        Hit(6, "Explorer");
        Assert.All(parts, p => Assert.True(p.isExplorer));
        Assert.All(parts, p => Assert.False(p.myHingeJoints[0].enabled));
        Assert.True(piece.gameObject.activeInHierarchy);
        Assert.NotEqual(0, piece.velocity.magnitude);
        Assert.True(game.isGameOver);
        Host.Step(149);
        Assert.Equal(RigidbodyType2D.Dynamic, parts[1].GetComponent<Rigidbody2D>().bodyType);
        Host.Step();
        Assert.Equal(RigidbodyType2D.Static, parts[1].GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void A_property_zone_swaps_brake_gravity_and_stand_hinge_until_the_last_layer_8_collider_leaves()
    {
        // The zone raises the brake to 50, sets gravity to 3 and enables the stand hinge. The
        // "Other" collider, not on layer 8, changes nothing.
        Change_Player_Property_Trigger zone = Add<Change_Player_Property_Trigger>(Make("Zone"),
            "New_Force_Break", 50f, "New_Gravitys", new[] { 3f }, "Rig_To_Change_Grav", new Rigidbody2D[1], "isStand_Hinge", true);
        Host.Step();
        Collider2D first = Hit("Part", 8), second = Hit("Part", 8);
        Send(zone, "OnTriggerEnter2D", Hit("Other"));
        Assert.Equal(10, rider.Force_Break_When_Grounded);
        Send(zone, "OnTriggerEnter2D", first);
        Send(zone, "OnTriggerEnter2D", second);
        Assert.Equal(50, rider.Force_Break_When_Grounded);
        Assert.Equal(3, segway.gravityScale);
        Assert.True(parts[0].myHingeJoints[1].enabled);
        // Two layer-8 colliders are inside. After the first one leaves, the zone's values remain.
        // After the last one leaves, the brake returns to 10, gravity to 1 and the hinge is
        // disabled.
        Send(zone, "OnTriggerExit2D", first);
        Assert.Equal(50, rider.Force_Break_When_Grounded);
        Send(zone, "OnTriggerExit2D", second);
        Assert.Equal(10, rider.Force_Break_When_Grounded);
        Assert.Equal(1, segway.gravityScale);
        Assert.False(parts[0].myHingeJoints[1].enabled);
    }
}
