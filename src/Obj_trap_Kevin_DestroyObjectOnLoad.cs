/*
 * Destroys each listed object once its own delay in seconds has passed after Start.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DestroyItem
{
    public GameObject Item_destroy;
    public float Time_destroy;

}

public class Destroy : MonoBehaviour
{
    public List<DestroyItem> Item_Kill;
    void Start()
    {
        foreach (DestroyItem d in Item_Kill)
        {
            Destroy(d.Item_destroy, d.Time_destroy);
        }
    }

}
