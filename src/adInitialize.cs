/*
 * Sets up every ad network once per app run, then moves on to scene 1 after a short delay; the
 * remaining public methods forward show and hide requests to the shared AdsManager instance. The
 * static initializeOnce flag keeps the setup in Awake from running again if this scene is loaded a
 * second time.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class adInitialize : MonoBehaviour {
  
    [SerializeField] string BannerId;

    [SerializeField] string InterstitialId;

    [SerializeField] string unityid;

    [SerializeField] string heyzappid;

    [SerializeField] string admobRewardedVideo;

    /// <summary>
    /// Passed unchanged to InitAppLovin in Awake.
    /// </summary>
    [SerializeField] string AppLovin_sdk_Key = "YOUR_APPLOVIN_SDK_KEY";

    
    public string   smallNativeID  ;
    public string   mediumNativeID ;
    public string   largeNativeID   ;

    public AdPosition smallNativePosition;
    public AdPosition mediumNativePosition;
    public AdPosition largeNativePosition;

    /// <summary>
    /// The native ad sizes are passed to the init calls as width first, then height; for example,
    /// the small ad is 280 by 80.
    /// </summary>
    public int smallheight = 80;
    public int smallwidth = 280;

    public int mediumheight = 132;
    public int mediumwidth = 280;

    public int largeheight = 250;
    public int largewidth = 280;

    /// <summary>
    /// Static, so it outlives scene reloads; the first Awake clears it, and later instances skip
    /// all ad setup.
    /// </summary>
    public static bool initializeOnce= true;

    void Awake() {
        // Resets a paused time scale on every load, including reloads. The Invoke in Start runs on
        // scaled time, so this also makes its 3 second delay real.
        Time.timeScale = 1;
        if (initializeOnce) {

            initializeOnce = false;
            // Set before any banner init call, so the banner setup already sees this value.
            AdsManager.BannerAtLeft = true;
            AdsManager.Instance.initAdmobBanner(BannerId);
            AdsManager.Instance.initAdmobInterstitial (InterstitialId);

            AdsManager.Instance.InitUnityadd(unityid);
            AdsManager.Instance.InitHeyzap(heyzappid);
            AdsManager.Instance.InitAppLovin(AppLovin_sdk_Key);
            // The AppLovin load calls come after InitAppLovin in the same block.
            AdsManager.Instance.LoadAppLovin();
            AdsManager.Instance.LoadApLovinRewardedVideo();

            // Native ads are only set up here; they stay hidden until a show method below is
            // called.
            AdsManager.Instance.initSmallNativeAd(smallNativeID, smallwidth, smallheight, smallNativePosition);
            AdsManager.Instance.initMediumNativeAd(mediumNativeID, mediumwidth, mediumheight, mediumNativePosition);
            AdsManager.Instance.initLargeNativeAd(largeNativeID, largewidth, largeheight, largeNativePosition);
        }
    }

    void Start()
    {
        // After 3 seconds, calls load by name, which switches to build index 1.
        Invoke("load",3);
        
        
    }
    public void load()
    {
        Application.LoadLevel(1);
    }
   
    public void hideInterstitial() {
        AdsManager.Instance.HideAdmobInterstitial();
    }

    public void requestAdmobRewarded() {
        AdsManager.Instance.RequestRewardBasedVideo(admobRewardedVideo);
    }

    public void showAdmobRewarded() {
        AdsManager.Instance.ShowRewardBasedVideo();
    }

      // show native ads	
			
    public void showSmallNativeAd() {
        // The size keyword "small", "medium" or "large" tells the shared method which native ad to
        // show.
        AdsManager.Instance.showNativeAds("small");
    }

    public void showmediumNativeAd() {
        AdsManager.Instance.showNativeAds ("medium");
    }

    public void showlargeNativeAd() {
        AdsManager.Instance.showNativeAds ("large");
    }
    //show banner	
    public void showAdmobBanner() {
        AdsManager.Instance.showBanner ();
    }
   //hide native ads	
    public void hideSmallNativeAd() {
        AdsManager.Instance.hideSmallNativeAd();
    }

    public void hideMediumNativeAd() {
        AdsManager.Instance.hideMediumNativeAd();
    }

    public void hideLargeNativeAd() {
       AdsManager.Instance.hideLargeNativeAd();
        print("hide large native ad");
    }
   //hide banner	
    public void hideAdmobBanner() {
        AdsManager.Instance.hideBanner ();
    }
   // showing admob interstitial	
    public void showAdmobInterstitial() {
            AdsManager.Instance.ShowInterstitail();
    }
  //showing applovin rewarded video	
    public void showApplovinAD() {
        AdsManager.Instance.ShowApLovinRewardedVideo();
    }

    public void showUnityAD() {
        AdsManager.Instance.ShowUnityADS ();
    }
    public void showHeyzap() {
        AdsManager.Instance.heyzapShow ();
    }
    public void showTestSuite() {
        AdsManager.Instance.showTestSuite ();
    }

}
