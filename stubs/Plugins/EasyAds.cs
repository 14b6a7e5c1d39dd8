// Stand-in for the EasyAds ad plugin (an ad service, not rebuilt): it shows no ad and prints one
// line for each call. Compiled into the game's assembly, as Unity compiles plugin scripts.
using UnityEngine;

public class EasyAds : MonoBehaviour
{
    public void ShowBanner()
    {
        Host.Print("ad: banner shown");
    }

    public void HideBanner()
    {
        Host.Print("ad: banner hidden");
    }

    public void ShowInterstitialAd()
    {
        Host.Print("ad: interstitial shown");
    }
}
