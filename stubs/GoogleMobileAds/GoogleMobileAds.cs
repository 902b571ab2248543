// Stand-in for the Google Mobile Ads SDK for Unity (GoogleMobileAds.Api): an ad service, so plain and
// local. LoadAd always fills: the ad loads on the next frame and raises OnAdLoaded; banner and
// native views show once loaded; Show, Hide, Destroy, IsLoaded; a shown interstitial raises
// OnAdOpening and closes (OnAdClosed) on the next frame.
// Each step is written to Engine.Log as "[admob] ...".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Center }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>What the three ad kinds share: loading on the next frame and the events.</summary>
    public abstract class AdBase
    {
        readonly string kind, adUnitId;
        protected bool loaded, visible, destroyed;
        int loads;

        protected AdBase(string kind, string adUnitId) { this.kind = kind; this.adUnitId = adUnitId; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            int load = ++loads;
            AdFrames.Next(() =>
            {
                if (destroyed || load != loads) return;
                loaded = true;
                Say("loaded");
                Loaded();
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        protected virtual void Loaded() { visible = true; }

        public virtual void Show()
        {
            if (destroyed || !loaded || visible) return;
            visible = true;
            Say("shown");
        }

        public void Hide()
        {
            if (destroyed || !visible) return;
            visible = false;
            Say("hidden");
        }

        public void Destroy()
        {
            if (destroyed) return;
            destroyed = true;
            loaded = visible = false;
            Say("destroyed");
        }

        protected void Say(string what) => Engine.Log.Add("[admob] " + kind + " " + adUnitId + " " + what);
        protected void RaiseOpening() => OnAdOpening?.Invoke(this, EventArgs.Empty);
        protected void RaiseClosed() => OnAdClosed?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : AdBase
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId) { }
    }

    public class NativeExpressAdView : AdBase
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base("native", adUnitId) { }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId) { }

        public bool IsLoaded() => loaded && !destroyed;
        protected override void Loaded() { }

        /// <summary>Covers the screen now and is closed by the player on the next frame; an
        /// interstitial shows once.</summary>
        public override void Show()
        {
            if (!IsLoaded() || visible) return;
            visible = true;
            Say("shown");
            RaiseOpening();
            AdFrames.Next(() =>
            {
                if (destroyed || !visible) return;
                visible = loaded = false;
                Say("closed");
                RaiseClosed();
            });
        }
    }

    /// <summary>Runs the ads' steps one frame later.</summary>
    static class AdFrames
    {
        static FrameQueue driver;

        internal static void Next(Action step)
        {
            if (driver == null) driver = FrameQueue.Create("[GoogleMobileAds]");
            driver.Later(1, step);
        }
    }
}
