/*
 * Tests scripts that watch positions, time or distance each frame, and a few that react to
 * triggers and buttons. Position and velocity watchers swap Hide and Show. Also covered: timed
 * toggles, colour cycles, timed destruction, distance-based showing, aiming and volume, the drag
 * enemy, kill zones, the SoundManager and the rate button. Hide starts active, Show hidden, and
 * Target is a plain object that tests move or add to. Destroyed objects are checked with == null,
 * which Unity's overloaded equality reports as true.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WatcherTests : Scene
{
    readonly GameObject hide, show;
    readonly GameObject target;

    public WatcherTests()
    {
        hide = Make("Hide");
        show = Make("Show");
        target = Make("Target");
        show.SetActive(false);
    }

    [Fact]
    public void Multi_Meter_fires_once_when_its_target_leaves_the_up_left_bound()
    {
        GameObject upLeft = Make("UpLeft");
        // The up-left corner is at y 10: a target at (5, 5) stays inside, while at y 11 it has
        // left and the swap happens.
        upLeft.transform.position = new Vector3(0, 10, 0);
        Add<Multi_Meter>(Make("Meter"), "Pos_up_left", upLeft.transform, "Pos_target", target.transform, "Obj_hide", new[] { hide }, "Obj_show", new[] { show });
        target.transform.position = new Vector3(5, 5, 0);
        Host.Step(2);
        Assert.True(hide.activeSelf);
        target.transform.position = new Vector3(5, 11, 0);
        Host.Step();
        Assert.False(hide.activeSelf);
        Assert.True(show.activeSelf);
        // Show is hidden again by hand and stays hidden, so the meter fires once.
        show.SetActive(false);
        Host.Step();
        Assert.False(show.activeSelf);
    }

    [Fact]
    public void Multi_Velocity_toggles_when_the_target_turns_up_or_down()
    {
        // After one still frame, moving the target up shows Show within three steps, and moving it
        // back down hides it.
        Add<Multi_Velocity>(Make("Velocity"), "TargetPos", target.transform, "obj_hide", new[] { hide }, "obj_show", new[] { show });
        Host.Step();
        target.transform.position = new Vector3(0, 1, 0);
        Host.Step(3);
        Assert.True(show.activeSelf);
        Assert.False(hide.activeSelf);
        target.transform.position = Vector3.zero;
        Host.Step(3);
        Assert.False(show.activeSelf);
    }

    [Fact]
    public void Multi_Flip_Flop_toggles_after_1_s_then_every_interval()
    {
        // Nothing changes in 50 steps; the first toggle lands on step 51, just past 1 s, and the
        // next one 25 steps, the 0.5 s interval, later.
        Add<Multi_Flip_Flop>(Make("FlipFlop"), "objShow", new[] { show }, "objHide", new[] { hide }, "obj_flipflop_time", new[] { 0.5f });
        Host.Step(50);
        Assert.False(show.activeSelf);
        Host.Step();
        Assert.True(show.activeSelf);
        Assert.False(hide.activeSelf);
        Host.Step(25);
        Assert.False(show.activeSelf);
        Assert.True(hide.activeSelf);
    }

    [Fact]
    public void ChangeColor_cycles_its_colours_every_interval()
    {
        SpriteRenderer sprite = target.AddComponent<SpriteRenderer>();
        // With red and blue each held 0.1 s, the colour is red after 6 steps, blue after 12 and
        // red again after 18, so the list wraps back to its start.
        Add<ChangeColor>(target, "SprR_To_Change", sprite, "Delta_Time_To_Change", 0.1f,
            "Color_To_Change", new[] { new Color32(255, 0, 0, 255), new Color32(0, 0, 255, 255) });
        Host.Step(6);
        Assert.Equal(1, sprite.color.r);
        Host.Step(6);
        Assert.Equal(1, sprite.color.b);
        Host.Step(6);
        Assert.Equal(1, sprite.color.r);
    }

    [Fact]
    public void Destroy_removes_each_item_after_its_own_time()
    {
        // Hide, at 0.5 s, still exists after 25 steps and is gone after 26, while Show, at 1 s,
        // remains.
        List<DestroyItem> items = new List<DestroyItem> { new DestroyItem { Item_destroy = hide, Time_destroy = 0.5f }, new DestroyItem { Item_destroy = show, Time_destroy = 1f } };
        Add<Destroy>(Make("Destroy"), "Item_Kill", items);
        Host.Step(25);
        Assert.True(hide != null);
        Host.Step();
        Assert.True(hide == null);
        Assert.True(show != null);
    }

    [Fact]
    public void Far_environment_is_hidden_near_is_shown_and_nothing_is_hidden_after_game_over()
    {
        // The Player sits at the origin, so Near there is shown and Far at x 100 hidden; after
        // game over, moving Near to x 100 leaves it shown.
        Make("Player", null, 0, "Player");
        GameObject env = Make("Environment");
        GameObject near = Make("Near", env), far = Make("Far", env);
        far.transform.position = new Vector3(100, 0, 0);
        near.SetActive(false);
        env.AddComponent<Enviroment_showhide_Obj>();
        Host.Step();
        Assert.True(near.activeSelf);
        Assert.False(far.activeSelf);
        game.isGameOver = true;
        near.transform.position = new Vector3(100, 0, 0);
        Host.Step();
        Assert.True(near.activeSelf);
    }

    [Fact]
    public void Lookat_Player_turns_toward_a_target_within_30_units_only()
    {
        // The gun looks for a PlayerTarget tag; at 40 units it stays still, and at 20 units it has
        // turned within 30 steps.
        GameObject player = Make("Player", null, 0, "PlayerTarget");
        player.transform.position = new Vector3(40, 0, 0);
        GameObject gun = Make("Gun");
        Add<Lookat_Player>(gun, "xPos", Make("Muzzle", gun).transform);
        Host.Step();
        Assert.Equal(Vector3.zero, gun.transform.eulerAngles);
        player.transform.position = new Vector3(0, 20, 0);
        Host.Step(30);
        Assert.NotEqual(Vector3.zero, gun.transform.eulerAngles);
    }

    [Fact]
    public void Enemy_volume_falls_off_with_distance_or_switches_at_45_units()
    {
        GameObject player = Make("Player", null, 0, "Player");
        // At 26.5 units the volume is 0.5. With isTurn_OFF_only set it is 1 at the same distance
        // and 0 at 50, past 45.
        player.transform.position = new Vector3(26.5f, 0, 0);
        AudioSource audio = target.AddComponent<AudioSource>();
        Change_SoundVolume_Enemy_Player volume = target.AddComponent<Change_SoundVolume_Enemy_Player>();
        Host.Step();
        Assert.Equal(0.5f, audio.volume, 3);
        Host.Set(volume, "isTurn_OFF_only", true);
        Host.Step();
        Assert.Equal(1, audio.volume);
        player.transform.position = new Vector3(50, 0, 0);
        Host.Step();
        Assert.Equal(0, audio.volume);
    }

    [Fact]
    public void The_drag_enemy_disables_the_players_scripts_and_holds_the_rider_only_once_pinned()
    {
        GameObject player = Make("SegwayGuy", null, 0, "Player");
        PlayerController rider = player.AddComponent<PlayerController>();
        rider.enabled = false;
        ChangeColor script = Make("Part", player).AddComponent<ChangeColor>();
        Enemy_drag drag = Make("Drag").AddComponent<Enemy_drag>();
        Host.Step();
        // The part is a root object on layer 8, yet hitting the drag disables the script under the
        // Player and renames its object Died, without parenting the Player.
        Collider2D part = Hit("Part", 8);
        part.gameObject.AddComponent<Rigidbody2D>();
        Send(drag, "OnTriggerEnter2D", part);
        Assert.False(script.enabled);
        Assert.Equal("Died", script.name);
        Assert.Null(player.transform.parent);

        // Once isGhim is set, a Baby-tagged hit does nothing, but the part's body turns static and
        // the Player is parented to the drag.
        rider.isGhim = true;
        Send(drag, "OnTriggerEnter2D", Hit("Baby", 8));
        Assert.Null(player.transform.parent);
        Send(drag, "OnTriggerEnter2D", part);
        Assert.Equal(RigidbodyType2D.Static, part.GetComponent<Rigidbody2D>().bodyType);
        Assert.Same(drag.transform, player.transform.parent);
    }

    [Fact]
    public void Kill_zones_destroy_what_enters_or_its_whole_root()
    {
        GameObject child = Make("Child", target);
        // KillAllBehind removes only the entering object, while killAll removes the whole root,
        // Target, when its Leaf enters.
        Send(Make("Behind").AddComponent<KillAllBehind>(), "OnTriggerEnter2D", child.AddComponent<Collider2D>());
        Host.Step();
        Assert.True(child == null);
        Assert.True(target != null);
        Send(Make("All").AddComponent<killAll>(), "OnTriggerEnter2D", Make("Leaf", target).AddComponent<Collider2D>());
        Host.Step();
        Assert.True(target == null);
    }

    [Fact]
    public void SoundManager_plays_its_clips_as_one_shots_and_mute_turns_the_music_off_and_on()
    {
        AudioClip jump = new AudioClip();
        Host.Set(sound, "jump", jump);
        // Clips play as one-shots on the manager's own AudioSource, and mute toggles the first
        // child's source, the Music object.
        sound.soundJump();
        Assert.Same(jump, sound.GetComponent<AudioSource>().lastOneShot);
        AudioSource music = sound.transform.GetChild(0).GetComponent<AudioSource>();
        sound.Onclick_Mute(true);
        Assert.False(music.enabled);
        sound.Onclick_Mute(false);
        Assert.True(music.enabled);
    }

    [Fact]
    public void Rate_opens_the_store_page_for_the_running_identifier()
    {
        Make("Rate").AddComponent<Rate_Control>().btnRate();
        // The expected address is the store details page with Application.identifier as its id.
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.identifier, Application.lastOpenedURL);
    }
}
