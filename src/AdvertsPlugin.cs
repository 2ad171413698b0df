using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdvertsPlugin : MonoBehaviour
{
    private const string AdCounterKey = "AdCounterKey";
    public string InterstitialGooglePlayAdUnitID;
    public string InterstitialAppStoreAdUnitID;

    private InterstitialAd interstitial;

    void Start()
    {
        RequestInterstitial();

        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        if(level == 2 || level == 3)
        {
            GameInfo.AdCounter++;

            if ((GameInfo.AdCounter % 2) == 0)
                ShowInterstitial();
        }
    }

    public bool isInterstitialReady()
    {
        return interstitial.IsLoaded();
    }

    public void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = InterstitialGooglePlayAdUnitID;
#else
		string adUnitId = InterstitialAppStoreAdUnitID;
#endif

        // Release the previous InterstitialAd, then initialize a new one.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += this.HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += this.HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Create an ad request.
        AdRequest request = CreateAdRequest();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "000000")
                .Build();
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    #region Interstitial callback handlers
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RequestInterstitial();
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
