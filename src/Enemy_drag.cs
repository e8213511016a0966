/*
 * Grabs the player when a layer-8 collider touches this enemy. Start picks a character number from
 * the Player-tagged object's name, defaulting to 1 when none matches. On contact the matching
 * controller's isGhim flag decides whether the touching body is frozen as Static and a player
 * object is parented to this enemy, so it moves along with it.
 */
using UnityEngine;

public class Enemy_drag : MonoBehaviour
{
    int Char = 1;

    // Use this for initialization
    void Start()
    {
        GetChar_by_Name();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void GetChar_by_Name()
    {
        switch (GameObject.FindWithTag("Player").name)
        {
            case "SegwayGuy":
                Char = 1;
                break;
            case "DadSon":
                Char = 2;
                break;
            case "JiangShi":
                Char = 3;
                break;
            case "WheelChair_Guy":
                Char = 4;
                break;
        }

    print("Enemy Drag; char = " + Char);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Colliders tagged Baby or BikeBody never start a grab.
        if (other.gameObject.layer != 8 || other.tag == "Baby" || other.tag == "BikeBody")
        {
            return;
        }

        // Runs before the isGhim check, so it happens even when no grab follows.
        GameManager.Disable_All_Scripts_On_Child(GameObject.FindWithTag("Player"));

        if (Char == 1)
        {
            // If the controller instance is missing, the check is skipped and the grab goes ahead.
            if (PlayerController.instance != null)
            {
                if (!PlayerController.instance.isGhim)
                {
                    return;
                }
            }

            if (other.GetComponent<Rigidbody2D>() != null)
            {
                other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }


            // Character 1 parents the Player-tagged object; the other characters parent the object
            // tagged Man instead.
            GameObject.FindWithTag("Player").transform.parent = this.transform;
        }

        else if (Char == 2)
        {
            if (PlayerControll_An.instance != null)
            {
                if (!PlayerControll_An.instance.isGhim)
                {
                    return;
                }
            }

            if (other.GetComponent<Rigidbody2D>() != null)
            {
                other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }


            // Same steps as character 1, but gated by PlayerControll_An.instance.isGhim.
            GameObject.FindWithTag("Man").transform.parent = this.transform;
        }

        else if (Char == 3)
        {
            if (JiangShi_Control.instance != null)
            {
                if (!JiangShi_Control.instance.isGhim)
                {
                    return;
                }
            }

            if (other.GetComponent<Rigidbody2D>() != null)
            {
                other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }


            GameObject.FindWithTag("Man").transform.parent = this.transform;
        }

        else if (Char == 4)
        {
            if (WheelChair_Control.instance != null)
            {
                if (!WheelChair_Control.instance.isGhim)
                {
                    return;
                }
            }

            if (other.GetComponent<Rigidbody2D>() != null)
            {
                other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            }


            GameObject.FindWithTag("Man").transform.parent = this.transform;
        }

    }
}
