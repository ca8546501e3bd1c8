// Stand-ins for the ad services (Google Mobile Ad and Unity Ads): no ad is fetched or shown; each
// "shown" ad writes a line, and the callbacks answer as the services would.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public interface GoogleMobileAdBanner
{
    bool IsLoaded { get; }
    bool IsOnScreen { get; }
    bool ShowOnLoad { set; }
    void Show();
    void Hide();
}

public static class GoogleMobileAd
{
    /// <summary>A banner that loads at once, showing itself then unless told not to.</summary>
    class Banner : GoogleMobileAdBanner
    {
        public bool IsLoaded { get; private set; }
        public bool IsOnScreen { get; private set; }
        public bool ShowOnLoad { get; set; } = true;

        public void Load()
        {
            IsLoaded = true;
            if (ShowOnLoad) Show();
        }

        public void Show() { IsOnScreen = true; Debug.Log("ad: banner shown"); }
        public void Hide() { IsOnScreen = false; Debug.Log("ad: banner hidden"); }
    }

    static bool interstitialLoaded;

    public static bool IsInited { get; private set; }
    public static event Action OnInterstitialClosed;

    public static void Init() { IsInited = true; }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new Banner();
        banner.Load();
        return banner;
    }

    public static void LoadInterstitialAd() { interstitialLoaded = true; }

    public static void ShowInterstitialAd()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Debug.Log("ad: interstitial");
        if (OnInterstitialClosed != null) OnInterstitialClosed();
    }

    /// <summary>For the host and tests: whether an interstitial is loaded.</summary>
    public static bool IsInterstitialLoaded { get { return interstitialLoaded; } }

    internal static void Reset() { IsInited = false; interstitialLoaded = false; OnInterstitialClosed = null; }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("ad: " + placementId);
            if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }

        internal static void Reset() { initialized = false; }
    }
}
