// The start: does Unity's part for one run of the game, from the menu into the first level, and
// no more. Scenes are not files here, so each scene's objects are built as its scene file would.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Creates a named object under parent, or at the root when parent is null. Every object below
    /// is made through this, so its name is what GameObject.Find looks up later.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Both AudioSources, one on the SoundManager object and one on its Music child, are in place
    /// before the SoundManager component is added. Each scene build calls this, so the menu and the
    /// level each get their own.
    /// </summary>
    static void Make_SoundManager()
    {
        GameObject sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        Make("Music", sound.transform).AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>();
    }

    /// <summary>
    /// Builds the menu scene. Three panels under the canvas are handed to MenuSelectManager by
    /// field name, and buttons for levels 1 to 3 of world 1 are made under the level-select panel,
    /// each with a Button, a Level and a Locked child.
    /// </summary>
    static void Build_Menu()
    {
        Make_SoundManager();
        GameObject canvas = Make("Canvas");
        MenuSelectManager menu = Make("MenuSelectManager").AddComponent<MenuSelectManager>();
        Host.Set(menu, "Panel_Start", Make("Panel_Start", canvas.transform));
        Host.Set(menu, "Panel_Level_Select", Make("Panel_Level_Select", canvas.transform));
        Host.Set(menu, "Panel_loading", Make("Panel_loading", canvas.transform));
        Object.Instantiate(Resources.Load("AdsControl"));
        for (int i = 1; i <= 3; i++)
        {
            // The panel is found by the name given to Panel_Level_Select above, so the two names
            // must stay equal.
            GameObject button = Make("Level" + i, GameObject.Find("Panel_Level_Select").transform);
            button.AddComponent<Button>();
            Level level = button.AddComponent<Level>();
            level.level = i;
            level.world = 1;
            level.Locked = Make("Locked", button.transform);
        }
    }

    /// <summary>
    /// Builds every scene not named Menu: the managers, a canvas whose victory and pause panels
    /// start inactive, the ground, the player's bike and a camera that follows it.
    /// </summary>
    static void Build_Level()
    {
        Make("GameManager").AddComponent<GameManager>();
        Make("GoToScene").AddComponent<GoToScene>();
        Make("Revive_Manager").AddComponent<Revive_Manager>();
        Make_SoundManager();
        GameObject canvas = Make("Canvas");
        MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
        GameObject victory = Make("Panel_Victory", canvas.transform);
        victory.SetActive(false);
        Host.Set(menu, "Panel_Victory", victory);
        Host.Set(menu, "ani_Panel_Victory", victory.AddComponent<Animator>());
        Host.Set(menu, "Panel_Control", Make("Panel_Control", canvas.transform));
        Host.Set(menu, "Panel_UI", Make("Panel_UI", canvas.transform));
        GameObject pause = Make("Panel_Pause", canvas.transform);
        pause.SetActive(false);
        Host.Set(menu, "Panel_Pause", pause);

        Make("Ground").layer = 9;

        // Tagged Player so that Main finds it with FindWithTag. The bike's own Rigidbody2D becomes
        // bikeBody, while the hinges go on the children, which already carry their Rigidbody2D.
        GameObject bike = Make("Bike");
        bike.tag = "Player";
        bike.transform.position = new Vector3(0, 2, 0);
        bike.AddComponent<AudioSource>();
        GameObject tire = Make("BackTire", bike.transform);
        tire.AddComponent<Rigidbody2D>();
        tire.AddComponent<AudioSource>();
        GameObject pider = Make("Pider", bike.transform);
        pider.AddComponent<Rigidbody2D>();
        BikeController controller = bike.AddComponent<BikeController>();
        controller.myBikeNumber = 1;
        controller.bikeBody = bike.AddComponent<Rigidbody2D>();
        controller.backTire = tire.AddComponent<HingeJoint2D>();
        controller.pider = pider.AddComponent<HingeJoint2D>();
        controller.groundChecker = tire.AddComponent<CheckForGround>();

        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        CameraFollow1 follow = cam.AddComponent<CameraFollow1>();
        follow.target = bike.transform;
        Host.Set(follow, "cameraSpeed", 5f);
        cam.AddComponent<ShakeCamera>();
    }

    /// <summary>
    /// Runs the game from the menu into Level1. Every scene load fires the handler, which picks the
    /// build by scene name.
    /// </summary>
    public static void Main()
    {
        SceneManager.scenesInBuild.Add("Menu");
        SceneManager.scenesInBuild.Add("Level1");
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Debug.Log("== scene " + scene.name + " (build index " + scene.buildIndex + ")");
            if (scene.name == "Menu") Build_Menu();
            else Build_Level();
        };

        // The thirty frames let the menu's behaviours start and run before their state is logged.
        SceneManager.LoadScene("Menu");
        Host.Step(30);
        Debug.Log("MenuSelectManager left in the menu: " + (GameObject.Find("MenuSelectManager") != null)
            + " (the genuine-build check compares '" + Constants.Anti_Crack_Bundle + "' with Application.identifier '" + Application.identifier + "')");
        MenuSelectManager.instance.OnClick_Play();
        Host.Step();
        Debug.Log("Level2 button interactable: " + GameObject.Find("Level2").GetComponent<Button>().interactable);
        // Level 1 is opened from its button, and two frames are stepped before the new scene is
        // checked.
        GameObject.Find("Level1").GetComponent<Level>().OnClick_Loadlevel();
        Host.Step(2);
        Debug.Log("In scene " + SceneManager.GetActiveScene().name + "; GameManager left: " + (GameObject.Find("GameManager") != null));

        BikeController bike = GameObject.FindWithTag("Player").GetComponent<BikeController>();
        // The back tire's components get a collision with Ground by message, as a physics contact
        // would deliver it, before the right arrow is held.
        bike.groundChecker.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Ground"), new Vector2(0, -12)));
        Input.Press(KeyCode.RightArrow);
        // The right arrow is held for 100 frames and then released for 250, and pider's motor
        // speed is logged every 10 and every 50 frames.
        for (int frame = 1; frame <= 100; frame++)
        {
            Host.Step();
            if (frame % 10 == 0) Debug.Log("t=" + Time.time.ToString("0.00") + "s RightArrow held, motor speed " + bike.pider.motor.motorSpeed);
        }
        Input.Release(KeyCode.RightArrow);
        for (int frame = 1; frame <= 250; frame++)
        {
            Host.Step();
            if (frame % 50 == 0) Debug.Log("t=" + Time.time.ToString("0.00") + "s released, motor speed " + bike.pider.motor.motorSpeed);
        }
    }
}
