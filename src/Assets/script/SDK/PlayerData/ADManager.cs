/*
 * Wraps the Heyzap ad SDK behind one static class. init starts the SDK, records which ad formats
 * are in use and can attach one display listener per enabled format. Every listener passes its
 * state and zone strings to callbacks, which turns each known state into one of the public events,
 * so other code subscribes to plain Actions instead of SDK types. onAdvertShow fires once and is
 * then cleared. ClearAdzoneCallbacks drops the handlers for a single ad but keeps the fallback
 * close handler and the fetch and audio handlers.
 */
using UnityEngine;
using Heyzap;

public static class ADManager
{
    public const string HEYZAP_ID = "YOUR_HEYZAP_PUBLISHER_ID";
    /// <summary>
    /// These starting values never reach addListeners, because its only caller, init, first sets
    /// all four flags from its own parameters, whose defaults turn video and banner off.
    /// </summary>
    private static bool isUsingVideoAD = true;
    private static bool isUsingBanners = true;
    private static bool isUsingInterstitial = true;
    private static bool isUsingRewarded = true;

    /// <summary>
    /// Keeping each listener in a static field keeps its delegate referenced after addListeners
    /// returns.
    /// </summary>
    private static HZVideoAd.AdDisplayListener videoListener;
    private static HZBannerAd.AdDisplayListener bannerListener;
    private static HZIncentivizedAd.AdDisplayListener rewardedListener;
    private static HZInterstitialAd.AdDisplayListener interstitialListener;


    public static event System.Action onAdvertClosedDefault;

    public static event System.Action onAdvertClosed;

    public static event System.Action onAdvertShow;

    public static event System.Action onAdvertClicked;

    public static event System.Action onAdvertShowFailed;

    public static event System.Action<string> onAdvertFetched;

    public static event System.Action onAdvertFetchFailed;

    public static event System.Action onAdvertAudioStart;

    public static event System.Action onAdvertAudioFinished;

    public static event System.Action onIncentivizedComplete;

    public static event System.Action onIncentivizedIncomplete;


    public static void init(bool _testing, bool _events, bool _videos = false, bool _banners = false, bool _reward = true, bool _interstitial = true)
    {
        HeyzapAds.Start(HEYZAP_ID, 1);

        isUsingVideoAD = _videos;
        isUsingBanners = _banners;
        isUsingRewarded = _reward;
        isUsingInterstitial = _interstitial;

        // addListeners must run after the flags above are set, because it uses them to choose
        // which formats get a listener. With _events false, no SDK callback reaches any event in
        // this class.
        if (_events)
        {
            addListeners();
        }

        if (_testing)
        {
            HeyzapAds.ShowMediationTestSuite();
        }
    }

    private static void addListeners()
    {
        // Every format's listener only forwards to callbacks, so all formats raise the same
        // events; a "show" from an interstitial and one from a rewarded ad both fire onAdvertShow.
        if (isUsingVideoAD)
        {
            videoListener = new HZVideoAd.AdDisplayListener((adState, adZone) =>
            {
                callbacks(adState, adZone);
            });
            HZVideoAd.SetDisplayListener(videoListener);
        }

        if (isUsingBanners)
        {
            bannerListener = new HZBannerAd.AdDisplayListener((adState, adZone) =>
            {
                callbacks(adState, adZone);
            });
            HZBannerAd.SetDisplayListener(bannerListener);
        }

        if (isUsingRewarded)
        {
            rewardedListener = new HZIncentivizedAd.AdDisplayListener((adState, adZone) =>
            {
                callbacks(adState, adZone);
            });
            HZIncentivizedAd.SetDisplayListener(rewardedListener);
        }

        if (isUsingInterstitial)
        {
            interstitialListener = new HZInterstitialAd.AdDisplayListener((adState, adZone) =>
            {
                callbacks(adState, adZone);
            });
            HZInterstitialAd.SetDisplayListener(interstitialListener);
        }
    }

    private static void callbacks(string state, string zone)
    {
        // State strings not listed here are ignored. The zone is passed on only for "available".
        switch (state)
        {
            case "show":
                if (onAdvertShow != null)
                {
                    onAdvertShow();
                    // Clearing the event after invoking it makes it one-shot: a second "show" with
                    // no new subscriber does nothing, so a handler has to be added again before
                    // each ad.
                    onAdvertShow = null;
                }
                break;
            case "hide":
                // onAdvertClosedDefault runs only when no close handler for the current ad is
                // subscribed, for example after ClearAdzoneCallbacks has set onAdvertClosed to
                // null.
                if (onAdvertClosed != null)
                    onAdvertClosed();
                else if (onAdvertClosedDefault != null)
                    onAdvertClosedDefault();
                break;
            case "click":
                if (onAdvertClicked != null)
                {
                    onAdvertClicked();
                }
                break;
            case "failed":
                if (onAdvertShowFailed != null)
                {
                    onAdvertShowFailed();
                }
                break;
            case "available":
                if (onAdvertFetched != null)
                {
                    onAdvertFetched(zone);
                }
                break;
            case "fetch_failed":
                if (onAdvertFetchFailed != null)
                {
                    onAdvertFetchFailed();
                }
                break;
            case "audio_starting":
                if (onAdvertAudioStart != null)
                {
                    onAdvertAudioStart();
                }
                break;
            case "audio_finished":
                if (onAdvertAudioFinished != null)
                {
                    onAdvertAudioFinished();
                }
                break;
            case "incentivized_result_complete":
                if (onIncentivizedComplete != null)
                {
                    onIncentivizedComplete();
                }
                break;
            case "incentivized_result_incomplete":
                if (onIncentivizedIncomplete != null)
                {
                    onIncentivizedIncomplete();
                }
                break;
        }
    }

    /// <summary>
    /// Resets the handlers for a single ad. onAdvertClosedDefault, onAdvertFetched,
    /// onAdvertFetchFailed and the audio events are kept, so those subscriptions last across ads.
    /// </summary>
    public static void ClearAdzoneCallbacks(bool cleanWipe = false)
    {
        onIncentivizedIncomplete = null;
        onAdvertClosed = null;
        onAdvertShowFailed = null;
        onIncentivizedComplete = null;
        onAdvertClicked = null;
        // onAdvertShow is cleared here only when cleanWipe is true; otherwise it stays until the
        // next "show" fires and clears it.
        if (cleanWipe)
            onAdvertShow = null;
    }
}
