// Stand-in for the Heyzap ads SDK: no ad is ever available. Show answers "failed" and Fetch answers
// "fetch_failed" through the ad type's display listener on a later frame; IsAvailable is always false.
namespace Heyzap
{
    public static class HeyzapAds
    {
        /// <summary>
        /// Does nothing in this stub; the real call starts the SDK under the publisher id and
        /// options.
        /// </summary>
        public static void Start(string publisherId, int options)
        {
        }

        public static void ShowMediationTestSuite()
        {
        }
    }

    public delegate void AdDisplayListener(string state, string tag);

    internal static class StandInAdNetwork
    {
        // The listener is the ad type's current one, read when the answer comes.
        internal static void Answer(System.Func<AdDisplayListener> listener, string state, string tag)
        {
            StandInFrames.Later(delegate
            {
                if (listener() != null)
                {
                    listener()(state, string.IsNullOrEmpty(tag) ? "default" : tag);
                }
            });
        }
    }

    public static class HZVideoAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        /// <summary>
        /// The listener is dropped in this stub, so video ads never report a state; the real SDK
        /// keeps and calls it.
        /// </summary>
        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
        }
    }

    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        /// <summary>
        /// Dropped as well, unlike the real SDK, so banner states never arrive.
        /// </summary>
        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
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

        public static void Show(string tag)
        {
            StandInAdNetwork.Answer(() => listener == null ? null : new Heyzap.AdDisplayListener(listener), "failed", tag);
        }

        public static void Fetch(string tag)
        {
            StandInAdNetwork.Answer(() => listener == null ? null : new Heyzap.AdDisplayListener(listener), "fetch_failed", tag);
        }

        public static bool IsAvailable(string tag)
        {
            return false;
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

        public static void Show(string tag)
        {
            StandInAdNetwork.Answer(() => listener == null ? null : new Heyzap.AdDisplayListener(listener), "failed", tag);
        }

        public static bool IsAvailable(string tag)
        {
            return false;
        }
    }
}
