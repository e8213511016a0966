/*
 * Moves the hat under JiangShi_Control's Body_out when one of its 2D joints breaks.
 */
using UnityEngine;

public class Hat : MonoBehaviour
{
    bool isBreak;

    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        if (isBreak) return;

        After_Break();
    }

    private void After_Break()
    {
        transform.parent = JiangShi_Control.instance.Body_out;
    }
}
