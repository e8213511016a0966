/*
 * Flips two groups of objects into opposite states: first after one second, then again and again.
 * Objects in objShow are active when the status is true, and objects in objHide when it is false.
 * With two or more interval entries, each wait is random between the first two; with one entry, it
 * is fixed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Multi_Flip_Flop : MonoBehaviour
{
    [Header("Flip flop GameObject")]
    [SerializeField]
    private GameObject[] objShow;
    [SerializeField]
    private GameObject[] objHide;
    [SerializeField]
    private float[] obj_flipflop_time;
    private float flipflop_time;
    private bool obj_flipflop_status;
    void Start()
    {
        StartCoroutine(obj_flipflop(1f));
    }

    IEnumerator obj_flipflop(float _time)
    {
        yield return new WaitForSeconds(_time);
        // The status starts false, so the first flip shows objShow and hides objHide.
        obj_flipflop_status = !obj_flipflop_status;
        if (objShow.Length > 0)
        {
            foreach (GameObject _objShow in objShow)
            {
                _objShow.SetActive(obj_flipflop_status);
            }
        }
        if (objHide.Length > 0)
        {
            foreach (GameObject _objHide in objHide)
            {
                _objHide.SetActive(!obj_flipflop_status);
            }
        }
        if (obj_flipflop_time.Length >= 2)
        {
            // For float arguments Random.Range includes both ends: [1, 3] gives a wait from 1 to 3
            // s.
            flipflop_time = Random.Range(obj_flipflop_time[0], obj_flipflop_time[1]);
        }
        else
        {
            flipflop_time = obj_flipflop_time[0];
        }
        // Each run starts the next one and then ends, so only one runs at a time.
        StartCoroutine(obj_flipflop(flipflop_time));
    }
}
