using UnityEngine;

/// <summary>
/// Values carried from the menu into a level scene.
/// </summary>
public class GlobalValue
{
    // 1 until a level is chosen, as a world's saved highest level is 1 by default.
    public static int worldPlaying = 1;
    public static int levelPlaying = 1;

    public static bool isBlood;
}
