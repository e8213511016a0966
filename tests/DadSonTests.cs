/*
 * Builds a rider rig and drives it through the game's controllers. The rig is a Player-tagged root
 * with two motor hinges under WheelsControl, a PlayerControll_An holding thirteen
 * BodyPartControll_An parts under a Man-tagged body, and a separate son. Each test sends triggers,
 * joint breaks or landings to single parts, then checks cutting, bursting, sounds, layers and game
 * over. The head-impact tests treat parts[1] as the head.
 */
using UnityEngine;
using Xunit;

public class DadSonTests : Scene
{
    readonly PlayerControll_An dad;
    readonly WheelsControl drive;
    readonly HingeJoint2D[] wheels;
    readonly GameObject bloodEffect;
    readonly BodyPartControll_An[] parts = new BodyPartControll_An[13];
    readonly Son_Controll son;

    public DadSonTests()
    {
        GameObject root = Make("DadSon", null, 0, "Player");
        root.AddComponent<Rigidbody2D>();
        // Both wheels are hinges on children of the root; WheelsControl receives them as its
        // wheels field, and the root's AudioSource as its wheel sound.
        wheels = new[] { Make("Front", root).AddComponent<HingeJoint2D>(), Make("Back", root).AddComponent<HingeJoint2D>() };
        drive = Add<WheelsControl>(root, "wheels", wheels, "Au_Wheels", root.AddComponent<AudioSource>());
        bloodEffect = Make("Total_Blood_Effect", root);
        bloodEffect.SetActive(false);
        dad = Add<PlayerControll_An>(root, "Total_Blood_Effect", bloodEffect, "Body_out", Make("Body_out").transform, "Ahh_Clips", Clips(7));
        dad.enabled = false;
        GameObject body = Make("Body", root, 0, "Man");
        for (int id = 0; id < 13; id++)
        {
            GameObject part = Make("Part" + id, body, 8);
            part.AddComponent<Rigidbody2D>();
            // Each part gets its index as ID, plus two hinges and two springs; the tests read
            // index 0 of each pair to see whether the part was cut loose.
            parts[id] = Add<BodyPartControll_An>(part, "ID", id,
                "myHingeJoints", new[] { part.AddComponent<HingeJoint2D>(), part.AddComponent<HingeJoint2D>() },
                "mySpringJoints", new[] { part.AddComponent<SpringJoint2D>(), part.AddComponent<SpringJoint2D>() });
            // The Explorer test relies on this list: one hit on part 4 must burst parts 0 to 9.
            dad.bodyList.Add(parts[id]);
        }
        GameObject sonObj = Make("Son", null, 8);
        sonObj.AddComponent<HingeJoint2D>();
        // The son starts with gravityScale 0; the joint-break test expects 1, with mass 5, once he
        // falls.
        sonObj.AddComponent<Rigidbody2D>().gravityScale = 0;
        son = Add<Son_Controll>(sonObj, "Ahh_Clips", Clips(2));
        Host.Step();
    }

    /// <summary>
    /// Delivers a hit to one part as a trigger entry from a collider with the given tag.
    /// </summary>
    void Hit(int id, string tag) { Send(parts[id], "OnTriggerEnter2D", Hit(tag)); }

