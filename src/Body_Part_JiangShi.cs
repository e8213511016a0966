/*
 * Routes contacts on one body part to the shared JiangShi_Control instance and shows the part
 * being cut off. Enemy hits pass a gate shared by all parts, isTouchEnemy_Enable on the
 * controller. This class closes the gate and starts the controller's Set_isTouchEnemy_Enable
 * coroutine, so hits on several parts in the same moment count once. Cut_Out shows blood objects,
 * moves the outward ones under Body_out at once and moves the part itself after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Body_Part_JiangShi : MonoBehaviour
{
    [Header("Status")]
    [HideInInspector] public bool isCutted;
    [HideInInspector] public bool isExplorer;
    /// <summary>
    /// TouchEnemy, TouchEnemy_NoBloods and TouchArrow_NoBloods on the controller receive this
    /// value.
    /// </summary>
    public int ID;
    [Header("Cut - Show - Blood streem + 1 2")]
    [SerializeField] private GameObject[] objShows;
    [Header("Cut - Show and go to Body_out - Blood ground")]
    [SerializeField] private GameObject[] objShows_out;
    public HingeJoint2D[] myHingeJoints;
    public SpringJoint2D[] mySpringJoints;
    public DistanceJoint2D[] myDistanceJoints;
    [Header("Explore Apart")]
    [SerializeField] private GameObject Part_Parent;
    [SerializeField] private GameObject[] Gameobject_Show;
    [SerializeField] private GameObject[] Gameobject_Hide;
    [SerializeField] private SpriteRenderer[] SpriteRenders_Hide;
    [SerializeField] private Collider2D[] Collider_Disable;
    [SerializeField] private float Force_Explore_Part_Parent = 200f;
    private AudioClip myClip;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {

            // Parts that are already cut, and any hit while the gate is closed, are ignored before
            // any blood is shown.
            if (!JiangShi_Control.instance.isTouchEnemy_Enable || isCutted) return;
            
            JiangShi_Control.instance.isTouchEnemy_Enable = false;
            // StartCoroutine runs the controller's coroutine on this component, so it stops if
            // this part is disabled or destroyed.
            StartCoroutine(JiangShi_Control.instance.Set_isTouchEnemy_Enable());

            GameManager.instance.ShowBlood_Created(transform.position);

            if (JiangShi_Control.instance.isBlood)
            {
                print("Enemy Name = " + other.name);
                if (!isCutted)
                    JiangShi_Control.instance.TouchEnemy(ID);
            }
            else
            {
                JiangShi_Control.instance.TouchEnemy_NoBloods(ID);
            }
        }

        if (other.tag == "Arrow")
        {
            if (JiangShi_Control.instance.isBlood)
            {

            }
            else
            {
                // Retagging stops this arrow from counting again on other parts.
                other.tag = "Untagged";
                JiangShi_Control.instance.TouchArrow_NoBloods(ID);
            }
        }

        if (other.tag == "Enemy_Drag")
        {
            GameManager.instance.ShowBlood_Created(transform.position);
            // Only the first drag contact calls Ghim_EnemyDrag, while every contact still shows
            // blood.
            if (JiangShi_Control.instance.isGhim) return;
            JiangShi_Control.instance.Ghim_EnemyDrag();
        }

        if (other.tag == "Explorer")
        {
            GameManager.instance.ShowBlood_Created(transform.position);
            // In blood mode an Explorer contact only shows blood.
            if (JiangShi_Control.instance.isBlood)
            {
            }
            else
            {
                JiangShi_Control.instance.TouchEnemy_NoBloods(ID);
            }
        }
    }



    public void Cut_Out()
    {
        // isCutted is set first, so a repeated call returns before showing anything twice.
        if (isCutted) return;
        isCutted = true;

        if (!GameManager.instance.isGameOver && transform.parent.tag != "Finish")
        {
        }

        if (objShows.Length > 0)
        {
            foreach (var item in objShows)
            {
                item.SetActive(true);
            }
        }
        if (objShows_out.Length > 0)
        {
            foreach (var item in objShows_out)
            {
                item.SetActive(true);
                // The transform.parent setter keeps world position, so these objects stay in
                // place.
                item.transform.parent = JiangShi_Control.instance.Body_out;
            }
        }

        StartCoroutine(Get_Out());
    }
    
    public IEnumerator Get_Out()
    {
        yield return new WaitForSeconds(2f);
        // The part follows two seconds after the cut and moves to layer 0.
        transform.parent = JiangShi_Control.instance.Body_out;

        this.gameObject.layer = 0;
    }
}
