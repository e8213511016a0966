/*
 * Checks three trigger scripts driven by OnTriggerEnter2D and OnTriggerExit2D messages:
 * Multi_Trigger with its one-time, exit and tag settings, Multi_Trigger_flipflop counting what is
 * inside, and Delay_Trigger with its delayed actions. Every test starts with Hide active and Show
 * hidden and reads their states after each message. Hit makes a fresh root collider whose name and
 * tag match, on the layer given.
 */
using UnityEngine;
using Xunit;

public class TriggerTests : Scene
{
    readonly GameObject hide, show;

    public TriggerTests()
    {
        hide = Make("Hide");
        show = Make("Show");
        show.SetActive(false);
    }

    [Fact]
    public void A_Multi_Trigger_applies_its_changes_on_a_layer_8_enter_once_and_its_hinges_after_their_timer()
    {
        SpriteRenderer sprite = Make("Sprite").AddComponent<SpriteRenderer>();
        AudioSource audio = Make("Audio").AddComponent<AudioSource>();
        audio.enabled = false;
        Animator animator = Make("Animator").AddComponent<Animator>();
        HingeJoint2D hinge = Make("Hinge").AddComponent<HingeJoint2D>();
        Collider2D wall = Make("Wall").AddComponent<Collider2D>();
        GameObject rock = Make("Rock");
        Multi_Trigger trigger = Add<Multi_Trigger>(Make("Trigger"), "isTouch_one_time", true, "Obj_hide", new[] { hide }, "Obj_show", new[] { show },
            "Spr_Hide", new[] { sprite }, "Aus_Enable", new[] { audio }, "ani_To_Play", animator, "ani_Clip_To_Play", "fall",
            "myHingeJoints", new[] { hinge }, "myHingeJoint_Timer", 0.1f, "ColliderHide", new[] { wall },
            "obj_Add_Rigid", new[] { rock }, "Rigid_Mass", new[] { 3f }, "Rigid_Gravity", new[] { 0.5f });
        // An untagged collider on layer 0 changes nothing.
        Send(trigger, "OnTriggerEnter2D", Hit("Other"));
        Assert.True(hide.activeSelf);

        // A layer 8 part applies every change in one go: hides, shows, sprite off, audio on,
        // animation, collider off and a Rigidbody2D with mass 3 and gravity 0.5.
        Send(trigger, "OnTriggerEnter2D", Hit("Part", 8));
        Assert.False(hide.activeSelf);
        Assert.True(show.activeSelf);
        Assert.False(sprite.enabled);
        Assert.True(audio.enabled);
        Assert.Equal("fall", animator.lastPlayed);
        Assert.False(wall.enabled);
        Assert.Equal(3, rock.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(0.5f, rock.GetComponent<Rigidbody2D>().gravityScale);
        // The hinge stays on for four steps and goes off on the fifth, the 0.1 s
        // myHingeJoint_Timer at 0.02 s a step.
        Host.Step(4);
        Assert.True(hinge.enabled);
        Host.Step();
        Assert.False(hinge.enabled);

        // With isTouch_one_time set, a second layer 8 entry leaves the re-shown Hide alone.
        hide.SetActive(true);
        Send(trigger, "OnTriggerEnter2D", Hit("Part", 8));
        Assert.True(hide.activeSelf);
    }

    [Fact]
    public void A_Multi_Trigger_set_to_exit_acts_on_exit_only_and_matches_by_tag()
    {
        // Layer_Collider is 3 while the collider is on layer 0, yet the Player tag still matches;
        // only the exit applies the hide.
        Multi_Trigger trigger = Add<Multi_Trigger>(Make("Trigger"), "isTriggerExit", true, "Layer_Collider", 3, "strTag_Collider", "Player",
            "Obj_hide", new[] { hide });
        Collider2D player = Hit("Player");
        Send(trigger, "OnTriggerEnter2D", player);
        Assert.True(hide.activeSelf);
        Send(trigger, "OnTriggerExit2D", player);
        Assert.False(hide.activeSelf);
    }

    [Fact]
    public void A_flipflop_zone_shows_while_any_layer_8_collider_is_inside()
    {
        Multi_Trigger_flipflop zone = Add<Multi_Trigger_flipflop>(Make("Zone"), "Obj_hide", new[] { hide }, "Obj_show", new[] { show });
        // Two colliders enter; when one leaves Show stays up, and when both have left the zone
        // flips back.
        Collider2D first = Hit("Part", 8), second = Hit("Part", 8);
        Send(zone, "OnTriggerEnter2D", first);
        Send(zone, "OnTriggerEnter2D", second);
        Send(zone, "OnTriggerExit2D", first);
        Assert.True(show.activeSelf);
        Assert.False(hide.activeSelf);
        Send(zone, "OnTriggerExit2D", second);
        Assert.False(show.activeSelf);
        Assert.True(hide.activeSelf);
    }

    [Fact]
    public void A_Delay_Trigger_waits_its_times_and_pushes_and_sounds_only_while_something_is_inside()
    {
        // The pushed body is on layer 8 and tagged Player.
        Rigidbody2D player = Make("Player", null, 8, "Player").AddComponent<Rigidbody2D>();
        Animator animator = Make("Animator").AddComponent<Animator>();
        AudioSource audio = Make("Audio").AddComponent<AudioSource>();
        audio.enabled = false;
        GameObject rock = Make("Rock");
        Delay_Trigger trigger = Add<Delay_Trigger>(Make("Trigger"), "Ani_To_Play", animator, "ani_Clip_To_Play", "open", "ani_delay_time", 0.2f,
            "Direct_To_Push", new Vector3(2, 0, 0), "Force_To_Push", 10f, "Force_delay_time", 0.2f, "Au_To_Play", audio, "Au_delay_time", 0.2f,
            "obj_Show", new[] { show }, "obj_Show_Hide_delay_time", 0.2f, "obj_add_Rig", new[] { rock }, "Rig_add_remove_delay_time", 0.2f);
        Collider2D body = player.gameObject.AddComponent<Collider2D>();
        // Every action waits 0.2 s, so nothing shows after nine steps and all of it has happened
        // on the tenth: animation, push to x velocity 0.2, sound, Show and an added Rigidbody2D.
        Send(trigger, "OnTriggerEnter2D", body);
        Host.Step(9);
        Assert.False(show.activeSelf);
        Host.Step();
        Assert.True(show.activeSelf);
        Assert.Equal("open", animator.lastPlayed);
        Assert.Equal(0.2f, player.velocity.x, 4);
        Assert.True(audio.enabled);
        Assert.NotNull(rock.GetComponent<Rigidbody2D>());

        // A second entry makes two inside, so the first exit keeps audio on and the second turns
        // it off.
        Send(trigger, "OnTriggerEnter2D", body);
        Send(trigger, "OnTriggerExit2D", body);
        Assert.True(audio.enabled);
        Send(trigger, "OnTriggerExit2D", body);
        Assert.False(audio.enabled);
        // With nothing inside, ten more steps add no push and no sound.
        Host.Step(10);
        Assert.Equal(0.2f, player.velocity.x, 4);
        Assert.False(audio.enabled);
    }
}
