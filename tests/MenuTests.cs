/*
 * Checks the splash screen and the main menu: the defaults and the reminder set at launch, the
 * music and sound toggles, the settings, rating and level selection panels, the background's fit
 * and the ad buttons. Each test starts from launch through Play's constructor, waits about 1.1
 * seconds to reach MainMenu, then calls menu and ad handlers by name with "button" commands.
 * Results are read from active flags, button sprites, saved settings and the lines the stubs
 * write.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Reads activeSelf, so an object under an inactive parent still counts as shown.
	/// </summary>
	static bool Shown(string name) { return Engine.Find(name).activeSelf; }

	/// <summary>
	/// Reads the override sprite, which the toggles switch between the ON and OFF names.
	/// </summary>
	static string Sprite(string button) { return Engine.Find(button).GetComponent<Image>().overrideSprite.name; }

	static bool MusicPlays() { return Engine.Find("MainCamera").GetComponent<AudioSource>().isPlaying; }

	/// <summary>
	/// Unlike Said, this counts every line containing the text, so repeats across the run show up.
	/// </summary>
	static int Count(string text) { return Engine.Lines.Count(l => l.Contains(text)); }

	[Fact]
	public void LaunchSetsTheDefaultsSchedulesTheReminderOnceAndOpensTheMenu()
	{
		// Within 0.5 seconds the reminder has been cancelled and a bottom banner shown, while the
		// splash screen is still up.
		Do("wait 0.5");
		Assert.True(Said("notification 1 cancelled"));
		Assert.Equal("bottom", HZBannerAd.Shown);
		Assert.Equal("SplashScreen", Engine.SceneName);
		Do("wait 0.6");
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { Prefs("Sound"), Prefs("Music"), Prefs("LoadFromPrevious") });
		Assert.True(LocalNotification.Scheduled.ContainsKey(1));
		// Loading the splash screen again cancels the reminder a second time but must not schedule
		// it again: 2 cancels and 1 schedule.
		Engine.LoadScene("SplashScreen");
		Do("wait 1.1");
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.Equal(2, Count("notification 1 cancelled"));
		Assert.Equal(1, Count("notification 1 scheduled"));
	}

	[Fact]
	public void MenuFollowsTheSettingsOpensTheSelectionAfterARoundAndAsksForARatingAfterThreePlays()
	{
		Do("wait 1.1");
		Assert.Null(HZBannerAd.Shown);
		Assert.Equal("MusicON", Sprite("MusicButton"));
		Assert.Equal("SoundON", Sprite("SoundButton"));
		Assert.True(MusicPlays());
		Assert.False(Shown("RateusPanel") || Shown("LevelSelectionPanel"));
		Do("button MainMenu ToggleMusic", "button MainMenu ToggleSound", "button MainMenu LoadLevel Sorting", "wait 0.1");
		Do("button LevelManager Restart", "wait 0.1", "button LevelManager Restart", "wait 0.1", "button LevelManager GoBack", "wait 0.04");
		Assert.Equal("MusicOFF", Sprite("MusicButton"));
		Assert.Equal("SoundOFF", Sprite("SoundButton"));
		Assert.False(MusicPlays());
		Assert.True(Shown("LevelSelectionPanel") && !Shown("MainMenu"));
		Assert.True(Shown("RateusPanel"));
		// Three plays, two restarts and one return to the menu, bring up the rating panel and set
		// NoOfPlays back to 0; one more round then leaves the panel hidden. The OFF sprites after
		// the return show that the settings hold across scenes.
		Assert.Equal(0, Prefs("NoOfPlays"));
		Do("button MainMenu LoadLevel Shapes", "wait 0.1", "button LevelManager GoBack", "wait 0.04");
		Assert.False(Shown("RateusPanel"));
	}

	[Fact]
	public void BackgroundIsStretchedToFillTheView()
	{
		Do("wait 1.1");
		var Before = System.Console.Out;
		var Printed = new System.IO.StringWriter();
		// The "show" output goes to the console, so it is captured here and the original writer is
		// put back before the assertion.
		System.Console.SetOut(Printed);
		Do("show");
		System.Console.SetOut(Before);
		// The view is 2 × 5 = 10 units high and 10 × 1920 / 1080 ≈ 17.78 units wide on the stub's
		// fixed screen, and the expected scale matches that size.
		Assert.Contains("Background [Untagged] at (0, 0) sprite MenuBackground scale 17.78 x 10 ", Printed.ToString());
	}

	[Fact]
	public void PlayOpensTheLevelSelectionAfterASecond()
	{
		Do("wait 1.1", "button MainMenu OpenSelectionCall", "wait 0.9");
		Assert.True(Said("MainMenu plays sound Click"));
		// The selection panel must not yet be up after 0.9 seconds, but must be up after 1.1.
		Assert.False(Shown("LevelSelectionPanel"));
		Do("wait 0.2");
		Assert.True(Shown("LevelSelectionPanel") && !Shown("MainMenu"));
		OpenLevel("FunnyStore");
	}

	[Fact]
	public void SettingsOpenAndClose()
	{
		Do("wait 1.1", "button MainMenu ShowSettingsCall", "wait 0.6");
		Assert.True(Said("SettingsButton plays animation ButtonSettings"));
		Assert.True(Shown("SettingsPanel"));
		Do("button MainMenu HideSettingsCall", "wait 0.9");
		Assert.True(Said("SettingsPanel plays animation SettingPanelZoomOut"));
		Assert.True(Shown("SettingsPanel"));
		Do("wait 0.2");
		// The panel stays active while its zoom-out runs, then is hidden between 0.9 and 1.1
		// seconds.
		Assert.False(Shown("SettingsPanel"));
	}

	[Fact]
	public void MusicAndSoundTogglesFlipTheSettingTheSpriteAndTheMusic()
	{
		Do("wait 1.1", "button MainMenu ToggleMusic", "button MainMenu ToggleSound");
		Assert.Equal(new[] { 0, 0 }, new[] { Prefs("Music"), Prefs("Sound") });
		Assert.Equal(new[] { "MusicOFF", "SoundOFF" }, new[] { Sprite("MusicButton"), Sprite("SoundButton") });
		Assert.False(MusicPlays());
		var Clicks = Count("MainMenu plays sound Click");
		Do("button MainMenu ToggleMusic", "button MainMenu ToggleSound");
		Assert.Equal(new[] { 1, 1 }, new[] { Prefs("Music"), Prefs("Sound") });
		Assert.Equal(new[] { "MusicON", "SoundON" }, new[] { Sprite("MusicButton"), Sprite("SoundButton") });
		Assert.True(MusicPlays());
		// Turning both back on writes exactly one more click line.
		Assert.Equal(Clicks + 1, Count("MainMenu plays sound Click"));
	}

	[Fact]
	public void RateUsAndMoreFunOpenTheirAddressesAndThePromptCloses()
	{
		Do("wait 1.1", "button MainMenu RateusYes", "button MainMenu MoreFun", "button MainMenu ShowRateus");
		Assert.True(Said("opens market://details?id="));
		Assert.True(Said("opens https://play.google.com/store/apps/developer?id="));
		Assert.True(Shown("RateusPanel"));
		Do("button MainMenu HideRateus");
		Assert.False(Shown("RateusPanel"));
	}

	[Fact]
	public void AdsReachTheAdServiceAndAVideoShowsOnlyOnceFetched()
	{
		// The second ShowVideo call shows nothing more: only one rewarded video line is written.
		Do("wait 1.1", "button ADM ShowVideo", "button ADM ShowVideo");
		Assert.Equal(1, Count("rewarded video shown"));
		Do("button ADM TestSuite", "button ADM ShowBanner");
		Assert.True(Said("ads test suite shown"));
		Assert.Equal("bottom", HZBannerAd.Shown);
		Do("button ADM ShowBannerOnTop");
		Assert.Equal("top", HZBannerAd.Shown);
		Do("button ADM HideBanner");
		Assert.Null(HZBannerAd.Shown);
		var Interstitials = HZInterstitialAd.Shown;
		Do("button ADM ShowInterstitial");
		Assert.Equal(Interstitials + 1, HZInterstitialAd.Shown);
	}
}
