using UnityEngine;

/// <summary>
/// Values fixed for the whole game. Anti_Crack_Bundle is the genuine build's bundle identifier,
/// which the controllers compare with Application.identifier.
/// </summary>
public class Constants
{
    public const string Anti_Crack_Bundle = "com.ragdollwheels.game";
}
