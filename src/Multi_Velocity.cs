/*
 * Every 0.05 s, compares TargetPos with where it was at the previous check to tell up from down
 * and left from right. On a change in either direction it calls Go, which sets obj_hide and
 * obj_show from checkUp when isUp is set and from checkLeft when isLeft is set. With both set, the
 * left part runs second, so objects follow checkLeft.
 */
using UnityEngine;

public class Multi_Velocity : MonoBehaviour {

    [SerializeField] bool isLeft;

    float Time_to_Check = 0.05f;
    float Time_to_Check_timer;

    bool checkUp;
    bool checkLeft;

    [SerializeField] Transform TargetPos;
    Vector3 myPos;

    [Header("Show Hide obj When Up or Down")]
    [SerializeField] GameObject[] obj_hide;
    [SerializeField] GameObject[] obj_show;

    [Header("Is Up or Down")]
    [SerializeField] bool isUp = true;

    void Start ()
    {
        // TargetPos must be assigned, since this first reading and every check use it.
        myPos = TargetPos.position;
    }
	
	void Update ()
    {
        OnUpdate_Check_Up_left();
    }

    void OnUpdate_Check_Up_left()
    {
        Time_to_Check_timer += Time.deltaTime;
        // At 60 frames per second, a check runs roughly every third frame.
        if (Time_to_Check_timer < Time_to_Check)
        {
            return;
        }
        Time_to_Check_timer = 0;

        // Equal heights leave checkUp as it was, so a target that stops keeps its last state.
        if (myPos.y < TargetPos.position.y)
        {
            if (!checkUp)
            {
                checkUp = true;
                Go();
            }
        }
        else if (myPos.y > TargetPos.position.y)
        {
            if (checkUp)
            {
                checkUp = false;
                Go();
            }
        }

        // checkLeft becomes true when x decreases and false when it increases.
        if (myPos.x < TargetPos.position.x)
        {
            if (checkLeft)
            {
                checkLeft = false;
                Go();
            }
        }
        else if (myPos.x > TargetPos.position.x)
        {
            if (!checkLeft)
            {
                checkLeft = true;
                Go();
            }
        }

        // Updating the reference makes each check compare only the movement since the last one.
        myPos = TargetPos.position;
    }

    void Go()
    {
        if (isUp)
        {
            if (obj_hide.Length > 0)
            {
                foreach (GameObject item in obj_hide)
                {
                    item.SetActive(!checkUp);
                }
            }
            if (obj_show.Length > 0)
            {
                foreach (GameObject item in obj_show)
                {
                    item.SetActive(checkUp);
                }
            }
        }

        if (isLeft)
        {
            if (obj_hide.Length > 0)
            {
                foreach (GameObject item in obj_hide)
                {
                    item.SetActive(!checkLeft);
                }
            }
            if (obj_show.Length > 0)
            {
                foreach (GameObject item in obj_show)
                {
                    item.SetActive(checkLeft);
                }
            }
        }
    }
}
