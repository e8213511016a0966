/*
 * Scrolls the main camera in a fixed direction while a Player-tagged collider stays inside this
 * trigger. Go_X and Go_Y, each from -1 to 1, are scaled by Move_Speed of 10 units per second. The
 * scroll runs in FixedUpdate, where Time.deltaTime returns the fixed timestep.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    private Transform CamTrans;

    [Header("Move Direction")]
    [Range(-1f, 1f)]
    [SerializeField]
    private float Go_X;
    [Range(-1f, 1f)]
    [SerializeField]
    private float Go_Y;

    private bool isGo;
    private float Move_Speed = 10;

    void Start()
    {
        CamTrans = Camera.main.transform;
    }

    private void FixedUpdate()
    {
        OnUpdate_MoveCamera();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            print("go camera go");
            isGo = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            print("Stop camera");
            isGo = false;
        }
    }

    void OnUpdate_MoveCamera()
    {
        if (!isGo)
        {
            return;
        }
        Vector3 pos = CamTrans.position;
        // Example: Go_X 0.5 moves the camera 5 units per second to the right.
        pos.x += Go_X * Move_Speed * Time.deltaTime;
        pos.y += Go_Y * Move_Speed * Time.deltaTime;

        CamTrans.position = pos;
    }
}
