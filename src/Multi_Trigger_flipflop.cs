/*
 * Keeps two object sets swapped while any layer-8 collider is inside the trigger. Each enter shows
 * Obj_show, hides Obj_hide and raises a count. Each exit lowers the count and reverts only when it
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Multi_Trigger_flipflop : MonoBehaviour {

    int TriggerCount;

    [Header("Show Hide obj When Trigger")]
    [SerializeField] GameObject[] Obj_hide;
    [SerializeField] GameObject[] Obj_show;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 8)
        {
            Go(true);
            TriggerCount += 1;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 8)
        {
            TriggerCount -= 1;
            // Two colliders entering give a count of 2. The first exit leaves 1 and changes
            // nothing; the second brings it to 0 and reverts.
            if (TriggerCount <= 0)
            {
                Go(false);
            }
        }
    }

    void Go(bool _isTrigger)
    {
        if (Obj_hide.Length > 0)
        {
            foreach (GameObject item in Obj_hide)
            {
                item.SetActive(!_isTrigger);
            }
        }
        if (Obj_show.Length > 0)
        {
            foreach (GameObject item in Obj_show)
            {
                item.SetActive(_isTrigger);
            }
        }
    }
}
