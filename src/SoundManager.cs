using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays sound effects one at a time on request. Each named method passes its inspector-assigned
/// clip to sound(). sound() plays the clip with PlayOneShot on this object's AudioSource, so
/// overlapping effects do not cut each other off. Onclick_Mute works on a different AudioSource,
/// the one on the first child, so muting leaves one-shot effects here playing. The instance is set
/// in Awake and used by GoToScene, MenuManager, MenuSelectManager and others.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance { get; set; }
    public AudioSource AuSource;
    /// <summary>
    /// Each clip is played only through its matching method below, so adding a sound means adding
    /// both a field and a method.
    /// </summary>
    [SerializeField]
    private AudioClip hitBlue;
    [SerializeField]
    private AudioClip hitBoom;
    [SerializeField]
    private AudioClip button;
    [SerializeField]
    private AudioClip jump;
    [SerializeField]
    private AudioClip squish;
    [SerializeField]
    private AudioClip newRecord;
    [SerializeField]
    private AudioClip touch;
    [SerializeField]
    private AudioClip newScene;
    [SerializeField]
    private AudioClip purchase;
    [SerializeField]
    private AudioClip NotEnoughCoin;
    [SerializeField]
    private AudioClip collect;
    [SerializeField]
    private AudioClip click;
    [SerializeField]
    private AudioClip Buy;
    [SerializeField]
    private AudioClip lose;

    [SerializeField]
    private AudioClip tach;
    [SerializeField]
    private AudioClip broken;
    [SerializeField]
    private AudioClip coin;
    [SerializeField]
    private AudioClip PingPing;

    [SerializeField]
    private AudioClip Victory;
    [SerializeField]
    private AudioClip Arrow_Fly;
    [SerializeField]
    private AudioClip Arrow_Hit_Player;
    [SerializeField]
    private AudioClip Arrow_Hit_Ground;

    [SerializeField]
    private AudioClip ButtonDoubleClick;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Public so callers can play any clip through the same source, not just the listed ones.
    /// </summary>
    public void sound(AudioClip _clip)
    {
        GetComponent<AudioSource>().PlayOneShot(_clip);
    }
    public void soundHitBlue()
    {
        sound(hitBlue);
    }
    public void soundHitBoom()
    {
        sound(hitBoom);
    }
    public void soundButton()
    {
        sound(button);
    }
    public void soundJump()
    {
        sound(jump);
    }
    public void soundSquish()
    {
        sound(squish);
    }
    public void newScore()
    {
        sound(newRecord);
    }
    public void soundTouch()
    {
        sound(touch);
    }
    public void soundNewScene()
    {
        sound(newScene);
    }
    public void soundPurchase()
    {
        sound(purchase);
    }
    public void soundNotEnoughCoin()
    {
        sound(NotEnoughCoin);
    }
    public void soundCollect()
    {
        sound(collect);
    }
    public void soundClick()
    {
        sound(click);
    }
    public void soundBuy()
    {
        sound(Buy);
    }
    public void soundLose()
    {
        sound(lose);
    }
    public void soundTach()
    {
        sound(tach);
    }
    public void soundBroken()
    {
        sound(broken);
    }
    public void soundCoin()
    {
        sound(coin);
    }
    public void soundPingPing()
    {
        sound(PingPing);
    }
    public void soundVictory()
    {
        sound(Victory);
    }
    public void soundArrow_Fly()
    {
        sound(Arrow_Fly);
    }
    public void soundArrow_Hit_Player()
    {
        sound(Arrow_Hit_Player);
    }
    public void soundArrow_Hit_Ground()
    {
        sound(Arrow_Hit_Ground);
    }

    public void Onclick_Mute(bool _isMute)
    {
        // Passing true disables the child's AudioSource, and passing false enables it again; this
        // requires at least one child.
        transform.GetChild(0).GetComponent<AudioSource>().enabled = !_isMute;
    }

    public void soundButtonDouble_Click()
    {
        sound(ButtonDoubleClick);
    }
}
