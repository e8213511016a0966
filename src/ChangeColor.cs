/*
 * Cycles a sprite's color through a color list, stepping once per set interval and wrapping back
 * to the start.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    [SerializeField] SpriteRenderer SprR_To_Change;
    [SerializeField] Color32[] Color_To_Change;
    [SerializeField] float Delta_Time_To_Change;

    int index;
    float timer;

    // Use this for initialization
    void Start()
    {
        index = 0;
    }

    // Update is called once per frame
    void Update()
    {
        OnUpdate_ChangeColor();

    }

    private void OnUpdate_ChangeColor()
    {
        // Zero or one color leaves the sprite untouched.
        if (Color_To_Change.Length <= 1)
        { return; }

        timer += Time.deltaTime;
        if (timer < Delta_Time_To_Change)
        { return; }

        // Resetting to 0 drops any overshoot, and the first color only shows after the first full
        // interval.
        timer = 0;

        SprR_To_Change.color = Color_To_Change[index];
        index++;

        if (index > Color_To_Change.Length - 1)
        {
            index = 0;
        }

    }
}
