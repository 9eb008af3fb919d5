// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service: every request loads at
// once, and an ad that is shown is printed, as the device would show it. A shown interstitial or
// rewarded video is used up until it is loaded again; a shown banner stays on screen until destroyed.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, while the SDK starts itself with this call.
        /// </summary>
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        /// <summary>
        /// The size is ignored here, as are the banner's size and position.
        /// </summary>
        public AdSize(int width, int height) { }
    }

    public enum AdPosition { Top, Bottom }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    public abstract class AdBase
    {
        protected string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load(string unitId)
        {
            adUnitId = unitId;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        protected bool Open(string kind)
        {
            if (!loaded) return false;
            loaded = false;
            Console.WriteLine($"[ad] {kind} {adUnitId}");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Closed() => OnAdClosed?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : AdBase
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Load(adUnitId);

        public static readonly HashSet<BannerView> OnScreen = new HashSet<BannerView>();

        public void Show()
        {
            OnScreen.Add(this);
            Console.WriteLine($"[ad] banner {adUnitId}");
        }

        public new void Destroy()
        {
            base.Destroy();
            OnScreen.Remove(this);
        }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => Load(adUnitId);

        public void Show()
        {
            // Closes right after opening, while a real interstitial closes only when the user
            // dismisses it.
            if (Open("interstitial")) Closed();
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        internal static void Reset() => Instance = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        public void Show()
        {
            if (!Open("rewarded video")) return;
            // The reward is fixed here at 1 "coins", while the SDK reports the reward set for the
            // ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            Closed();
        }
    }
}
