/*
 * Shows a Google Mobile Ads banner at the bottom of the screen. The app id and banner unit id come
 * from ScriptableLocal's Ad settings. InitAds initializes the SDK and calls RequestBanner, which
 * builds a BannerView, subscribes the five handler methods, loads a request and shows it. When the
 * load succeeds, HandleOnAdLoaded shows the banner again. OnDestroy detaches the same handlers and
 * destroys the view.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class BannerManager : MonoBehaviour
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableLocal scriptableLocal;


    /// <summary>
    /// Keeps the banner so OnDestroy can remove its handlers and destroy it.
    /// </summary>
    BannerView bannerView;

    /// <summary>
    /// OnEnable runs on every enable, so each one initializes the SDK and creates a new banner in
    /// place of the last.
    /// </summary>
    public void OnEnable()
    {
        InitAds();
    }

    public void OnDestroy()
    {
        // bannerView stays null until RequestBanner has run once.
        if (this.bannerView != null)
        {
            this.bannerView.OnAdLoaded -= this.HandleOnAdLoaded;
            this.bannerView.OnAdFailedToLoad -= this.HandleOnAdFailedToLoad;
            this.bannerView.OnAdOpening -= this.HandleOnAdOpened;
            this.bannerView.OnAdClosed -= this.HandleOnAdClosed;
            this.bannerView.OnAdLeavingApplication -= this.HandleOnAdLeavingApplication;
            this.bannerView.Destroy();
        }
    }

    void InitAds()
    {
        string appId = scriptableLocal.Ad.AdmobAppId;

        MobileAds.Initialize(appId);

        this.RequestBanner();
    }

    private void RequestBanner()
    {
        string adUnitId = scriptableLocal.Ad.AdmobBanner;
        // The fixed 320 by 50 size is passed to the BannerView constructor rather than a named
        // AdSize constant.
        AdSize adSize = new AdSize(320, 50);
        // The earlier banner is destroyed before the field is overwritten, so a repeated enable
        // leaves one live view.
        if (this.bannerView != null)
            this.bannerView.Destroy();
        this.bannerView = new BannerView(adUnitId, adSize, AdPosition.Bottom);

        bannerView.OnAdLoaded += this.HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleOnAdOpened;
        bannerView.OnAdClosed += this.HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleOnAdLeavingApplication;

        AdRequest request = new AdRequest.Builder().Build();

        this.bannerView.LoadAd(request);
        // Show is called right after LoadAd, and HandleOnAdLoaded calls it again once the load has
        // finished.
        bannerView.Show();
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");

        if (bannerView != null)
        {
            bannerView.Show();
        }

    }

    public void HandleOnAdLoadedIntertial(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLoaded event received");
    }

    /// <summary>
    /// args.Message carries the SDK's reason for the failed load, which is only logged; no retry is
    /// made.
    /// </summary>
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
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("HandleAdLeavingApplication event received");
    }

}
