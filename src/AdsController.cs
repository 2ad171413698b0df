/*
 * Wraps one Google Mobile Ads interstitial: RequestInterstitial creates and loads it,
 * ShowInterstitial shows it once loaded, and HideIntersterstitial destroys it. The other two calls
 * need RequestInterstitial first, since the field starts null.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdsController : MonoBehaviour
{
    public string AdUnitID;
    private InterstitialAd _interstitial;

    public void RequestInterstitial()
    {
        // Each call replaces the field without destroying the previous ad.
        _interstitial = new InterstitialAd(AdUnitID);
        AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(false).Build();
        _interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        if (_interstitial.IsLoaded())
        {
            _interstitial.Show();
        }
    }

    public void HideIntersterstitial()
    {
        _interstitial.Destroy();
    }
}
