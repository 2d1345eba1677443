// Stand-in for the Heyzap ad SDK: a plain stand-in that prints the ads it shows.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisher_id, int options)
        {
            Engine.Print("Heyzap: started for publisher " + publisher_id + " (options " + options + ")");
        }

        public static bool OnBackPressed()
        {
            if (!HZInterstitialAd.onScreen) {
                return false;
            }
            HZInterstitialAd.onScreen = false;
            Engine.Print("Heyzap: interstitial closed by back press");
            return true;
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static bool available;
        static AdDisplayListener listener;

        public static void Fetch()
        {
            // Fetching always succeeds at once in this stub; the SDK fetches in the background and
            // can report a failure.
            available = true;
            Engine.Print("Heyzap: rewarded video fetched");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Show()
        {
            if (!available) {
                return;
            }
            Engine.Print("Heyzap: rewarded video plays to the end");
            // The whole state sequence runs synchronously inside Show and always ends with a
            // completed view; the SDK reports these states later, and a skipped video gives an
            // incomplete result.
            foreach (string state in new[] { "show", "audio_starting", "incentivized_result_complete", "audio_finished", "hide" }) {
                if (listener != null) {
                    listener(state, "default");
                }
            }
        }
    }

    public static class HZInterstitialAd
    {
        static bool available;
        internal static bool onScreen;

        public static void Fetch()
        {
            available = true;
            Engine.Print("Heyzap: interstitial fetched");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            if (!available) {
                return;
            }
            onScreen = true;
            Engine.Print("Heyzap: interstitial on screen");
        }
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_TOP = "top";
        public const string POSITION_BOTTOM = "bottom";

        public string Position = POSITION_BOTTOM;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions showOptions)
        {
            Engine.Print("Heyzap: banner shown at the " + showOptions.Position);
        }

        public static void Hide()
        {
            Engine.Print("Heyzap: banner hidden");
        }

        public static void Destroy()
        {
            Engine.Print("Heyzap: banner destroyed");
        }
    }
}
