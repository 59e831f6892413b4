/*
 * Keeps one ad manager alive across scene loads. It initializes the mobile ads SDK once, then
 * preloads an interstitial, a top banner and a rewarded video. It shows the interstitial or the
 * rewarded ad on request and starts loading a replacement right after each show, so the next call
 * can find an ad ready.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{ 
    static AdManager instance;
    InterstitialAd interstitialAd;
    RewardBasedVideoAd rewardedAd;

    [SerializeField] string appID = "YOUR_ADMOB_APP_ID";
    [SerializeField] string bannerID = "YOUR_BANNER_AD_UNIT_ID";
    [SerializeField] string regularID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    [SerializeField] string rewardedadID = "YOUR_REWARDED_AD_UNIT_ID";

    public void Awake()
    {
        // Only the first ad manager is kept; the one a later load of its scene brings is destroyed.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        // The interstitial is requested here in Awake, right after initialization, while the
        // banner and rewarded video wait for Start.
        MobileAds.Initialize(appID);
        onclickshowAD();
        // Only the surviving instance is marked to outlive scene loads, so its loaded ads stay
        // usable after the menu or the level reloads.
        DontDestroyOnLoad(gameObject);
    }

    public void onclickshowAD()
    {
        RequestregularAD();
        
    }

    private void RequestregularAD()
    {
        // Each call replaces the previous interstitial object with a new one for the same unit ID;
        // ShowADD calls this after every show.
        interstitialAd = new InterstitialAd(regularID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitialAd.LoadAd(request);
    }

    public BannerView bannerView;
    public void banneradd()
    {
        RequestBanner();
    }
    private void RequestBanner()
    {
        bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);
        AdRequest request= new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void ShowADD()
    {
        // When no ad is loaded yet this does nothing, so callers such as menu navigation carry on
        // without waiting.
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
            RequestregularAD();
        }
    }


    private void Start()
    {
        RequestBanner();

        // RewardBasedVideoAd.Instance is a shared singleton, so this field refers to the same
        // object in every instance.
        rewardedAd = RewardBasedVideoAd.Instance;
        requestrewardADD();
    }

    public void requestrewardADD()
   {
        AdRequest request = new AdRequest.Builder().Build();
        rewardedAd.LoadAd(request, rewardedadID);
    }

    public void showrewardadd()
    {
        if (rewardedAd.IsLoaded())
        {
            Debug.Log("Rewarded is shown");
            rewardedAd.Show();
            // Loading starts again right after Show; on a miss only a log line is written.
            requestrewardADD();
        }
        else
        {
            Debug.Log("Rewarded video is not loaded");
        }
    }

}
