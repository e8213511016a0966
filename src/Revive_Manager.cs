using UnityEngine;

/// <summary>
/// Game over passes through here; no revive is offered, so it goes on to the game-over panel.
/// </summary>
public class Revive_Manager : MonoBehaviour
{
    public static Revive_Manager instance { get; set; }

    private void Awake()
    {
        instance = this;
    }

    public void GameOver()
    {
        GameManager.instance.Gameover_No_Revive();
    }
}
