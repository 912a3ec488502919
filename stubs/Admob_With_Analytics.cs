// Stand-in for the game's AdMob wrapper, an ad service: an interstitial request is printed.
using UnityEngine;

public class Admob_With_Analytics : MonoBehaviour
{
    public static Admob_With_Analytics instance;

    void Awake()
    {
        instance = this;
    }

    public void RequestInterstitial() => Debug.Log("AdMob: interstitial requested");
}
