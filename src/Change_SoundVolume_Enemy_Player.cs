/*
 * Sets audio volume each frame from the distance between this object and the Player-tagged object,
 * either fading linearly or switching fully on and off.
 */
using UnityEngine;

public class Change_SoundVolume_Enemy_Player : MonoBehaviour
{
    Transform PlayerPos;
    [SerializeField] private AudioSource[] Au_Sources;
    [SerializeField] private bool isTurn_OFF_only;

    private float Distance_To_Player;
    private float MaxDistance = 45;
    private float MinDistance = 8;


    // Use this for initialization
    void Start()
    {
        PlayerPos = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPos == null)
        {
            PlayerPos = GameObject.FindWithTag("Player").transform;
        }

        OnUpdate_ChangeVolume();
    }

    private void OnUpdate_ChangeVolume()
    {
        Distance_To_Player = Vector3.Distance(transform.position, PlayerPos.position);

        // Linear from 1 at MinDistance to 0 at MaxDistance: at 8 units (45-8)/37 = 1, at 26.5
        // units 0.5, at 45 units 0; nearer than 8 gives more than 1, farther than 45 less than 0.
        float volume = (MaxDistance - Distance_To_Player) / (MaxDistance - MinDistance);

        if (!isTurn_OFF_only)
        {
            ChangeVolume(volume);
        }
        else
        {
            TurnOn_Off_volume_Only(volume);
        }
    }


    private void ChangeVolume(float _volume)
    {
        //if no assign Au Source
        if (Au_Sources.Length == 0)
        {
            // With no sources assigned, this object's own AudioSource is faded instead.
            GetComponent<AudioSource>().volume = Mathf.Clamp(_volume, 0, 1);
        }
        else
        {
            foreach (AudioSource Au in Au_Sources)
            {
                Au.volume = Mathf.Clamp(_volume, 0, 1);
            }
        }
    }

    private void TurnOn_Off_volume_Only(float _volume)
    {
        // Uses only this object's AudioSource: full volume anywhere under 45 units, silent beyond,
        // and the volume is written only when it differs.
        if (_volume > 0 && GetComponent<AudioSource>().volume != 1f)
        {
            GetComponent<AudioSource>().volume = 1;
        }
        else if (_volume <= 0 && GetComponent<AudioSource>().volume != 0f)
        {
            GetComponent<AudioSource>().volume = 0;
        }
    }
}
