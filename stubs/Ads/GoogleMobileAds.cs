// Stand-in for GoogleMobileAds.Api (AdMob Unity plugin 3.x): ads load at once and show without doing anything else.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize MediumRectangle = new AdSize();

        private AdSize()
        {
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        /// <summary>
        /// Nothing is fetched or drawn here, so Show and Hide change nothing either, whereas the
        /// real BannerView requests an ad and displays it at the position it was given.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }

// Loads succeed, so no load failure is raised; a shown interstitial is reported closed at once, as a player closing it
// would. The rewarded video raises nothing.
#pragma warning disable 0067
    public class InterstitialAd
    {
        private bool m_Loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        // An interstitial shows once; the caller loads a new one for the next time.
        public void Show()
        {
            if (!m_Loaded)
            {
                return;
            }
            m_Loaded = false;
            UnityEngine.Engine.Print("[AdMob] interstitial shown");
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            m_Loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd s_Instance = new RewardBasedVideoAd();
        private bool m_Loaded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return s_Instance; }
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_Loaded = true;
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            if (!m_Loaded)
            {
                return;
            }
            m_Loaded = false;
            UnityEngine.Engine.Print("[AdMob] rewarded video shown");
        }
    }
#pragma warning restore 0067
}
