/*
 * Controls the in-level menus. The pause panel switches Time.timeScale between 0 and 1 and keeps
 * isPause in step with it. Victory_Show waits, plays the victory sound, hides the gameplay panels
 * and shows the victory panel with its "go" animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public static MenuManager instance { get; set; }

    [Header("Status")]
    [HideInInspector]
    public bool isPause;



    [Header("Victory Panel")]
    [SerializeField]
    private GameObject Panel_Victory;
    [SerializeField]
    private Animator ani_Panel_Victory;

    [Header("Other")]
    [SerializeField]
    private GameObject Panel_Control;
    [SerializeField]
    private GameObject Panel_UI;
    [SerializeField]
    private GameObject Panel_Pause;

    private void Awake()
    {
        instance = this;
    }

    public void OnClick_Show_Hide_Panel_Pause(bool _isShow)
    {
        SoundManager.instance.soundButton();
        Panel_Pause.SetActive(_isShow);
        if (_isShow)
        {
            // A time scale of 0 also stops scaled waits, such as Victory_Show's delay, until play
            // resumes.
            Time.timeScale = 0;
            isPause = true;
        }
        else
        {
            Time.timeScale = 1;
            isPause = false;
        }
    }

    public IEnumerator Victory_Show(float _time)
    {
        // This wait uses scaled time, so if the game is paused it holds until the game is
        // unpaused.
        yield return new WaitForSeconds(_time);
        SoundManager.instance.soundVictory();
        Panel_UI.SetActive(false);
        Panel_Control.SetActive(false);
        Panel_Victory.SetActive(true);
        ani_Panel_Victory.Play("go");
    }
}
