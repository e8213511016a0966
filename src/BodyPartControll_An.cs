/*
 * Handles contact for one body part of a ragdoll and carries out the visible side of cutting or
 * exploding it. Trigger and collision callbacks check the other object's tag and pass this part's
 * ID to the shared PlayerControll_An instance, which decides the outcome and calls back into
 * Cut_Out or Part_Explore on entries of its bodyList. Cut_Out shows blood objects and, two seconds
 * later, moves the part under Body_out on layer 0. Part_Explore hides the part, pushes the
 * children of Part_Parent apart with random forces, and freezes the part three seconds later. The
 * isCutted and isExplorer flags let each of these run at most once per part.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BodyPartControll_An : MonoBehaviour
{
    [Header("Status")]
    [HideInInspector] public bool isCutted;
    [HideInInspector] public bool isExplorer;
    /// <summary>
    /// The controller's switches mostly act on the bodyList entry with the same index, so this
    /// value and the part's position in bodyList have to agree.
    /// </summary>
    public int ID;
    [Header("Cut - Show - Blood streem + 1 2")]
    [SerializeField] private GameObject[] objShows;
    [Header("Cut - Show and go to Body_out - Blood ground")]
    [SerializeField] private GameObject[] objShows_out;
    /// <summary>
    /// The controller disables these joints by fixed index, so the order of the arrays set in the
    /// Inspector matters.
    /// </summary>
    public HingeJoint2D[] myHingeJoints;
    public SpringJoint2D[] mySpringJoints;
    [Header("Explore Apart")]
    [SerializeField] private GameObject Part_Parent;
    [SerializeField] private GameObject[] Gameobject_Show;
    [SerializeField] private GameObject[] Gameobject_Hide;
    [SerializeField] private SpriteRenderer[] SpriteRenders_Hide;
    [SerializeField] private Collider2D[] Collider_Disable;
    /// <summary>
    /// The same magnitude is used for every piece, because each direction is normalized before it
    /// is scaled.
    /// </summary>
    [SerializeField] private float Force_Explore_Part_Parent = 200f;
    private AudioClip myClip;

    /// <summary>
    /// A collider has one tag, so at most one branch matches it; the Arrow branch retags the arrow,
    /// so that arrow counts only once even if it touches several parts.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            GameManager.instance.ShowBlood_Created(transform.position);
            
            if (PlayerControll_An.instance.isBlood)
            {
                print("ID : " + ID + ";Enemy Name = " + other.name);
                // The first hit cuts the part through TouchEnemy, the second explodes it, and
                // isExplorer makes later hits do nothing.
                if (!isCutted)
                    PlayerControll_An.instance.TouchEnemy(ID);
                else
                {
                    if (!isExplorer)
                    {
                        PlayerControll_An.instance.Explore(ID);
                    }
                }
            }
            else
            {
                // Without blood, any part touching an enemy ends the round, and the part's ID is
                // not used.
                PlayerControll_An.instance.TouchEnemy_NoBloods(ID);
            }
        }

        if (other.tag == "Arrow")
        {
            if (PlayerControll_An.instance.isBlood)
            {

            }
            else
            {
                other.tag = "Untagged";
                PlayerControll_An.instance.TouchArrow_NoBloods(ID);
            }
        }

        if (other.tag == "Enemy_Drag")
        {
            GameManager.instance.ShowBlood_Created(transform.position);
            // isGhim is set by Ghim_EnemyDrag, so only the first drag contact ends the game, while
            // later contacts still show blood.
            if (PlayerControll_An.instance.isGhim) return;
            PlayerControll_An.instance.Ghim_EnemyDrag();
        }

        if (other.tag == "Explorer")
        {
            GameManager.instance.ShowBlood_Created(transform.position);
            if (PlayerControll_An.instance.isBlood)
            {
                // -1 explodes the whole body, whichever part was touched.
                PlayerControll_An.instance.Explore(-1);
                print("Explorer name = " + other.name);
            }
            else
            {
                PlayerControll_An.instance.TouchEnemy_NoBloods(ID);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "tire")
        {
            PlayerControll_An.instance.Explore(ID);
        }

        // Only part 1 reports hits on layer 9, and the impact speed picks the result, for example
        // 35 falls in the band above 30 and cuts the part.
        if (ID == 1 && col.gameObject.layer == 9)
        {
            PlayerControll_An.instance.CheckCollision_To_Ground(col.relativeVelocity.magnitude);
        }
    }

    public void Cut_Out()
    {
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
                // Setting transform.parent keeps the world position, so these objects stay where
                // they are when the part later moves away.
                item.transform.parent = PlayerControll_An.instance.Body_out;
            }
        }

        StartCoroutine(Get_Out());

        // Cut_Out runs before Gameover in the controller's case 1, so that cut still screams.
        if (!GameManager.instance.isGameOver)
        {
            PlayerControll_An.instance.Sound_Random_Ahh_Clips();
        }
        
    }

    
    IEnumerator Get_Out()
    {
        yield return new WaitForSeconds(2f);
        // The part leaves its hierarchy only after the delay, and layer 0 replaces its previous
        // layer.
        transform.parent = PlayerControll_An.instance.Body_out;

        this.gameObject.layer = 0;
    }

    public void Part_Explore()
    {
        if (isExplorer) return;
        // The flag is set before the Part_Parent checks, so a part with no pieces is still marked
        // as exploded and never tries again.
        isExplorer = true;

        if (Part_Parent == null) return;
        if (Part_Parent.transform.childCount == 0) return;

        Part_Parent.SetActive(true);

        // The part's own Rigidbody2D turns Static three seconds after the pieces fly apart.
        StartCoroutine(Part_Explore_Delay(3f));

        if (SpriteRenders_Hide.Length > 0)
        {
            for (int i = 0; i < SpriteRenders_Hide.Length; i++)
            {
                SpriteRenders_Hide[i].enabled = false;
            }
        }

        if (Collider_Disable.Length > 0)
        {
            for (int i = 0; i < Collider_Disable.Length; i++)
            {
                Collider_Disable[i].enabled = false;
            }
        }

        if (Gameobject_Show.Length > 0)
        {
            foreach (var item in Gameobject_Show)
            {
                item.SetActive(true);
                item.transform.parent = PlayerControll_An.instance.Body_out;
            }
        }

        if (Gameobject_Hide.Length > 0)
        {
            foreach (var item in Gameobject_Hide)
            {
                item.SetActive(false);
            }
        }

        Vector3 randomVector = Vector3.zero;

        // Every child of Part_Parent needs a Rigidbody2D for GetComponent to return one here.
        for (int i = 0; i < Part_Parent.transform.childCount; i++)
        {
            // x in [-1,1] and y in [0,1], so pushes go sideways or up, never down. For example
            // (0.5,0.5) normalizes to (0.707,0.707) and, at 200, becomes a force of about
            // (141,141).
            randomVector = new Vector3(Random.Range(-1f, 1f), Random.Range(0f, 1f), 0f);
            randomVector = Vector3.Normalize(randomVector);
            Part_Parent.transform.GetChild(i).GetComponent<Rigidbody2D>().AddForce(randomVector * (Force_Explore_Part_Parent), ForceMode2D.Force);
        }
    }

    private IEnumerator Part_Explore_Delay(float _time)
    {
        yield return new WaitForSeconds(_time);
        if (GetComponent<Rigidbody2D>() != null)
        {
          GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
    }

    
}
