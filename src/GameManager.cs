/*
 * Holds scene-wide game state: victory and game-over flags, saving of level unlocks, blood effects
 * and static helpers. Victory and Gameover each run once at most, and a win blocks any later loss.
 * Gameover hands off to Revive_Manager. Gameover_No_Revive opens the pause panel after a delay.
 * Unlock progress is stored in PlayerPrefs under a per-world key that Level and MenuSelectManager
 * also read. Start creates the ad controller if none exists, turns off collisions within layers 8
 * and 10, and loads the effect prefabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance { get; set; }

    [Header("Game Status")]
    [HideInInspector]
    public bool isGameOver;
    [HideInInspector]
    public bool isVictory;
    [Header("Blood Effect")]
    private GameObject blood_create_prefabs;
    private GameObject bloodFx_impact_col;



    private void Awake()
    {
        instance = this;

        // AudioListener.pause is global and survives scene loads, so this undoes a pause left by
        // Delay_Gameover.
        AudioListener.pause = false;

    }


    // Use this for initialization
    void Start()
    {
        // If the constant differs from the running app's identifier, the object carrying this
        // manager is destroyed.
        if (Constants.Anti_Crack_Bundle != Application.identifier)
        {
            Destroy(gameObject);
        }
        if (UnityAds.instance == null)
        {
            Instantiate(Resources.Load("AdsControl"));
        }

        // Objects on layer 8 never collide with each other, and the same holds for layer 10;
        // collisions across the two layers still happen.
        Physics2D.IgnoreLayerCollision(8, 8);
        Physics2D.IgnoreLayerCollision(10, 10);

        blood_create_prefabs = Resources.Load("Blood_Create") as GameObject;
        bloodFx_impact_col = Resources.Load("BloodFx_impact_col") as GameObject;
    }

    IEnumerator Delay_Start(float _timer)
    {
        yield return new WaitForSeconds(_timer);
    }

    /// <summary>
    /// For world 2 the key is "World2HighestLevel"; the default of 1 keeps the first level open on
    /// a fresh install.
    /// </summary>
    public static int HighestLevel
    {
        get
        {
            return PlayerPrefs.GetInt("World" + GlobalValue.worldPlaying + "HighestLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("World" + GlobalValue.worldPlaying + "HighestLevel", value);
        }
    }

    public void Victory()
    {
        // This guard makes repeated calls harmless, and the flag also makes Gameover ignore later
        // calls.
        if (isVictory)
        {
            return;
        }
        print("Victory");
        isVictory = true;
        if (PlayerController.instance != null)
        {
            PlayerController.instance.keyOff();
        }
        GoToScene.instance.OnClick_ShowPopup();

        Unlock_Level_When_victory();
        // The victory panel appears half a second after the ad call.
        StartCoroutine(MenuManager.instance.Victory_Show(.5f));
    }

    public void Gameover()
    {
        // Once won, a later loss is ignored; once lost, further Gameover calls do nothing.
        if (isVictory || isGameOver)
        {
            return;
        }
        if (PlayerController.instance != null)
        {
            PlayerController.instance.keyOff();
        }
        print("Gameover");
        isGameOver = true;
        StartCoroutine(CameraFollow1.instance.Delay_Disable_Follow());
        Time.timeScale = 1f;

        Revive_Manager.instance.GameOver();
    }

    public void Gameover_No_Revive()
    {
        GoToScene.instance.OnClick_ShowPopup();

        // The delay before the pause panel is 4.5 s when blood is on and 3 s otherwise.
        if (!GlobalValue.isBlood)
        {
            StartCoroutine(Delay_Gameover(3));
        }
        else
        {
            StartCoroutine(Delay_Gameover(4.5f));
        }
    }

    IEnumerator Delay_Gameover(float _timer)
    {
        yield return new WaitForSeconds(_timer);
        if (!GlobalValue.isBlood)
        {
            AudioListener.pause = true;
        }
        MenuManager.instance.OnClick_Show_Hide_Panel_Pause(true);
    }

    private void Unlock_Level_When_victory()
    {
        // The unlock only advances from the frontier level. With HighestLevel 3, winning level 3
        // stores 4, while winning level 2 leaves it at 3, so replays never lower it.
        if (GlobalValue.levelPlaying >= HighestLevel)
        {
            HighestLevel = GlobalValue.levelPlaying + 1;
        }
    }

    public void ShowBlood_Created(Vector3 _Pos)
    {
        // Only one blood-create effect can exist at a time: nothing spawns while any object tagged
        // BloodCreate is present.
        if (GameObject.FindWithTag("BloodCreate") != null)
        {
            return;
        }
        Instantiate(blood_create_prefabs, _Pos, Quaternion.identity);
        Instantiate(bloodFx_impact_col, _Pos, Quaternion.identity);
    }

    public static void Change_HingeJoint_AngleLimits(HingeJoint2D _myHingeJoint, float _min, float _max)
    {
        // If the identifier differs, the joint limits are left unchanged.
        if (Constants.Anti_Crack_Bundle != Application.identifier)
        {
            return;
        }
        // JointAngleLimits2D is a struct, so it must be copied, changed and assigned back to take
        // effect.
        JointAngleLimits2D limits = _myHingeJoint.limits;
        limits.min = _min;
        limits.max = _max;
        _myHingeJoint.limits = limits;
    }

    public static void Disable_All_Scripts_On_Child(GameObject _objTo_Kill)
    {
        print("Disable_All_Scripts_On_Child: " + _objTo_Kill.name);
        // Disable_Scripts_On_Child acts on the children of its argument. Calling it on the root,
        // its children and its grandchildren therefore reaches three levels down, and the root
        // itself is untouched.
        Disable_Scripts_On_Child(_objTo_Kill);
        foreach (Transform _trans in _objTo_Kill.transform)
        {
            Disable_Scripts_On_Child(_trans.gameObject);

            foreach (Transform _trans2 in _trans)
            {
                Disable_Scripts_On_Child(_trans2.gameObject);
            }
        }
    }

    public static void Disable_Scripts_On_Child(GameObject _objTo_Kill)
    {
        foreach (Transform _trans in _objTo_Kill.transform)
        {
            // The "Died" name is what CameraFollow1 checks when it decides to reset its target.
            _trans.name = "Died";
            foreach (MonoBehaviour _Script in _trans.GetComponents<MonoBehaviour>())
            {
                _Script.enabled = false;
            }
        }
    }
}
