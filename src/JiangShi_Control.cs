/*
 * Drives a ragdoll character. Update turns arrow, Z, C and Up key presses (or the public do/stop
 * methods) into intent flags, and FixedUpdate turns those flags into forces and torques on the
 * root Rigidbody2D while the game is neither over nor won. Moving pushes along forceVector,
 * leaning applies torque, auto-stand turns the body back toward upright when idle on the ground,
 * and holding Up shrinks both legs through distance joints. The hit handlers count arrows, release
 * joints to make a loose ragdoll and end the game through GameManager. Every break step uses fixed
 * indices into bodyList, so the list order must match them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JiangShi_Control : MonoBehaviour
{
    public static JiangShi_Control instance { get; set; }
    private void Awake()
    {
        // Set in Awake so that other objects can reach the controller from their own Start. Start
        // assigns it again.
        instance = this;
    }

    [Header("Player Status")]
    [HideInInspector]
    public bool isBlood;
    [SerializeField]
    private GameObject Total_Blood_Effect;
    [HideInInspector]
    public bool isGhim;

    [Header("Waking")]
    [SerializeField]
    private Vector3 forceVector;
    [SerializeField]
    private float forceMag;
    private Vector3 forceJump, forceJumpBack;
    private bool goRight, goLeft, goRightOn, goLeftOn;
    [Header("Rotate")]
    [SerializeField]
    private float Speed_rot;
    private bool leanBack, leanForward;
    private bool leanBackOn, leanForwardOn;

    private bool autoStandOn;
    private Vector3 Vector3_tam;

    [Header("Ground check")]
    [SerializeField]
    private CheckForGround groundChecker;

    [Header("Change Leg Length")]
    [SerializeField]
    private float[] leng_min_max;

    [SerializeField]
    private float speed_change_leng;
    
    private float leng_current;
    private bool Leg_short, Leg_short_on;
    private int ArrowCount;

    [Header("Screem Sound")]
    public AudioClip[] Ahh_Clips;

    [Header("Player Body Status")]
    private bool isLeg_out_B, isLeg_out_F;

    [Header("Body Part")]
    public Transform Body_out;

    [HideInInspector]
    public bool isTouchEnemy_Enable = true;
    float isTouchenemy_Enable_Return_Time = 0.5f;

    [Header("Auto Stand")]
    [SerializeField]
    private float Speed_AutoStand = 5f;

    [Header("Arrow Attack")]
    [SerializeField]
    private int ArrowToDie = 5;

    bool autoStand = true;

    public List<Body_Part_JiangShi> bodyList = new List<Body_Part_JiangShi>();

    void Start()
    {
        // Destroy only takes effect later in the frame, so the rest of Start still runs after this
        // call.
        if (Constants.Anti_Crack_Bundle != Application.identifier)
        {
            Destroy(gameObject);
        }

        instance = this;

        // forceJump is forceVector rescaled to length forceMag, and forceJumpBack mirrors its x.
        // For example, (1,1) with forceMag 10 gives about (7.07, 7.07) and (-7.07, 7.07).
        forceJump = forceVector.normalized * forceMag;
        forceJumpBack = forceJump;
        forceJumpBack.x *= -1;

        isBlood = false;
    }

    // Update is called once per frame
    void Update()
    {
        keyInput();
    }

    void FixedUpdate()
    {
        // Update keeps reading keys after the game ends, but the flags no longer have any effect
        // here.
        if (GameManager.instance.isGameOver || GameManager.instance.isVictory)
        {
            return;
        }

        // Order matters here. MoveFunction may freeze rotation, the lean functions then unfreeze
        // it, and AutoStanFunction reads the *On flags that these calls have just set.
        MoveFunction();
        leanBackFunction();
        leanForwardFunction();
        AutoStanFunction();
        Change_Leg_Leng_Function();

    }

    public void TouchArrow_NoBloods(int _id)
    {
        // A hit with id 1 counts as two arrows. The test is strictly greater than, so with
        // ArrowToDie 5 the game ends when the count reaches 6, for example after three id-1 hits.
        if (_id == 1)
            ArrowCount += 2;
        else
            ArrowCount++;

        if ((ArrowCount > ArrowToDie) && !GameManager.instance.isGameOver)
        {
            // Only while isBlood is false does an arrow death also break the body apart, with
            // blood at bodyList[1]; TouchEnemy_NoBloods plays the death scream itself.
            if (!isBlood)
            {
                print("Arrow killed me");
                GameManager.instance.ShowBlood_Created(bodyList[1].transform.position);
                TouchEnemy_NoBloods(0);
            }
            else
            {
                SoundManager.instance.sound(Ahh_Clips[3]);
            }
            GameManager.instance.Gameover();
            return;
        }
        else if (!GameManager.instance.isGameOver)
        {
            // Non-fatal hits play Ahh_Clips[0], and deaths use Ahh_Clips[3], so the array needs at
            // least four clips.
            SoundManager.instance.sound(Ahh_Clips[0]);
        }
    }

    /// <summary>
    /// _id is ignored. The whole body is turned into a ragdoll, the blood effect is shown and the
    /// game ends. Once the game is over, the call does nothing.
    /// </summary>
    public void TouchEnemy_NoBloods(int _id)
    {
        if (GameManager.instance.isGameOver)
        {
            return;
        }

        print("body break");

        Get_Man_Alone();

        Total_Blood_Effect.SetActive(true);

        SoundManager.instance.sound(Ahh_Clips[3]);

        GameManager.instance.Gameover();
    }
    /// <summary>
    /// Maps a part id to its break action. Ids 0 and 1 end the game. Ids 2, 3, 8 and 9 only set
    /// isCutted. The pairs 4/6, 5/7, 10/12 and 11/13 each act on the lower index. Ids above 13 do
    /// nothing.
    /// </summary>
    public void TouchEnemy(int _id)
    {
        switch (_id)
        {
            case 0:
                print("body break");

                bodyList[0].isCutted = true;

                Get_Man_Alone();

                GameManager.instance.Gameover();
                break;

            case 1:

                bodyList[1].Cut_Out();
                bodyList[1].myHingeJoints[0].enabled = false;

                Get_Man_Alone();

                GameManager.instance.Gameover();
                break;

            case 2:

                bodyList[2].isCutted = true;

                break;

            case 3:

                bodyList[3].isCutted = true;

                break;

            case 4:
            case 6:

                bodyList[4].Cut_Out();
                bodyList[4].myHingeJoints[0].enabled = false;

                break;

            case 5:
            case 7:

                bodyList[5].Cut_Out();
                bodyList[5].myHingeJoints[0].enabled = false;

                break;

            case 8:

                bodyList[8].isCutted = true;

                break;

            case 9:

                bodyList[9].isCutted = true;

                break;

            case 10:
            case 12:

                bodyList[10].Cut_Out();
                bodyList[10].myHingeJoints[0].enabled = false;
                bodyList[10].mySpringJoints[0].enabled = false;

                // Each leg case records its side and then checks both flags, so the game ends on
                // the second leg, whichever leg goes first.
                isLeg_out_F = true;
                check_Cut_All_Leg();
                break;

            case 11:
            case 13:

                bodyList[11].Cut_Out();
                bodyList[11].myHingeJoints[0].enabled = false;
                bodyList[11].mySpringJoints[0].enabled = false;

                isLeg_out_B = true;
                check_Cut_All_Leg();
                break;
        }
    }

    /// <summary>
    /// The game ends only after both the 10/12 case and the 11/13 case have each run.
    /// </summary>
    void check_Cut_All_Leg()
    {
        if (!(isLeg_out_B && isLeg_out_F))
        {
            return;
        }
        Get_Man_Alone();
        GameManager.instance.Gameover();
    }

    void BuongTay(bool isBuong)
    {
        //isBuong: true(buong); false(get back)
        bodyList[2].mySpringJoints[0].enabled = !isBuong;
        bodyList[3].mySpringJoints[0].enabled = !isBuong;
    }

    void Rot_2_Chan()
    {
        bodyList[8].myHingeJoints[0].enabled = false;
        bodyList[11].myHingeJoints[0].enabled = false;
        bodyList[8].Cut_Out();
        bodyList[11].Cut_Out();

        StartCoroutine(bodyList[10].Get_Out());
        StartCoroutine(bodyList[12].Get_Out());
        StartCoroutine(bodyList[13].Get_Out());
    }


    /// <summary>
    /// Unlike TouchEnemy_NoBloods, this does not check isGameOver first. It sets isGhim, ends the
    /// game, makes the ragdoll and plays Ahh_Clips[1].
    /// </summary>
    public void Ghim_EnemyDrag()
    {
        isGhim = true;
        GameManager.instance.Gameover();

        Get_Man_Alone();

        SoundManager.instance.sound(Ahh_Clips[1]);
    }

    /// <summary>
    /// Turns the rig into a loose ragdoll. It disables the arm springs, the root spring and slider,
    /// the springs on 10, 11 and 14, and the hinges and distance joints on 12 and 13. It turns on
    /// the limits of the second hinges on 12 and 13 and widens the angle limits on 2, 3, 4, 5, 8
    /// and 9. bodyList must hold at least 15 entries with these joint arrays filled.
    /// </summary>
    void Get_Man_Alone()
    {
        BuongTay(true);

        bodyList[0].mySpringJoints[0].enabled = false;
        bodyList[0].GetComponent<SliderJoint2D>().enabled = false;
        bodyList[10].mySpringJoints[0].enabled = false;
        bodyList[11].mySpringJoints[0].enabled = false;

        bodyList[14].mySpringJoints[0].enabled = false;

        bodyList[12].myHingeJoints[0].enabled = false;
        bodyList[13].myHingeJoints[0].enabled = false;

        bodyList[12].myDistanceJoints[0].enabled = false;
        bodyList[13].myDistanceJoints[0].enabled = false;

        bodyList[12].myHingeJoints[1].useLimits = true;
        bodyList[13].myHingeJoints[1].useLimits = true;

        GameManager.Change_HingeJoint_AngleLimits(bodyList[2].myHingeJoints[0], -90f, 90f);
        GameManager.Change_HingeJoint_AngleLimits(bodyList[3].myHingeJoints[0], -90f, 90f);

        GameManager.Change_HingeJoint_AngleLimits(bodyList[4].myHingeJoints[0], -180, 180f);
        GameManager.Change_HingeJoint_AngleLimits(bodyList[5].myHingeJoints[0], -180, 180f);

        GameManager.Change_HingeJoint_AngleLimits(bodyList[8].myHingeJoints[0], -120f, 0f);
        GameManager.Change_HingeJoint_AngleLimits(bodyList[9].myHingeJoints[0], -120f, 0f);

        // With autoStand false, AutoStanFunction no longer applies its upright torque.
        autoStand = false;
    }

    void AutoStanFunction()
    {
        // Auto-stand runs only while it is enabled, on the ground, and with no lean, leg
        // shortening or walking in progress.
        if (autoStand && (!leanBackOn && !leanForwardOn) && groundChecker.isOnGroundCheck() && !Leg_short_on&& !goRightOn && !goLeftOn)
        {
            autoStandOn = true;

            // eulerAngles.z runs from 0 to 360. From 260 up to 355, positive torque grows with the
            // remaining gap: with Speed_AutoStand 5 at 310°, the torque is 5*45/90 = 2.5. From 5
            // to 190, negative torque is used: at 95°, 5*95/190 = 2.5. Within 2° of upright,
            // rotation is frozen. The bands 355–358, 2–5 and 190–260 get no torque at all.
            if ((transform.eulerAngles.z >= 260) && (transform.eulerAngles.z < 355))
            {
                float heso = Speed_AutoStand * (355 - transform.eulerAngles.z) / 90;
                GetComponent<Rigidbody2D>().AddTorque(heso, ForceMode2D.Impulse);
            }
            else if ((transform.eulerAngles.z < 190) && (transform.eulerAngles.z > 5))
            {
                float heso = Speed_AutoStand * (transform.eulerAngles.z) / 190;
                GetComponent<Rigidbody2D>().AddTorque(-heso, ForceMode2D.Impulse);
            }
            else if ((transform.eulerAngles.z > 358) || (transform.eulerAngles.z < 2))
            {
                GetComponent<Rigidbody2D>().freezeRotation = true;
            }
        }
        else
        {
            autoStandOn = false;
        }
    }

    void MoveFunction()
    {
        // Right wins when both keys start together. Right is blocked only after left has begun
        // (goLeftOn). Leaving the ground clears both flags through the else branch.
        if (goRight && !goLeftOn && groundChecker.isOnGroundCheck())
        {
            goRightOn = true;
            // Rotation stays frozen while walking, so the push does not tip the body. Only a lean
            // unfreezes it.
            GetComponent<Rigidbody2D>().freezeRotation = true;
            GetComponent<Rigidbody2D>().AddForce(forceJump, ForceMode2D.Force);
        }
        else if (goLeft && !goRightOn && groundChecker.isOnGroundCheck())
        {
            goLeftOn = true;
            GetComponent<Rigidbody2D>().freezeRotation = true;
            GetComponent<Rigidbody2D>().AddForce(forceJumpBack, ForceMode2D.Force);
        }
        else
        {
            goRightOn = false;
            goLeftOn = false;
        }
    }

    void leanBackFunction()
    {
        // Leaning back and forward can both be held at once. Their equal and opposite torques then
        // cancel each other.
        if (leanBack)
        {
            leanBackOn = true;
            GetComponent<Rigidbody2D>().freezeRotation = false;

            GetComponent<Rigidbody2D>().AddTorque(Speed_rot);
        }
        else
        {
            leanBackOn = false;
        }

    }

    void leanForwardFunction()
    {
        if (leanForward)
        {
            leanForwardOn = true;
            GetComponent<Rigidbody2D>().freezeRotation = false;

            GetComponent<Rigidbody2D>().AddTorque(-Speed_rot);
        }
        else
        {
            leanForwardOn = false;
        }
    }

    void Change_Leg_Leng_Function()
    {
        if (Leg_short)
        {
            // On the first step of a press, the distance joints are enabled and the length starts
            // at 1 (full). Each later step subtracts speed_change_leng times the step time, so the
            // length shrinks from full toward the minimum.
            if (!Leg_short_on)
            {
                Leg_short_on = true;
                bodyList[12].myDistanceJoints[0].enabled = true;
                bodyList[13].myDistanceJoints[0].enabled = true;

                leng_current = 1f;
            }

            if (leng_current > 0)
            {
                leng_current -= speed_change_leng * Time.deltaTime;
            }

            Change_Leg_Leng_Percent(leng_current);
        }
        else
        {
            Leg_short_on = false;
        }
    }

    /// <summary>
    /// Maps 0..1 linearly from leng_min_max[0] to leng_min_max[1]. For example, with min 0.5 and
    /// max 1.5, a value of 0.4 gives 0.4*1.0+0.5 = 0.9.
    /// </summary>
    void Change_Leg_Leng_Percent(float _percent)
    {
        float dodaichenh = _percent * (leng_min_max[1] - leng_min_max[0]);
        bodyList[12].myDistanceJoints[0].distance = dodaichenh + leng_min_max[0];
        bodyList[13].myDistanceJoints[0].distance = dodaichenh + leng_min_max[0];
    }

    /// <summary>
    /// Releasing the joints lets the legs hang on their other joints. The next press starts again
    /// from full length.
    /// </summary>
    void UnChange_Leg_Leng_Function()
    {
        bodyList[12].myDistanceJoints[0].enabled = false;
        bodyList[13].myDistanceJoints[0].enabled = false;
    }

    /// <summary>
    /// After isTouchenemy_Enable_Return_Time (0.5 s by default), this sets isTouchEnemy_Enable back
    /// to true. It never clears the flag itself.
    /// </summary>
    public IEnumerator Set_isTouchEnemy_Enable()
    {
        yield return new WaitForSeconds(isTouchenemy_Enable_Return_Time);
        isTouchEnemy_Enable = true;
    }
    #region INPUT
    /// <summary>
    /// Key down sets a flag and key up clears it. Any number of these actions can be active
    /// together.
    /// </summary>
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
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            doShort_leg();
        }
        else if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            stopShort_Leg();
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
    /// <summary>
    /// Releasing either Z or C clears both lean flags, so letting go of one key also stops a lean
    /// held with the other.
    /// </summary>
    public void stopLean()
    {
        leanBack = false;
        leanForward = false;
    }
    public void doLeanForward()
    {
        leanForward = true;
    }
    public void doShort_leg()
    {
        Leg_short = true;
    }
    public void stopShort_Leg()
    {
        Leg_short = false;

        // The distance joints turn off as soon as the key is released, not on the next physics
        // step.
        UnChange_Leg_Leng_Function();
    }
    #endregion
}
