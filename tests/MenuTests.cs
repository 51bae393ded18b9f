/*
 * Drives the splash and menu scenes through the test harness and checks the logged engine and ad
 * calls, which objects are active, their positions and the saved preferences. Each test calls Load
 * with a scene index and optional preference pairs, then passes waits, button sends and key
 * presses to Run. It searches the text Run returns for expected calls, and reads state through
 * Active, Position, Text, Pref and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Reads the Text component's enabled flag rather than whether the object is active, so it
	/// reports whether the lock message is drawn.
	/// </summary>
	static bool LockShown => GameObject.Find("lockText").GetComponent<UnityEngine.UI.Text>().enabled;

	[Fact]
	public void SplashSetsUpAdsOnceAndOpensTheMenuAfterThreeSeconds()
	{
		// Preconditions: ads not yet set up and time frozen, so the splash is expected to restore
		// timeScale to 1 and set up ads on its first load.
		adInitialize.initializeOnce = true;
		Time.timeScale = 0;
		// 2.9 seconds is just short of the three-second switch, so scene 1 must not load yet; the
		// extra 0.1 below crosses it.
		var started = Load(0) + Run("wait 2.9");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("AdsManager.initAdmobBanner(test-BannerId)", started);
		Assert.Contains("AdsManager.initLargeNativeAd(test-largeNativeID, 280, 250, Top)", started);
		Assert.DoesNotContain("scene 1", started);
		Assert.Contains("scene 1 menu", Run("wait 0.1"));
		// A second splash load makes no AdsManager init call, so the once rule holds across loads.
		Assert.DoesNotContain("AdsManager.init", Load(0));
		Run("wait 2.98", "send menu rightButton"); // the menu loads in the last frame of the wait
		// With no progress the car reached by rightButton is locked, so a hidden playBtn shows the
		// press landed in the menu.
		Assert.False(Active("playBtn"));
	}

	[Fact]
	public void EachAdButtonReachesItsAdCall()
	{
		Load(0);
		// Pairs each ads-scene button with the AdsManager call text it must log, spelled as the
		// log emits it.
		var calls = new[]
		{
			("hideInterstitial", "HideAdmobInterstitial()"), ("requestAdmobRewarded", "RequestRewardBasedVideo(test-admobRewardedVideo)"),
			("showAdmobRewarded", "ShowRewardBasedVideo()"), ("showSmallNativeAd", "showNativeAds(small)"),
			("showmediumNativeAd", "showNativeAds(medium)"), ("showlargeNativeAd", "showNativeAds(large)"),
			("hideSmallNativeAd", "hideSmallNativeAd()"), ("hideMediumNativeAd", "hideMediumNativeAd()"),
			("hideLargeNativeAd", "hideLargeNativeAd()"), ("showAdmobBanner", "showBanner()"), ("hideAdmobBanner", "hideBanner()"),
			("showAdmobInterstitial", "ShowInterstitail()"), ("showApplovinAD", "ShowApLovinRewardedVideo()"),
			("showUnityAD", "ShowUnityADS()"), ("showHeyzap", "heyzapShow()"), ("showTestSuite", "showTestSuite()"),
		};
		// Each button's output is checked on its own, so one call cannot satisfy another button's
		// check.
		foreach (var (button, call) in calls) Assert.Contains("AdsManager." + call, Run("send ads " + button));
	}

	[Fact]
	public void MenuOpensFromTheSavedSettings()
	{
		// Defaults with no saved values: full volume, sound-on shown, car 2 locked, and the check
		// mark at x 160 for button control.
		Load(1);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Active("soundOn") && Active("lockButton2"));
		Assert.Equal(160, Position("check").x);

		var opened = Load(1, ("levelComplete", 3), ("volume", 0), ("mode", "tilt"), ("rewarded", 2), ("freeflight", 1));
		Assert.Contains("AdsManager.showBanner()", opened);
		// The -1 fallback shows the rewarded key is deleted when the menu opens.
		Assert.Equal(-1, PlayerPrefs.GetInt("rewarded", -1));
		Assert.Equal(0, Pref("freeflight"));
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Active("soundOff") && !Active("soundOn"));
		// Tilt mode puts the check mark at x -68.
		Assert.Equal(-68, Position("check").x);
		Assert.False(Active("lockButton2") || Active("lockButton4"));
		Assert.True(Active("lockButton5") && Active("menuBtns"));
		Assert.False(Active("modeSelectionDg") || Active("videoButton"));
	}

	[Fact]
	public void MenuButtonsOpenTheirPages()
	{
		Load(1);
		// Selecting car 1 before play is why careerButton saves selectedCar as 1.
		Run("send menu rightButton", "send menu playButton");
		Assert.True(Active("modeSelectionDg") && !Active("menuBtns"));
		Run("send menu careerButton");
		Assert.True(Active("levelSelectionDg"));
		Assert.Equal(1, Pref("selectedCar"));
		Run("key Escape", "key Escape", "send menu settingButton");
		Assert.True(Active("settingDg"));
		Run("key Escape", "send menu helpButton");
		Assert.True(Active("helpDg"));
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.busgame", Run("send menu busLink"));
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", Run("send menu moreButton"));
		Assert.Contains("quit", Run("send menu yesButton"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EscapeStepsBackOnePageAtATime()
	{
		Load(1);
		// Escape backs out level selection, then mode selection, then opens the quit dialog, which
		// logs Levelquit; one more Escape returns to the menu.
		Run("send menu playButton", "send menu careerButton", "key Escape");
		Assert.True(Active("modeSelectionDg") && !Active("levelSelectionDg"));
		Run("key Escape");
		Assert.True(Active("menuBtns") && !Active("modeSelectionDg"));
		Assert.Contains("AdsManager.Levelquit()", Run("key Escape"));
		Assert.True(Active("quitDg") && !Active("menuBtns"));
		Run("key Escape");
		Assert.True(Active("menuBtns") && !Active("quitDg"));
		// From help, Escape closes help without opening the quit dialog.
		Run("send menu helpButton", "key Escape");
		Assert.False(Active("helpDg") || Active("quitDg"));
	}

	[Fact]
	public void SettingsAreSavedAndRestored()
	{
		Load(1);
		// Tilt moves the check mark, and the sound-on button mutes, saving volume 0 and
		// firstTimePlay "false".
		Run("send menu tiltControl", "send menu soundOnButton");
		Assert.Equal("tilt", PlayerPrefs.GetString("mode"));
		Assert.Equal("false", PlayerPrefs.GetString("firstTimePlay"));
		Assert.Equal(-68, Position("check").x);
		Assert.Equal(0, Pref("volume"));
		Assert.True(Active("soundOff") && !Active("soundOn"));
		// Scene 2 reads the same saved mode and volume.
		Load(2);
		Assert.Equal(-68, Position("check").x);
		Assert.Equal(0, AudioListener.volume);
		Run("send menu buttonsControl", "send menu soundOffButton");
		Assert.Equal(160, Position("check").x);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, Pref("volume"));
	}

	[Fact]
	public void LockedCarAsksForALevelOrAVideo()
	{
		Load(1);
		Run("send menu rightButton", "send menu rightButton");
		Assert.True(Active("cars2") && !Active("cars1") && !Active("playBtn") && Active("videoButton"));
		Assert.Equal("Clear Level 8 Or Watch Video", Text("lockText"));
		// The video unlocks the car for this load only; reloading below finds it locked again.
		Run("send menu rewardVideoButton");
		Assert.True(Active("playBtn") && !LockShown);
		Load(1);
		Run("send menu rightButton", "send menu rightButton");
		Assert.False(Active("playBtn"));
		// Two left presses return to cars0, which has no video button; a third wraps to cars4.
		Run("send menu leftButton", "send menu leftButton");
		Assert.False(Active("videoButton"));
		Run("send menu leftButton");
		Assert.True(Active("cars4") && Active("videoButton"));
	}

	[Fact]
	public void EachCarUnlocksAtItsLevel()
	{
		// Car index and unlock threshold, e.g. car 2 at 7: levelComplete 6 keeps it locked with
		// "Clear Level 8", and 7 unlocks it.
		foreach (var (car, level) in new[] { (1, 2), (2, 7), (3, 12), (4, 14) })
		{
			Load(1, ("levelComplete", level - 1));
			for (int i = 0; i < car; i++) Run("send menu rightButton");
			Assert.False(Active("playBtn"));
			Assert.Equal($"Clear Level {level + 1} Or Watch Video", Text("lockText").Trim());
			Load(1, ("levelComplete", level));
			for (int i = 0; i < car; i++) Run("send menu rightButton");
			Assert.True(Active("playBtn") && !LockShown);
		}
	}

	[Fact]
	public void CarChoiceWrapsAtBothEnds()
	{
		// Twenty completed levels unlock every car, so no video button shows; cars4 alone carries
		// the NewImgCar badge.
		Load(1, ("levelComplete", 20));
		Run("send menu leftButton");
		Assert.True(Active("cars4") && Active("NewImgCar") && !Active("cars0") && !Active("videoButton"));
		Run("send menu rightButton");
		Assert.True(Active("cars0") && !Active("cars4") && !Active("NewImgCar"));
		Run("send menu leftButton", "send menu leftButton");
		Assert.True(Active("cars3") && !Active("NewImgCar"));
		Run("send menu careerButton");
		Assert.Equal(3, Pref("selectedCar"));
	}

	[Fact]
	public void LevelButtonsSaveTheLevelAndLoadItsScene()
	{
		for (int level = 1; level <= 20; level++)
		{
			Load(1);
			var loaded = Run($"send menu level{level}_Button");
			Assert.Contains("AdsManager.ShowInterstitail()", loaded);
			// Odd levels load scene 4 and even ones scene 5, and levelno is saved zero-based, so
			// level 1 saves 0.
			Assert.Contains(level % 2 == 1 ? "scene 4" : "scene 5", loaded);
			Assert.Equal(level - 1, Pref("levelno"));
		}
		Load(1);
		Run("send menu rightButton");
		// Free flight from car 1 loads scene 3, saves freeflight 1 and keeps selectedCar 1.
		Assert.Contains("scene 3 freeFlyMode", Run("send menu freeFlightButton"));
		Assert.Equal(1, Pref("freeflight"));
		Assert.Equal(1, Pref("selectedCar"));
	}
}
