using UnityEngine;
using System;

using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance = null;
    private BannerView m_BannerView;
    private InterstitialAd m_Interstitial;
    private RewardBasedVideoAd m_RewardBasedVideo;
    
    private ShowOptions m_RewardVideoAdCallback;

    bool m_IsNeedRequestInterstitial = true;
    bool m_IsNeedRequestAdmobVideo = true;
    void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("More than one AdManager found in the scene");
            return;
        }
        Instance = this;
    }

    void Start()
    {
        string appId = "YOUR_UNITY_ADS_GAME_ID";
        // Initialize the Unity Ads service.
        Advertisement.Initialize(appId);

        RequestBanner();
        m_IsNeedRequestInterstitial = true;
        RequestInterstitial();

        //Admob Video
        m_RewardBasedVideo = RewardBasedVideoAd.Instance;
        m_RewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        m_RewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        m_RewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestAdmobVideo();
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        m_BannerView = new BannerView(adUnitId, AdSize.MediumRectangle, AdPosition.Top);

        m_BannerView.LoadAd(new AdRequest.Builder().Build());
        m_BannerView.Hide();
    }

    public void SetBannerViewEnable(bool enable)
    {
#if !UNITY_EDITOR
        if (enable)
        {
            m_BannerView.Show();
        }
        else
        {
            m_BannerView.Hide();
        }
#endif
    }

    private void RequestInterstitial()
    {
        if (!m_IsNeedRequestInterstitial)
        {
            return;
        }
        m_IsNeedRequestInterstitial = false;
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        // Clean up interstitial ad before creating a new one.
        if (m_Interstitial != null)
        {
            m_Interstitial.OnAdFailedToLoad -= InterstitialAdFailedToLoad;
            m_Interstitial.OnAdClosed -= InterstitialAdClosed;

            m_Interstitial.Destroy();
            m_Interstitial = null;
        }

        // Create an interstitial.
        m_Interstitial = new InterstitialAd(adUnitId);
        m_Interstitial.OnAdFailedToLoad += InterstitialAdFailedToLoad;
        m_Interstitial.OnAdClosed += InterstitialAdClosed;
        // Load the interstitial with the request.
        m_Interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    private void InterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        m_IsNeedRequestInterstitial = true;
        Debug.Log("InterstitialAdFailedToLoad: " + e.Message);
    }

    private void InterstitialAdClosed(object sender, EventArgs e)
    {
        Debug.Log("InterstitialAdClosed: " + e.ToString());
        m_IsNeedRequestInterstitial = true;
        RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        if (IsInterstitialReady())
        {
            m_Interstitial.Show();
            m_IsNeedRequestInterstitial = true;
        }
        else
        {
            if (m_IsNeedRequestInterstitial)
            {
                RequestInterstitial();
            }
        }
    }
    
    public bool IsInterstitialReady()
    {
        bool ret = (m_Interstitial != null && m_Interstitial.IsLoaded());
        if (!ret)
        {
            RequestInterstitial();
        }
        return ret;
    }


    //Admob Video
    private void RequestAdmobVideo()
    {
        if (!m_IsNeedRequestAdmobVideo)
        {
            return;
        }
        m_IsNeedRequestAdmobVideo = false;
        string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
        m_RewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adUnitId);
        
    }

    private bool IsAdmobVideoReady()
    {
        bool ret = m_RewardBasedVideo.IsLoaded();
        if (!ret && m_IsNeedRequestAdmobVideo)
        {
            RequestAdmobVideo();
        }
        return ret;
    }

    private void ShowRewardBasedVideo()
    {
        if (IsAdmobVideoReady())
        {
            m_RewardBasedVideo.Show();
        }
    }
    
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        m_IsNeedRequestAdmobVideo = true;

    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        m_IsNeedRequestAdmobVideo = true;
        
        if (m_RewardVideoAdCallback != null)
        {
            m_RewardVideoAdCallback.resultCallback(ShowResult.Finished);
            m_RewardVideoAdCallback = null;
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        m_IsNeedRequestAdmobVideo = true;

        RequestAdmobVideo();
        if (m_RewardVideoAdCallback != null)
        {
            m_RewardVideoAdCallback.resultCallback(ShowResult.Finished);
            m_RewardVideoAdCallback = null;
        }
    }
    

    //Unity Ads Video
    public bool IsVideoReady()
    {
        return Advertisement.IsReady();
    }

    public void ShowAdVideo(ShowOptions options)
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show(null, options);
        }
    }
}
