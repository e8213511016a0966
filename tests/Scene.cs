/*
 * Base for every test class. Its constructor resets the engine host, PlayerPrefs and the
 * GlobalValue statics, sends console output to a per-test log, and builds the managers a level
 * uses, with named panels, a camera and a layer 9 ground. The static helpers make objects, add
 * components with private fields set by name, make tagged hit colliders and named clips, and send
 * engine messages by name. The assembly attribute turns off parallel runs because every test
 * shares one engine host and the same static values.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with a level's managers built as a level scene builds
/// them. GameManager is kept from starting: the genuine-build check would remove it.
/// </summary>
public abstract class Scene
{
    /// <summary>
    /// Receives all console output; tests search it for the ad marker, and a new writer per test
    /// keeps logs apart.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();
    protected readonly GameManager game;
    protected readonly MenuManager menu;
    protected readonly SoundManager sound;
    protected readonly CameraFollow1 follow;
    protected readonly GameObject panelPause, panelVictory, panelUI, ground;

    protected Scene()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        GlobalValue.isBlood = false;
        GlobalValue.worldPlaying = GlobalValue.levelPlaying = 1;
        System.Console.SetOut(log);

        game = Make("GameManager").AddComponent<GameManager>();
        game.enabled = false;
        // The blood prefabs are loaded from Resources so ShowBlood_Created has objects to clone.
        Host.Set(game, "blood_create_prefabs", Resources.Load("Blood_Create"));
        Host.Set(game, "bloodFx_impact_col", Resources.Load("BloodFx_impact_col"));
        Object.Instantiate(Resources.Load("AdsControl"));
        Make("GoToScene").AddComponent<GoToScene>();
        Make("Revive_Manager").AddComponent<Revive_Manager>();
        GameObject soundObj = Make("SoundManager");
        soundObj.AddComponent<AudioSource>();
        Make("Music", soundObj).AddComponent<AudioSource>();
        sound = soundObj.AddComponent<SoundManager>();

        menu = Make("MenuManager").AddComponent<MenuManager>();
        // Each panel gets its starting state and is assigned to the MenuManager field of the same
        // name.
        panelVictory = Panel(menu, "Panel_Victory", false);
        Host.Set(menu, "ani_Panel_Victory", panelVictory.AddComponent<Animator>());
        panelUI = Panel(menu, "Panel_UI", true);
        Panel(menu, "Panel_Control", true);
        panelPause = Panel(menu, "Panel_Pause", false);

        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<ShakeCamera>();
        follow = cam.AddComponent<CameraFollow1>();
        // The camera follows an empty Start Point object.
        follow.target = Make("Start Point").transform;
        ground = Make("Ground", null, 9);
    }

    static GameObject Panel(MenuManager menu, string name, bool active)
    {
        GameObject panel = Make(name);
        panel.SetActive(active);
        Host.Set(menu, name, panel);
        return panel;
    }

    public static GameObject Make(string name, GameObject parent = null, int layer = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { layer = layer, tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        // Reads name then value in pairs, so fields must have an even length or the last read runs
        // past the end.
        for (int i = 0; i < fields.Length; i += 2) Host.Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    public static Collider2D Hit(string tag, int layer = 0)
    {
        // The object's name and tag are both the given tag, so checks by name or by tag see the
        // same string.
        return Make(tag, null, layer, tag).AddComponent<Collider2D>();
    }

    public static AudioClip[] Clips(int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = "clip" + i };
        return clips;
    }

    public static void Send(Component target, string message, object value = null)
    {
        target.gameObject.SendMessage(message, value);
    }

    public static void Land(Component on, GameObject ground, float speed)
    {
        // A collision from the ground with relative velocity (0, speed); a negative speed means
        // moving down.
        Send(on, "OnCollisionEnter2D", new Collision2D(ground, new Vector2(0, speed)));
    }
}
