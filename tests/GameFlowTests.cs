/*
 * Drives a level's GameManager through victory, game over, scene loading, blood spawning and two
 * static helpers, using the managers the Scene base builds. Results are read from PlayerPrefs,
 * panel states, Time.timeScale, the camera follow flag and the captured console log. Host.Step
 * advances frames, and the counts used here fit 0.02 s per step, so 25 steps make half a second.
 * Each fact starts from a fresh base setup, so state set in one never reaches another.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameFlowTests : Scene
{
    /// <summary>
    /// Counts ad requests by splitting the captured console text on the marker: n occurrences give
    /// n + 1 pieces, so subtracting one gives n, and an empty log gives zero.
    /// </summary>
    int Ads() { return log.ToString().Split("an ad would show").Length - 1; }

    [Fact]
    public void Victory_once_shows_the_ad_unlocks_the_next_level_and_the_panel_half_a_second_later()
    {
        AudioClip victory = new AudioClip();
        Host.Set(sound, "Victory", victory);
        // World 2 level 3 is played while 3 is also the saved highest, so winning must raise the
        // World2HighestLevel key to 4.
        GlobalValue.worldPlaying = 2;
        GlobalValue.levelPlaying = 3;
        PlayerPrefs.SetInt("World2HighestLevel", 3);
        game.Victory();
        Assert.Equal(1, Ads());
        Assert.Equal(4, PlayerPrefs.GetInt("World2HighestLevel"));
        // Twenty-four steps are 0.48 s, so the panel must still be hidden; the next step reaches
        // the half-second delay.
        Host.Step(24);
        Assert.False(panelVictory.activeSelf);
        Host.Step();
        Assert.True(panelVictory.activeSelf);
        Assert.False(panelUI.activeSelf);
        Assert.Equal("go", panelVictory.GetComponent<Animator>().lastPlayed);
        Assert.Same(victory, sound.GetComponent<AudioSource>().lastOneShot);

        // A second victory and a later game over must change nothing: the ad count stays at one
        // and isGameOver stays false, so the first victory blocks both.
        game.Victory();
        game.Gameover();
        Assert.Equal(1, Ads());
        Assert.False(game.isGameOver);
    }

    [Fact]
    public void Winning_a_level_below_the_highest_unlocks_nothing()
    {
        // Level 2 of world 1 is won while 5 is saved, so the highest level stays 5 rather than
        // dropping to 3.
        PlayerPrefs.SetInt("World1HighestLevel", 5);
        GlobalValue.levelPlaying = 2;
        game.Victory();
        Assert.Equal(5, GameManager.HighestLevel);
    }

    [Fact]
    public void Game_over_once_runs_through_Revive_Manager_to_the_pause_panel_and_resumes()
    {
        // One frame runs first so start-up code on the built objects has already happened before
        // game over.
        Host.Step();
        // Half speed is set so the test can show that game over puts timeScale back to 1 instead
        // of keeping the old value.
        Time.timeScale = 0.5f;
        game.Gameover();
        game.Gameover();
        Assert.Equal(1, Ads());
        Assert.Equal(1, Time.timeScale);
        // At 0.02 s a step the camera still follows after 99 steps and stops on the 100th, two
        // seconds in; the pause panel opens 50 steps later, three seconds in total.
        Host.Step(99);
        Assert.True(follow.isFollow_Enable);
        Host.Step();
        Assert.False(follow.isFollow_Enable);
        Host.Step(49);
        Assert.False(panelPause.activeSelf);
        Host.Step();
        Assert.True(panelPause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(menu.isPause);
        Assert.True(AudioListener.pause);

        // Closing the pause panel must restore timeScale to 1.
        menu.OnClick_Show_Hide_Panel_Pause(false);
        Assert.False(panelPause.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void With_blood_the_pause_panel_waits_4_5_s_and_audio_stays_on()
    {
        GlobalValue.isBlood = true;
        game.Gameover();
        // With blood the panel shows on step 225, 4.5 s, and the audio listener is left unpaused.
        Host.Step(224);
        Assert.False(panelPause.activeSelf);
        Host.Step();
        Assert.True(panelPause.activeSelf);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void Scenes_load_by_name_after_0_3_s_with_the_button_sound_then_next_and_reload()
    {
        // The build list is replaced so build index 1 is Level1 and the scene after it is Level2.
        SceneManager.scenesInBuild.Clear();
        SceneManager.scenesInBuild.AddRange(new[] { "Menu", "Level1", "Level2" });
        AudioClip button = new AudioClip();
        Host.Set(sound, "button", button);
        // timeScale is zeroed first to show that loading resets it to 1 at once, before the delay.
        Time.timeScale = 0;
        GoToScene.instance.loadTheScene("Level1");
        Assert.Equal(1, Time.timeScale);
        Assert.Same(button, sound.GetComponent<AudioSource>().lastOneShot);
        // Fifteen steps, 0.3 s, pass before the load replaces the scene and removes its
        // GameManager object.
        Host.Step(14);
        Assert.NotNull(GameObject.Find("GameManager"));
        Host.Step();
        Assert.Null(GameObject.Find("GameManager"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Make("GoToScene").AddComponent<GoToScene>().OnClick_NextScene();
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // The earlier load removed the base's objects, so a SoundManager is added again before the
        // reset.
        Make("SoundManager").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
        // After 0.3 s the reset reloads Level2: the GoToScene object is gone and the same scene is
        // active.
        Make("GoToScene").AddComponent<GoToScene>().OnClick_ResetScene();
        Host.Step(15);
        Assert.Null(GameObject.Find("GoToScene"));
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Blood_is_made_only_while_no_blood_prefab_is_out()
    {
        // The first call spawns both the blood prefab and its impact effect; the impact clone is
        // destroyed so the next check sees only whether a new one appears.
        game.ShowBlood_Created(Vector3.zero);
        GameObject blood = GameObject.Find("Blood_Create(Clone)");
        Object.Destroy(GameObject.Find("BloodFx_impact_col(Clone)"));
        Host.Step();
        // While the Blood_Create clone still exists, a second call spawns nothing.
        game.ShowBlood_Created(Vector3.zero);
        Assert.Null(GameObject.Find("BloodFx_impact_col(Clone)"));
        // Once that clone is gone the next call spawns again, at the position passed in.
        Object.Destroy(blood);
        Host.Step();
        game.ShowBlood_Created(Vector3.right);
        Assert.Equal(Vector3.right, GameObject.Find("Blood_Create(Clone)").transform.position);
    }

    [Fact]
    public void Disable_All_Scripts_On_Child_renames_and_disables_three_levels_down()
    {
        // Builds the chain Root, Child0 to Child4 with a ChangeColor on Root and on Child0 to
        // Child3, so the scripts sit at depths 0 to 4; depths 1 to 3 must be disabled and renamed,
        // depths 0 and 4 untouched.
        GameObject root = Make("Root");
        GameObject level = root;
        Behaviour[] scripts = new Behaviour[5];
        for (int i = 0; i < 5; i++)
        {
            scripts[i] = level.AddComponent<ChangeColor>();
            level = Make("Child" + i, level);
        }
        GameManager.Disable_All_Scripts_On_Child(root);
        Assert.True(scripts[0].enabled);
        for (int i = 1; i <= 3; i++)
        {
            Assert.False(scripts[i].enabled);
            Assert.Equal("Died", scripts[i].name);
        }
        Assert.True(scripts[4].enabled);
    }

    [Fact]
    public void The_genuine_build_check_refuses_here_removing_the_manager_and_leaving_hinge_limits()
    {
        // This manager is left enabled, unlike the base's, so its start runs and removes the
        // Checked object here.
        Make("Checked").AddComponent<GameManager>();
        Host.Step();
        Assert.Null(GameObject.Find("Checked"));
        HingeJoint2D hinge = Make("Hinge").AddComponent<HingeJoint2D>();
        // The limits stay at a max of 0 rather than becoming 90.
        GameManager.Change_HingeJoint_AngleLimits(hinge, -90, 90);
        Assert.Equal(0, hinge.limits.max);
    }
}
