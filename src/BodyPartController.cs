/*
 * A body part reacts to trigger contacts by tag: it shows blood through GameManager and reports
 * its ID to the PlayerController singleton. Cut_Out and Part_Explore each run only once, guarded
 * by isCutted and isExplorer. Both move pieces under PlayerController.instance.Body_out, so those
 * pieces leave this body's hierarchy. Start picks the scream clip from ID, so
 * PlayerController.instance must already exist when Start runs.
 */
using System.Collections;
using UnityEngine;
public class BodyPartController : MonoBehaviour
{
    /// <summary>
    /// Once true, trigger contacts are ignored and Cut_Out returns at once, so a part is cut at
    /// most once.
    /// </summary>
    [HideInInspector] public bool isCutted = false;
    [HideInInspector] public bool isExplorer = false;
    /// <summary>
    /// Sent to PlayerController on every contact report and also picks the cut sound in Get_myClip.
    /// </summary>
    public int ID;

    #region >>>>>>>>>>>>>>>>>> CutController SYSTEM <<<<<<<<<<<<<<
    [Header("Cut - Show")]
    [SerializeField] private GameObject[] objShows;
    [Header("Cut - Show and go to Body_out")]
    [SerializeField] private GameObject[] objShows_out;
    public HingeJoint2D[] myHingeJoints;
    #endregion
    #region >>>>>>>>>>>>>>>>>> ExploreApart SYSTEM <<<<<<<<<<<<<<
    [Header("Explore Apart")]
    [SerializeField] private GameObject Part_Parent;
    [SerializeField] private GameObject[] Gameobject_Show;
    [SerializeField] private SpriteRenderer[] SpriteRenders_Hide;
    [SerializeField] private Collider2D[] Collider_Disable;
    AudioClip myClip;
    /// <summary>
    /// Each child gets this force along a unit direction, so every piece is pushed with the same
    /// magnitude.
    /// </summary>
    [SerializeField] private float Force_Explore_Part_Parent = 200;
    #endregion

