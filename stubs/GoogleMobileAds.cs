// Stand-in for the mobile ads plug-in (GoogleMobileAds.Api): no ad is fetched. LoadAd makes an ad
// ready, Show, Hide and a banner's Destroy print what is shown, and a rewarded video that is shown plays to its end.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        private readonly string adUnitId;

        /// <summary>
        /// Raised when the player taps the banner, which nobody does here.
        /// </summary>
        public event EventHandler<EventArgs> OnAdOpening { add { } remove { } }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("ad: banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            Console.WriteLine("ad: banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("ad: banner " + adUnitId + " destroyed");
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Console.WriteLine("ad: interstitial " + adUnitId + " shown");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        private string adUnitId;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Console.WriteLine("ad: rewarded video " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return adUnitId != null;
        }

        /// <summary>
        /// Plays the loaded video to its end; it must be loaded again before the next one.
        /// </summary>
        public void Show()
        {
            if (adUnitId == null)
                return;
            Console.WriteLine("ad: rewarded video " + adUnitId + " played to its end");
            adUnitId = null;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
