/*
 * Fires a set of delayed actions when a layer-8 collider enters: playing an animation state,
 * pushing the Player-tagged body, enabling a sound, showing and hiding objects, and adding or
 * removing Rigidbody2D components, each after its own delay in a coroutine. The push and sound
 * coroutines read isTriggerEnable when they wake, so leaving before they fire cancels them; the
 * other actions run regardless. Every enter starts a fresh set of coroutines, so repeated entries
 * repeat the actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Delay_Trigger : MonoBehaviour
{
    [Header("Delay Play Animation")]
    [SerializeField] private Animator Ani_To_Play;
    [SerializeField] private string ani_Clip_To_Play;
    [SerializeField] private float ani_delay_time;

    [Header("Delay Force Push")]
    [SerializeField] private Vector3 Direct_To_Push;
    [SerializeField] private float Force_To_Push;
    [SerializeField] private float Force_delay_time;

    [Header("Delay Play Sound")]
    [SerializeField] private AudioSource Au_To_Play;
    [SerializeField] private float Au_delay_time;


    [Header("Delay Show Hide Gameobject")]
    [SerializeField] private GameObject[] obj_Show;
    [SerializeField] private GameObject[] obj_Hide;
    [SerializeField] private float obj_Show_Hide_delay_time;

    [Header("Delay add or remove Rigidbody2D")]
    [SerializeField] private GameObject[] obj_add_Rig;
    [SerializeField] private GameObject[] obj_Remove_Rig;
    [SerializeField] private float Rig_add_remove_delay_time;


    private int TriggerCount;
    /// <summary>
    /// Set true on each enter and false only once TriggerCount drops to zero.
    /// </summary>
    private bool isTriggerEnable = true;



    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8)
        {
            TriggerCount++;

            isTriggerEnable = true;

            if (Ani_To_Play != null)
            {
                StartCoroutine(Delay_Animaton(ani_delay_time));
            }

            // A Force_To_Push of 0 skips the push entirely.
            if (Force_To_Push != 0)
            {
                StartCoroutine(Delay_Push(Force_delay_time));

            }


            if (Au_To_Play != null)
            {
                StartCoroutine(Delay_Sound(Au_delay_time));
            }

            StartCoroutine(Delay_Show_Hide_obj(obj_Show_Hide_delay_time));

            StartCoroutine(Delay_Add_Remove_Rigidbody2D(Rig_add_remove_delay_time));


        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 8)
        {
            TriggerCount--;
            // Other layer-8 colliders are still inside, so delayed actions stay allowed.
            if (TriggerCount > 0)
            { return; }

            isTriggerEnable = false;

            if (Au_To_Play != null)
            {
                // Disabling the AudioSource stops a sound that Delay_Sound enabled earlier.
                Au_To_Play.enabled = false;
            }
        }
    }

    IEnumerator Delay_Animaton(float _timer)
    {
        yield return new WaitForSeconds(_timer);
        Ani_To_Play.Play(ani_Clip_To_Play);
    }


    IEnumerator Delay_Push(float _timer)
    {
        yield return new WaitForSeconds(_timer);

        if (isTriggerEnable)
        {
            // The direction is normalized so the force magnitude equals Force_To_Push;
            // ForceMode2D.Force applies it once rather than over time.
            GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>().AddForce(Direct_To_Push.normalized * Force_To_Push, ForceMode2D.Force);
        }
    }

    IEnumerator Delay_Sound(float _timer)
    {
        yield return new WaitForSeconds(_timer);
        if (isTriggerEnable)
        {
            Au_To_Play.enabled = true;
        }
    }

    IEnumerator Delay_Show_Hide_obj(float _timer)
    {
        // Shows run before hides, so an object in both lists ends hidden.
        yield return new WaitForSeconds(_timer);

        if (obj_Show.Length > 0)
        {
            foreach (GameObject obj in obj_Show)
            {
                obj.SetActive(true);
            }
        }

        if (obj_Hide.Length > 0)
        {
            foreach (GameObject obj in obj_Hide)
            {
                obj.SetActive(false);
            }
        }
    }


    IEnumerator Delay_Add_Remove_Rigidbody2D(float _timer)
    {
        // Runs after its delay whether or not the collider has left.
        yield return new WaitForSeconds(_timer);

        if (obj_add_Rig.Length > 0)
        {
            foreach (GameObject obj in obj_add_Rig)
            {
                obj.AddComponent<Rigidbody2D>();
            }
        }

        if (obj_Remove_Rig.Length > 0)
        {
            foreach (GameObject obj in obj_Remove_Rig)
            {
                Destroy(obj.GetComponent<Rigidbody2D>());
            }
        }
    }

}
