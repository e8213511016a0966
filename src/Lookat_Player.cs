/*
 * Turns this object toward the PlayerTarget-tagged object while it is within 30 units, and sets
 * isFire_Enable for other code to read.
 */
using UnityEngine;

public class Lookat_Player : MonoBehaviour
{
    [SerializeField]
    private float rotSpeed = 8f;
    [SerializeField]
    private Transform xPos;
    [HideInInspector]
    public bool isFire_Enable;
    private float Dis_Max_To_Player = 30;
    private Transform playerPos;
    private float Dis_To_Player;
    private Vector3 AB, Ax;
    private Quaternion RotxAB;
    void Start()
    {
        playerPos = GameObject.FindWithTag("PlayerTarget").transform;
    }

    void Update()
    {
        OnUpdate_CheckDistance_To_Player();
        OnUpdate_LookAt_Player();
    }

    void OnUpdate_LookAt_Player()
    {
        if (!isFire_Enable)
        {
            return;
        }
        Ax = (xPos.position - transform.position).normalized;
        AB = (playerPos.position - transform.position).normalized;
        // LookRotation points the local z-axis at the player, and the extra 90° yaw turns a side
        // axis toward the player instead. Slerp at rotSpeed × deltaTime makes the turn gradual.
        RotxAB = Quaternion.LookRotation(AB);
        RotxAB *= Quaternion.Euler(0, 90, 0);
        transform.rotation = Quaternion.Slerp(transform.rotation, RotxAB, rotSpeed * Time.deltaTime);
    }

    void OnUpdate_CheckDistance_To_Player()
    {
        // Measured in 3D, so any depth difference on z counts toward the 30-unit limit.
        Dis_To_Player = Vector3.Distance(playerPos.position, transform.position);
        if (Dis_To_Player < Dis_Max_To_Player)
        {
            isFire_Enable = true;
        }
        else
        {
            isFire_Enable = false;
        }
    }

}
