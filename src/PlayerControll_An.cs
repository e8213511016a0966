/*
 * Central controller for a ragdoll body that its parts reach through a static instance. Parts pass
 * their ID to TouchEnemy, Explore or the NoBloods methods. These cut or explode bodyList entries
 * by fixed index, disable chosen joints, play screams through SoundManager and end the round
 * through GameManager.Gameover. isBlood, copied from GlobalValue in Start, chooses between cutting
 * the body apart and one whole-body blood effect. Get_Man_Alone releases the joints that hold the
 * body together, and CheckCollision_To_Ground maps the speed of the head's impact to damage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerControll_An : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, and the last instance to wake wins. Body parts read it during contact
    /// callbacks.
    /// </summary>
    public static PlayerControll_An instance { get; set;}

    [Header("Player Status")]
    [HideInInspector] public bool isBlood;
    [SerializeField] GameObject Total_Blood_Effect;
    [HideInInspector] public bool isGhim;

    [Header("Accident")]
    public Transform Body_out;
    float Time_When_Accident;
    float Time_When_Accident_Delay = 0.2f;

    [Header("Screem Sound")]
    public AudioClip[] Ahh_Clips;

    /// <summary>
    /// Each arrow adds 2 on part 1 and 1 elsewhere, and the count only grows.
    /// </summary>
    int ArrowCount;

    [Header("Player Body Status")]
    bool isArm_out_L;
    bool isArm_out_R;
    bool isLeg_out_L;
    bool isLeg_out_R;
    /// <summary>
    /// Methods here index it from 0 to 11 and Son_Controll uses 12, so the list order is fixed by
    /// these indices.
    /// </summary>
    public List<BodyPartControll_An> bodyList = new List<BodyPartControll_An>();

    [Header("Arrow Attack")]
    [SerializeField] int ArrowToDie = 5;
  
    private void Awake() 
    {
        instance = this;
    }

    private void Start()
    {
        // When the constant differs from the running application's identifier, this object is
        // destroyed.
        if (Constants.Anti_Crack_Bundle != Application.identifier)
        {
            Destroy(this.gameObject);
        }
        isBlood = GlobalValue.isBlood;
    }

    

    #region -----------ArrowControll-----------
    public void TouchArrow_NoBloods(int _id)
    {
        if (_id == 1)
        {
            ArrowCount += 2;
        }

        else
        {
            ArrowCount++;
        }
        

        // When the game is already over, arrows still count but play no sound.
        if (ArrowCount > ArrowToDie && !GameManager.instance.isGameOver)
        {
            SoundManager.instance.sound(Ahh_Clips[3]);

            if (isBlood)
            {

            }
            else
            {
                print("Arrow killed me");

                // The blood appears at part 1 before the whole body is released.
                GameManager.instance.ShowBlood_Created(bodyList[1].transform.position);
                TouchEnemy_NoBloods(0);
            }
            GameManager.instance.Gameover();
        }
        else if(!GameManager.instance.isGameOver)
        {
            SoundManager.instance.sound(Ahh_Clips[0]);
        }
    }

    #endregion

    #region Body_attacking

    /// <summary>
    /// _id is ignored, and every call that reaches this point separates the whole body and ends the
    /// round.
    /// </summary>
    public void TouchEnemy_NoBloods(int _id)
    {
        if (GameManager.instance.isGameOver) return;
        print("body break");

        Get_Man_Alone();
        Total_Blood_Effect.SetActive(true);

        SoundManager.instance.sound(Ahh_Clips[5]);
        GameManager.instance.Gameover();
    }

    /// <summary>
    /// Even IDs only mark the part as cut and scream, while odd IDs call Cut_Out and disable that
    /// part's joints. Cases 0 and 1 end the round, and unlisted IDs do nothing.
    /// </summary>
    public void TouchEnemy(int _id)
    {
        switch (_id)
        {
            case 0:
                print("body break");
                bodyList[0].isCutted = true;

                Sound_Random_Ahh_Clips();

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

                Sound_Random_Ahh_Clips();

                break;

            case 3:
                bodyList[3].Cut_Out();

                bodyList[3].myHingeJoints[0].enabled = false;
                bodyList[3].myHingeJoints[1].enabled = false;
                bodyList[3].mySpringJoints[0].enabled = false;

                isArm_out_L = true;
                checkCut_All_Arm_Leg();
                break;

            case 4:
                bodyList[4].isCutted = true;

                Sound_Random_Ahh_Clips();
                break;

            case 5:
                bodyList[5].Cut_Out();

                bodyList[5].myHingeJoints[0].enabled = false;
                bodyList[5].myHingeJoints[1].enabled = false;
                bodyList[5].mySpringJoints[0].enabled = false;

                isArm_out_R = true;
                checkCut_All_Arm_Leg();
                break;

            case 6:
                bodyList[6].isCutted = true;

                Sound_Random_Ahh_Clips();

                break;

            case 7:
                bodyList[7].Cut_Out();

                bodyList[7].myHingeJoints[0].enabled = false;
                bodyList[7].myHingeJoints[1].enabled = false;
                bodyList[11].mySpringJoints[0].enabled = false;

                isLeg_out_L = true;
                checkCut_All_Arm_Leg();
                break;

            case 8:
                bodyList[8].isCutted = true;

                Sound_Random_Ahh_Clips();
                break;

            case 9:
                bodyList[9].Cut_Out();

                bodyList[9].myHingeJoints[0].enabled = false;
                bodyList[10].myHingeJoints[1].enabled = false;
                bodyList[11].mySpringJoints[1].enabled = false;


                isLeg_out_R = true;
                checkCut_All_Arm_Leg();
                break;
        }
    }

    /// <summary>
    /// Only the leg flags are read. For example, cutting 3 and 5 does not end the round, but
    /// cutting 7 and 9 does.
    /// </summary>
    void checkCut_All_Arm_Leg()
    {
        if (isLeg_out_L && isLeg_out_R)
        {
            Get_Man_Alone();
            GameManager.instance.Gameover();
        }
    }

    public void Sound_Random_Ahh_Clips()
    {
        // The integer Random.Range excludes its upper bound, so clips 0 to 4 are picked.
        int random_id = Random.Range(0, 5);
        if (!GameManager.instance.isGameOver)
        {
            SoundManager.instance.sound(Ahh_Clips[random_id]);
        }
        
    }
    #endregion

    #region Ghim_Explore

    public void Ghim_EnemyDrag()
    {
        // Set first, so the body parts' isGhim check blocks later drag contacts.
        isGhim = true;
        GameManager.instance.Gameover();
        Get_Man_Alone();
        SoundManager.instance.sound(Ahh_Clips[5]);
    }
   
    /// <summary>
    /// Releases a fixed set of hinge and spring joints so the body falls apart, frees the limb
    /// limits, and ends the round.
    /// </summary>
    private void Get_Man_Alone()
    {
        print("Get Man Alone");
        bodyList[3].myHingeJoints[1].enabled = false;
        bodyList[5].myHingeJoints[1].enabled = false;
        bodyList[7].myHingeJoints[1].enabled = false;
        bodyList[10].myHingeJoints[1].enabled = false;

        bodyList[11].mySpringJoints[0].enabled = false;
        bodyList[11].mySpringJoints[1].enabled = false;
        bodyList[0].mySpringJoints[0].enabled = false;
        bodyList[3].mySpringJoints[0].enabled = false;
        bodyList[5].mySpringJoints[0].enabled = false;
        bodyList[0].myHingeJoints[0].enabled = false;

        Duoi_Chan_When_Alone();

        GameManager.instance.Gameover();
    }

    void Duoi_Chan_When_Alone()
    {
        // Removes the angle limits so the remaining limbs swing freely.
        bodyList[2].myHingeJoints[0].useLimits = false;
        bodyList[4].myHingeJoints[0].useLimits = false;
        bodyList[6].myHingeJoints[0].useLimits = false;
        bodyList[7].myHingeJoints[0].useLimits = false;
        bodyList[8].myHingeJoints[0].useLimits = false;
        bodyList[9].myHingeJoints[0].useLimits = false;
    }

    /// <summary>
    /// An even limb ID explodes that part and then cuts the next odd ID through TouchEnemy, for
    /// example 2 leads to TouchEnemy(3). Cases 3 and 5 only explode and set a flag. Case 1 ends the
    /// round through TouchEnemy(1).
    /// </summary>
    public void Explore(int _id)
    {
        print ("PlayerControll explore ID = " + _id);
        switch (_id)
        {

            case 0:
                bodyList[0].Part_Explore();
                bodyList[1].myHingeJoints[0].enabled = false;

                bodyList[2].myHingeJoints[0].enabled = false;
                bodyList[4].myHingeJoints[0].enabled = false;



                bodyList[6].myHingeJoints[0].enabled = false;
                bodyList[8].myHingeJoints[0].enabled = false;

                Get_Man_Alone();
                break;

            case 1:
                bodyList[1].Part_Explore();
                TouchEnemy(1);

                break;

            case 2:
                bodyList[2].Part_Explore();
                bodyList[2].myHingeJoints[0].enabled = false;

                TouchEnemy(3);

                isArm_out_L = true;
                checkCut_All_Arm_Leg();
                break;

            case 3:
                bodyList[3].Part_Explore();

                isArm_out_L = true;
                break;

            case 4:
                bodyList[4].Part_Explore();

                TouchEnemy(5);

                isArm_out_R = true;
                checkCut_All_Arm_Leg();
                break;

            case 5:
                bodyList[5].Part_Explore();

                isArm_out_R = true;
                break;

            case 6:
                bodyList[6].Part_Explore();
                TouchEnemy(7);

                isLeg_out_L = true;
                checkCut_All_Arm_Leg();
                break;

            case 7:
                bodyList[7].Part_Explore();

                isLeg_out_L = true;
                checkCut_All_Arm_Leg();
                break;

            case 8:
                bodyList[8].Part_Explore();

                TouchEnemy(9);

                isLeg_out_R = true;
                checkCut_All_Arm_Leg();
                break;

            case 9:
                bodyList[9].Part_Explore();

                isLeg_out_R = true;
                checkCut_All_Arm_Leg();
                break;

            //explore all
            case -1:

                // The body is released first, then parts 1 to 9 and 0 are exploded. isExplorer and
                // isCutted on each part make the repeated nested calls return early.
                Get_Man_Alone();
                for (int i = 1; i <= 9; i++)
                {
                    Explore(i);
                }
                Explore(0);
                GameManager.instance.Gameover();

                break;
        }
    }

    #endregion

    
    #region
    /// <summary>
    /// Bands use strict comparisons. For example, 50 explodes part 1, 35 cuts it, 25 cuts a random
    /// limb only in blood mode, and 20 or less does nothing.
    /// </summary>
    public void CheckCollision_To_Ground(float _myCoVel)
    {
        if (_myCoVel > 45f)
        {
            //touch the head
            if(isBlood)
                Explore(1);
            else
            {
                TouchEnemy_NoBloods(0);
                GameManager.instance.ShowBlood_Created(bodyList[0].transform.position);
            }
                
        }
        else if (_myCoVel > 30f)
        {
            if(isBlood)
                TouchEnemy(1);
            else
            {
                TouchEnemy_NoBloods(0);
                GameManager.instance.ShowBlood_Created(bodyList[0].transform.position);
            }
                
            //cắt đầu
        }
        else if(_myCoVel > 20f)
        {
            if(isBlood)
            Random_TouchEnemy();
        }
    }

    private void Random_TouchEnemy()
    {
        // Picks 0 to 3 with equal chance, which maps to the four odd limb IDs.
        switch (Random.Range(0, 4))
        {
            case 0:
                TouchEnemy(3);
                break;

            case 1:
                TouchEnemy(5);
                break;

            case 2:
                TouchEnemy(7);
                break;

            case 3:
                TouchEnemy(9);
                break;
        }
    }
    #endregion
}
