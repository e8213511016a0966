/*
 * Routes on-screen button presses to whichever control component sits on the object tagged
 * "Player". Each public method fetches that component from PlayerObj and calls one press or
 * release method on it. The methods are grouped by vehicle: Segway uses PlayerController, DadSon
 * uses WheelsControl, JiangShi uses JiangShi_Control, and WheelsChair uses WheelsControl plus
 * WheelChair_Control for its rocket. Start finds the player, and Update finds it again whenever
 * the reference is null. A button only works if the current player carries the component that
 * button expects.
 */
using UnityEngine;

public class Button_Setting : MonoBehaviour
{
    public static Button_Setting instance { get; set; }

    /// <summary>
    /// Filled by tag lookup rather than in the inspector, so it follows whichever object currently
    /// has the Player tag.
    /// </summary>
    [HideInInspector]
    public GameObject PlayerObj;
    // Use this for initialization
    void Start()
    {
        Find_Player();
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's overloaded null check also treats a destroyed object as null, so a replaced
        // player is picked up on the next frame.
        if (PlayerObj == null)
        {
            Find_Player();
        }
    }

    public void Find_Player()
    {
        // Returns one active object with the tag, or null if none exists; in that case Update
        // keeps retrying each frame.
        PlayerObj = GameObject.FindWithTag("Player");
    }

    /// <summary>
    /// Segway presses go to PlayerController; it has a single release, keyOff, where the other
    /// vehicles have a stop call for each action.
    /// </summary>
    public void btnSegway_Right()
    {
        PlayerObj.GetComponent<PlayerController>().keyRight();
    }
    public void btnSegway_Left()
    {
        PlayerObj.GetComponent<PlayerController>().keyLeft();
    }
    public void btnSegway_Up()
    {
        PlayerObj.GetComponent<PlayerController>().keyJump();
    }
    public void btnSegway_keyOff()
    {
        PlayerObj.GetComponent<PlayerController>().keyOff();
    }
    /// <summary>
    /// DadSon actions come in start and stop pairs on WheelsControl; Rotate_Left maps to doLeanBack
    /// and Rotate_Right to doLeanForward.
    /// </summary>
    public void btnDadSon_Left()
    {
        PlayerObj.GetComponent<WheelsControl>().doGoLeft();
    }
    public void btnDadSon_Stop_Left()
    {
        PlayerObj.GetComponent<WheelsControl>().stopGoLeft();
    }
    public void btnDadSon_Right()
    {
        PlayerObj.GetComponent<WheelsControl>().doGoRight();
    }
    public void btnDadSon_Stop_Right()
    {
        PlayerObj.GetComponent<WheelsControl>().stopGoRight();
    }
    public void btnDadSon_Rotate_Left()
    {
        PlayerObj.GetComponent<WheelsControl>().doLeanBack();
    }
    public void btnDadSon_Rotate_Right()
    {
        PlayerObj.GetComponent<WheelsControl>().doLeanForward();
    }
    public void btnDadSon_Stop_Rotate()
    {
        PlayerObj.GetComponent<WheelsControl>().stopLean();
    }
    public void btnDadSon_Wheels_Sound_enable(bool _isEnable_)
    {
        // This is the only method here that checks for the component first, so it can be called
        // for a player without WheelsControl.
        if (PlayerObj.GetComponent<WheelsControl>() != null)
        {
            PlayerObj.GetComponent<WheelsControl>().Wheels_Sound_enable(_isEnable_);
        }
    }

    /// <summary>
    /// JiangShi follows the same start and stop pairing, plus a short-leg pair, all on
    /// JiangShi_Control.
    /// </summary>
    public void btnJiangShi_Left()
    {
        PlayerObj.GetComponent<JiangShi_Control>().doGoLeft();
    }
    public void btnJiangShi_Left_Stop()
    {
        PlayerObj.GetComponent<JiangShi_Control>().stopGoLeft();
    }
    public void btnJiangShi_Right()
    {
        PlayerObj.GetComponent<JiangShi_Control>().doGoRight();
    }
    public void btnJiangShi_Right_Stop()
    {
        PlayerObj.GetComponent<JiangShi_Control>().stopGoRight();
    }
    public void btnJiangShi_ShortLeg()
    {
        PlayerObj.GetComponent<JiangShi_Control>().doShort_leg();
    }
    public void btnJiangShi_ShortLeg_Stop()
    {
        PlayerObj.GetComponent<JiangShi_Control>().stopShort_Leg();
    }
    public void btnJiangShi_Rotate_Left()
    {
        PlayerObj.GetComponent<JiangShi_Control>().doLeanBack();
    }
    public void btnJiangShi_Rotate_Right()
    {
        PlayerObj.GetComponent<JiangShi_Control>().doLeanForward();
    }
    public void btnJiangShi_Stop_Rotate()
    {
        PlayerObj.GetComponent<JiangShi_Control>().stopLean();
    }

    /// <summary>
    /// Moving and leaning reuse WheelsControl exactly as DadSon does; only the rocket pair goes to
    /// WheelChair_Control, so this player needs both components.
    /// </summary>
    public void btnWheelsChair_Left()
    {
        PlayerObj.GetComponent<WheelsControl>().doGoLeft();
    }
    public void btnWheelsChair_Left_Stop()
    {
        PlayerObj.GetComponent<WheelsControl>().stopGoLeft();
    }
    public void btnWheelsChair_Right()
    {
        PlayerObj.GetComponent<WheelsControl>().doGoRight();
    }
    public void btnWheelsChair_Right_Stop()
    {
        PlayerObj.GetComponent<WheelsControl>().stopGoRight();
    }
    public void btnWheelsChair_Rocket()
    {
        PlayerObj.GetComponent<WheelChair_Control>().doRocket();
    }
    public void btnWheelsChair_Rocket_Stop()
    {
        PlayerObj.GetComponent<WheelChair_Control>().stopRocket();
    }
    public void btnWheelsChair_Rotate_Left()
    {
        PlayerObj.GetComponent<WheelsControl>().doLeanBack();
    }
    public void btnWheelsChair_Rotate_Right()
    {
        PlayerObj.GetComponent<WheelsControl>().doLeanForward();
    }
    public void btnWheelsChair_Stop_Rotate()
    {
        PlayerObj.GetComponent<WheelsControl>().stopLean();
    }
}
