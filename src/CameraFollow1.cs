/*
 * Makes the camera trail a target by lerping it each LateUpdate toward the target position minus
 * two stored offsets. Update_Target switches targets and captures the current camera-to-target
 * gap, so the switch causes no jump. Reset_Camera finds the original target again by name and
 * restores the inspector offsets. On game over, GameManager starts Delay_Disable_Follow, which
 * stops following after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow1 : MonoBehaviour
{
    public static CameraFollow1 instance { get; set; }

    public Transform target;

    [SerializeField]
    private float offset = -7.5f;
    private float offset_old;

    /// <summary>
    /// With -1, the camera aims 1 unit to the right of the target.
    /// </summary>
    private float offsetx = -1;
    private float offsetx_old;

    [SerializeField]
    private float cameraSpeed;
    private string targetName;

    public bool isFollow_Enable = true;


    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        offset_old = offset;
        offsetx_old = offsetx;
        targetName = target.name;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // While disabled the camera holds still, and it re-enables itself on the first frame where
        // isGameOver is false.
        if (!isFollow_Enable)
        {
            if (!GameManager.instance.isGameOver)
            {
                isFollow_Enable = true;
            }
            return;
        }

        // GameManager.Disable_Scripts_On_Child renames objects to "Died", so a renamed target is
        // treated the same as a lost one.
        if (target == null || target.name == "Died")
        {
            print("Reset Camera");
            Reset_Camera();
        }
        Vector3 targetPos = transform.position;
        targetPos.y = target.position.y - offset;
        targetPos.x = target.position.x - offsetx;


        // Frame-rate-based easing: with cameraSpeed 5 at 60 fps, each frame covers about 8% of the
        // remaining gap.
        transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * cameraSpeed);
    }


    public void Update_Target(Transform _trans)
    {
        target = _trans;
        // Keeping the current gap as the new offset leaves the camera where it is at the moment of
        // the switch.
        offset = target.position.y - transform.position.y;
        offsetx = target.position.x - transform.position.x;
    }

    public void Reset_Camera()
    {
        target = GameObject.Find(targetName).transform;
        offset = offset_old;
        offsetx = offsetx_old;
    }

    public IEnumerator Delay_Disable_Follow()
    {
        yield return new WaitForSeconds(2f);
        isFollow_Enable = false;
        Reset_Camera();
    }
}
