// Stand-in for the Google Mobile Ads Unity plugin (not its code): no ad service is reached. The
// banner only keeps whether it is shown; a rewarded video plays to its end at once. The host says
// when the user taps the banner or closes a video early, and when no ad can be had.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdOpening;
        public bool Shown { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }
        public void Show() => Shown = true;
        public void Hide() => Shown = false;

        // The user taps the banner: it opens, as a tapped banner does.
        public void Tap()
        {
            if (Shown) OnAdOpening?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        // Set by the host: false while no ad can be had; true when the user closes the next video
        // before its end.
        public bool Available = true;
        public bool CloseEarly;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = Available;
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
        }

        public bool IsLoaded() => loaded && Available;

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            if (!CloseEarly) OnAdRewarded?.Invoke(this, new Reward());
            CloseEarly = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Reward : EventArgs { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
