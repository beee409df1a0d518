// Stand-in for the Heyzap ads SDK: an ad service that can't be reached here. It keeps what is
// shown (the banner and where, interstitials, whether a rewarded video is loaded) and writes each
// call as a line.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options) { Engine.Say("ads started for " + publisherId); }

		public static void ShowMediationTestSuite() { Engine.Say("ads test suite shown"); }
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_TOP = "top";
		public const string POSITION_BOTTOM = "bottom";
		public enum AdMobSize { SMART_BANNER }
		public enum FacebookSize { STANDARD }

		public string Position = POSITION_BOTTOM;
		public AdMobSize SelectedAdMobSize;
		public FacebookSize SelectedFacebookSize;
	}

	public static class HZBannerAd
	{
		/// <summary>Where the banner is shown, or null while there is none.</summary>
		public static string Shown;

		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			Shown = options.Position;
			Engine.Say("banner shown at the " + Shown);
		}

		public static void Destroy()
		{
			Shown = null;
			Engine.Say("banner destroyed");
		}
	}

	public static class HZInterstitialAd
	{
		public static int Shown;

		public static void Show()
		{
			Shown++;
			Engine.Say("interstitial shown");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		static bool Loaded;

		public static void Fetch()
		{
			Loaded = true;
			Engine.Say("rewarded video fetched");
		}

		public static bool IsAvailable() { return Loaded; }

		public static void Show()
		{
			Loaded = false;
			Engine.Say("rewarded video shown");
		}

		public static void SetDisplayListener(AdDisplayListener listener) { Engine.Say("rewarded video listener set"); }
	}
}
