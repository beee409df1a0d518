/*
 * Unity component that starts the Heyzap ads SDK when the scene begins, keeps itself alive across
 * scene loads, prefetches an incentivized ad and shows a bottom banner. Its public methods let
 * other code show the banner at the bottom or top, remove it, show an interstitial or incentivized
 * ad, or open the mediation test suite.
 */
using Heyzap;
using UnityEngine;

public class HeyZapScript : MonoBehaviour {

    [SerializeField]
    private string HeyZapID;

    private int VideoCounter;

    void Start () {
        // Without this, loading another scene would destroy the object that owns the ad calls.
        DontDestroyOnLoad (this.gameObject);
        // HeyZapID comes from the Inspector; the SDK is started before any fetch or show call.
        HeyzapAds.Start (HeyZapID, HeyzapAds.FLAG_NO_OPTIONS);
        // Fetching now lets the availability check in ShowVideo succeed later.
        HZIncentivizedAd.Fetch ();
        HZIncentivizedAd.AdDisplayListener listener = delegate( string adState, string adTag ) {
            if (adState.Equals ("incentivized_result_complete")) {
            }
            if (adState.Equals ("incentivized_result_incomplete")) {
            }
        };
        HZIncentivizedAd.SetDisplayListener (listener);
        ShowBanner ();
    }

    public void TestSuite () {
        HeyzapAds.ShowMediationTestSuite ();
    }
    public void ShowBanner () {
        HZBannerShowOptions options = new HZBannerShowOptions ();
        options.Position = HZBannerShowOptions.POSITION_BOTTOM;
        options.SelectedAdMobSize = HZBannerShowOptions.AdMobSize.SMART_BANNER;
        options.SelectedFacebookSize = HZBannerShowOptions.FacebookSize.STANDARD;

        HZBannerAd.ShowWithOptions (options);
    }

    public void ShowBannerOnTop () {
        HZBannerShowOptions options = new HZBannerShowOptions ();
        options.Position = HZBannerShowOptions.POSITION_TOP;
        options.SelectedAdMobSize = HZBannerShowOptions.AdMobSize.SMART_BANNER;
        options.SelectedFacebookSize = HZBannerShowOptions.FacebookSize.STANDARD;
        HZBannerAd.ShowWithOptions (options);
    }

    public void HideBanner () {
        // Destroy removes the banner; calling a show method builds a new one.
        HZBannerAd.Destroy ();
    }
    public void ShowInterstitial () {
        HZInterstitialAd.Show ();
    }

    public void ShowVideo () {
        // Nothing happens when no fetched incentivized ad is ready.
        if (HZIncentivizedAd.IsAvailable ()) {
            HZIncentivizedAd.Show ();
        }
    }
}
