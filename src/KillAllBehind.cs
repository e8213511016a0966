/*
 * Destroys just the object whose collider entered, not its root.
 */
using UnityEngine;

public class KillAllBehind : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject != null)
        {
            Destroy(other.gameObject);

        }
    }
}