    [Fact]
    public void WheelsControl_drives_leans_and_stops_by_keys_and_applies_nothing_once_the_game_is_over()
    {
        // Motor state is read after two steps of a held key: right gives motorSpeed 1000 on both
        // wheels, left gives −1000, and with no key the motors are off.
        Input.Press(KeyCode.RightArrow);
        Host.Step(2);
        Assert.All(wheels, w => Assert.True(w.useMotor));
        Assert.All(wheels, w => Assert.Equal(1000, w.motor.motorSpeed));
        Input.Release(KeyCode.RightArrow);
        Input.Press(KeyCode.LeftArrow);
        Host.Step(2);
        Assert.All(wheels, w => Assert.Equal(-1000, w.motor.motorSpeed));
        Input.Release(KeyCode.LeftArrow);
        Host.Step(2);
        Assert.All(wheels, w => Assert.False(w.useMotor));

        Rigidbody2D body = drive.GetComponent<Rigidbody2D>();
        // Z held for two steps leaves angularVelocity at 20; C held for four steps brings it to
        // −20, the mirror value after twice the steps.
        Input.Press(KeyCode.Z);
        Host.Step(2);
        Assert.Equal(20, body.angularVelocity, 3);
        Input.Release(KeyCode.Z);
        Input.Press(KeyCode.C);
        Host.Step(4);
        Assert.Equal(-20, body.angularVelocity, 3);

        // doGoRight is called and isGameOver set before the steps, yet afterward the motors are
        // still off and angularVelocity is still −20, so nothing is applied.
        drive.doGoRight();
        game.isGameOver = true;
        Host.Step(2);
        Assert.All(wheels, w => Assert.False(w.useMotor));
        Assert.Equal(-20, body.angularVelocity, 3);

        drive.Wheels_Sound_enable(false);
        Assert.False(drive.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void With_blood_a_hit_cuts_a_limb_a_second_hit_bursts_it_and_two_legs_off_end_the_game()
    {
        dad.isBlood = true;
        // With isBlood on, the first Enemy hit cuts part 3 by disabling its first hinge and
        // spring; a second hit on the cut part bursts it.
        Hit(3, "Enemy");
        Assert.True(parts[3].isCutted);
        Assert.False(parts[3].myHingeJoints[0].enabled);
        Assert.False(parts[3].mySpringJoints[0].enabled);
        Hit(3, "Enemy");
        Assert.True(parts[3].isExplorer);
        // By the test's name, parts 7 and 9 are the legs: with 3 and 7 cut the game runs on, and
        // cutting 9 ends it.
        Hit(7, "Enemy");
        Assert.False(game.isGameOver);
        Hit(9, "Enemy");
        Assert.True(game.isGameOver);
        // 101 steps later the cut leg sits under Body_out on layer 0.
        Host.Step(101);
        Assert.Same(dad.Body_out, parts[9].transform.parent);
        Assert.Equal(0, parts[9].gameObject.layer);
    }

    [Fact]
    public void With_blood_an_Explorer_bursts_every_part_and_ends_the_game()
    {
        dad.isBlood = true;
        Hit(4, "Explorer");
        for (int id = 0; id <= 9; id++) Assert.True(parts[id].isExplorer);
        Assert.True(game.isGameOver);
    }

    [Fact]
    public void Arrows_count_the_head_as_two_and_end_the_game_past_ArrowToDie_with_blood_shown()
    {
        // Counting the head (part 1) as two, these three hits make 5, which does not end the game,
        // and the fourth makes 6, which does; the hit sound is the first clip.
        Hit(1, "Arrow");
        Hit(1, "Arrow");
        Hit(2, "Arrow");
        Assert.False(game.isGameOver);
        Assert.Same(dad.Ahh_Clips[0], sound.GetComponent<AudioSource>().lastOneShot);
        Hit(2, "Arrow");
        Assert.True(game.isGameOver);
        // isBlood is off here, yet the blood effect is active and an object tagged BloodCreate
        // exists.
        Assert.True(bloodEffect.activeSelf);
        Assert.NotNull(GameObject.FindWithTag("BloodCreate"));
    }

    [Fact]
    public void A_drag_hazard_pins_the_rider_once()
    {
        Hit(0, "Enemy_Drag");
        Assert.True(dad.isGhim);
        Assert.True(game.isGameOver);
        Assert.False(parts[0].myHingeJoints[0].enabled);
        // A fresh clip is played first, so if the second drag hit played a sound it would replace
        // this clip; finding the clip unchanged shows the pin acts only once.
        AudioClip other = new AudioClip();
        sound.sound(other);
        Hit(2, "Enemy_Drag");
        Assert.Same(other, sound.GetComponent<AudioSource>().lastOneShot);
    }

    [Fact]
    public void Head_impacts_on_the_ground_above_20_30_45_cut_a_limb_the_head_and_burst_it()
    {
        dad.isBlood = true;
        // Speed 20 on the head and 50 on part 2 cut nothing, so the head limit lies strictly above
        // 20 and a landing on part 2 does not count.
        Land(parts[1], ground, 20);
        Land(parts[2], ground, 50);
        Assert.DoesNotContain(parts, p => p.isCutted);
        Land(parts[1], ground, 25);
        // An impact of 25 cuts exactly one of parts 3, 5, 7 and 9; 35 cuts the head and ends the
        // game without bursting it; 50 then bursts it.
        Assert.Single(new[] { 3, 5, 7, 9 }, id => parts[id].isCutted);
        Assert.False(game.isGameOver);
        Land(parts[1], ground, 35);
        Assert.True(parts[1].isCutted);
        Assert.False(parts[1].isExplorer);
        Assert.True(game.isGameOver);
        Land(parts[1], ground, 50);
        Assert.True(parts[1].isExplorer);
    }

    [Fact]
    public void Without_blood_a_hard_head_impact_ends_the_game()
    {
        // With isBlood off, the same 35 impact ends the game and shows the blood effect instead of
        // cutting the head.
        Land(parts[1], ground, 35);
        Assert.True(bloodEffect.activeSelf);
        Assert.True(game.isGameOver);
        Assert.False(parts[1].isCutted);
    }

    [Fact]
    public void The_son_falls_off_when_his_joint_breaks_and_his_seat_is_freed_4_s_later()
    {
        // Breaking the son's hinge turns him into a falling body at once: mass 5, gravityScale 1,
        // layer 0.
        Send(son, "OnJointBreak2D", son.GetComponent<HingeJoint2D>());
        Assert.Equal(5, son.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(1, son.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(0, son.gameObject.layer);
        // At 150 steps the dad's seventh clip has played and part 12's joints still hold; by 200
        // steps they are disabled and the part is on layer 0.
        Host.Step(150);
        Assert.Same(dad.Ahh_Clips[6], sound.GetComponent<AudioSource>().lastOneShot);
        Assert.True(parts[12].myHingeJoints[0].enabled);
        Host.Step(50);
        Assert.False(parts[12].myHingeJoints[0].enabled);
        Assert.False(parts[12].mySpringJoints[0].enabled);
        Assert.Equal(0, parts[12].gameObject.layer);
    }

    [Fact]
    public void A_hazard_touching_the_son_frees_his_joint()
    {
        // An Explorer entering the son's trigger disables his hinge and gives him mass 5 with no
        // joint-break message sent.
        Send(son, "OnTriggerEnter2D", Hit("Explorer"));
        Assert.False(son.GetComponent<HingeJoint2D>().enabled);
        Assert.Equal(5, son.GetComponent<Rigidbody2D>().mass);
    }
}
