/*
 * Checks the HUD's jobs by driving a live scene with command lines and reading the HUD's fields,
 * sprites, PlayerPrefs and requested level afterwards. The scene field holds all state; a test
 * that assigns a new Scene switches to another level and truck, and hud follows it because it
 * reads scene.hud on each access.
 */
using UnityEngine;
using Xunit;

// One test a job of the HUD, each through the example's scene, frames and commands.
public class JobTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so every Fact starts from its own level 1, truck 1
	/// scene.
	/// </summary>
	Scene scene = new Scene(1, 1);
	HudCameraScript hud { get { return scene.hud; } }

	/// <summary>
	/// Discards each command's output; tests that check which sound played call scene.Run directly
	/// and search the returned text for the clip name.
	/// </summary>
	void Run(params string[] lines) {
		foreach(string line in lines) scene.Run(line);
	}

	/// <summary>
	/// Button and dialog states are read from the sprite name their SpriteRenderer shows.
	/// </summary>
	static string SpriteOf(GameObject o) { return o.GetComponent<SpriteRenderer>().sprite.name; }

	[Fact]
	public void LevelStartSetsTheLevelTheTruckAndTheStrip() {
		Assert.Equal(255, hud.mytime);
		Assert.Equal(5, hud.lifes);
		Assert.Same(hud.Truck1, hud.Truck);
		Assert.True(hud.Truck.activeSelf);
		Assert.Same(hud.Truck.transform.GetChild(0).gameObject, hud.SelectedTruckLights);
		Assert.True(AdMob.stopped);
		Run("frames 200");
		Assert.Equal("l1", SpriteOf(hud.levelStrip));
		Assert.Equal(-8, hud.levelStrip.transform.position.x);

		// Level 0 with truck 3 expects 400 seconds and a hidden time bar, unlike level 1's 255.
		scene = new Scene(0, 3);
		Run("frames 60");
		Assert.Same(hud.Truck3, hud.Truck);
		Assert.False(hud.timeBar.transform.parent.gameObject.activeSelf);
		Assert.Equal(400, hud.mytime);
	}

	[Fact]
	public void CountdownPaysByTheTimeBarAndEndsInTimeUp() {
		Run("frames 60");
		// The range expects 60 frames to take about one second off the starting 255.
		Assert.InRange(hud.mytime, 253.9f, 254.1f);
		Assert.Equal(hud.timeBarValue, hud.timeBar.transform.localScale.x);
		Assert.Equal(" x 5", hud.lifesNumber.GetComponent<TextMesh>().text);
		// Each pair is a fraction of totalTime and the earning it must give, taken just either
		// side of each step: 0.81 pays 200 but 0.79 pays 150, 0.51 pays 150 but 0.49 pays 120,
		// 0.31 pays 120 but 0.29 pays 90.
		foreach(var tier in new[] { (0.81f, 200), (0.79f, 150), (0.51f, 150), (0.49f, 120), (0.31f, 120), (0.29f, 90) }) {
			hud.mytime = tier.Item1 * hud.totalTime;
			Run("frames 1");
			Assert.Equal(tier.Item2, hud.earning);
		}
		// With 0.01 seconds left, five frames run the clock out, so the run ends as TimeUp with
		// nothing earned.
		hud.mytime = 0.01f;
		Run("frames 5");
		Assert.Equal("Game Over", Application.requestedLevel);
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
	}

	[Fact]
	public void EachHitCostsOneLifeOncePerPulseAndACrashEndsTheGame() {
		// The first hit plays the crash clip and costs a life; an immediate second call costs
		// nothing, and only after 80 frames does another hit count.
		Assert.Contains("crashSoundClip", scene.Run("call consumeLife"));
		Run("call consumeLife");
		Assert.Equal(4, hud.lifes);
		Run("frames 80", "call consumeLife");
		Assert.Equal(3, hud.lifes);
		Run("crash");
		Assert.True(hud.gameOver);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));

		// On level 0 two back-to-back hits leave 998, again counting only one.
		scene = new Scene(0, 1);
		Run("call consumeLife", "call consumeLife");
		Assert.Equal(998, hud.lifes);
	}

	[Fact]
	public void TouchesSetAndClearTheVehicleInputs() {
		VehicleControl v = hud.vControl;
		// Holding race for 50 frames drives forward and raises engine pitch to about 1.5; 100
		// frames after release pitch is back near 1.
		Run("touch race began", "frames 50");
		Assert.Equal("Race1", SpriteOf(hud.raceButton));
		Assert.Equal(1, v.hudSpeed);
		Assert.InRange(hud.Truck.audio.pitch, 1.45f, 1.55f);
		Run("touch race ended", "frames 100");
		Assert.Equal("Race", SpriteOf(hud.raceButton));
		Assert.Equal(0, v.hudSpeed);
		Assert.InRange(hud.Truck.audio.pitch, 0.99f, 1.01f);
		Run("touch nitro began");
		Assert.True(v.hudNitro);
		Assert.Equal("nos2", SpriteOf(hud.nitroButton));
		Run("touch nitro ended", "touch break began");
		Assert.Equal("nos1", SpriteOf(hud.nitroButton));
		Assert.True(v.hudBrake);
		Assert.Equal("Break1", SpriteOf(hud.breakButton));
		Run("touch break ended");
		Assert.Equal("Break", SpriteOf(hud.breakButton));
		Assert.False(v.hudBrake || v.hudNitro);
		// One gear tap shows Gear3 and makes race drive backwards at -1; a second tap returns to
		// Gear1 and direction 1.
		Run("touch gear ended", "touch race began");
		Assert.Equal("Gear3", SpriteOf(hud.gearButton));
		Assert.Equal(-1, v.hudSpeed);
		Run("touch gear ended");
		Assert.Equal("Gear1", SpriteOf(hud.gearButton));
		Assert.Equal(1, hud.direction);
	}

	[Fact]
	public void PauseStopsTheGameAndResumeUndoesIt() {
		Run("click pause");
		float time = hud.mytime;
		// Ten paused frames must leave mytime unchanged.
		Run("frames 10", "click light");
		Assert.Equal(time, hud.mytime);
		Assert.True(hud.SelectedTruckLights.activeSelf);
		Assert.True(hud.isPause && hud.vControl.hudBrake && hud.Truck.rigidbody.isKinematic && hud.pauseMenu.activeSelf);
		Assert.False(hud.hudObj.activeSelf || hud.OutSideCamera.GetComponent<SmoothFollowCSharp>().enabled || hud.Truck.GetComponent<VehicleGUI>().enabled);
		// Resume must undo every pause step and let the clock run down again.
		Run("click resume", "frames 10");
		Assert.True(hud.mytime < time);
		Assert.False(hud.isPause || hud.vControl.hudBrake || hud.Truck.rigidbody.isKinematic || hud.pauseMenu.activeSelf);
		Assert.True(hud.hudObj.activeSelf && hud.OutSideCamera.GetComponent<SmoothFollowCSharp>().enabled && hud.Truck.GetComponent<VehicleGUI>().enabled);
	}

	[Fact]
	public void LightButtonTogglesTheHeadLights() {
		// Headlights start on; each click plays the light clip, flips the lights object and swaps
		// the button between its h sprite (off) and plain sprite (on).
		Assert.Contains("lightSoundClip", scene.Run("click light"));
		Assert.False(hud.SelectedTruckLights.activeSelf);
		Assert.Equal("gameplay_image_headlights_1h", SpriteOf(hud.lightButton));
		Run("click light");
		Assert.True(hud.SelectedTruckLights.activeSelf);
		Assert.Equal("gameplay_image_headlights_1", SpriteOf(hud.lightButton));
	}

	[Fact]
	public void SwitchCameraGoesOutsideAndBack() {
		// Each call flips camera object, view overlay and insideCamera together.
		Run("call switchCameraFunction");
		Assert.True(hud.OutSideCamera.activeSelf && hud.outsideView.activeSelf);
		Assert.False(hud.insideCamera || hud.insideView.activeSelf);
		Run("call switchCameraFunction");
		Assert.False(hud.OutSideCamera.activeSelf || hud.outsideView.activeSelf);
		Assert.True(hud.insideCamera && hud.insideView.activeSelf);
	}

	[Fact]
	public void BrakeSoundPlaysOnceInTwoSeconds() {
		Assert.Contains("breakClip", scene.Run("call playBreakSound"));
		// A second call right away plays nothing; 125 frames later the sound plays again.
		Assert.DoesNotContain("breakClip", scene.Run("call playBreakSound"));
		Run("frames 125");
		Assert.Contains("breakClip", scene.Run("call playBreakSound"));
	}

	[Fact]
	public void ObjectiveDialogGoesUpAndDownThenResets() {
		// Frames are cumulative: the dialog is up at 70, the checklist at 310, and both are back
		// down with reset sprite and text at 610.
		Run("call showGasStationDialog", "frames 70");
		Assert.Equal("GasStation", SpriteOf(hud.objectiveDialog));
		Assert.Equal(5, hud.objectiveDialog.transform.position.y);
		Run("frames 240");
		Assert.Equal(0, hud.checkListDialog.transform.position.y);
		Run("frames 300");
		Assert.Equal(0, hud.objectiveDialog.transform.position.y);
		Assert.Equal(-10, hud.checkListDialog.transform.position.y);
		Assert.Equal("objective", SpriteOf(hud.objectiveDialog));
		Assert.Equal("Current Objective Achieved", hud.objectiveText.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void CheckpointsSetTheirFlagOncePerProgressBar() {
		// With both checkpoints reached before the bar finishes, only the gas station flag is set
		// and its tagged object is hidden.
		Run("reach gasStation", "reach repairShop");
		Assert.True(hud.progressBar.activeSelf && hud.progressBar.animation.isPlaying);
		Run("progress-done", "progress-done");
		Assert.True(hud.gasStation && hud.objectiveCheck.activeSelf);
		Assert.False(hud.repairShop || hud.progressBar.activeSelf || GameObject.all.Find(o => o.tag == "gasStation").activeSelf);

		// The start position hides truck, outside camera and HUD for a while; they are back
		// between 230 and 250 frames.
		Run("call switchCameraFunction", "reach startPosition1", "progress-done", "frames 230");
		Assert.True(hud.startPosition);
		Assert.False(hud.Truck.activeSelf || hud.OutSideCamera.activeSelf || hud.hudObj.activeSelf);
		Run("frames 20");
		Assert.True(hud.Truck.activeSelf && hud.OutSideCamera.activeSelf && hud.hudObj.activeSelf);
	}

	[Fact]
	public void EndPositionCompletesTheLevelAfterTheDelay() {
		// Finishing at the end position stores LevelComplete at once, but the scene change waits:
		// not requested at 250 frames, requested by 300.
		Run("frames 60", "reach endPosition1", "progress-done");
		Assert.False(hud.hudObj.activeSelf || hud.HudCamera.enabled || hud.Truck.activeSelf);
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Run("frames 250");
		Assert.True(hud.tObjectives.isTargetAchieved);
		Assert.Null(Application.requestedLevel);
		Run("frames 50");
		Assert.Equal("Game Over", Application.requestedLevel);
		Assert.Equal(200, PlayerPrefs.GetInt("Earning"));
		Assert.Equal(5, PlayerPrefs.GetInt("Time"));

		// On a fresh level 1 scene, loadNextLevel also requests the Game Over scene.
		scene = new Scene(1, 1);
		Run("call loadNextLevel");
		Assert.Equal("Game Over", Application.requestedLevel);
	}
}
