// Stand-in for the mobile ad service, not the service itself: no network; a requested ad is loaded at once,
// and showing an ad prints its unit ID.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Empty here; the real plugin initializes the SDK.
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

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
            loaded = false;
        }
    }

    /// <summary>
    /// No ad events such as OnAdRewarded exist here, unlike the real plugin.
    /// </summary>
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId) => this.adUnitId = adUnitId;
        public bool IsLoaded() => adUnitId != null;

        public void Show()
        {
            Console.WriteLine("Rewarded video ad shown: " + adUnitId);
            adUnitId = null;
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Banner ad shown at " + position + ": " + adUnitId);
        }
    }
}
