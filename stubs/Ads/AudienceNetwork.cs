// Stand-in for the Audience Network SDK's AdView and InterstitialAd. No ad server is reached: a
// load succeeds or fails by StandIn.Fill and its callback arrives on the next frame; a test's call
// plays the user's click or close. The callback types are the ones src/AudienceNetwork declares.
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    /// <summary>What the stand-in serves, and the ads it has made.</summary>
    public static class StandIn
    {
        public static bool Fill = true;
        public static readonly List<AdView> Banners = new List<AdView>();
        public static readonly List<InterstitialAd> Interstitials = new List<InterstitialAd>();
        public static void Reset() { Fill = true; Banners.Clear(); Interstitials.Clear(); }
    }

    public class AdView
    {
        public FBAdViewBridgeCallback AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick, AdViewDidFinishClick;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public string PlacementId { get; private set; }
        public AdPosition? ShownAt { get; private set; }
        public bool Disposed { get; private set; }

        public AdView(string placementId, AdSize size) { PlacementId = placementId; StandIn.Banners.Add(this); }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            Engine.Record("Facebook banner requested: " + PlacementId);
            bool fill = StandIn.Fill;
            Engine.NextFrame(() => { if (Disposed) return; if (fill) AdViewDidLoad?.Invoke(); else AdViewDidFailWithError?.Invoke("No fill"); });
        }
        public bool Show(AdPosition position) { ShownAt = position; Engine.Record("Facebook banner shown at " + position); return true; }
        public void Dispose() { Disposed = true; ShownAt = null; }
        public static implicit operator bool(AdView view) { return view != null && !view.Disposed; }
        /// <summary>Test: the user taps the banner.</summary>
        public void UserClick() { AdViewDidClick?.Invoke(); AdViewDidFinishClick?.Invoke(); }
    }

    public class InterstitialAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, InterstitialAdDidClose;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public string PlacementId { get; private set; }
        public bool Shown { get; private set; }

        public InterstitialAd(string placementId) { PlacementId = placementId; StandIn.Interstitials.Add(this); }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            Engine.Record("Facebook interstitial requested: " + PlacementId);
            bool fill = StandIn.Fill;
            Engine.NextFrame(() => { if (fill) InterstitialAdDidLoad?.Invoke(); else InterstitialAdDidFailWithError?.Invoke("No fill"); });
        }
        public bool Show() { Shown = true; Engine.Record("Facebook interstitial shown"); InterstitialAdWillLogImpression?.Invoke(); return true; }
        public void Dispose() { }
        /// <summary>Test: the user taps the shown ad.</summary>
        public void UserClick() { InterstitialAdDidClick?.Invoke(); }
        /// <summary>Test: the user closes the shown ad.</summary>
        public void UserClose() { Shown = false; InterstitialAdDidClose?.Invoke(); }
    }
}

namespace AudienceNetwork.Utility
{
    /// <summary>The SDK's utility namespace, which the vendored declarations import.</summary>
    internal static class AdUtility { }
}
