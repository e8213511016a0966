/*
 * Works as a level-select button. It locks itself when its level is above the world's saved
 * highest level. When clicked, it records the level and world in GlobalValue and loads the scene
 * named after this GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public int level = 1;
    public int world = 1;
    public GameObject Locked;
    private string levelName;
    private int highestLevel;



    void Start()
    {
        levelName = gameObject.name;
        highestLevel = PlayerPrefs.GetInt("World" + world + "HighestLevel", 1);

        // Example: with highest 3, level 4 is locked and level 3 is playable.
        if (level > highestLevel)
        {
            Locked.SetActive(true);
            GetComponent<Button>().interactable = false;
        }
        else
        {
            Locked.SetActive(false);
        }
    }

    public void OnClick_Loadlevel()
    {
        GlobalValue.levelPlaying = level;
        GlobalValue.worldPlaying = world;

        MenuSelectManager.instance.OnClick_Show_Loading();
        SceneManager.LoadScene(levelName);
    }
}
