/*
 * Runs the main menu of a driving game: it shows one dialog at a time over the main buttons, keeps
 * the car browser and its lock state, and starts gameplay scenes. Settings and progress live in
 * PlayerPrefs: "mode" and "volume" are read in Start and written by the settings buttons,
 * "levelComplete" decides which level and car locks are hidden, and "selectedCar", "freeflight"
 * and "levelno" are written just before a scene loads. Dialog flags are set when a dialog opens
 * and all cleared by gotoMainPage, and Update reads them to decide what the Escape key goes back
 * to.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using UnityEngine.SceneManagement;
using System.Xml.Serialization;


public class menuController : MonoBehaviour {

	/// <summary>
	/// Level lock overlays are numbered by the level they cover; lockButtonN is hidden once
	/// "levelComplete" reaches N-1.
	/// </summary>
	public GameObject loadingImage,settingDg,helpDg,quitDg,soundOn,soundOff,steeringBtn,buttonsBtn,tiltBtn,levelSelectionDg,lockButton2,lockButton3,lockButton4,lockButton5,lockButton6,lockButton7,lockButton8,lockButton9,lockButton10,lockButton11,lockButton12,lockButton13,lockButton14,lockButton15,lockButton16,lockButton17,lockButton18,lockButton19,lockButton20,videoButton;
	/// <summary>
	/// Update reads these flags to decide where Escape leads; gotoMainPage resets every one of
	/// them.
	/// </summary>
	bool isQuit,isHelp,isSetting,isLevelSelection;
	bool modeSelection;
	public GameObject menuBtns;
	/// <summary>
	/// Car previews browsed by index; only the one at carArrayIndex is kept active.
	/// </summary>
	public GameObject[] cars;
	public Image check;
	public Text lerpTest;
	float val1;
	public GameObject playBtn;
	public Text lockText;
	public Text noVideoText;
	public Image NewImgCar;
	public Image textBg;
	Image soundOnImage,soundOffImage;
	float cv;
	public GameObject modeSelectionDg;
	/// <summary>
	/// Index into cars of the previewed car; it is saved as "selectedCar" when a mode starts and
	/// drives the lock checks in checkCarUnlock.
	/// </summary>
	int carArrayIndex = 0;
    static bool ftAd = true;
  
	void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AdsManager.Instance.showBanner();


        // Removing "rewarded" each time the menu starts means a car unlocked by a video stays
        // unlocked only until the menu is entered again.
        PlayerPrefs.DeleteKey("rewarded");
        PlayerPrefs.SetInt("freeflight",0);
         // The lock message background starts fully transparent; checkCarUnlock raises its alpha
         // to 0.7 when a car is locked.
         Color c = textBg.color;
		c.a =0;
		textBg.color = c;

		soundOnImage = soundOn.GetComponent<Image>();
		soundOffImage = soundOff.GetComponent<Image>();
		lockText.enabled = false;
		playBtn.SetActive(true);
		Time.timeScale = 1;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The check mark's position shows the saved control mode; the same two positions are set
		// by buttonsControl and tiltControl, so they must stay in step.
		if(PlayerPrefs.GetString("mode","buttons") == "buttons")
		{
			check.rectTransform.localPosition = new Vector3(160,-64,0);

		}else
		{

			check.rectTransform.localPosition = new Vector3(-68,-64,0);

		}

		isLevelSelection = false;
		gotoMainPage ();
		// Volume is stored as 1 or 0 with 1 as the default, so a first run starts with sound on.
		if(PlayerPrefs.GetInt("volume",1) == 1)
		{
			AudioListener.volume = 1;
			soundOn.SetActive(true);
			soundOff.SetActive(false);

		}if(PlayerPrefs.GetInt("volume",1) == 0)
		{
			AudioListener.volume = 0;
			soundOn.SetActive(false);
			soundOff.SetActive(true);
		}

		// Each test hides one more overlay, e.g. levelComplete = 3 hides lockButton2, 3 and 4 and
		// leaves 5 to 20 locked.
		if(PlayerPrefs.GetInt("levelComplete") >= 1)
		{
			lockButton2.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 2)
		{
			lockButton3.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 3)
		{
			lockButton4.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 4)
		{
			lockButton5.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 5)
		{
			lockButton6.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 6)
		{
			lockButton7.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 7)
		{
			lockButton8.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 8)
		{
			lockButton9.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 9)
		{
			lockButton10.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 10)
		{
			lockButton11.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 11)
		{
			lockButton12.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 12)
		{
			lockButton13.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 13)
		{
			lockButton14.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 14)
		{
			lockButton15.SetActive(false);
		}
		if(PlayerPrefs.GetInt("levelComplete") >= 15)
		{
			lockButton16.SetActive(false);
		}

		if(PlayerPrefs.GetInt("levelComplete") >= 16)
		{
			lockButton17.SetActive(false);
		}

		if(PlayerPrefs.GetInt("levelComplete") >= 17)
		{
			lockButton18.SetActive(false);
		}

		if(PlayerPrefs.GetInt("levelComplete") >= 18)
		{
			lockButton19.SetActive(false);
		}

		if(PlayerPrefs.GetInt("levelComplete") >= 19)
		{
			lockButton20.SetActive(false);
		}

		modeSelectionDg.SetActive(false);

		videoButton.SetActive(false);

    }

    public void shwunity()
    {

        GameObject AdsShow = GameObject.Find("AdsManager");

    }
	void Update()
	{

		// Escape acts as back: from level selection it returns to mode selection, from help,
		// settings or mode selection it returns to the main page, and on the main page it toggles
		// the quit dialog.
		if(Input.GetKeyDown(KeyCode.Escape))
		{

			if(isHelp ||isSetting || modeSelection  ||isLevelSelection  ){
				
			if(isLevelSelection)
				{
					playButton();
				}else
					gotoMainPage ();
				
			}else
			{
                // Toggling lets a second Escape press close the quit dialog through gotoMainPage.
                isQuit = !isQuit;
				if(isQuit)
				{
					AdsManager.Instance.Levelquit();
					menuBtns.SetActive(false);
					quitDg.SetActive(true);
				}else
				{
				gotoMainPage ();

				}
			}


		}

	}
	/// <summary>
	/// Saves the previewed car before showing level selection, so the level scene can read
	/// "selectedCar".
	/// </summary>
	public void careerButton()
	{
		PlayerPrefs.SetInt("selectedCar",carArrayIndex);
		isLevelSelection = true;
		levelSelectionDg.SetActive(true);
		menuBtns.SetActive(false);

    }

    /// <summary>
    /// Sets "freeflight" to 1, which Start resets to 0 on the next menu visit, and then loads scene
    /// 3 directly with no level choice.
    /// </summary>
    public void freeFlightButton()
	{
		PlayerPrefs.SetInt("selectedCar",carArrayIndex);

        PlayerPrefs.SetInt("freeflight", 1);

        loadingImage.SetActive(true);
		SceneManager.LoadScene(3);

    }

    /// <summary>
    /// Opens mode selection; it also closes level selection, which lets Escape step back there from
    /// the level list.
    /// </summary>
    public void playButton()
	{
		menuBtns.SetActive(false);
		modeSelection = true;
		modeSelectionDg.SetActive(true);
		levelSelectionDg.SetActive(false);
		isLevelSelection = false;

    }

    public void settingButton()
	{
		isSetting = true;
		settingDg.SetActive(true);
        menuBtns.SetActive(false);
    }

    public void helpButton()
    {
		
        isHelp = true;
        helpDg.SetActive(true);


    }
    public void moreButton()
    {

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    /// <summary>
    /// Writing "firstTimePlay" as "false" records that the player has picked a control mode.
    /// </summary>
    public void buttonsControl()
	{
		PlayerPrefs.SetString("mode","buttons");
		PlayerPrefs.SetString("firstTimePlay","false");
		check.rectTransform.localPosition = new Vector3(160,-64,0);


    }
	public void tiltControl()
	{
		PlayerPrefs.SetString("mode","tilt");
		PlayerPrefs.SetString("firstTimePlay","false");
		check.rectTransform.localPosition = new Vector3(-68,-64,0);

    }

	/// <summary>
	/// Tapping the "on" icon mutes; the stored value is what Start reads back on the next visit.
	/// </summary>
	public void soundOnButton()
	{
		AudioListener.volume = 0;
		PlayerPrefs.SetInt("volume",0);
		soundOn.SetActive(false);
		soundOff.SetActive(true);

    }
	public void soundOffButton()
	{
		AudioListener.volume = 1;
		PlayerPrefs.SetInt("volume",1);
		soundOn.SetActive(true);
		soundOff.SetActive(false);
    }

    public void yesButton()
    {
        Application.Quit();

    }

    /// <summary>
    /// Single reset point for the menu: shows the main buttons, hides every dialog and clears every
    /// flag, so Escape handling starts fresh.
    /// </summary>
    public void gotoMainPage()
	{
		menuBtns.SetActive(true);
		settingDg.SetActive(false);
		levelSelectionDg.SetActive(false);
		helpDg.SetActive(false);
		quitDg.SetActive(false);
		modeSelectionDg.SetActive(false);
		isQuit= false;
		isHelp = false;
		isSetting = false;
		isLevelSelection = false;
		modeSelection = false;


    }
    /// <summary>
    /// Storing the current index as "rewarded" makes checkCarUnlock's "rewarded != index" test fail
    /// for this car, so its lock message clears and Play returns. Only one car can be rewarded at a
    /// time, since a new value replaces the old one.
    /// </summary>
    public void rewardVideoButton()
    {

        PlayerPrefs.SetInt("rewarded",carArrayIndex);
        checkCarUnlock();
    }

	void disable()
	{
		noVideoText.enabled = false;
	}
		
	/// <summary>
	/// Each car index from 1 to 4 has a progress threshold: car 1 needs levelComplete of at least
	/// 2, car 2 at least 7, car 3 at least 12, car 4 at least 14. For example, with levelComplete =
	/// 5 and car 2 shown and not rewarded, 5 &lt; 7, so the message appears and Play is hidden. Car
	/// 0 and any index above 4 fall through to the else branch and are always playable.
	/// </summary>
	void checkCarUnlock()
	{
		if(carArrayIndex == 1 && PlayerPrefs.GetInt("levelComplete",0) < 2 && PlayerPrefs.GetInt("rewarded",0) != 1)
		{
			print("value"+PlayerPrefs.GetInt("levelComplete",0));
			
			lockText.enabled = true;
			lockText.text = "Clear Level 3 Or Watch Video ";
			Color c = textBg.color;
			c.a =0.7f;
			textBg.color = c;
			playBtn.SetActive(false);


		}
        else if (PlayerPrefs.GetInt("levelComplete", 0) < 7 && carArrayIndex == 2 && PlayerPrefs.GetInt("rewarded", 0) != 2)
        {
            
            lockText.enabled = true;
            lockText.text = "Clear Level 8 Or Watch Video";
            Color c = textBg.color;
            c.a = 0.7f;
            textBg.color = c;
            playBtn.SetActive(false);
			

        }
		else if(PlayerPrefs.GetInt("levelComplete",0) < 12 && carArrayIndex == 3 && PlayerPrefs.GetInt("rewarded",0) != 3)
		{
			lockText.enabled = true;
			lockText.text = "Clear Level 13 Or Watch Video";
			Color c = textBg.color;
			c.a =0.7f;
			textBg.color = c;
			playBtn.SetActive(false);


		}else if(PlayerPrefs.GetInt("levelComplete",0) < 14 && carArrayIndex == 4 && PlayerPrefs.GetInt("rewarded",0) != 4)
		{
			lockText.enabled = true;
			lockText.text = "Clear Level 15 Or Watch Video";
			Color c = textBg.color;
			c.a =0.7f;
			textBg.color = c;
			playBtn.SetActive(false);
		}


		else
		{
			lockText.enabled = false;
			Color c = textBg.color;
			c.a =0f;
			textBg.color = c;
			playBtn.SetActive(true);
		}
    }

	

	/// <summary>
	/// Steps to the next car, wrapping to car 0 after the last one, then rechecks its lock.
	/// </summary>
	public void rightButton()
	{
		carArrayIndex++;
		// NewImgCar is shown only when the incremented index equals 4; this test runs before the
		// wrap below.
		if(carArrayIndex==4)
		{
			NewImgCar.gameObject.SetActive(true);
		}
		if(carArrayIndex < 4 || carArrayIndex > 4)
		{
			NewImgCar.gameObject.SetActive(false);
		}
		foreach (GameObject car in cars)
			car.SetActive(false);


		if(carArrayIndex < cars.Length)
			cars[carArrayIndex].SetActive(true);
		else {
			carArrayIndex = 0;
			cars[0].SetActive(true);
			lockText.enabled = false;
			playBtn.SetActive(true);
		}
		checkCarUnlock ();
		// The video offer shows only while the lock message is visible, and never for car 0.
		if(carArrayIndex == 0)
		{
			videoButton.SetActive(false);

		}else
		{
			videoButton.SetActive(lockText.enabled);
		}
	}
	/// <summary>
	/// Steps to the previous car, wrapping from car 0 to the last index. NewImgCar is shown when
	/// the index drops to -1, i.e. just before that wrap; at index 0 it keeps its current state.
	/// </summary>
	public void leftButton()
	{
		carArrayIndex--;
		if(carArrayIndex==-1)
		{
			NewImgCar.gameObject.SetActive(true);
		}
		if(carArrayIndex > 0)
		{
			NewImgCar.gameObject.SetActive(false);
		}
		foreach (GameObject car in cars)
			car.SetActive(false);
			
		
		if(carArrayIndex >= 0)
			cars[carArrayIndex].SetActive(true);
		else {
			carArrayIndex = cars.Length - 1;
			cars[carArrayIndex].SetActive(true);
		}
		checkCarUnlock ();
		if(carArrayIndex == 0)
		{
			videoButton.SetActive(false);

		}else
		{
			videoButton.SetActive(lockText.enabled);
		}

	}





	
	/// <summary>
	/// Each level button stores "levelno" as its number minus one. Odd-numbered levels load scene 4
	/// and even-numbered ones load scene 5, and an interstitial ad is requested after the load
	/// call.
	/// </summary>
	public void level1_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadSceneAsync(4);
		PlayerPrefs.SetInt("levelno",0);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level2_Button()
	{
		loadingImage.SetActive(true);
		PlayerPrefs.SetInt("levelno",1);
		SceneManager.LoadScene(5);
		AdsManager.Instance.ShowInterstitail();

    }
	public void level3_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",2);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level4_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",3);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level5_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",4);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level6_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",5);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level7_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",6);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level8_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",7);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level9_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",8);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level10_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",9);
		AdsManager.Instance.ShowInterstitail();

    }
	public void level11_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",10);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level12_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",11);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level13_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",12);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level14_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",13);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level15_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",14);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level16_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",15);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level17_Button() {

		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",16);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level18_Button() {

		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",17);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level19_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(4);
		PlayerPrefs.SetInt("levelno",18);
		AdsManager.Instance.ShowInterstitail();

    }

	public void level20_Button()
	{
		loadingImage.SetActive(true);
		SceneManager.LoadScene(5);
		PlayerPrefs.SetInt("levelno",19);
		AdsManager.Instance.ShowInterstitail();

    }

	/// <summary>
	/// The next three buttons each open a store page for another game.
	/// </summary>
	public void carLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cargame");
	}

	public void bikeLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bikegame");

	}

	public void busLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busgame");
	}
}
