/*
 * Drives a vehicle by keyboard: Update turns presses and releases of the arrow keys and of Z and C
 * into flags, and FixedUpdate applies them on each physics step. Every hinge in wheels gets its
 * motor speed set toward the held direction and is switched on only while driving. While a lean
 * key is held, torque turns the Rigidbody2D on this object. Once GameManager reports game over or
 * victory, every motor is switched off and no torque is added, whatever keys are held.
 */
using UnityEngine;

/// <summary>
/// Drives and leans the dad-and-son bicycle and the wheelchair through their wheels' motors.
/// Keys are read in Update and applied to physics in FixedUpdate.
/// </summary>
public class WheelsControl : MonoBehaviour
{
    [Header("Wheels")]
    [SerializeField] private HingeJoint2D[] wheels;
    [SerializeField] private float motorSpeed = 1000;
    [SerializeField] private AudioSource Au_Wheels;

    [Header("Rotate")]
    [SerializeField] private float torqgueForce = 1000;

    private bool goRight, goLeft;
    private bool leanBack, leanForward;

    void Update()
    {
        keyInput();
    }

    void FixedUpdate()
    {
        // Once the round has ended the motors go off and nothing is applied.
        bool isEnd = GameManager.instance.isGameOver || GameManager.instance.isVictory;
        MoveFunction(!isEnd && (goRight || goLeft));
        if (isEnd)
        {
            return;
        }

        if (leanBack)
        {
            GetComponent<Rigidbody2D>().AddTorque(torqgueForce);
        }
        // Holding Z and C together adds both torques, which cancel.
        if (leanForward)
        {
            GetComponent<Rigidbody2D>().AddTorque(-torqgueForce);
        }
    }

    void MoveFunction(bool isDrive)
    {
        foreach (HingeJoint2D wheel in wheels)
        {
            JointMotor2D tmpMotor = wheel.motor;
            // With both arrows held goRight wins, so the speed is +motorSpeed. The speed is
            // written even when not driving; only useMotor decides whether it acts.
            tmpMotor.motorSpeed = goRight ? motorSpeed : -motorSpeed;
            wheel.motor = tmpMotor;
            wheel.useMotor = isDrive;
        }
    }

    public void Wheels_Sound_enable(bool _isEnable)
    {
        Au_Wheels.enabled = _isEnable;
    }

    #region INPUT
    public void keyInput()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            doGoRight();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            stopGoRight();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            doGoLeft();
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            stopGoLeft();
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            doLeanBack();
        }
        else if (Input.GetKeyUp(KeyCode.Z))
        {
            // Releasing either lean key clears both leans, so letting go of Z while C is still
            // held also stops the forward lean.
            stopLean();
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            doLeanForward();
        }
        else if (Input.GetKeyUp(KeyCode.C))
        {
            stopLean();
        }
    }

    public void doGoRight()
    {
        goRight = true;
    }
    public void stopGoRight()
    {
        goRight = false;
    }
    public void doGoLeft()
    {
        goLeft = true;
    }
    public void stopGoLeft()
    {
        goLeft = false;
    }
    public void doLeanBack()
    {
        leanBack = true;
    }
    public void doLeanForward()
    {
        leanForward = true;
    }
    public void stopLean()
    {
        leanBack = false;
        leanForward = false;
    }
    #endregion
}
