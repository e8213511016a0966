/*
 * Controls a child figure held to the body by a HingeJoint2D and lets it fall free. This happens
 * when a joint breaks, an Enemy, Explorer or Enemy_Drag trigger touches it, or BabyOut is called.
 * After_Break sets isBreak, screams, gives the body mass 5 and gravity, and moves it and its
 * direct children to layer 0. Three seconds later it plays the player's clip 6. One second after
 * that it releases the hinge and spring joints of the player's bodyList[12] and moves that part to
 * layer 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Son_Controll : MonoBehaviour
{

    /// <summary>
    /// Random screams pick from this array, so an empty array fails there.
    /// </summary>
    [SerializeField] private AudioClip[] Ahh_Clips;
    bool isBreak;


    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        // isBreak is set by the first break or hit, so later ones do not run After_Break again.
        if (isBreak) return;

        print("SonControl _ Breaked");
        
        After_Break();
    }

    private void After_Break()
    {
        print("SonControll _ after break");
        isBreak = true;
        Sound_Random_Ahh_Clips();
        StartCoroutine(Delay_After_Break(3f));
        
        // The Rigidbody2D gets mass 5 and gravityScale 1 once the figure is released.
        GetComponent<Rigidbody2D>().mass = 5;
        GetComponent<Rigidbody2D>().gravityScale = 1f;

        Baby_ChangeLayer();
    }

    IEnumerator Delay_After_Break(float _timer)
    {
        yield return new WaitForSeconds(_timer);
        this.gameObject.layer = 0;

        if (!GameManager.instance.isGameOver)
        {
            // No scream plays once the game is over.
            SoundManager.instance.sound(PlayerControll_An.instance.Ahh_Clips[6]);
        }

        StartCoroutine(Ghe_roi());
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // A tire contact screams on every hit, before or after the break.
        if (col.gameObject.tag == "tire")
        {
            Sound_Random_Ahh_Clips();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isBreak) return;

        if (other.tag == "Enemy" || other.tag == "Explorer" || other.tag == "Enemy_Drag")
        {
            print("son die");
            // The hinge is released directly because a trigger hit does not break the joint.
            GetComponent<HingeJoint2D>().enabled = false;

            After_Break();
        }
    }

    void Sound_Random_Ahh_Clips()
    {
        int random_id = Random.Range(0, Ahh_Clips.Length);
        SoundManager.instance.sound(Ahh_Clips[random_id]);
    }

    public void BabyOut()
    {
        GetComponent<HingeJoint2D>().enabled = false;
        After_Break();
    }

    private void Baby_ChangeLayer()
    {
        this.gameObject.layer = 0;

        // Enumerating a Transform visits only direct children, so grandchildren keep their layers.
        foreach (Transform tran in transform)
        {
            tran.gameObject.layer = 0;
        }
    }

    public IEnumerator Ghe_roi()
    {
        yield return new WaitForSeconds(1f);

        // The timing is four seconds after the break in total, counting the three-second delay and
        // this one-second wait.
        PlayerControll_An.instance.bodyList[12].myHingeJoints[0].enabled =false;
        PlayerControll_An.instance.bodyList[12].mySpringJoints[0].enabled =false;
        PlayerControll_An.instance.bodyList[12].gameObject.layer = 0;       
        foreach (Transform _tran in PlayerControll_An.instance.bodyList[12].transform)
        {
            _tran.gameObject.layer = 0;
        }
    }
}
