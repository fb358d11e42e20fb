// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds, GoogleMobileAds.Common): the event data and
// the load and show bookkeeping that every ad format shares.
using System;

namespace GoogleMobileAds
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }
}

namespace GoogleMobileAds.Common
{
    public abstract class AdClient
    {
        protected string adUnitId;
        readonly string format;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected AdClient(string adUnitId, string format)
        {
            this.adUnitId = adUnitId;
            this.format = format;
        }

        public bool IsLoaded() => loaded;

        protected void Load()
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: no ad unit id" });
        }

        // Shows a loaded ad, which uses it up; false where none is loaded.
        protected bool Open()
        {
            if (!loaded) return false;
            loaded = false;
            Console.WriteLine("AdMob: " + format + " shown (" + adUnitId + ")");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Close() => OnAdClosed?.Invoke(this, EventArgs.Empty);
    }
}
