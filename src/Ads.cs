/*
 * Holds one interstitial ad unit: Awake creates it and keeps the first Ads as adsInstance, Start
 * loads it, and ShowInterstitial shows it only once it is loaded.
 */
using UnityEngine;

public class Ads : MonoBehaviour
{
    public static Ads adsInstance;

    private AdUnit interstitial;

    void Awake()
    {
        if (adsInstance == null)
            adsInstance = this;
        interstitial = new AdUnit("interstitial");
    }

    void Start()
    {
        RequestInterstitial();
    }

    public void RequestInterstitial()
    {
        interstitial.Load();
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
            interstitial.Show();
    }
}
