/*
 * Watches a target transform and fires once when it leaves a corner limit. With Pos_up_left set,
 * it fires when the target goes left of or above that point. Only when Pos_up_left is null does
 * Pos_right_down apply, firing to the right or below. Firing hides and shows objects and switches
 * colliders, and isGo then stops further checks.
 */
using UnityEngine;

public class Multi_Meter : MonoBehaviour {

    bool isGo;

    [Header("Pos Upleft + RightDown + Target")]
    [SerializeField] Transform Pos_up_left;
    [SerializeField] Transform Pos_right_down;
    [SerializeField] Transform Pos_target;

    [Header("Show Hide obj When Out of Pos")]
    [SerializeField] GameObject[] Obj_hide;
    [SerializeField] GameObject[] Obj_show;

    [Header("Collider Enable + Disable")]
    [SerializeField] Collider2D[] ColliderShow;
    [SerializeField] Collider2D[] ColliderHide;


    void Start () {

        if (Pos_target == null)
        {
            // With no target set, the object watches itself.
            Pos_target = transform;
        }
		
	}
	
	void FixedUpdate () {

        if(isGo)
        {
            return;
        }

        // Only one corner is tested. When Pos_up_left is set, Pos_right_down is ignored.
        if (Pos_up_left != null)
        {
            if (Pos_target.position.x < Pos_up_left.position.x ||
                Pos_target.position.y > Pos_up_left.position.y)
            {
                Go();
            }
        }
        else if (Pos_right_down != null)
        {
            if (Pos_target.position.x > Pos_right_down.position.x ||
                Pos_target.position.y < Pos_right_down.position.y)
            {
                Go();
            }
        }
	}

    void Go()
    {
        isGo = true;

        // Hiding runs before showing, so an object listed in both arrays ends up active.
        if (Obj_hide.Length > 0)
        {
            foreach (GameObject item in Obj_hide)
            {
                item.SetActive(false);
            }
        }
        if (Obj_show.Length > 0)
        {
            foreach (GameObject item in Obj_show)
            {
                item.SetActive(true);
            }
        }

        if (ColliderShow.Length > 0)
        {
            foreach (Collider2D item in ColliderShow)
            {
                item.enabled = true;
            }
        }

        // Colliders are disabled after enabling, so one listed in both arrays ends up disabled.
        if (ColliderHide.Length > 0)
        {
            foreach (Collider2D item in ColliderHide)
            {
                item.enabled = false;
            }
        }
    }

}
