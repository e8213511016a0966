using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the object it sits on, the camera, by small offsets for a short time, then puts it back.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    public static ShakeCamera instance { get; set; }

    [Header("Shake")]
    [SerializeField] private float shake_Time = 0.3f;
    [SerializeField] private float shake_Amount = 0.2f;

    private void Awake()
    {
        instance = this;
    }

    public void DoShake()
    {
        StartCoroutine(Shake());
    }

    IEnumerator Shake()
    {
        Vector3 pos_old = transform.localPosition;
        float timer = 0;
        while (timer < shake_Time)
        {
            transform.localPosition = pos_old + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shake_Amount;
            timer += Time.deltaTime;
            yield return null;
        }
        transform.localPosition = pos_old;
    }
}
