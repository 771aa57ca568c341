// Stand-in for the ad plugin's interstitial: no ad service, it only says that an ad would show.
using UnityEngine;

public static class AdmobVNTIS_Interstitial
{
    public static void _showInterstitialImmediately() => Debug.Log("(an interstitial ad would show here)");
}
