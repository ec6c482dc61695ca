// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api). No ad server is reached: a load
// succeeds or fails by StandIn.Fill and its event arrives on the next frame, as the SDK's callbacks
// do; a test's call plays what the user does with a shown ad (a click that leaves the app, a close).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return request; }
        }
    }

    /// <summary>What the stand-in serves, and the ads it has made.</summary>
    public static class StandIn
    {
        public static bool Fill = true;
        public static readonly List<BannerView> Banners = new List<BannerView>();
        public static readonly List<InterstitialAd> Interstitials = new List<InterstitialAd>();
        public static void Reset() { Fill = true; Banners.Clear(); Interstitials.Clear(); }

        internal static void Load(object sender, string kind, string id, EventHandler<EventArgs> loaded, EventHandler<AdFailedToLoadEventArgs> failed)
        {
            Engine.Record("Google " + kind + " requested: " + id);
            bool fill = Fill;
            Engine.NextFrame(() =>
            {
                if (sender is BannerView b && b.Destroyed) return;
                if (fill) loaded?.Invoke(sender, EventArgs.Empty);
                else failed?.Invoke(sender, new AdFailedToLoadEventArgs { Message = "No fill" });
            });
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public string AdUnitId { get; private set; }
        public AdPosition Position { get; private set; }
        public bool Shown { get; private set; }
        public bool Destroyed { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            AdUnitId = adUnitId; Position = position;
            StandIn.Banners.Add(this);
        }
        public void LoadAd(AdRequest request)
        {
            StandIn.Load(this, "banner", AdUnitId, (s, e) => OnAdLoaded?.Invoke(s, e), (s, e) => OnAdFailedToLoad?.Invoke(s, e));
        }
        public void Show() { if (!Destroyed) { Shown = true; Engine.Record("Google banner shown at " + Position); } }
        public void Destroy() { Destroyed = true; Shown = false; Engine.Record("Google banner removed"); }

        /// <summary>Test: the user taps the banner, leaves for the advertiser and comes back.</summary>
        public void UserClick()
        {
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdLeavingApplication?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        bool loaded;
        public string AdUnitId { get; private set; }
        public bool Shown { get; private set; }

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
            StandIn.Interstitials.Add(this);
        }
        public void LoadAd(AdRequest request)
        {
            StandIn.Load(this, "interstitial", AdUnitId, (s, e) => { loaded = true; OnAdLoaded?.Invoke(s, e); }, (s, e) => OnAdFailedToLoad?.Invoke(s, e));
        }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false; Shown = true;
            Engine.Record("Google interstitial shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() { loaded = false; }

        /// <summary>Test: the user closes the shown ad.</summary>
        public void UserClose() { Shown = false; OnAdClosed?.Invoke(this, EventArgs.Empty); }
        /// <summary>Test: the user taps the shown ad and leaves for the advertiser.</summary>
        public void UserClick() { Shown = false; OnAdLeavingApplication?.Invoke(this, EventArgs.Empty); }
    }
}
