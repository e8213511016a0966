/*
 * Temporarily changes physics and player settings while layer-8 colliders overlap this trigger.
 * Start records the original gravity scales and the player's Force_Break_When_Grounded. Entering
 * applies the new gravity, force break, parenting and hinge settings, and the originals come back
 * only when the last collider leaves. Start and both trigger callbacks return early when
 * PlayerController.instance is null.
 */
using UnityEngine;

public class Change_Player_Property_Trigger : MonoBehaviour
{
    [Header("Change Force Break")]
    [SerializeField] private float New_Force_Break;
    private float old_Force_Break;


    [Header("Change Gravity")]
    [SerializeField] float[] New_Gravitys;
    [SerializeField] Rigidbody2D[] Rig_To_Change_Grav;
    private float[] Old_Gravitys;


    [Header("Change Player Parent")]
    [SerializeField] bool isParent;
    [SerializeField] Transform Player_Parent;


    [Header("Hinge Stand")]
    [SerializeField] bool isStand_Hinge;


    /// <summary>
    /// Counts layer-8 colliders currently inside, so one leaving while others remain does not
    /// restore anything.
    /// </summary>
    public int triggerCount = 0;


    // Use this for initialization
    void Start()
    {
        if (PlayerController.instance == null)
        { return; }

        // A single empty slot means the Player-tagged object's Rigidbody2D is used.
        if (Rig_To_Change_Grav.Length == 1 && Rig_To_Change_Grav[0] == null)
        {
            Rig_To_Change_Grav[0] = GameObject.FindWithTag("Player").GetComponent<Rigidbody2D>();
        }

        // Sized from New_Gravitys, so Rig_To_Change_Grav needs at least as many entries; index i
        // pairs a body with its new and old gravity.
        Old_Gravitys = new float[New_Gravitys.Length];
        if (New_Gravitys.Length > 0)
        {
            for (int i = 0; i < Old_Gravitys.Length; i++)
            {
                Old_Gravitys[i] = Rig_To_Change_Grav[i].gravityScale;
            }
        }

        if (PlayerController.instance != null)
        {
            // Captured once here, so exit restores this start value rather than whatever was set
            // just before entering.
            old_Force_Break = PlayerController.instance.Force_Break_When_Grounded;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (PlayerController.instance == null)
        { return; }

        if (other.gameObject.layer == 8)
        {
            triggerCount++;

            // Runs for every entering collider, not just the first, reapplying the same values.
            Target_Enter();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (PlayerController.instance == null)
        { return; }

        if (other.gameObject.layer == 8)
        {
            triggerCount--;
            if (triggerCount <= 0)
            {
                Target_Exit();
            }
        }
    }

    private void Target_Enter()
    {
        //change gravity
        if (New_Gravitys.Length > 0)
        {
            for (int i = 0; i < Old_Gravitys.Length; i++)
            {
                Rig_To_Change_Grav[i].gravityScale = New_Gravitys[i];
            }
        }

        //change force break
        if (New_Force_Break != 0)
        {
            // Skipped when New_Force_Break is 0, so 0 means the force break is left unchanged here
            // and on exit.
            PlayerController.instance.Force_Break_When_Grounded = New_Force_Break;
        }

        //set player's Parent
        if (isParent)
        {
            Get_Parent(true);
        }

        //Player's Stand

        if (isStand_Hinge)
        {
            // Enables the second hinge joint of the first body entry; exit disables it again.
            PlayerController.instance.bodyList[0].myHingeJoints[1].enabled = true;
        }
    }

    private void Target_Exit()
    {
        if (New_Gravitys.Length > 0)
        {
            for (int i = 0; i < Old_Gravitys.Length; i++)
            {
                Rig_To_Change_Grav[i].gravityScale = Old_Gravitys[i];
            }
        }

        //change force break
        if (New_Force_Break != 0)
        {
            PlayerController.instance.Force_Break_When_Grounded = old_Force_Break;
        }

        if (isParent)
        {
            Get_Parent(false);
        }

        //Player's Stand

        if (isStand_Hinge)
        {
            if (PlayerController.instance != null)
            {
                PlayerController.instance.bodyList[0].myHingeJoints[1].enabled = false;
            }
        }
    }

    private void Get_Parent(bool _isParent)
    {
        if (_isParent)
        {
            GameObject.FindWithTag("Player").transform.parent = Player_Parent;
        }
        else
        {
            // Null moves the player to the scene root rather than back to any earlier parent.
            GameObject.FindWithTag("Player").transform.parent = null;
        }

    }


}
