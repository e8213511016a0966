using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The segway rider: drives, jumps and brakes the segway, and takes the hits its body parts report.
/// Keys are read in Update and applied to physics in FixedUpdate.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one the body parts call.
    /// </summary>
    public static PlayerController instance { get; set; }

    [Header("Player Status")]
    [HideInInspector] public bool isBlood;
    [SerializeField] GameObject Total_Blood_Effect;
    [HideInInspector] public bool isGhim;

    [Header("Segway")]
    [SerializeField] HingeJoint2D wheel;
    [SerializeField] Rigidbody2D segwayBody;
    [SerializeField] CheckForGround groundChecker;
    [SerializeField] float motorSpeed = 1000;
    [SerializeField] float Force_Jump = 10;
    public float Force_Break_When_Grounded = 10;

    [Header("Accident")]
    public Transform Body_out;

    [Header("Screem Sound")]
    public AudioClip[] Ahh_Clips;

    int ArrowCount;

    [Header("Player Body Status")]
    bool isLeg_out_L;
    bool isLeg_out_R;
    public List<BodyPartController> bodyList = new List<BodyPartController>();

    [Header("Arrow Attack")]
    [SerializeField] int ArrowToDie = 5;

    bool goRight;
    bool goLeft;
    bool jump;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        if (Constants.Anti_Crack_Bundle != Application.identifier)
        {
            Destroy(this.gameObject);
        }
        isBlood = GlobalValue.isBlood;
    }

    void Update()
    {
        keyInput();
    }

    void FixedUpdate()
    {
        MoveFunction();
        JumpFunction();
    }

    void MoveFunction()
    {
        JointMotor2D tmpMotor = wheel.motor;
        if (goRight || goLeft)
        {
            wheel.useMotor = true;
            tmpMotor.motorSpeed = goRight ? motorSpeed : -motorSpeed;
            wheel.motor = tmpMotor;
        }
        else
        {
            wheel.useMotor = false;
            // With no direction held, the segway is slowed on the ground in proportion to its
            // speed along it.
            if (groundChecker.isOnGroundCheck())
            {
                segwayBody.AddForce(Vector3.right * (-segwayBody.velocity.x * Force_Break_When_Grounded));
            }
        }
    }

    void JumpFunction()
    {
        // A jump waits for the ground and is used up by one impulse.
        if (jump && groundChecker.isOnGroundCheck())
        {
            jump = false;
            segwayBody.AddForce(Vector3.up * Force_Jump, ForceMode2D.Impulse);
        }
    }

    #region -----------ArrowControll-----------
    public void TouchArrow_NoBloods(int _id)
    {
        // A head hit counts double.
        if (_id == 1)
        {
            ArrowCount += 2;
        }
        else
        {
            ArrowCount++;
        }

        if (ArrowCount > ArrowToDie && !GameManager.instance.isGameOver)
        {
            SoundManager.instance.sound(Ahh_Clips[3]);
            print("Arrow killed me");
            GameManager.instance.ShowBlood_Created(bodyList[1].transform.position);
            TouchEnemy_NoBloods(0);
        }
        else if (!GameManager.instance.isGameOver)
        {
            SoundManager.instance.sound(Ahh_Clips[0]);
        }
    }
    #endregion

    #region Body_attacking
    public void TouchEnemy_NoBloods(int _id)
    {
        // Only the first hit without blood takes the rider off and screams.
        if (GameManager.instance.isGameOver) return;
        print("body break");

        Get_Man_Alone();
        Total_Blood_Effect.SetActive(true);

        SoundManager.instance.sound(Ahh_Clips[5]);
        GameManager.instance.Gameover();
    }

    /// <summary>
    /// The torso is only marked; any other part is cut off and its joint freed. Torso or head end
    /// the game, and so do both legs.
    /// </summary>
    public void TouchEnemy(int _id)
    {
        if (_id == 0)
        {
            bodyList[0].isCutted = true;
        }
        else
        {
            bodyList[_id].Cut_Out();
            bodyList[_id].myHingeJoints[0].enabled = false;
        }

        if (_id >= 8 && _id <= 10)
        {
            isLeg_out_L = true;
        }
        else if (_id >= 11)
        {
            isLeg_out_R = true;
        }

        if (_id <= 1 || (isLeg_out_L && isLeg_out_R))
        {
            Get_Man_Alone();
            GameManager.instance.Gameover();
        }
    }

    /// <summary>
    /// Left hand (ID 4): its second hinge holds the handlebar.
    /// </summary>
    public void cut_Hand_Segway_L()
    {
        bodyList[4].myHingeJoints[1].enabled = false;
    }

    /// <summary>
    /// Right hand (ID 7): its second hinge holds the handlebar.
    /// </summary>
    public void cut_Hand_Segway_R()
    {
        bodyList[7].myHingeJoints[1].enabled = false;
    }

    public void Explorer_BigBang()
    {
        Get_Man_Alone();
        foreach (BodyPartController part in bodyList)
        {
            part.myHingeJoints[0].enabled = false;
            part.Part_Explore();
        }
        GameManager.instance.Gameover();
    }

    /// <summary>
    /// Takes the rider off the segway: both hands let go, and the torso's hinges to the segway and
    /// the standing hinge are freed.
    /// </summary>
    private void Get_Man_Alone()
    {
        print("Get Man Alone");
        cut_Hand_Segway_L();
        cut_Hand_Segway_R();
        bodyList[0].myHingeJoints[0].enabled = false;
        bodyList[0].myHingeJoints[1].enabled = false;
    }
    #endregion

    #region INPUT
    public void keyInput()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            keyRight();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            keyOff();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            keyLeft();
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            keyOff();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            keyJump();
        }
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            keyOff();
        }
    }

    public void keyRight()
    {
        goRight = true;
        goLeft = false;
    }

    public void keyLeft()
    {
        goLeft = true;
        goRight = false;
    }

    public void keyJump()
    {
        jump = true;
    }

    public void keyOff()
    {
        goRight = false;
        goLeft = false;
        jump = false;
    }
    #endregion
}
