/*
 * A body part of the wheelchair rider that passes its trigger and collision contacts to the
 * WheelChair_Control singleton and can detach itself. The trigger tag picks the handler: Enemy and
 * Explorer go to TouchEnemy_NoBloods, Arrow goes to TouchArrow_NoBloods, and Enemy_Drag goes to
 * Ghim_EnemyDrag. Blood is spawned first for every tag except Arrow. The part with ID 1 reports
 * the speed of its ground impacts. Cut_Out shows the cut effects and, two seconds later, reparents
 * the part under Body_out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Body_Part_WheelChair : MonoBehaviour
{
	[Header("Status")]
	public int ID;
	[HideInInspector]
	public bool isCutted;
	[HideInInspector]
	public bool isExplorer;

	[Header("Cut - Show - Blood streem + 1 2")]
	public GameObject[] objShows;
	[Header("Cut - Show and go to Body_out - Blood ground")]
	[SerializeField]
	private GameObject[] objShows_out;
	
	public HingeJoint2D[] myHingeJoints;
    public SpringJoint2D[] mySpringJoints;
    public DistanceJoint2D[] myDistanceJoints;

	[Header("Explore Apart")]
	[SerializeField]
	private GameObject Part_Parent;
	[SerializeField]
	private float Force_Explore_Part_Parent = 200f;
	[SerializeField]
	private GameObject[] Gameobject_Show;
	[SerializeField]
	private GameObject[] Gameobject_Hide;
	[SerializeField]
	private SpriteRenderer[] SpriteRenders_Hide;
	[SerializeField]
	private Collider2D[] Collider_Disable;

	AudioClip myClip;

	private void OnTriggerEnter2D(Collider2D other)
	{		
		// A set controller flag returns from the whole method, not just from its block. For Enemy
		// and Explorer, blood is still spawned before that check.
		if (other.tag == "Enemy")
		{
			GameManager.instance.ShowBlood_Created(transform.position);

			if (WheelChair_Control.instance.isBlood)
			{
				return;
			}
			WheelChair_Control.instance.TouchEnemy_NoBloods(ID);
			print("body part: trigger enter ID = " + ID);
		}

		if (other.tag == "Arrow")
		{
			if (WheelChair_Control.instance.isBlood)
			{
				return;
			}

			// The arrow is retagged so that it counts only once, even if it later touches this
			// part or another one.
			other.tag = "Untagged";
			WheelChair_Control.instance.TouchArrow_NoBloods(ID);

		}

		if (other.tag == "Enemy_Drag")
		{
			GameManager.instance.ShowBlood_Created(transform.position);

			if (WheelChair_Control.instance.isGhim)
			{
				return;
			}
			WheelChair_Control.instance.Ghim_EnemyDrag();
			
		}

		if (other.tag == "Explorer")
		{
			GameManager.instance.ShowBlood_Created(transform.position);
			if (WheelChair_Control.instance.isBlood)
			{
				return;
			}
			WheelChair_Control.instance.TouchEnemy_NoBloods(ID);
		}

	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if (ID == 1)
		{
			//ID=1 is head
			if (col.gameObject.layer == 9)
			{
				WheelChair_Control.instance.CheckCollision_To_Ground(col.relativeVelocity.magnitude);
			}
		}
	}

	public void Cut_Out()
	{
		// isCutted makes Cut_Out run at most once. TouchEnemy also sets the flag directly, and
		// after that a Cut_Out call returns without showing any effects.
		if (isCutted)
		{
			return;
		}
		isCutted = true;

		if (objShows.Length > 0)
		{
			foreach (GameObject g in objShows)
			{
				g.SetActive(true);

			}
		}

		if (objShows_out.Length > 0)
		{
			foreach (GameObject g in objShows_out)
			{
				g.SetActive(true);
				// These effect objects move under Body_out at once, while the part itself moves
				// there only after the delay in Get_Out.
				g.transform.parent = WheelChair_Control.instance.Body_out;
			}
		}
		StartCoroutine(Get_Out());
	}
	public IEnumerator Get_Out()
	{
		yield return new WaitForSeconds(2f);
		transform.parent = WheelChair_Control.instance.Body_out;
		// The part is reparented and put on layer 0 (Default) two seconds after the cut, not
		// immediately.
		gameObject.layer = 0;
	}
}
