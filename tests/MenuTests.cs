/*
 * Tests the menu side: MenuSelectManager switching its panels, level buttons that lock against a
 * world's saved highest level, and the unlock and lock buttons. It also tests Button_Setting
 * passing on-screen buttons to whichever Player-tagged vehicle exists. The select manager is
 * disabled so its own start-up does not run. The startup ad is reached by starting its private
 * coroutine through reflection.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
    readonly GameObject start, select, loading;
    readonly MenuSelectManager menuSelect;

    public MenuTests()
    {
        start = Make("Panel_Start");
        select = Make("Panel_Level_Select");
        loading = Make("Panel_loading");
        loading.SetActive(false);
        menuSelect = Add<MenuSelectManager>(Make("MenuSelectManager"), "Panel_Start", start, "Panel_Level_Select", select, "Panel_loading", loading);
        menuSelect.enabled = false;
    }

    /// <summary>
    /// Makes a Button named Level plus the number under the level-select panel, with a Locked child
    /// the Level script shows or hides.
    /// </summary>
    Level Level(int level)
    {
        GameObject button = Make("Level" + level, select);
        button.AddComponent<Button>();
        return Add<Level>(button, "level", level, "Locked", Make("Locked", button));
    }

    [Fact]
    public void Play_shows_the_level_list_Back_returns_and_the_startup_ad_comes_after_half_a_second()
    {
        menuSelect.OnClick_Play();
        Assert.False(start.activeSelf);
        Assert.True(select.activeSelf);
        menuSelect.OnClick_Back_To_Start();
        Assert.True(start.activeSelf);
        Assert.False(select.activeSelf);

        // Delay_Start is private, so it is fetched by reflection and started on the manager with
        // 0.5 s; the ad marker must be missing at step 24 and present at step 25.
        MethodInfo delayStart = typeof(MenuSelectManager).GetMethod("Delay_Start", BindingFlags.NonPublic | BindingFlags.Instance);
        menuSelect.StartCoroutine((IEnumerator)delayStart.Invoke(menuSelect, new object[] { 0.5f }));
        Host.Step(24);
        Assert.DoesNotContain("an ad would show", log.ToString());
        Host.Step();
        Assert.Contains("an ad would show", log.ToString());
    }

    [Fact]
    public void Levels_above_the_worlds_saved_highest_are_locked_and_choosing_one_loads_its_scene()
    {
        // With world 1's highest at 2, level 2 is open and level 3 is locked, with Locked shown
        // and its button not interactable.
        PlayerPrefs.SetInt("World1HighestLevel", 2);
        Level level2 = Level(2), level3 = Level(3);
        Host.Step();
        Assert.False(level2.Locked.activeSelf);
        Assert.True(level3.Locked.activeSelf);
        Assert.True(level2.GetComponent<Button>().interactable);
        Assert.False(level3.GetComponent<Button>().interactable);

        // Choosing level 2 records level 2 of world 1, shows the loading panel and loads the scene
        // named Level2.
        level2.OnClick_Loadlevel();
        Assert.Equal(2, GlobalValue.levelPlaying);
        Assert.Equal(1, GlobalValue.worldPlaying);
        Assert.True(loading.activeSelf);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void The_unlock_and_lock_buttons_save_15_and_1_and_reload_the_menu()
    {
        // Unlock saves 15 for the world given and reloads Menu; lock saves 1.
        menuSelect.OnClick_Unlock_Level(2);
        Assert.Equal(15, PlayerPrefs.GetInt("World2HighestLevel"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        menuSelect.OnClick_Lock_Level(2);
        Assert.Equal(1, PlayerPrefs.GetInt("World2HighestLevel"));
    }

    [Fact]
    public void Buttons_reach_the_Players_controls_and_find_a_new_Player_once_the_old_one_is_gone()
    {
        // A wheelchair rig: a wheel hinge driven by WheelsControl, a rocket child and a disabled
        // WheelChair_Control.
        Button_Setting buttons = Make("Buttons").AddComponent<Button_Setting>();
        GameObject chairObj = Make("WheelChair_Guy", null, 0, "Player");
        chairObj.AddComponent<Rigidbody2D>();
        HingeJoint2D wheel = Make("Wheel", chairObj).AddComponent<HingeJoint2D>();
        WheelsControl drive = Add<WheelsControl>(chairObj, "wheels", new[] { wheel }, "Au_Wheels", chairObj.AddComponent<AudioSource>());
        GameObject rocket = Make("Rocket", chairObj);
        Add<WheelChair_Control>(chairObj, "objRocket", rocket).enabled = false;
        // One frame passes before any button is pressed.
        Host.Step();
        buttons.btnWheelsChair_Left();
        buttons.btnWheelsChair_Rotate_Left();
        buttons.btnWheelsChair_Rocket();
        buttons.btnDadSon_Wheels_Sound_enable(false);
        Host.Step();
        // Left gives motor speed -1000, rotate left gives angular velocity 20, sound off disables
        // the chair's AudioSource, and the rocket shows after a FixedUpdate.
        Assert.Equal(-1000, wheel.motor.motorSpeed);
        Assert.Equal(20, chairObj.GetComponent<Rigidbody2D>().angularVelocity, 3);
        Assert.False(chairObj.GetComponent<AudioSource>().enabled);
        Send(drive, "FixedUpdate");
        Assert.True(rocket.activeSelf);

        // The chair is destroyed and a Segway rig takes the Player tag; after two steps the right
        // button reaches the new PlayerController and sets motor speed 1000.
        Object.Destroy(chairObj);
        GameObject segwayObj = Make("SegwayGuy", null, 0, "Player");
        HingeJoint2D segwayWheel = segwayObj.AddComponent<HingeJoint2D>();
        PlayerController segway = Add<PlayerController>(segwayObj, "wheel", segwayWheel);
        segway.enabled = false;
        Host.Step(2);
        buttons.btnSegway_Right();
        buttons.btnDadSon_Wheels_Sound_enable(true);
        Send(segway, "FixedUpdate");
        Assert.Equal(1000, segwayWheel.motor.motorSpeed);
    }
}
