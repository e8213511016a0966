/*
 * Tracks contact with objects on layer 9 and plays a landing sound whose volume follows impact
 * speed. Leaving the ground starts an air timer. A collision harder than the threshold flags the
 * sound, and Update plays it only if the air time was over 0.8 s, then resets the timer and both
 * flags.
 */
using UnityEngine;

public class CheckForGround : MonoBehaviour
{
    public bool isOnGround;

    /// <summary>
    /// Only impacts faster than this can play the sound.
    /// </summary>
    [SerializeField] float relativeVelocity_Sound = 8.0f;
    float vol;
    bool isSoundTouch_enable;
    bool isSoundTouch_Count_enable;
    float time_sound_touch_delay = 0.8f;
    float time_sound_touch_timer;

    void Start ()
    {

    }
    void Update()
    {
        OnUpdate_PlaySound();
    }

    void OnUpdate_PlaySound()
    {
        if (isSoundTouch_Count_enable)
        {
            time_sound_touch_timer += Time.deltaTime;
        }
        if (isSoundTouch_enable)
        {
            if (time_sound_touch_timer > time_sound_touch_delay)
            {
                // An impact speed of 12 gives vol 0.6. Speeds of 20 or more play at full volume.
                GetComponent<AudioSource>().volume = Mathf.Clamp(vol, 0.0f, 1.0f);
                GetComponent<AudioSource>().Play();
            }

            // The reset happens whether or not the sound played, so a hard landing after a short
            // hop resets the timer silently.
            time_sound_touch_timer = 0.0f;
            isSoundTouch_enable = false;
            isSoundTouch_Count_enable = false;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer == 9)
        {
            isOnGround = true;

            if (other.relativeVelocity.magnitude > relativeVelocity_Sound)
            {
                vol = other.relativeVelocity.magnitude / 20.0f;
                isSoundTouch_enable = true;
            }
            else
            {
                // A soft landing ends the air time too, so the next take-off is timed afresh.
                time_sound_touch_timer = 0.0f;
                isSoundTouch_Count_enable = false;
            }
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.layer == 9)
        {
            // Keeps the flag true while contact lasts, even after another layer-9 contact exits
            // and clears it.
            isOnGround = true;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.layer == 9)
        {
            isOnGround = false;

            // Leaving the ground starts counting air time in Update.
            isSoundTouch_Count_enable = true;
        }
    }

    public bool isOnGroundCheck()
    {
        return isOnGround;
    }
}
