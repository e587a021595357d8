// Stand-in for the Heyzap ads SDK: no ad is ever available. Show answers "failed" and Fetch answers
// "fetch_failed" through the ad type's display listener on a later frame; IsAvailable is always false.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options)
        {
        }

        public static void ShowMediationTestSuite()
        {
        }
    }

    internal static class StandInAdNetwork
    {
        internal const string DefaultTag = "default";

        // The listener is the ad type's current one, read when the answer comes.
        internal static void Answer(Action<string, string> listener, string state, string tag)
        {
            string answeredTag = string.IsNullOrEmpty(tag) ? DefaultTag : tag;
            StandInFrames.Later(delegate { listener(state, answeredTag); });
        }
    }

    public static class HZVideoAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Show()
        {
            Show(null);
        }

        public static void Show(string tag)
        {
            StandInAdNetwork.Answer(Current, "failed", tag);
        }

        public static void Fetch()
        {
            Fetch(null);
        }

        public static void Fetch(string tag)
        {
            StandInAdNetwork.Answer(Current, "fetch_failed", tag);
        }

        public static bool IsAvailable()
        {
            return false;
        }

        public static bool IsAvailable(string tag)
        {
            return false;
        }

        static void Current(string state, string tag)
        {
            if (listener != null)
            {
                listener(state, tag);
            }
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Show()
        {
            Show(null);
        }

        public static void Show(string tag)
        {
            StandInAdNetwork.Answer(Current, "failed", tag);
        }

        public static void Fetch()
        {
            Fetch(null);
        }

        public static void Fetch(string tag)
        {
            StandInAdNetwork.Answer(Current, "fetch_failed", tag);
        }

        public static bool IsAvailable()
        {
            return false;
        }

        public static bool IsAvailable(string tag)
        {
            return false;
        }

        static void Current(string state, string tag)
        {
            if (listener != null)
            {
                listener(state, tag);
            }
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Show()
        {
            Show(null);
        }

        public static void Show(string tag)
        {
            StandInAdNetwork.Answer(Current, "failed", tag);
        }

        public static void Fetch()
        {
            Fetch(null);
        }

        public static void Fetch(string tag)
        {
            StandInAdNetwork.Answer(Current, "fetch_failed", tag);
        }

        public static bool IsAvailable()
        {
            return false;
        }

        public static bool IsAvailable(string tag)
        {
            return false;
        }

        static void Current(string state, string tag)
        {
            if (listener != null)
            {
                listener(state, tag);
            }
        }
    }

    public class HZBannerShowOptions
    {
        public string Position;
        public string Tag;
    }

    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            StandInAdNetwork.Answer(Current, "failed", options != null ? options.Tag : null);
        }

        public static void Hide()
        {
        }

        static void Current(string state, string tag)
        {
            if (listener != null)
            {
                listener(state, tag);
            }
        }
    }
}
