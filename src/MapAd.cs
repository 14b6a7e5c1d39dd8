/*
 * Shows a banner and an interstitial ad through the scene's EasyAds component when the map loads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MapAd : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<EasyAds>().ShowBanner();
        FindObjectOfType<EasyAds>().ShowInterstitialAd();
    }


    void Update()
    {
       
    }
}
