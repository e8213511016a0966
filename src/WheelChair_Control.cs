/*
 * Controls a wheelchair rider. Holding Space fires a rocket that pushes the body along its local
 * right on each physics step. The hit handlers called by Body_Part_WheelChair break joints and end
 * the game through GameManager. Arrows add to a count. Enemy touches and hard head impacts go
 * through TouchEnemy_NoBloods to the id 1 case of TouchEnemy. Milder impacts while isBlood is set
 * detach a random limb. bodyList indices are fixed in code, so the list order must match them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WheelChair_Control : MonoBehaviour
{
	public static WheelChair_Control instance { get; set; }
	private void Awake()
	{
		instance = this;
	}
	[Header("Player Status")]
	[HideInInspector]
	public bool isBlood;
	[SerializeField]
	private GameObject Total_Blood_Effect;
	[HideInInspector]
	public bool isGhim;

	[Header("Rocket")]
	[SerializeField]
	private GameObject objRocket;
	private bool rocketOn, rocket;
	[SerializeField]
	private float force_Rocket = 5f;

	[Header("Screem Sound")]
	public AudioClip[] Ahh_Clips;

	private int ArrowCount;

	[Header("Player Body Status")]
	private bool isArm_out_L;
	private bool isArm_out_R;
	private bool isLeg_out_L;
	private bool isLeg_out_R;
	[Header("Body Part")]
	public Transform Body_out;

	[Header("Arrow Attack")]
	[SerializeField]
	private int ArrowToDie = 5;

	public List<Body_Part_WheelChair> bodyList = new List<Body_Part_WheelChair>();

	// Use this for initialization
	void Start()
	{
		if (Constants.Anti_Crack_Bundle != Application.identifier)
		{
			Destroy(gameObject);
		}
		isBlood = false;
	}

	// Update is called once per frame
	void Update()
	{
		// FixedUpdate is not gated by these flags, so RocketFunction checks them itself.
		if (GameManager.instance.isGameOver || GameManager.instance.isVictory)
		{
			return;
		}

		keyInput();
	}

	void FixedUpdate()
	{
		RocketFunction();
	}

	public void TouchArrow_NoBloods(int _id)
	{
		// A hit with id 1 counts double. With ArrowToDie 5, reaching 6 points ends the game.
		if (_id == 1)
			ArrowCount += 2;
		else
			ArrowCount++;

		if ((ArrowCount > ArrowToDie) && !GameManager.instance.isGameOver)
		{
			// Without blood, TouchEnemy_NoBloods plays the death scream itself.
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
			SoundManager.instance.sound(Ahh_Clips[0]);
		}
	}

	/// <summary>
	/// _id is ignored, and the id 1 case of TouchEnemy always runs. That case already calls
	/// Gameover. After it, the blood effect and Ahh_Clips[3] follow. Once the game is over, the
	/// call does nothing.
	/// </summary>
	public void TouchEnemy_NoBloods(int _id)
	{
		if (GameManager.instance.isGameOver)
		{
			return;
		}

		print("Wheelchair control_ TouchEnemy Nobloods + ID = " + _id);

		TouchEnemy(1);
		Total_Blood_Effect.SetActive(true);

		SoundManager.instance.sound(Ahh_Clips[3]);

	}

	public void TouchEnemy(int _id)
	{
		// Ids 0, 2, 4, 6 and 8 only set isCutted and scream. Ids 3, 5, 7 and 9 detach their part
		// by releasing its joints, and the leg ids 7 and 9 also release a spring on bodyList[11].
		// Id 1 detaches the head and ends the game. Other ids do nothing.
		switch (_id)
		{
			case 0://Vua
				print("body break");

				bodyList[0].isCutted = true;

				Sound_Random_Ahh_Clips();
				GameManager.instance.Gameover();
				break;
			case 1://Đầu
				bodyList[1].Cut_Out();
				bodyList[1].myHingeJoints[0].enabled = false;

				Get_Man_Alone();

				GameManager.instance.Gameover();
				break;
			case 2://L_Hand1
				bodyList[2].isCutted = true;

				Sound_Random_Ahh_Clips();
				break;
			case 3://L_Hand2
				bodyList[3].Cut_Out();
				bodyList[3].myHingeJoints[0].enabled = false;
				bodyList[3].myHingeJoints[1].enabled = false;
				bodyList[3].mySpringJoints[0].enabled = false;

				isArm_out_L = true;
				checkCut_All_Arm_Leg();

				break;
			case 4://R_Hand1
				bodyList[4].isCutted = true;

				Sound_Random_Ahh_Clips();
				break;
			case 5://R_Hand2
				bodyList[5].Cut_Out();
				bodyList[5].myHingeJoints[0].enabled = false;
				bodyList[5].myHingeJoints[1].enabled = false;
				bodyList[5].mySpringJoints[0].enabled = false;


				isArm_out_R = true;
				checkCut_All_Arm_Leg();

				break;
			case 6://L_Leg1
				bodyList[6].isCutted = true;
				Sound_Random_Ahh_Clips();
				break;
			case 7://L_Leg2
				bodyList[7].Cut_Out();
				bodyList[7].myHingeJoints[0].enabled = false;
				bodyList[7].myHingeJoints[1].enabled = false;
				bodyList[11].mySpringJoints[0].enabled = false;

				isLeg_out_L = true;
				checkCut_All_Arm_Leg();

				break;

			case 8://R_Leg1
				bodyList[8].isCutted = true;
				Sound_Random_Ahh_Clips();
				break;
			case 9://R_Leg2
				bodyList[9].Cut_Out();
				bodyList[9].myHingeJoints[0].enabled = false;
				bodyList[9].myHingeJoints[1].enabled = false;
				bodyList[11].mySpringJoints[1].enabled = false;

				isLeg_out_R = true;
				checkCut_All_Arm_Leg();

				break;
		}
	}

	/// <summary>
	/// Only the two leg flags are tested, so the game ends once both 7 and 9 have run.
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
		// The integer form of Random.Range excludes the upper bound, so it returns 0 to 4.
		// Ahh_Clips therefore needs at least five entries.
		int soundChoice = Random.Range(0, 5);
		if (!GameManager.instance.isGameOver)
		{
			SoundManager.instance.sound(Ahh_Clips[soundChoice]);
		}
	}

	public void Ghim_EnemyDrag()
	{
		isGhim = true;
		GameManager.instance.Gameover();

		Get_Man_Alone();

		SoundManager.instance.sound(Ahh_Clips[1]);
	}

	/// <summary>
	/// Releases joints on bodyList[14] and [15], pushes bodyList[0] up and to the right for one
	/// step, and sets new angle limits. It then cuts part 1. When called from case 1, that Cut_Out
	/// has already run, so this second call returns at once.
	/// </summary>
	void Get_Man_Alone()
	{
		print("get man alone");

		bodyList[14].myHingeJoints[1].enabled = false;

		bodyList[15].mySpringJoints[0].enabled = false;
		bodyList[15].mySpringJoints[1].enabled = false;
		bodyList[15].mySpringJoints[2].enabled = false;
		print("get man alone- disable SpringJoint");

		bodyList[0].GetComponent<Rigidbody2D>().AddForce((Vector3.up + Vector3.right) * 2000, ForceMode2D.Force);

		GameManager.Change_HingeJoint_AngleLimits(bodyList[14].myHingeJoints[0], 20f, 100f);

		GameManager.Change_HingeJoint_AngleLimits(bodyList[8].myHingeJoints[0], -20f, 90f);
		GameManager.Change_HingeJoint_AngleLimits(bodyList[11].myHingeJoints[0], -20f, 90f);

		GameManager.Change_HingeJoint_AngleLimits(bodyList[2].myHingeJoints[0], -60f, 40f);
		GameManager.Change_HingeJoint_AngleLimits(bodyList[5].myHingeJoints[0], -60f, 40f);
		bodyList[1].Cut_Out();
	}

	/// <summary>
	/// Impact speeds above 45 kill only while isBlood is false. From 30 to 45, isBlood chooses a
	/// head detach instead of a kill. From 20 to 30, a random limb is detached, but only with
	/// isBlood. Anything at or below 20 does nothing. For example, a speed of 35 with isBlood false
	/// calls TouchEnemy_NoBloods(0) and puts blood at bodyList[0].
	/// </summary>
	public void CheckCollision_To_Ground(float _myCoVel)
	{
		if (_myCoVel > 45)
		{
			if (!isBlood)
			{
				TouchEnemy_NoBloods(0);
				GameManager.instance.ShowBlood_Created(bodyList[0].transform.position);
			}
		}
		else if (_myCoVel > 30)
		{
			if (isBlood)
			{
				TouchEnemy(1);
			}
			else
			{
				TouchEnemy_NoBloods(0);
				GameManager.instance.ShowBlood_Created(bodyList[0].transform.position);
			}
		}
		else if (_myCoVel > 20)
		{
			if (isBlood)
			{
				//Random 1 of 4 limpt
				Random_TouchEnemy();
			}
		}
	}

	void Random_TouchEnemy()
	{
		// Returns 0 to 3, which maps evenly onto the detaching limb ids 3, 5, 7 and 9.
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

	#region INPUT
	void keyInput()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			doRocket();
		}
		else if (Input.GetKeyUp(KeyCode.Space))
		{
			stopRocket();
		}


	}

	public void doRocket()
	{
		rocket = true;
	}
	public void stopRocket()
	{
		rocket = false;
	}

	void RocketFunction()
	{
		// While Space is held and the game is running, this adds an impulse of force_Rocket along
		// the local x axis on every physics step. The else branch hides objRocket once after
		// release, and again on every step after the game ends.
		if (rocket && !GameManager.instance.isGameOver && !GameManager.instance.isVictory)
		{
			rocketOn = true;
			objRocket.SetActive(true);

			GetComponent<Rigidbody2D>().AddRelativeForce(Vector2.right * force_Rocket, ForceMode2D.Impulse);
		}
		else if (rocketOn || GameManager.instance.isGameOver || GameManager.instance.isVictory)
		{
			rocketOn = false;
			objRocket.SetActive(false);


		}
	}
	#endregion
}
