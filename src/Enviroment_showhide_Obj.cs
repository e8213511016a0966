/*
 * Each physics step, activates child objects within dis_to_hide of the Player-tagged object and
 * deactivates those farther away.
 */
using UnityEngine;

public class Enviroment_showhide_Obj : MonoBehaviour
{
    Transform PlayerTrans;
    [SerializeField] float dis_to_hide = 80;

    // Use this for initialization
    void Start()
    {
        PlayerTrans = GameObject.FindWithTag("Player").transform;
    }

    private void FixedUpdate()
    {
        Show_Hide();
    }

    private void Show_Hide()
    {
        foreach (Transform chilObj in transform)
        {
            float dis = Vector3.Distance(PlayerTrans.position, chilObj.position);

            if (dis < dis_to_hide)
            {
                if (!chilObj.gameObject.activeInHierarchy)
                {
                    chilObj.gameObject.SetActive(true);
                }
            }
            else
            {
                // After game over, the first far child ends the whole pass, so later children,
                // near or far, are left as they are for that step.
                if (GameManager.instance.isGameOver)
                { return; }

                if (chilObj.gameObject.activeInHierarchy)
                {
                    chilObj.gameObject.SetActive(false);
                }
            }

        }
    }

}
