// Stand-in for the ad service package (AdsManager, GoogleMobileAds' AdPosition): not rebuilt. Each
// call that the scripts make prints its name and arguments; no ad is shown and no reward is granted.
using System;
using System.Runtime.CompilerServices;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Only Top and Bottom are defined here; the Google Mobile Ads enum also has TopLeft, TopRight,
	/// BottomLeft, BottomRight and Center.
	/// </summary>
	public enum AdPosition { Top, Bottom }
}

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();
	public static bool BannerAtLeft;

	static void Called(string arguments = "", [CallerMemberName] string method = "") =>
		Console.WriteLine($"AdsManager.{method}({arguments})");

	public void initAdmobBanner(string id) => Called(id);
	public void initAdmobInterstitial(string id) => Called(id);
	public void InitUnityadd(string id) => Called(id);
	public void InitHeyzap(string id) => Called(id);
	public void InitAppLovin(string sdkKey) => Called(sdkKey);
	public void LoadAppLovin() => Called();
	public void LoadApLovinRewardedVideo() => Called();
	public void initSmallNativeAd(string id, int width, int height, AdPosition position) => Called($"{id}, {width}, {height}, {position}");
	public void initMediumNativeAd(string id, int width, int height, AdPosition position) => Called($"{id}, {width}, {height}, {position}");
	public void initLargeNativeAd(string id, int width, int height, AdPosition position) => Called($"{id}, {width}, {height}, {position}");
	public void HideAdmobInterstitial() => Called();
	public void RequestRewardBasedVideo(string id) => Called(id);
	public void ShowRewardBasedVideo() => Called();
	public void showNativeAds(string size) => Called(size);
	public void hideSmallNativeAd() => Called();
	public void hideMediumNativeAd() => Called();
	public void hideLargeNativeAd() => Called();
	public void showBanner() => Called();
	public void hideBanner() => Called();
	public void ShowInterstitail() => Called();
	public void ShowApLovinRewardedVideo() => Called();
	public void ShowUnityADS() => Called();
	public void heyzapShow() => Called();
	public void showTestSuite() => Called();
	public void Levelquit() => Called();
	public void levelfailed() => Called();
	public void Levelcomplete() => Called();
	public void Levelpaused() => Called();
}