    private void Start()
    {
        Get_myClip();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // A part that has already been cut no longer reports contacts.
        if (isCutted) return;
        if (other.tag == "Enemy")
        {
            GameManager.instance.ShowBlood_Created(this.transform.position);
            if (PlayerController.instance.isBlood)
            {
                PlayerController.instance.TouchEnemy(this.ID);
            }
            else
            {
                PlayerController.instance.TouchEnemy_NoBloods(this.ID);
            }
        }
        else if (other.tag == "Arrow")
        {
            if (PlayerController.instance.isBlood)
            {
            }
            else
            {
                // Retagging the arrow stops it from matching any tag check here again, so it is
                // reported only once.
                other.tag = "Untagged";
                PlayerController.instance.TouchArrow_NoBloods(this.ID);
            }
        }
        else if (other.tag == "Enemy_Drag")
        {
            GameManager.instance.ShowBlood_Created(this.transform.position);
            // isGhim latches: the first Enemy_Drag contact sets it below, and later ones only show
            // blood.
            if (PlayerController.instance.isGhim) return;
            if (PlayerController.instance.isBlood)
            {
                // Both hands are cut whichever part was touched.
                PlayerController.instance.cut_Hand_Segway_L();
                PlayerController.instance.cut_Hand_Segway_R();
            }
            else
            {
                PlayerController.instance.TouchEnemy_NoBloods(this.ID);
            }
            PlayerController.instance.isGhim = true;
        }
        else if (other.tag == "Explorer")
        {
            GameManager.instance.ShowBlood_Created(this.transform.position);
            if (PlayerController.instance.isBlood)
            {
                PlayerController.instance.Explorer_BigBang();
            }
            else
            {
                PlayerController.instance.TouchEnemy_NoBloods(this.ID);
            }
        }
    }
    public void Cut_Out()
    {
        if (isCutted) return;
        isCutted = true;
        // The sound is skipped after game over or when the parent is tagged Finish.
        if (!GameManager.instance.isGameOver && this.transform.parent.tag != "Finish") SoundManager.instance.sound(myClip);
        if (this.objShows.Length > 0)
        {
            foreach (GameObject item in this.objShows)
            {
                item.SetActive(true);
            }
        }
        if (this.objShows_out.Length > 0)
        {
            foreach (GameObject item in this.objShows_out)
            {
                item.SetActive(true);
                // These pieces move to Body_out at once, while the part itself follows two seconds
                // later in Get_Out.
                item.transform.parent = PlayerController.instance.Body_out;
            }
        }
        StartCoroutine(Get_Out());

    }
    IEnumerator Get_Out()
    {
        yield return new WaitForSeconds(2);
        // The part is reparented only after the delay, so during those two seconds it keeps its
        // old parent.
        this.transform.parent = PlayerController.instance.Body_out;
    }
    void Get_myClip()
    {
        // Groups IDs onto clip indices, e.g. ID 8 gives Ahh_Clips[4] and ID 10 falls through to
        // Ahh_Clips[0]; the array needs at least six entries.
        if (ID == 0 || ID == 1)
        {
            myClip = PlayerController.instance.Ahh_Clips[5];
        }
        else if (ID == 2 || ID == 5 || ID == 8 || ID == 11)
        {
            myClip = PlayerController.instance.Ahh_Clips[4];
        }
        else if (ID == 3 || ID == 6)
        {
            myClip = PlayerController.instance.Ahh_Clips[3];
        }
        else if (ID == 9 || ID == 12)
        {
            myClip = PlayerController.instance.Ahh_Clips[2];
        }
        else if (ID == 4 || ID == 7)
        {
            myClip = PlayerController.instance.Ahh_Clips[1];
        }
        else
        {
            myClip = PlayerController.instance.Ahh_Clips[0];
        }
    }
    #region >>>> ExploreApart SYSTEM <<<<
    public void Part_Explore()
    {
        if (isExplorer) return;
        isExplorer = true;
        // isExplorer is set before these checks, so a part with no pieces is still marked explored
        // and never retried.
        if (this.Part_Parent == null) return;
        if (this.Part_Parent.transform.childCount == 0) return;

        this.Part_Parent.SetActive(true);
        // After three seconds this part's own Rigidbody2D, if present, turns Static and freezes in
        // place.
        StartCoroutine(Part_Explore_Delay(3f));
        if (this.SpriteRenders_Hide.Length > 0)
        {
            for (int i = 0; i < this.SpriteRenders_Hide.Length; i++)
            {
                this.SpriteRenders_Hide[i].enabled = false;
            }
        }
        if (this.Collider_Disable.Length > 0)
        {
            for (int i = 0; i < this.Collider_Disable.Length; i++)
            {
                this.Collider_Disable[i].enabled = false;
            }
        }
        if (this.Gameobject_Show.Length > 0)
        {
            foreach (GameObject item in this.Gameobject_Show)
            {
                item.SetActive(true);
                item.transform.parent = PlayerController.instance.Body_out;
            }
        }
        Vector3 randomVector = Vector3.zero;
        for (int i = 0; i < this.Part_Parent.transform.childCount; i++)
        {
            // x lies in [-1, 1] and y in [0, 1], so pushes go sideways or upward; e.g. (0.5, 0.5)
            // normalizes to about (0.707, 0.707), times the default 200.
            randomVector = new Vector3(Random.Range(-1, 1f), Random.Range(0, 1f), 0);
            randomVector = Vector3.Normalize(randomVector);
            this.Part_Parent.transform.GetChild(i).GetComponent<Rigidbody2D>().AddForce(randomVector * this.Force_Explore_Part_Parent, ForceMode2D.Force);

        }
    }
    IEnumerator Part_Explore_Delay(float _time)
    {
        yield return new WaitForSeconds(_time);
        if (this.GetComponent<Rigidbody2D>() != null)
        {
            this.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }

    }
    #endregion
}
