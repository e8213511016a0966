/*
 * Runs a set of scene changes when a collider with the matching layer or tag enters the trigger,
 * or leaves it if isTriggerExit is set. Go applies them in a fixed order: objects, sprite
 * renderers, audio sources, an animator clip, camera shake, a delayed hinge switch, colliders,
 * then new rigidbodies with mass and gravity. isTouch_one_time limits this to the first matching
 * contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Multi_Trigger : MonoBehaviour {

    [Header("Trigger Enter or Exit ?")]
    [SerializeField] bool isTriggerExit;
    [SerializeField] bool isTouch_one_time;
    bool isTouched;

    [Header("Collider Tag or Layer")]
    [SerializeField] int Layer_Collider = 8;
    [SerializeField] string strTag_Collider;

    [Header("Show Hide obj When Trigger")]
    [SerializeField] GameObject[] Obj_hide;
    [SerializeField] GameObject[] Obj_show;

    [Header("Show Hide SpriteRenderer")]
    [SerializeField] SpriteRenderer[] Spr_Hide;
    [SerializeField] SpriteRenderer[] Spr_Show;

    [Header("Audio Source When Trigger")]
    [SerializeField] AudioSource[] Aus_Enable;
    [SerializeField] AudioSource[] Aus_Disable;

    [Header("Animator Play When Trigger")]
    [SerializeField] Animator ani_To_Play;
    [SerializeField] string ani_Clip_To_Play;

    [Header("Shake Camera")]
    [SerializeField] bool isShake_Camera;

    [Header("Hinge Enable Disable")]
    [SerializeField] HingeJoint2D[] myHingeJoints;
    [SerializeField] float myHingeJoint_Timer;
    [SerializeField] bool isHingeEnable;

    [Header("Collider Enable + Disable")]
    [SerializeField] Collider2D[] ColliderShow;
    [SerializeField] Collider2D[] ColliderHide;

    [Header("Add Rigidbody")]
    [SerializeField] GameObject[] obj_Add_Rigid;
    [SerializeField] float[] Rigid_Mass;
    [SerializeField] float[] Rigid_Gravity;


    void OnTriggerEnter2D(Collider2D other)
    {
        if(isTriggerExit)
        {
            return;
        }

        if (other.gameObject.layer == Layer_Collider ||
            other.tag == strTag_Collider)
        {
            Go();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!isTriggerExit)
        {
            return;
        }

        if (other.gameObject.layer == Layer_Collider ||
            other.tag == strTag_Collider)
        {
            Go();
        }
    }

    void Go()
    {
        // isTouched is set only when one-time mode is on, and nothing here resets it.
        if(isTouch_one_time)
        {
            if (!isTouched)
            {
                isTouched = true;
            }
            else
            {
                return;
            }
        }

        // Hiding runs before showing, so an object listed in both arrays ends up active.
        if (Obj_hide.Length > 0)
        {
            foreach (GameObject item in Obj_hide)
            {
                item.SetActive(false);
            }
        }
        if (Obj_show.Length > 0)
        {
            foreach (GameObject item in Obj_show)
            {
                item.SetActive(true);
            }
        }

        if (Spr_Hide.Length > 0)
        {
            foreach (SpriteRenderer item in Spr_Hide)
            {
                item.enabled = false;
            }
        }
        if (Spr_Show.Length > 0)
        {
            foreach (SpriteRenderer item in Spr_Show)
            {
                item.enabled = true;
            }
        }

        // This switches the AudioSource components on or off; it does not call Play.
        if (Aus_Enable.Length > 0)
        {
            foreach (AudioSource item in Aus_Enable)
            {
                item.enabled = true;
            }
        }
        if (Aus_Disable.Length > 0)
        {
            foreach (AudioSource item in Aus_Disable)
            {
                item.enabled = false;
            }
        }

        if (ani_To_Play != null)
        {
            ani_To_Play.Play(ani_Clip_To_Play);
        }

        if (isShake_Camera)
        {
            // Calls the shared ShakeCamera.instance.
            ShakeCamera.instance.DoShake();
        }

        if (myHingeJoints.Length > 0)
        {
            // Each Go starts its own coroutine, so repeated triggers schedule repeated switches.
            StartCoroutine(HingeEnable(isHingeEnable, myHingeJoint_Timer));
        }

        if (ColliderShow.Length > 0)
        {
            foreach (Collider2D item in ColliderShow)
            {
                item.enabled = true;
            }
        }

        if (ColliderHide.Length > 0)
        {
            foreach (Collider2D item in ColliderHide)
            {
                item.enabled = false;
            }
        }

        // The first loop adds any missing bodies. The second checks again, then sets mass and
        // gravity by index, so Rigid_Mass and Rigid_Gravity need at least as many entries as
        // obj_Add_Rigid.
        if (obj_Add_Rigid.Length > 0)
        {
            foreach (GameObject item in obj_Add_Rigid)
            {
                if (item.GetComponent<Rigidbody2D>() == null)
                {
                    item.AddComponent<Rigidbody2D>();
                }
            }

            for (int i = 0; i < obj_Add_Rigid.Length; i++)
            {
                if (obj_Add_Rigid[i].GetComponent<Rigidbody2D>() == null)
                {
                    obj_Add_Rigid[i].AddComponent<Rigidbody2D>();
                }

                obj_Add_Rigid[i].GetComponent<Rigidbody2D>().mass = Rigid_Mass[i];
                obj_Add_Rigid[i].GetComponent<Rigidbody2D>().gravityScale = Rigid_Gravity[i];
            }
        }
    }

    /// <summary>
    /// Waits _timer seconds, then sets every listed joint's enabled state to _enable.
    /// </summary>
    IEnumerator HingeEnable(bool _enable, float _timer)
    {
        yield return new WaitForSeconds(_timer);
        foreach (HingeJoint2D item in myHingeJoints)
        {
            item.enabled = _enable;
        }
    }
}
