// The ad stand-in (not the real ads service, which is not rebuilt): it shows no ad, it only logs
// that one would show.
using UnityEngine;

public class UnityAds : MonoBehaviour
{
    public static UnityAds instance { get; set; }

    private void Awake()
    {
        instance = this;
    }

    public void ShowDefaultAd()
    {
        Debug.Log("UnityAds: an ad would show here");
    }
}
