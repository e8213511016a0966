using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes the object it sits on, the camera, by small offsets about wherever it is for a short time,
/// then takes them back, so overlapping shakes and a running follow leave it where it would be.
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
        Vector3 shake_Offset = Vector3.zero;
        float timer = 0;
        while (timer < shake_Time)
        {
            Vector3 next = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shake_Amount;
            transform.localPosition += next - shake_Offset;
            shake_Offset = next;
            timer += Time.deltaTime;
            yield return null;
        }
        transform.localPosition -= shake_Offset;
    }
}
