using UnityEngine;
using System.Timers;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class myPlayController : MonoBehaviour {
	
	public GameObject Controls; //container of all the controls on the screen
	public GameObject steeringControls; //container of steering control buttons ex(left,right)
	public GameObject buttonControls; //container of steering control buttons(brake,race,reverse)
	
	public static bool isRaceBtn=false; //button for acceleration
	public static bool isBrakeBtn;  //button for brakes
	public static bool isReverseBtn; //button for reverse
	public static bool isLeftBtn; //left steering button
	public static bool isRightBtn; // right steering button

	public GameObject pauseDg; //controls for game pause and restart

	public GameObject controllerDg; //controls for game pause and restart
	
	public GameObject levelCompleteDg; //container for level complete dialogue box

	private bool isPause; //to make game pause

	public int levelTime;//to save the time in each level
	
	public Text timerText;//shows the remaining time for a level
	private bool firstTimeAd; //will launch only once when there is interstitial ads
	public GameObject gameOverDg;//container for gameover dialogue box

	public GameObject playercar; //player car when mode is in car mode

	public GameObject airPlane; //player airplane when mode is in airplane mode

	public static bool isCar; //player has two modes so isCar is to swap the modes
	
	public static bool isLevelComplete; //toggles when level is complete

	public static bool isGameOver; //toggles game over 

	public static int no_of_cars; //total number of car in level

	public int carToBeDestroy; //car destoryed by player

	public Text noOfCarsText;//shows player's car that are destoryed out of total cars
	private GameObject flight; //for flight instructions when level is complete(basically for flight image to appear when first level is complete)
	public GameObject levelCompBtn; //level complete button
	private GameObject instruction;//for flight instructions when level is complete(basically for flight image to appear when first level is complete)
	private bool stopInst;

	public GameObject simpleCar0;//car model 1 when mode is in car mode
	public GameObject flyingCar0;//airplane model 1 when mode is in airplane mode

	public GameObject simpleCar1;//car model 2 when mode is in car mode
	public GameObject flyingCar1;//airplane model 2 when mode is in airplane mode

	public GameObject simpleCar2;//car model 3 when mode is in car mode
	public GameObject flyingCar2;//airplane model 3 when mode is in airplane mode

	public GameObject simpleCar3;//car model 4 when mode is in car mode
	public GameObject flyingCar3;//airplane model 4 when mode is in airplane mode

	public GameObject simpleCar4;//car model 5 when mode is in car mode
	public GameObject flyingCar4;//airplane model 5 when mode is in airplane mode
	
	public AudioSource au; // background sound
	public AudioClip fire; //firesound

	public GameObject rewardButton;//buttons that plays the ad on request


	public static myPlayController ins;//instance of playController

	GameObject race;//variable to store race_button
	GameObject brake; //variable to store brake_button
	private int freeFlyMode_position; // variable to store the index of positions
	public Transform position0; // position of level 1
	public Transform position1; //position of level 2
	public Transform position2; // position of level 3

	private static int adCounter;
	
	public Image foreGround; // loading bar
	
	public GameObject[] levels;//all the levels

	public Transform[] spawnPoint;//spawn point of player in level

	public GameObject FlightBtn;//flight button when mode is car mode
	public GameObject controlsBtns;//container for button controls
	public GameObject flightImg;//flight image at the start of first level
	public GameObject tapImg;//tap image at the start of first level
	public GameObject fireBtn;//fire button when mode is in car mode

	public GameObject camera;//main camera of player

	public GameObject loadingTxt;//loading text

	float progInt = 10;//ref to loading
	public GameObject controlBg;

	static float time;
	static Timer timer;

	bool a;
	void Start (){
		// Keeps the screen from dimming during play.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		AdsManager.Instance.hideBanner ();
		ins = this;
		a=true;
		time=5000;
		if(Application.loadedLevelName == "freeFlyMode")
		{
			// The free fly scene runs just under 1 rather than exactly 1, and its pause and game
			// over values further down are also near zero rather than exactly 0.
			Time.timeScale=0.999999f;
		}
		else
		{
		Time.timeScale=1f;	
		}
		race = GameObject.Find ("race");
		brake = GameObject.Find ("brake");
		
		// Any selectedCar value other than 1 to 4, including an unset key, falls through to model
		// 0.
		if(PlayerPrefs.GetInt("selectedCar")==1){
			simpleCar1.SetActive(true);
			flyingCar1.SetActive(true);
		}else if(PlayerPrefs.GetInt("selectedCar")==2){
			simpleCar2.SetActive(true);
			flyingCar2.SetActive(true);
		}else if(PlayerPrefs.GetInt("selectedCar")==3){
			simpleCar3.SetActive(true);
			flyingCar3.SetActive(true);
		}else if(PlayerPrefs.GetInt("selectedCar")==4){
			simpleCar4.SetActive(true);
			flyingCar4.SetActive(true);
		}
		else {
			simpleCar0.SetActive(true);
			flyingCar0.SetActive(true);
		}

		// Scene indices 11 and 22 skip the flight objects, so flight and instruction stay null
		// there.
		if (PlayerPrefs.GetInt("levelno")!=0 
		    && Application.loadedLevel!=11 
		    && Application.loadedLevel!=22
		    ) {
			flight=GameObject.Find ("Flight");
			instruction=GameObject.Find("instruction");
			flight.SetActive(true);
			instruction.SetActive(false);
		}
		rewardButton.SetActive (false);

		levelCompBtn.SetActive (false);
		
		// Free fly settings are applied before the level branches, so a nonzero levelno still
		// overrides them; the freeflight check below runs last and wins.
		if (PlayerPrefs.GetInt("freeflight")==1) {
			no_of_cars = 23;
			levelTime = 1000;
		}


		// Level 0 hides the flight, control and fire buttons and shows the tap and flight images
		// instead.
		if (PlayerPrefs.GetInt("levelno")==0) {
			FlightBtn.SetActive(false);
			controlsBtns.SetActive(false);
			flightImg.SetActive(true);
			tapImg.SetActive(true);
			fireBtn.SetActive(false);

			no_of_cars = 1;
			levelTime = 90;
			levels[0].SetActive(true);
		}

		// Each pair of levels shares one map: levelno n uses levels[(n-1)/2 rounded up] and
		// spawnPoint[n/2 rounded down]; e.g. level 5 uses levels[2] and spawnPoint[2].
		if (PlayerPrefs.GetInt("levelno")==1) {
			
			no_of_cars =2;
			levelTime = 90;
			levels[0].SetActive(true);
			playercar.transform.position=spawnPoint[0].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[0].transform.rotation; // setting rotation of player
		}

		if (PlayerPrefs.GetInt("levelno")==2) {
			
			no_of_cars = 3;
			levelTime = 100;
			levels[1].SetActive(true);
			playercar.transform.position=spawnPoint[0].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[0].transform.rotation; // setting rotation of player
		}
		if (PlayerPrefs.GetInt("levelno")==3) {
			
			no_of_cars = 4;
			levelTime = 120;
			levels[1].SetActive(true);
			playercar.transform.position=spawnPoint[1].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[1].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==4) {
			
			no_of_cars = 3;
			levelTime = 150;
			levels[2].SetActive(true);
			playercar.transform.position=spawnPoint[1].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[1].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==5) {
			
			no_of_cars = 5;
			levelTime = 160;
			levels[2].SetActive(true);
			playercar.transform.position=spawnPoint[2].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[2].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==6) {
			
			no_of_cars = 5;
			levelTime = 180;
			levels[3].SetActive(true);
			playercar.transform.position=spawnPoint[2].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[2].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==7) {
			
			no_of_cars = 6;
			levelTime = 180;
			levels[3].SetActive(true);
			playercar.transform.position=spawnPoint[3].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[3].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==8) {
			
			no_of_cars = 5;
			levelTime = 200;
			levels[4].SetActive(true);
			playercar.transform.position=spawnPoint[3].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[3].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==9) {
			
			no_of_cars = 8;
			levelTime = 200;
			levels[4].SetActive(true);
			playercar.transform.position=spawnPoint[4].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[4].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==10) {
			
			no_of_cars = 7;
			levelTime = 210;
			levels[5].SetActive(true);
			playercar.transform.position=spawnPoint[4].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[4].transform.rotation; // setting rotation of player
		}

		if (PlayerPrefs.GetInt("levelno")==11) {
			
			no_of_cars = 9;
			levelTime = 230;
			levels[5].SetActive(true);
			playercar.transform.position=spawnPoint[5].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[5].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==12) {
			
			no_of_cars = 8;
			levelTime = 230;
			levels[6].SetActive(true);
			playercar.transform.position=spawnPoint[5].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[5].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==13) {
			
			no_of_cars = 10;
			levelTime = 260;
			levels[6].SetActive(true);
			playercar.transform.position=spawnPoint[6].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[6].transform.rotation; // setting rotation of player
		}
		if (PlayerPrefs.GetInt("levelno")==14) {
			
			no_of_cars = 10;
			levelTime = 250;
			levels[7].SetActive(true);
			playercar.transform.position=spawnPoint[6].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[6].transform.rotation; // setting rotation of player
		}
		if (PlayerPrefs.GetInt("levelno")==15) {
			
			no_of_cars = 11;
			levelTime = 250;
			levels[7].SetActive(true);
			playercar.transform.position=spawnPoint[7].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[7].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==16) {
			
			no_of_cars = 11;
			levelTime = 260;
			levels[8].SetActive(true);
			playercar.transform.position=spawnPoint[7].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[7].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==17) {
			
			no_of_cars = 14;
			levelTime = 280;
			levels[8].SetActive(true);
			playercar.transform.position=spawnPoint[8].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[8].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==18) {
			
			no_of_cars = 12;
			levelTime = 260;
			levels[9].SetActive(true);
			playercar.transform.position=spawnPoint[8].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[8].transform.rotation; // setting rotation of player
		}
		
		if (PlayerPrefs.GetInt("levelno")==19) {
			
			no_of_cars = 14;
			levelTime = 230;
			levels[9].SetActive(true);
			playercar.transform.position=spawnPoint[9].transform.position; // setting the spawn point of player
			playercar.transform.rotation=spawnPoint[9].transform.rotation; // setting rotation of player
		}

		// Applied last, so this overrides any per-level no_of_cars and levelTime set above.
		if (PlayerPrefs.GetInt("freeflight")==1) {
			no_of_cars = 23;
			levelTime = 1200;
		}
		// These statics outlive a scene load, so they must be reset here or a finished level would
		// end the next one at once.
		isLevelComplete = false;
		isGameOver = false;
		playercar.SetActive (true);
		airPlane.SetActive (false);
		isCar = true;
		gameOverDg.SetActive (false);
		firstTimeAd = true;

		if (Application.loadedLevelName != "freeFlyMode") {
			// Counts levelTime down once per second; free fly mode has no countdown.
			InvokeRepeating ("dec", 1f, 1f);
		}
		
	

		levelCompleteDg.SetActive (false);
		isPause = false;
		controllerDg.SetActive (true);
		

		if(PlayerPrefs.GetString("mode")=="steering")
		{
			steeringControls.SetActive(true);
			buttonControls.SetActive(false);
		}
		if(PlayerPrefs.GetString("mode")=="buttons")
		{
			steeringControls.SetActive(false);
			// In buttons mode scene index 3 never shows the button controls.
			if(Application.loadedLevel!=3){
				buttonControls.SetActive(true);
			}
		}
		if(PlayerPrefs.GetString("mode")=="tilt")
		{
			steeringControls.SetActive(false);
			buttonControls.SetActive(false);
		}
		
		// Static button states would otherwise keep a held button pressed across a restart or
		// scene change.
		isRaceBtn = false;
		isBrakeBtn=false;
		isReverseBtn=false;
		isLeftBtn=false;
		isRightBtn=false;

		
		camera.SetActive (true);
		
	}
	
	void Update ()
	{
		// firstTimeAd is the one-shot guard that keeps the failure ad and dialog from running
		// every frame; it is reset only by resume or the reward continue.
		if (isGameOver && firstTimeAd) {
			AdsManager.Instance.levelfailed ();
			AdsManager.Instance.showBanner();
			Controls.SetActive (false);
			gameOverDg.SetActive (true);
			firstTimeAd=false;
			if(Application.loadedLevelName == "freeFlyMode")
			{
				Time.timeScale=0.000009f;	
			}
			else
			{
				Time.timeScale=0f;
			}
		}
		
		timerText.text = "" + levelTime;
		if (Input.GetKeyDown (KeyCode.Escape)&&!isLevelComplete && !isGameOver) {
			isPause=!isPause;
			// The pause dialog opens only while firstTimeAd is set, so once game over or
			// completion has cleared it Escape resumes instead.
			if(isPause&& firstTimeAd)
			{
				controllerDg.SetActive (false);
				Controls.SetActive (false);
				pauseDg.SetActive (true);
				firstTimeAd=false;
				if(Application.loadedLevelName == "freeFlyMode")
				{
					Time.timeScale=0.000009f;	
				}
				else
				{
					Time.timeScale=0f;
				}

			}
			else{
				resumeButton();
			} 
		}
	
		noOfCarsText.text = no_of_cars + "";
		// Free fly mode is never completed by kills.
		if (no_of_cars <= 0 && Application.loadedLevelName != "freeFlyMode") {
			isLevelComplete = true;
			// Only raises the saved progress, so replaying an earlier level does not lower it.
			if(PlayerPrefs.GetInt("levelComplete")<=PlayerPrefs.GetInt("levelno")){
				PlayerPrefs.SetInt ("levelComplete", PlayerPrefs.GetInt ("levelno") + 1); //saving the level complete number
			}
			// Stops the countdown so dec cannot set game over after the kill target is reached.
			CancelInvoke ("dec");
			// Runs only where Start found flight and instruction (not for levelno 0); stopInst makes
			// this run once.
			if(Application.loadedLevel==1 && !stopInst && flight != null){
				flight.SetActive(true);
				levelCompBtn.SetActive(false);
				instruction.SetActive(true);
				stopInst=true;
			}
		}
		
		// GameComplete is delayed by one second of scaled time; firstTimeAd stops it from being
		// queued again each frame.
		if (isLevelComplete && firstTimeAd) {			
			Invoke("GameComplete",1f);	
			firstTimeAd=false;
		}
		
		if (Input.GetKeyDown (KeyCode.G)) { //to switch the modes of player
			changeMode();
		}
	}
	
	void GameComplete(){
		// Runs after the delay, so gameplay stops only once the dialog appears.
		Time.timeScale = 0f;
		Controls.SetActive (false);
		levelCompleteDg.SetActive (true);
		AdsManager.Instance.Levelcomplete ();
		AdsManager.Instance.showBanner();
	}

	public void loadeNextLevel(){
	}

	/// <summary>
	/// race and brake are looked up again if Start did not find them; once hidden here, Find can no
	/// longer return them.
	/// </summary>
	public void changeMode () { // to switch the modes
		if (race == null) {
			race= GameObject.Find ("race");
		}
		if (brake == null) {
			brake= GameObject.Find ("brake");
		}
		// The new vehicle takes the old one's pose with a fixed vertical offset of 0.627 and a
		// small z offset, so the two do not overlap when swapped.
		isCar = !isCar;
		if (isCar) {
			controlBg.SetActive(true);
			playercar.transform.position = new Vector3 (airPlane.transform.position.x, airPlane.transform.position.y - 0.627f, airPlane.transform.position.z - 0.55f);
			playercar.transform.rotation = airPlane.transform.rotation;
			airPlane.SetActive (false);
			playercar.SetActive (true);
			race.SetActive (true);
			brake.SetActive (true);
		} else {
			controlBg.SetActive(false);
			airPlane.transform.position = new Vector3 (playercar.transform.position.x, playercar.transform.position.y + 0.627f, playercar.transform.position.z + 0.53f);
			airPlane.transform.rotation = playercar.transform.rotation;
			playercar.SetActive (false);
			airPlane.SetActive (true);
			race.SetActive (false);
			brake.SetActive (false);
		}
		// Needs exactly one active object tagged Player after the swap, because the inactive
		// vehicle is not found.
		MapCanvasController.playerTransform = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	public void raceBtnUp() {
		isRaceBtn = false;
	}
	public void raceBtnDown() {
		isRaceBtn = true;
	}
	public void reverseBtnUp() {
		isReverseBtn = false;
	}
	public void reverseBtnDown() {
		isReverseBtn = true;
	}
	public void brakeBtnUp()
	{
		isBrakeBtn = false;
	}
	public void brakeBtnDown()
	{
		isBrakeBtn = true;
	}
	
	public void leftSteerBtnUp() {
		isLeftBtn = false;
	}
	public void leftSteerBtnDown() {
		isLeftBtn = true;
	}
	public void rightSteerBtnUp() {
		isRightBtn = false;
	}
	public void rightSteerDown() {
		isRightBtn = true;
	}
	/// <summary>
	/// Ignored after completion or game over so the result dialogs cannot be replaced by the pause
	/// dialog.
	/// </summary>
	public void pauseButton() {
		if (!isLevelComplete && !isGameOver) {
		
			Time.timeScale = 0f;
			isPause=true;
			controllerDg.SetActive (false);
			Controls.SetActive (false);
			pauseDg.SetActive (true);
			AdsManager.Instance.Levelpaused ();
			AdsManager.Instance.showBanner();

		}
	}
	/// <summary>
	/// Clears the game over state and rearms firstTimeAd so a later failure shows its dialog again.
	/// </summary>
	public void rewardVideoButton () { //to continue the level after a reward
		firstTimeAd=true;
		isGameOver=false;
		Controls.SetActive (true);
		gameOverDg.SetActive (false);
		if (timer != null) {
			timer.Enabled = false;
		}
		// Extra time is granted only when 20 seconds or fewer remain, e.g. 12 becomes 62 and 30
		// stays 30.
		if (levelTime <= 20) {
			levelTime = levelTime + 50;
		}
		Time.timeScale = 1f;
	
	}
	
	void RewardedVideoFinished(){ // to resume the game when the reward video is completed
		Time.timeScale = 1f;
	}
	
	void RewardedVideoSkipped(){
	}
	
	void RewardedVideoFailed(){
	} 

	public void homeButton() { // to load levels menu
		loadingTxt.SetActive (true);
		Application.LoadLevel(2);
	}
	public void restartButton() { // to restart current level
		loadingTxt.SetActive (true);
		// Reloading the current scene runs Start again, which resets the static flags and button
		// states.
		Application.LoadLevel(Application.loadedLevel);
	}
	public void resumeButton () {
		Time.timeScale = 1f;  
		firstTimeAd=true;
		controllerDg.SetActive (true);
		Controls.SetActive (true);
		pauseDg.SetActive (false);
		isPause=false;
		AdsManager.Instance.hideBanner();
	}
	
	public void nextButtonMethod() {
		loadingTxt.SetActive (true);
		// Even levelno loads scene 5 and odd levelno loads scene 4; levelno is raised by one
		// first, so the next scene's Start reads the new level. Values outside 0 to 19 only show
		// the loading text.
		if (PlayerPrefs.GetInt("levelno")==0 
		    ||PlayerPrefs.GetInt("levelno")==2
		    ||PlayerPrefs.GetInt("levelno")==4
		    ||PlayerPrefs.GetInt("levelno")==6
		    ||PlayerPrefs.GetInt("levelno")==8 
		    ||PlayerPrefs.GetInt("levelno")==10
		    ||PlayerPrefs.GetInt("levelno")==12
		    ||PlayerPrefs.GetInt("levelno")==14
		    ||PlayerPrefs.GetInt("levelno")==16
		    ||PlayerPrefs.GetInt("levelno")==18) {
			PlayerPrefs.SetInt("levelno",PlayerPrefs.GetInt("levelno")+1);
			Application.LoadLevel(5);

		} else if (PlayerPrefs.GetInt("levelno")==1 
		           ||PlayerPrefs.GetInt("levelno")==3
		           ||PlayerPrefs.GetInt("levelno")==5
		           ||PlayerPrefs.GetInt("levelno")==7
		           ||PlayerPrefs.GetInt("levelno")==9
		           ||PlayerPrefs.GetInt("levelno")==11
		           ||PlayerPrefs.GetInt("levelno")==13
		           ||PlayerPrefs.GetInt("levelno")==15
		           ||PlayerPrefs.GetInt("levelno")==17
		           ||PlayerPrefs.GetInt("levelno")==19) {
			PlayerPrefs.SetInt("levelno",PlayerPrefs.GetInt("levelno")+1);
			Application.LoadLevel(4);
			
		}
	}
	
	/// <summary>
	/// Runs once per second while InvokeRepeating is active; at zero the level fails if any target
	/// cars remain, otherwise it completes.
	/// </summary>
	void dec() {
		levelTime--;
		if (levelTime <= 0) {
			if(no_of_cars>0)
			{
				isGameOver = true;
			}
			else
			{
				isLevelComplete = true;
			}
		}
	}
	
	public void carLink() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.appone");
	}
	public void bikeLink() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.apptwo");
	}
	public void busLink() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.appthree");
	}
	public void turnCarForFlight()
	{
		playercar.transform.eulerAngles=new Vector3(airPlane.transform.eulerAngles.x-10,airPlane.transform.eulerAngles.y+90,airPlane.transform.eulerAngles.x);
	}
}
