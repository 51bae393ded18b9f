/*
 * Plays levels A and B (build indexes 4 and 5) and free-fly mode (3) through the example program's
 * typed commands, then checks what the level scripts leave behind: printed ad calls and sounds,
 * which objects are active, saved prefs, static flags and the time scale. Each test begins with
 * Load, which boots the engine, writes the given prefs after every Awake has run and then runs one
 * frame, so the scripts see those prefs from Start on. Time advances in frames of 1/50 s: "wait S"
 * runs round(S × 50) frames, so "wait 1" is 50 frames. "wait 0", a send, a show or a key press
 * without seconds runs one frame.
 */
using System;
using EVP;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LevelStartsFromTheTable()
	{
		var started = Load(5, ("levelno", 5), ("selectedCar", 3), ("mode", "tilt"));
		Assert.Contains("AdsManager.hideBanner()", started);
		Assert.Equal(5, myPlayController.no_of_cars);
		Assert.Equal("160", Text("timerText"));
		Assert.True(Active("levels2") && !Active("levels1") && !Active("levels3"));
		// Vector3 is compared field by field, so the car must stand exactly on spawnPoint2, which
		// Scenes places at (200, 0, 50).
		Assert.Equal(Position("spawnPoint2"), Position("playercar"));
		Assert.True(Active("simpleCar3") && Active("flyingCar3") && !Active("simpleCar0"));
		Assert.False(Active("steeringControls") || Active("buttonControls"));
		Assert.True(myPlayController.isCar && Active("playercar") && !Active("airPlane"));
		Assert.False(Active("gameOverDg") || Active("levelCompleteDg"));

		// Earlier prefs stay in the file, which Boot reads again, so selectedCar 3 and tilt mode
		// from the first load still hold here; only levelno changes.
		Load(4, ("levelno", 0));
		Assert.Equal(1, myPlayController.no_of_cars);
		Assert.Equal("90", Text("timerText"));
		Assert.True(Active("levels0") && Active("tapImg") && Active("flightImg"));
		Assert.False(Active("FlightBtn") || Active("controlsBtns") || Active("fireBtn"));

		Load(3, ("freeflight", 1));
		Run("wait 2");
		Assert.Equal(23, myPlayController.no_of_cars);
		Assert.Equal("1200", Text("timerText"));
	}

	[Fact]
	public void LevelTableEdges()
	{
		Load(5, ("levelno", 1));
		Assert.Equal(2, myPlayController.no_of_cars);
		Assert.Equal("90", Text("timerText"));
		Assert.True(Active("levels0"));
		Assert.Equal(Position("spawnPoint0"), Position("playercar"));
		// Level 19 maps to the last of the ten entries: levels9 and spawnPoint9, which stands at
		// (900, 0, 50).
		Load(5, ("levelno", 19));
		Assert.Equal(14, myPlayController.no_of_cars);
		Assert.Equal("230", Text("timerText"));
		Assert.True(Active("levels9") && !Active("levels8"));
		Assert.Equal(Position("spawnPoint9"), Position("playercar"));
	}

	[Fact]
	public void CountdownRunsOutIntoGameOver()
	{
		Load(4, ("levelno", 0));
		Run("wait 1");
		Assert.Equal("89", Text("timerText"));
		// 89 more seconds run the 90 s countdown out. Because timeScale is 0 afterwards, deltaTime
		// and the engine clock stop.
		var ended = Run("wait 89");
		Assert.Contains("AdsManager.levelfailed()", ended);
		Assert.Contains("AdsManager.showBanner()", ended);
		Assert.True(Active("gameOverDg") && !Active("Controls"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LastTargetCompletesTheLevelAndProgressNeverFalls()
	{
		Load(4, ("levelno", 0));
		// The dialog trails the hit by about a second. The send runs one frame and wait 0.9 adds
		// 45, reaching 0.92 s, which is not yet enough; 5 more frames reach 1.02 s.
		Run("wait 0.5", "key LeftControl", "send bullet(Clone) OnCollisionEnter target0", "wait 0.9");
		Assert.Equal(1, Pref("levelComplete"));
		Assert.Equal("90", Text("timerText"));
		Assert.False(Active("levelCompleteDg"));
		var completed = Run("wait 0.1");
		Assert.Contains("AdsManager.Levelcomplete()", completed);
		Assert.True(Active("levelCompleteDg"));
		Assert.Equal(0, Time.timeScale);

		// A saved value of 5 stays 5 after level 0 is completed, because the stored progress only
		// rises.
		Load(4, ("levelno", 0), ("levelComplete", 5));
		Run("wait 0.5", "key LeftControl", "send bullet(Clone) OnCollisionEnter target0", "wait 1");
		Assert.Equal(5, Pref("levelComplete"));
	}

	[Fact]
	public void PauseStopsTimeUntilResumed()
	{
		Load(4, ("levelno", 0));
		// With timeScale 0, each frame's deltaTime is 0, so two seconds of paused frames leave the
		// timer at 90.
		Run("key Escape", "wait 2");
		Assert.True(Active("pauseDg") && !Active("Controls"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("90", Text("timerText"));
		Assert.Contains("AdsManager.hideBanner()", Run("key Escape"));
		Assert.True(!Active("pauseDg") && Time.timeScale == 1);
		Assert.Contains("AdsManager.Levelpaused()", Run("send controller pauseButton"));
		Assert.True(Active("pauseDg"));
		Run("key Escape");
		Assert.False(Active("pauseDg"));

		// Once the 90 s run out the game is over, and neither Escape nor the pause button opens
		// the pause dialog.
		Run("wait 90");
		Assert.DoesNotContain("Levelpaused", Run("key Escape", "send controller pauseButton"));
		Assert.False(Active("pauseDg"));
	}

	[Fact]
	public void ContinueAfterGameOverAddsFiftySeconds()
	{
		Load(4, ("levelno", 0));
		Run("wait 90", "send controller rewardVideoButton");
		Assert.False(Active("gameOverDg"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("50", Text("timerText"));
		Run("wait 1");
		Assert.Equal("49", Text("timerText"));
	}

	[Fact]
	public void ExtraTimeOnlyWhenTwentySecondsOrFewerRemain()
	{
		Load(4, ("levelno", 0));
		// At 69 s, 21 s remain and the reward does nothing. One second later 20 s remain, and 20 +
		// 50 gives 70.
		Run("wait 69", "send controller rewardVideoButton");
		Assert.Equal("21", Text("timerText"));
		Run("wait 1", "send controller rewardVideoButton");
		Assert.Equal("70", Text("timerText"));
	}

	[Fact]
	public void AfterALevelHomeRestartOrNext()
	{
		Load(4, ("levelno", 4));
		// Level numbers alternate between scenes: level 4 goes on to 5 in scene 5, and level 5
		// goes on to 6 in scene 4.
		Assert.Contains("scene 5", Run("send controller nextButtonMethod"));
		Assert.Equal(5, Pref("levelno"));
		Assert.Contains("scene 4", Run("send controller nextButtonMethod"));
		Assert.Equal(6, Pref("levelno"));
		Run("wait 5");
		Assert.Contains("scene 4", Run("send controller restartButton"));
		Assert.Equal("180", Text("timerText"));
		Assert.Contains("scene 2 levelMenu", Run("send controller homeButton"));
	}

	[Fact]
	public void NextLevelSceneAtTheLastLevels()
	{
		Load(4, ("levelno", 18));
		Assert.Contains("scene 5", Run("send controller nextButtonMethod"));
		Assert.Contains("scene 4", Run("send controller nextButtonMethod"));
		Assert.Equal(20, Pref("levelno"));
		Assert.DoesNotContain("scene", Run("send controller nextButtonMethod"));
		Assert.True(Active("loadingTxt"));
		Assert.Equal(20, Pref("levelno"));
	}

	[Fact]
	public void SwitchingVehicleKeepsThePose()
	{
		Load(5, ("levelno", 3));
		Run("key G");
		Assert.True(Active("airPlane") && !Active("playercar") && !Active("race") && !Active("brake"));
		// An x of 100 and a 30° heading are those of spawnPoint1 as Scenes places it, and that is
		// the spawn point expected for level 3.
		Assert.Equal("(100, 0.63, 50.53)", Position("airPlane").ToString());
		Assert.Equal(30, GameObject.Find("airPlane").transform.eulerAngles.y);
		Assert.Same(GameObject.Find("airPlane").transform, MapCanvasController.playerTransform);
		Run("send controller changeMode");
		Assert.True(Active("playercar") && Active("race") && !Active("airPlane"));
		Assert.Equal(49.98f, Position("playercar").z, 3);
		Assert.Same(GameObject.Find("playercar").transform, MapCanvasController.playerTransform);
	}

	[Fact]
	public void DrivingButtonsSetAndClearTheirFlags()
	{
		Load(4, ("levelno", 0));
		var buttons = new (string down, string up, Func<bool> flag)[]
		{
			("raceBtnDown", "raceBtnUp", () => myPlayController.isRaceBtn), ("brakeBtnDown", "brakeBtnUp", () => myPlayController.isBrakeBtn),
			("reverseBtnDown", "reverseBtnUp", () => myPlayController.isReverseBtn),
			("leftSteerBtnDown", "leftSteerBtnUp", () => myPlayController.isLeftBtn), ("rightSteerDown", "rightSteerBtnUp", () => myPlayController.isRightBtn),
		};
		foreach (var (down, up, flag) in buttons)
		{
			Run("send controller " + down);
			Assert.True(flag());
			Run("send controller " + up);
			Assert.False(flag());
			// Each button is left held down, so the restart below must clear all five flags.
			Run("send controller " + down);
		}
		// The send's EndFrame loads the scene, and its own loop then runs the first frame, with
		// Start; wait 0 runs one more frame.
		Run("send controller restartButton", "wait 0");
		Assert.All(buttons, b => Assert.False(b.flag()));
	}

	[Fact]
	public void FiringIsLimitedByRateAndMode()
	{
		Load(4, ("levelno", 0));
		Run("wait 1");
		// A key line runs the first frame of the press, where GetKeyDown is true. A second press
		// one frame later plays no shot, and a press 0.5 s later does.
		Assert.Contains("sound fireSound 1", Run("key LeftControl"));
		Assert.Equal(Position("muzzle"), Position("bullet(Clone)"));
		Assert.DoesNotContain("sound", Run("key LeftControl"));
		Assert.Contains("sound", Run("wait 0.5", "key LeftControl"));
		Run("wait 1");
		// Find returns the earliest clone, fired 77 frames (1.54 s) before, so at speed 40 it
		// should lie about 61.6 units past the muzzle's z of 2.
		Assert.InRange(Position("bullet(Clone)").z, 2 + 40 * 1.5f, 2 + 40 * 1.6f);
		Run("wait 2");
		Assert.False(Active("bullet(Clone)"));
		Assert.DoesNotContain("sound", Run("key G", "wait 1", "key LeftControl"));
		Assert.False(Active("bullet(Clone)"));
	}

	[Fact]
	public void BulletDestroysTargetsAndItself()
	{
		Load(4, ("levelno", 2));
		Run("wait 1", "key LeftControl", "send bullet(Clone) OnCollisionEnter Base");
		Assert.False(Active("bullet(Clone)"));
		Assert.True(Active("Base"));
		Assert.Equal(3, myPlayController.no_of_cars);
		Run("wait 1", "key LeftControl", "send bullet(Clone) OnCollisionEnter target1");
		Assert.False(Active("bullet(Clone)") || Active("target1"));
		Assert.Equal(2, myPlayController.no_of_cars);
		// target1 stands at (20, 0, 80), because Scenes places target i at x = 20·i, and the
		// explosion appears at that spot.
		Assert.Equal(new Vector3(20, 0, 80), Position("FireExplosion(Clone)"));
	}

	[Fact]
	public void CarContactsFinishSpeedUpAndFly()
	{
		Load(4, ("levelno", 0));
		Run("send playercar OnTriggerEnter speedUp", "wait 1");
		Assert.False(Active("speedUp"));
		Assert.True(EngineScript.racePressed);
		Run("send playercar OnTriggerEnter finish", "wait 1.1");
		Assert.True(Active("levelCompleteDg"));
		Assert.True(EngineScript.racePressed);
		Run("send playercar OnTriggerEnter flyZone");
		Assert.True(GameObject.Find("flyZone").GetComponent<flyInstructions>().enabled);
	}

	[Fact]
	public void FlyInstructionsPauseUntilRead()
	{
		Load(4, ("levelno", 0));
		Run("send playercar OnTriggerEnter flyZone");
		// 350 is −10 normalised into the 0–360 range by the eulerAngles setter.
		Assert.Equal(new Vector3(350, 90, 0), GameObject.Find("playercar").transform.eulerAngles);
		Assert.True(Active("flyButtonHint") && Active("controlsBtnsHint"));
		Assert.Equal(0, Time.timeScale);
		Run("send flyZone flyInstruction");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("flyButton") && Active("controlsBtns"));
		Assert.False(Active("flyButtonHint") || Active("controlsBtnsHint"));
	}

	[Fact]
	public void HoldingQLiftsWithoutGravity()
	{
		Load(4, ("levelno", 0));
		var body = GameObject.Find("playercar").GetComponent<Rigidbody>();
		// The press is held for 25 frames. The next frame, run by wait 0, is the 26th, where
		// GetKey is false again and gravity returns.
		Run("key Q 0.5");
		Assert.True(Position("playercar").y > 1);
		Assert.False(body.useGravity);
		Run("wait 0");
		Assert.True(body.useGravity);
	}

	[Fact]
	public void IntroWalkThenDoorThenAnimation()
	{
		Load(4, ("levelno", 0));
		Run("wait 1");
		// Load's frame plus 50 more make 51 frames, and 51 × 0.02 s at speed 2 covers about 2.04
		// units.
		Assert.InRange(Position("character").z, 1.9f, 2.1f);
		Run("wait 2.9");
		Assert.Equal(5, Position("character").z);
		Assert.Equal(0, GameObject.Find("door").transform.eulerAngles.y);
		Run("wait 0.04");
		// Over these two frames the clock goes from 3.92 s to 3.96 s, and the door turns in
		// between.
		Assert.Equal(120, GameObject.Find("door").transform.eulerAngles.y);
		Assert.DoesNotContain(" set=True", Run("show"));
		Assert.Contains(" set=True", Run("wait 0.06", "show"));
		Assert.Equal(90, GameObject.Find("character").transform.eulerAngles.y);
		Load(5, ("levelno", 1));
		Run("wait 4");
		Assert.Equal(180, GameObject.Find("character").transform.eulerAngles.y);
	}

	[Fact]
	public void LeavingBaseForTwoSecondsEndsTheGame()
	{
		Load(4, ("levelno", 0));
		Assert.False(Active("GameOverReason"));
		// If the car returns within 1.5 s of leaving Base, there is no game over even 3 s later;
		// staying out for 2 s does end the game.
		Assert.DoesNotContain("Game Over", Run("send playercar OnTriggerExit Base", "wait 1.5", "send playercar OnTriggerStay Base", "wait 3"));
		Assert.False(Active("GameOverReason"));
		Load(4, ("levelno", 0));
		Assert.Contains("Game Over Hereeeee", Run("send playercar OnTriggerExit Base", "wait 2"));
		Assert.True(Active("GameOverReason"));
	}

	[Fact]
	public void SoundsPlaysTheFireClip()
	{
		Load(4, ("levelno", 0));
		Assert.Contains("sound fire 0.5", Run("send sounds Sound"));
	}

	[Fact]
	public void LevelAppliesTheSavedSound()
	{
		Load(4, ("levelno", 0));
		Assert.Equal(1, AudioListener.volume);
		// Loading the same scene with a saved volume of 0 mutes the listener; without that pref
		// the volume stays at the 1 that Boot sets.
		Load(4, ("levelno", 0), ("volume", 0));
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void StoreLinksInALevel()
	{
		Load(4, ("levelno", 0));
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.appone", Run("send controller carLink"));
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.apptwo", Run("send controller bikeLink"));
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.appthree", Run("send controller busLink"));
	}
}
