/*
 * Runs the main menu. It switches between the start and level-select panels, shows the loading
 * panel, and shows an ad half a second after Start. The Test region writes the highest-level key
 * directly and reloads "Menu", so Level buttons read the new lock state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSelectManager : MonoBehaviour
{
    public static MenuSelectManager instance { get; set; }



    [SerializeField]
    private GameObject Panel_Start;
    [SerializeField]
    private GameObject Panel_Level_Select;

    [SerializeField]
    private GameObject Panel_loading;

    private void Awake()
    {
        instance = this;

        AudioListener.pause = false;
    }

    // Use this for initialization
    void Start()
    {
        // If the constant differs from the running app's identifier, this menu object is
        // destroyed.
        if (Constants.Anti_Crack_Bundle != Application.identifier)
        {
            Destroy(gameObject);
        }

        // Starts on the start panel; this also plays the button sound once on entry.
        OnClick_Back_To_Start();
        StartCoroutine(Delay_Start(.5f));


    }

    IEnumerator Delay_Start(float _timer)
    {
        yield return new WaitForSeconds(_timer);
        UnityAds.instance.ShowDefaultAd();
    }

    public void OnClick_Play()
    {
        Panel_Start.SetActive(false);
        Panel_Level_Select.SetActive(true);
        SoundManager.instance.soundButton();
    }
    public void OnClick_Back_To_Start()
    {
        Panel_Start.SetActive(true);
        Panel_Level_Select.SetActive(false);
        SoundManager.instance.soundButton();
    }

    #region Test
    public void OnClick_Unlock_Level(int _whatCharac)
    {
        // Writing 15 opens levels 1 to 15 of that world, since Level locks only levels above the
        // stored value.
        PlayerPrefs.SetInt("World" + _whatCharac + "HighestLevel", 15);
        SceneManager.LoadScene("Menu");
    }
    public void OnClick_Lock_Level(int _whatCharac)
    {
        // Writing 1 returns that world to only its first level open.
        PlayerPrefs.SetInt("World" + _whatCharac + "HighestLevel", 1);
        SceneManager.LoadScene("Menu");
    }
    #endregion

    public void OnClick_Show_Loading()
    {
        Panel_loading.SetActive(true);
    }
}
