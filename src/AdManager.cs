using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads an interstitial in Awake and a banner plus a rewarded video in Start; survives scene
/// loads.
/// </summary>
public class AdManager : MonoBehaviour
{ 
    static AdManager instance;
    InterstitialAd ADD;
    RewardBasedVideoAd rewadadd;

    /// <summary>
    /// Placeholder IDs; set the real ad unit IDs in the Inspector.
    /// </summary>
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
        MobileAds.Initialize(appID);
        onclickshowAD();
        // Kept across scenes so the loaded ads remain available after a scene change.
        DontDestroyOnLoad(gameObject);
    }

    public void onclickshowAD()
    {
        RequestregularAD();
        
    }

    private void RequestregularAD()
    {
        // Each call replaces the previous interstitial object with a newly loaded one.
        ADD = new InterstitialAd(regularID);
        AdRequest request = new AdRequest.Builder().Build();
        ADD.LoadAd(request);
    }

    public BannerView bannerView;
    public void banneradd()
    {
        BanADD();
    }
    private void BanADD()
    {
        bannerView = new BannerView(bannerID, AdSize.Banner, AdPosition.Top);
        AdRequest request= new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Does nothing when the interstitial has not finished loading, so the caller proceeds without
    /// waiting.
    /// </summary>
    public void ShowADD()
    {
        if (ADD.IsLoaded())
        {
            ADD.Show();
            RequestregularAD();
        }
    }


    private void Start()
    {
        BanADD();

        // The rewarded video object is a shared singleton, so it is fetched rather than
        // constructed.
        rewadadd = RewardBasedVideoAd.Instance;
        requestrewardADD();
    }

    public void requestrewardADD()
   {
        AdRequest request = new AdRequest.Builder().Build();
        rewadadd.LoadAd(request, rewardedadID);
    }

    public void showrewardadd()
    {
        if (rewadadd.IsLoaded())
        {
            Debug.Log("Rewarded is shown");
            rewadadd.Show();
            requestrewardADD();
        }
        else
        {
            Debug.Log("Rewarded video is not loaded");
        }
    }

}
