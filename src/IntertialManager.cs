/*
 * Loads a Google Mobile Ads interstitial at Start and shows it on two counters kept in
 * ScriptableLocal's Ad settings. One counter is time, and one is the DeadsAd count. Each frame
 * Update checks the DeadsAd count, then advances or checks the timer. Closing a shown ad triggers
 * HandleOnAdClosed, which tears down the ad and requests a new one. ShowIntertials lets other code
 * show it directly.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class IntertialManager : Singleton<IntertialManager>
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableLocal scriptableLocal;


    [Header("SHOW")]
    [SerializeField]
    bool canShowIntertial;


    /// <summary>
    /// Created in RequestInterstitial; DestroyIntertial dereferences it, so it must have been
    /// requested first.
    /// </summary>
    InterstitialAd interstitial;

    public void Start()
    {
        InitAds();
    }

    public void Update()
    {
        DeadsInterial();
        TimeIntertial();
    }

    public void OnDestroy()
    {
        DestroyIntertial();
    }

    void DestroyIntertial()
    {
        // The handlers are detached before Destroy, so the old ad's events do not reach this
        // object after it is replaced.
        this.interstitial.OnAdLoaded -= this.HandleOnAdLoadedIntertial;
        this.interstitial.OnAdFailedToLoad -= this.HandleOnAdFailedToLoad;
        this.interstitial.OnAdOpening -= this.HandleOnAdOpened;
        this.interstitial.OnAdClosed -= this.HandleOnAdClosed;
        this.interstitial.OnAdLeavingApplication -= this.HandleOnAdLeavingApplication;
         this.interstitial.Destroy();
    }

    void InitAds()
    {
        string appId = scriptableLocal.Ad.AdmobAppId;

        MobileAds.Initialize(appId);
        this.RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        string adUnitId = scriptableLocal.Ad.AdmobIntertial;

        this.interstitial = new InterstitialAd(adUnitId);

        interstitial.OnAdLoaded += this.HandleOnAdLoadedIntertial;
        interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += this.HandleOnAdOpened;
        interstitial.OnAdClosed += this.HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder().Build();

        this.interstitial.LoadAd(request);
    }

    void TimeIntertial()
    {
        // TimeAd lives in the ScriptableLocal asset, not here, so its count is shared by any code
        // that uses that asset.
        if (scriptableLocal.Ad.TimeAd >= scriptableLocal.Ad.AdsIntertialTime)
        {
            // When showing is disabled, the timer stays at or above the threshold and neither
            // grows nor resets. The ad then shows on the first frame canShowIntertial turns true.
            if (canShowIntertial)
            {
                if (interstitial != null)
                {
                    interstitial.Show();
                }
                // The timer resets even when no interstitial exists, so the next show waits a full
                // AdsIntertialTime again.
                scriptableLocal.Ad.TimeAd = 0;
            }
        }
        else
        {
            // Adds one frame's time; with AdsIntertialTime of 60, about 60 seconds pass before the
            // next show.
            scriptableLocal.Ad.TimeAd += Time.deltaTime;
        }
    }

    void DeadsInterial()
    {
        // This class only reads and resets DeadsAd. The check does not depend on canShowIntertial.
        if (scriptableLocal.Ad.DeadsAd >= scriptableLocal.Ad.AdsDead)
        {
            if (interstitial != null)
            {
                interstitial.Show();
            }
            scriptableLocal.Ad.DeadsAd = 0;
        }
    }

    public void ShowIntertials()
    {
        if (interstitial != null)
        {
            interstitial.Show();
        }
    }


    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
    }

    public void HandleOnAdLoadedIntertial(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleAdClosed event received");
        // A shown interstitial is used up, so a new one is requested for the next show.
        DestroyIntertial();
        RequestInterstitial();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeavingApplication event received");
    } 
}
