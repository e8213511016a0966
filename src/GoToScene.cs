/*
 * Loads scenes and triggers the ad popup. Button-driven loads first set Time.timeScale to 1.
 * WaitForSeconds runs on scaled time, so the 0.3 s wait before loading would never end while the
 * game is paused at 0. Reset reloads the active scene by name, and Next loads the following build
 * index at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToScene : MonoBehaviour
{
    public static GoToScene instance { get; set; }


    private void Awake()
    {
        instance = this;
    }

    public void loadTheScene(string _scene)
    {
        Time.timeScale = 1f;
        SoundManager.instance.soundButton();
        StartCoroutine(Delay_loadTheScene(_scene, 0.3f));
    }

    public void OnClick_ResetScene()
    {
        Time.timeScale = 1f;
        SoundManager.instance.soundButton();
        StartCoroutine(Delay_loadTheScene(SceneManager.GetActiveScene().name, 0.3f));
    }

    IEnumerator Delay_loadTheScene(string _scene, float _timer)
    {
        yield return new WaitForSeconds(_timer);
        SceneManager.LoadScene(_scene);
    }

    public void OnClick_NextScene()
    {
        Time.timeScale = 1f;
        // Loads the next scene in build order, with no delay and no click sound.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// GameManager calls this on victory and when the game ends without a revive.
    /// </summary>
    public void OnClick_ShowPopup()
    {
        print("OnClick_ShowPopup");
        UnityAds.instance.ShowDefaultAd();
    }

    public void OnClick_HideBanner()
    {
    }
    public void OnClick_ShowBanner()
    {
    }
}
