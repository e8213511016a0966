using UnityEngine;

/// <summary>
/// Destroys the whole hierarchy, from its root, of anything entering the trigger.
/// </summary>
public class killAll : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        print(other.name);
        Destroy(other.transform.root.gameObject);
    }
}
