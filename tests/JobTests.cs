/*
 * Plays the game through its scene, one xunit fact per job. Each fact calls start, then passes run
 * a list of commands (click, press, release, drag, slide, key, wait). It then checks the game
 * state, the panels and labels found by name, the stored values and the log lines. Some facts call
 * start a second time to check what survives a restart. Facts that add a handler to a static event
 * remove it in finally, because a static handler would otherwise stay attached and fire during
 * later facts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using States = GameStateManager.GameStates;
using Modes = GameStateManager.GamePlayMode;

// One test for each job of the game, played through the example's scene.
public class JobTests : Play {
	/// <summary>
	/// Read again on each use, so it gives the mode after the latest run call, not the mode the
	/// fact started with.
	/// </summary>
	static Modes mode { get { return GameStateManager.Instance.gamePlayMode; } }

	[Fact]
	public void startGoesHomeWithTheSavedBestsAndCountsTheAppOpen() {
		// The bests are stored before start, so the home panel can only have them from storage.
		// Each value is shown with its unit, and the floats with one decimal; for example, 3.5
		// becomes "3.5 km".
		DB.saveDataInt("KeyBestSpeed", 120);
		DB.saveDataFloat("KeyBestDistance", 3.5f);
		DB.saveDataInt("KeyBestObjectCollected", 7);
		DB.saveDataFloat("KeyBestDriftTime", 2.5f);
		start();
		Assert.Equal(States.HOME, state);
		// Time stands still on the home screen, which is why the windmill in
		// rotatorsSpinWhileTimeRuns doesn't turn before a run starts.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(find("PanelHome"));
		Assert.Equal("120 kph", text("HomeBestSpeed"));
		Assert.Equal("3.5 km", text("HomeBestDistance"));
		Assert.Equal("7", text("HomeBestFlag"));
		Assert.Equal("2.5 sec", text("HomeBestDrift"));
		// On this first start, the app-open counter used for ads goes from nothing to 1.
		Assert.Equal(1, DB.loadDataInt("KeyAppOpenForAds"));
	}

	[Fact]
	public void freeModeRunsWithoutTheGpsArrow() {
		start();
		run("click BtnStartFree", "wait 1");
		Assert.Equal(States.RUNNING, state);
		Assert.Equal(Modes.FREE_MODE, mode);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(find("PanelGamePlay"));
		Assert.Null(find("PanelHome"));
		Assert.Null(find("GpsArrow"));
		// One second of waiting adds about one second to the run timer; the 0.1 s margin either
		// side allows for frame steps.
		Assert.InRange(managers.timeManager.timer, 0.9f, 1.1f);
	}

	[Fact]
	public void challengeModeSpendsBulletsAndRewardsADrift() {
		start();
		// One shot in challenge mode takes the turret's bullets from 3 to 2. In free mode shots
		// cost nothing (see the shooting fact).
		run("click BtnStartChallenge", "click BtnShoot");
		Assert.Equal(Modes.CHALLENGE_MODE, mode);
		Assert.NotNull(find("GpsArrow"));
		Assert.Equal(2, managers.turret.bulletCount);
		toVerge();
		run("press BtnGas", "wait 8", "press BtnRight", "wait 2", "release BtnRight", "wait 0.5");
		float drift = managers.playerManager.driftTime;
		// A drift of 1.5 s or more is expected to give back the spent bullet and to add three
		// countdown seconds per drift second; for example, a 2.0 s drift adds 6.0.
		Assert.True(drift >= 1.5f);
		Assert.Equal(3, managers.turret.bulletCount);
		Assert.Equal(drift * 3f, managers.timeManager.countDown, 0.001f);
		Assert.Equal(drift.ToString("0.0"), text("HudDriftExtraTime"));
	}

	[Fact]
	public void levelModeStartsOnlyUnlockedLevelsWithTheirObjectsInPlace() {
		start();
		// Alpha 1 marks an unlocked level button and 0.5 a locked one. Clicking the locked Level 2
		// must leave the game at home.
		Assert.Equal(1f, find("BtnLevel1").GetComponent<UISprite>().alpha);
		Assert.Equal(0.5f, find("BtnLevel2").GetComponent<UISprite>().alpha);
		run("click BtnLevel2");
		Assert.Equal(States.HOME, state);
		run("click BtnStartLevels");
		Assert.Equal(Modes.LEVEL_MODE, mode);
		Assert.Equal(States.RUNNING, state);
		run("click BtnPause", "click BtnPauseHome");
		// Back at home, the first level piece is knocked 5 units along x and z, so starting Level
		// 1 must put it back at the place it held before.
		GameObject piece = ((LevelObject)managers.levelManager.levels[0].levelObjectList[0]).gameObject;
		Vector3 place = piece.transform.position;
		piece.transform.position = place + new Vector3(5f, 0f, 5f);
		run("click BtnLevel1");
		Assert.Equal(States.RUNNING, state);
		Assert.Equal(1, managers.levelManager.currentLevel);
		Assert.True(managers.levelManager.levels[0].gameObject.activeSelf);
		Assert.Equal(place, piece.transform.position);
	}

	[Fact]
	public void parkingModeParksTheCarAfterThreeSecondsInTheLot() {
		int parked = 0;
		ParkDetector.ParkDetectorEventHandler counter = () => parked++;
		ParkDetector.onVehicleParked += counter;
		try {
			start();
			// The gas and brake leave the car standing in the lot. Parking then takes 3 more
			// seconds there, and the second 3 s wait checks that the parked event fired once, not
			// once per frame.
			run("click BtnStartParking", "press BtnGas", "wait 4.5", "release BtnGas", "press BtnBrake", "wait 1");
			Assert.Equal(Modes.PARKING_MODE, mode);
			ParkDetector lot = find("ParkingLot").GetComponent<ParkDetector>();
			Assert.True(lot.isVehicleInParkingLot);
			Assert.False(lot.isVehicleParked);
			run("wait 3");
			Assert.True(lot.isVehicleParked);
			run("wait 3");
			Assert.Equal(1, parked);
			// After reset the car still stands in the lot, yet 4 s, longer than the 3 s that
			// parked it the first time, must not park it again.
			lot.reset();
			run("wait 4");
			Assert.False(lot.isVehicleParked);
		} finally {
			ParkDetector.onVehicleParked -= counter;
		}
	}

	[Fact]
	public void trafficModeTakesACustomerAndCountsItAtTheDrop() {
		start();
		run("click BtnStartTraffic");
		TaxiCustomerManager taxi = managers.taxiCustomerManager;
		Assert.Equal(Modes.TRAFFIC_MODE, mode);
		Assert.NotNull(find("RoadStart(Clone)"));
		Assert.Equal(TaxiCustomerManager.State.FIND_CUSTOMER, taxi.state);
		run("wait 0.1");
		Assert.Equal("00:46", text("HudFindCountdown"));
		// Moving the car to the customer's x picks the customer up: the customer object hides, the
		// find label goes away, and the carry countdown shows in mm:ss.
		car.position = new Vector3(taxi.customerObject.transform.position.x, 0f, 0f);
		run("wait 0.1");
		Assert.Equal(TaxiCustomerManager.State.CARRYING_CUSTOMER, taxi.state);
		Assert.False(taxi.customerObject.activeSelf);
		Assert.Null(find("HudFindCustomer"));
		Assert.Matches("^0[0-9]:[0-5][0-9]$", text("HudCarryCountdown"));
		// Distances are kept in metres and shown in kilometres with one decimal; for example, 1500
		// carried of 3200 reads "1.5 / 3.2 KM".
		Assert.Equal((taxi.distanceCarried / 1000f).ToString("0.0") + " / " + (taxi.distanceToCarry / 1000f).ToString("0.0") + " KM", text("HudDistanceToCarry"));
		// Coming within a unit of the drop point counts as delivery. One object is collected, the
		// manager goes back to finding, and the countdown starts again just under 46 s.
		car.position = new Vector3(taxi.dropObject.transform.position.x + 1f, 0f, 0f);
		run("wait 0.1");
		Assert.Equal(1, data.currentObjectCollected);
		Assert.Equal(TaxiCustomerManager.State.FIND_CUSTOMER, taxi.state);
		Assert.InRange(managers.timeManager.countDown, 45.8f, 46f);
	}

	[Fact]
	public void specialModeRuns() {
		start();
		run("click BtnStartSpecial");
		Assert.Equal(Modes.SPECIAL_MODE, mode);
		Assert.Equal(States.RUNNING, state);
		Assert.NotNull(find("PanelGamePlay"));
	}

	[Fact]
	public void drivingMovesAndTurnsTheCarAndShowsSpeedAndGear() {
		start();
		run("click BtnStartFree");
		toVerge();
		CamSmoothFollow follow = managers.camera.GetComponent<CamSmoothFollow>();
		// Three seconds of gas give about 100·(1−e^(−0.15)) ≈ 13.9 m/s, near 50 km/h. With
		// CarSound's one gear per 40 km/h, that is gear 1 + 1 = 2.
		run("press BtnGas", "wait 3");
		Assert.True(car.position.x > 10f);
		Assert.Equal(managers.playerManager.speed.ToString("0"), text("HudSpeed"));
		Assert.Equal("2", text("HudGear"));
		Vector3 behind = car.position - car.forward * follow.distance + Vector3.up * follow.height;
		Assert.NotEqual(behind, managers.camera.transform.position);
		run("release BtnGas", "press BtnLeft", "wait 1");
		Assert.False(managers.carControlInput.isSteerButtonGasPressing);
		// The car starts heading along +x. One second of left steer turns it toward +z, and two
		// seconds of right steer turn it past −z, so both directions are shown to take effect.
		Assert.True(car.forward.z > 0.1f);
		run("release BtnLeft", "press BtnRight", "wait 2");
		Assert.True(car.forward.z < 0f);
		run("release BtnRight", "press BtnBrake", "wait 3");
		// Braking at 15 m/s² takes away the 13 or so m/s within about a second, so the car stands
		// and gear 0 reads N. Two seconds of reverse give a negative speed, gear −1, which reads
		// R.
		Assert.Equal("N", text("HudGear"));
		run("release BtnBrake", "press BtnReverse", "wait 2");
		Assert.Equal("R", text("HudGear"));
		run("release BtnReverse");
		Assert.False(managers.carControlInput.isSteerButtonReversePressing);
	}

	[Fact]
	public void steeringWheelTurnsWithinItsLimitAndBack() {
		start();
		run("click BtnStartFree", "drag SteeringWheel 140 260", "press SteeringWheel", "drag SteeringWheel 240 160");
		CarSteeringWheel wheel = managers.carSteeringWheel;
		// One drag is expected to leave wheelAngleScaledToOne at 0.18. The three loops of four
		// corner drags then push it to its limit of 1, and releasing the wheel brings it back to 0
		// within a second.
		Assert.Equal(0.18f, wheel.wheelAngleScaledToOne, 0.001f);
		for (int turn = 0; turn < 3; turn++)
			run("drag SteeringWheel 240 60", "drag SteeringWheel 40 60", "drag SteeringWheel 40 260", "drag SteeringWheel 240 260");
		Assert.Equal(1f, wheel.wheelAngleScaledToOne);
		run("release SteeringWheel", "wait 1");
		Assert.Equal(0f, wheel.wheelAngleScaledToOne);
	}

	[Fact]
	public void cameraButtonCyclesFiveDistanceHeightSets() {
		start();
		run("click BtnStartFree");
		CamSmoothFollow follow = managers.camera.GetComponent<CamSmoothFollow>();
		// Each click moves the camera to the next distance and height pair. With the car at the
		// origin heading +x, the fifth pair (6, 3) gives position − forward·distance + up·height =
		// (−6, 3, 0).
		float[] distances = { 6f, 10f, 10f, 16f, 6f };
		float[] heights = { 6.2f, 8f, 12f, 18f, 3f };
		for (int i = 0; i < 5; i++) {
			run("click BtnCamera");
			Assert.Equal(distances[i], follow.distance);
			Assert.Equal(heights[i], follow.height);
		}
		Assert.True((new Vector3(-6f, 3f, 0f) - managers.camera.transform.position).magnitude < 0.001f);
	}

	[Fact]
	public void shootingHitsTheTargetFreelyInFreeModeAndWithBulletsInChallenge() {
		start();
		run("click BtnStartFree", "click BtnShoot", "click BtnShoot");
		// Two quick shots count one hit and spend no bullets in free mode. A third shot after a 1
		// s wait counts again, and 3 bullets are left.
		Assert.Contains("HIT POINT: Target", log);
		Assert.Contains("Detonator: explosion at (29.5, 0.0, 0.0)", log);
		Assert.Equal(1, data.currentObjectCollected);
		run("wait 1", "click BtnShoot");
		Assert.Equal(2, data.currentObjectCollected);
		Assert.Equal(3, managers.turret.bulletCount);
		run("click BtnPause", "click BtnPauseHome", "click BtnStartChallenge");
		// Challenge mode starts over with 3 bullets and a fresh count: of four shots a second
		// apart, three hit and the fourth finds no bullet left.
		for (int i = 0; i < 4; i++) run("click BtnShoot", "wait 1");
		Assert.Equal(0, managers.turret.bulletCount);
		Assert.Equal(3, data.currentObjectCollected);
	}

	[Fact]
	public void pauseMapSettingsAndBackChangeStateAndPanelAndEveryFourthPauseAsksForAnAd() {
		start(RuntimePlatform.Android);
		run("click BtnStartFree", "click BtnPause");
		Assert.Equal(States.PAUSED, state);
		Assert.NotNull(find("PanelPause"));
		run("click BtnMap");
		Assert.NotNull(find("PanelMap"));
		run("click BtnMapBack");
		Assert.Equal(States.RUNNING, state);
		Assert.NotNull(find("PanelGamePlay"));
		run("click BtnPause", "click BtnPauseSettings");
		Assert.Equal(States.PAUSED, state);
		Assert.NotNull(find("PanelSettings"));
		run("click BtnSettingsBack", "click BtnPause", "click BtnResume");
		Assert.Equal(States.RUNNING, state);
		// The pauses so far are the first one, the one after the map, and the one before resume:
		// three pauses and no ad. The fourth pause asks for the fullscreen ad.
		Assert.Equal(0, count("RevMob: showing fullscreen"));
		run("click BtnPause");
		Assert.Equal(1, count("RevMob: showing fullscreen"));
	}

	[Fact]
	public void homeEndsTheGameSavesAndShowsTheHomePanel() {
		start();
		run("click BtnStartFree");
		toVerge();
		// Three seconds of gas reach about 50 km/h, so the best speed saved on going home passes
		// 30. Going home also sets the mode to NONE and puts the car back at the origin.
		run("press BtnGas", "wait 3", "release BtnGas", "click BtnPause", "click BtnPauseHome");
		Assert.NotNull(find("PanelHome"));
		Assert.Null(find("PanelPause"));
		Assert.Equal(Modes.NONE, mode);
		Assert.True(DB.loadDataInt("KeyBestSpeed") > 30);
		Assert.Equal(Vector3.zero, car.position);
	}

	[Fact]
	public void replayRestartsTheSameMode() {
		start();
		run("click BtnStartChallenge");
		toVerge();
		// After 2 s of driving, replay must keep challenge mode, run again and put the car back
		// near the origin.
		run("press BtnGas", "wait 2", "release BtnGas", "click BtnPause", "click BtnPauseReplay");
		Assert.Equal(Modes.CHALLENGE_MODE, mode);
		Assert.Equal(States.RUNNING, state);
		Assert.NotNull(find("PanelGamePlay"));
		Assert.True(car.position.magnitude < 0.1f);
	}

	[Fact]
	public void rateAndTryNewGameOpenTheStorePage() {
		// The try-new-game button exists only on Android. On Linux, rate opens this page once;
		// after an Android start the button opens it a second time.
		string opened = "Application.OpenURL: " + BtnTryNewGame.TRY_GAME_URL;
		start();
		Assert.Null(find("BtnTryNewGame"));
		run("click BtnRate");
		Assert.Equal(1, count(opened));
		start(RuntimePlatform.Android);
		run("click BtnTryNewGame");
		Assert.Equal(2, count(opened));
	}

	[Fact]
	public void carSettingsAreSavedAndShownAgainAfterARestart() {
		start();
		// Slider values map to levels in tenths (0.3 gives 3, 0.8 gives 8), the ABS toggle flips
		// it off, and the colour button steps to index 1.
		run("click BtnSettings", "slide SliderDrift 0.3", "slide SliderHeight 0.8", "click ToggleAbs", "click BtnColor");
		PlayerManager player = managers.playerManager;
		Assert.Equal(3, data.carDriftLevel);
		Assert.Equal(8, data.carHeightLevel);
		Assert.False(data.carHasAbs);
		Assert.Equal(1, data.carColorIndex);
		Assert.Equal((Color)player.colors[1], player.carMaterial.renderer.material.color);
		Engine.Quit();
		start();
		run("click BtnSettings");
		Assert.Equal(0.3f, find("SliderDrift").GetComponent<UISlider>().value, 0.001f);
		Assert.Equal(0.8f, find("SliderHeight").GetComponent<UISlider>().value, 0.001f);
		Assert.False(find("ToggleAbs").GetComponent<UIToggle>().value);
		player = managers.playerManager;
		// After the restart, the sliders and toggle read back the saved values, but the car stays
		// white until a run starts and applies colour 1.
		Assert.Equal(Color.white, player.carMaterial.renderer.material.color);
		run("click BtnSettingsBack", "click BtnStartFree");
		Assert.Equal((Color)player.colors[1], player.carMaterial.renderer.material.color);
	}

	[Fact]
	public void buyingCrashAllowanceNeedsEnoughMoney() {
		DB.saveDataInt("KeyTotalMoney", 500000);
		start();
		run("click BtnSettings", "click BtnBuyCrashAllowance");
		Assert.Equal(100000, data.totalMoney);
		Assert.Equal(3, data.playerCrashAllowance);
		Assert.Equal(500000, data.CRASH_ALLOWANCE_COST);
		Assert.Equal(100000, DB.loadDataInt("KeyTotalMoney"));
		Assert.Equal(3, DB.loadDataInt("KeyPlayerCrashAllowance"));
		// The second buy is refused because 100000 is below the 500000 cost, so money and
		// allowance stay where they were.
		run("click BtnBuyCrashAllowance");
		Assert.Contains("Not enough money!", log);
		Assert.Equal(100000, data.totalMoney);
		Assert.Equal(3, data.playerCrashAllowance);
	}

	[Fact]
	public void crashingIntoTrafficEndsTheGameWithItsFigures() {
		start();
		run("click BtnStartFree", "press BtnGas");
		// With gas held and no steer, the car is expected to run into traffic within 60 s. The
		// game-over figures and saved best speed come from that run, and the crash counter is back
		// at 0.
		Assert.True(waitFor(() => state == States.GAME_OVER, 60));
		run("wait 0.1");
		Assert.NotNull(find("PanelGameOver"));
		Assert.Equal("YOU SHALL NOT CRASH, OR EVEN SCRACTH!", text("GameEndMessage"));
		Assert.True(data.currentBestSpeed > 30);
		Assert.Equal(data.currentBestSpeed + " kph", text("OverSpeed"));
		Assert.Equal(data.bestSpeed + " kph", text("OverBestSpeed"));
		Assert.Equal(data.currentDistance.ToString("0.0") + " km", text("OverDistance"));
		Assert.Equal(data.bestSpeed, DB.loadDataInt("KeyBestSpeed"));
		Assert.Contains("AdStrategies: Count for game fail: 1", log);
		Assert.Equal(0, managers.crashDetector.crashCounter);
	}

	[Fact]
	public void theCountdownAtZeroEndsTheGame() {
		start();
		// The traffic-mode countdown runs out between 45 and 47 s: still running after 45, over
		// after 47, with the too-slow message.
		run("click BtnStartTraffic", "wait 45");
		Assert.Equal(States.RUNNING, state);
		run("wait 2");
		Assert.Equal(States.GAME_OVER, state);
		Assert.NotNull(find("PanelGameOver"));
		Assert.Equal("YOU WERE TO SLOW, WATCH YOUR TIME!", text("GameEndMessage"));
	}

	[Fact]
	public void passingTrafficCloseByIsANearMiss() {
		int events = 0;
		NearMissManager.NearMissEventHandler counter = (zone, other) => events++;
		NearMissManager.onNearMiss += counter;
		try {
			start();
			run("click BtnStartFree");
			managers.crashDetector.detectionType = CrashDetector.CrashDetection.NONE; // traffic in the car's own lane may hit it while it stands
			TrafficLane lane = find("LaneLeft").GetComponent<TrafficLane>();
			Assert.True(waitFor(() => lane.trafficVehicles.Count > 0, 60));
			// Putting the car at the x of the left lane's first vehicle is close enough for one
			// near miss. Time is then slowed below half and comes back to 1 within 2 s.
			car.position = new Vector3(((GameObject)lane.trafficVehicles[0]).transform.position.x, 0f, 0f);
			run("wait 0.05");
			Assert.Equal(1, managers.nearMissManager.nearMissCounter);
			Assert.Equal(1, events);
			Assert.True(Time.timeScale < 0.5f);
			run("wait 2");
			Assert.Equal(1f, Time.timeScale);
		} finally {
			NearMissManager.onNearMiss -= counter;
		}
	}

	[Fact]
	public void roadPiecesAreLaidAheadAndTakenAwayBehind() {
		start();
		run("click BtnStartTraffic");
		RoadManager roads = managers.roadManager;
		GameObject first = (GameObject)roads.activeRoads[0];
		Assert.Equal("RoadStart(Clone)", first.name);
		// With the car at x 250, pieces are laid up to x 500 and the start piece behind is
		// switched off. The third active piece must have some of each kind of extra shown, all of
		// them parented to it.
		car.position = new Vector3(250f, 0f, -10f);
		run("wait 0.5");
		Assert.Equal(5, roads.roadCounter);
		Assert.False(first.activeSelf);
		Road last = ((GameObject)roads.activeRoads[roads.activeRoads.Count - 1]).GetComponent<Road>();
		Assert.Equal(500f, last.endPoint.position.x);
		Road dressed = ((GameObject)roads.activeRoads[2]).GetComponent<Road>();
		foreach (GameObject[] extras in new GameObject[][] { dressed.randomSigns, dressed.randomStructures, dressed.randomExtras }) {
			Assert.NotEmpty(System.Array.FindAll(extras, part => part.activeSelf));
			Assert.All(extras, part => Assert.Same(dressed.transform, part.transform.parent));
		}
	}

	[Fact]
	public void trafficIsSpawnedInLanesAtSafeDistancesAndRemovedAheadOrBehind() {
		start();
		// Waiting 25 s lets the lanes fill. In each lane, vehicles keep the lane's z and speed,
		// sit at least 54 units apart along x and no further than x 300.5. Because previous starts
		// at float.MinValue, the first vehicle is checked only against that upper bound.
		run("click BtnStartFree", "wait 25");
		TrafficManager traffic = managers.trafficManager;
		Assert.True(waitFor(() => traffic.vehicleCount > 0, 10));
		float last = 0f;
		foreach (GameObject laneObject in traffic.trafficLanes) {
			TrafficLane lane = laneObject.GetComponent<TrafficLane>();
			float previous = float.MinValue;
			foreach (GameObject vehicle in lane.trafficVehicles) {
				Vector3 at = vehicle.transform.position;
				Assert.Equal(lane.transform.position.z, at.z, 3);
				Assert.InRange(at.x, previous + 54f, 300.5f);
				Assert.Equal(lane.laneSpeed, vehicle.GetComponent<TrafficVehicle>().speed);
				previous = at.x;
				last = Mathf.Max(last, at.x);
			}
		}
		// With the car 20 units past the furthest vehicle, any vehicle whose x isn't beyond that
		// old furthest x is expected to be gone within one frame.
		car.position = new Vector3(last + 20f, 0f, -10f);
		run("wait 0.05");
		foreach (GameObject laneObject in traffic.trafficLanes)
			foreach (GameObject vehicle in laneObject.GetComponent<TrafficLane>().trafficVehicles)
				Assert.True(vehicle.transform.position.x > last);
	}

	[Fact]
	public void aCollectedFlagAppearsElsewhereAsTheGpsTarget() {
		start();
		run("click BtnStartFree", "wait 0.1");
		// The flag stays hidden until the first customer is reached. Touching it moves it
		// elsewhere and makes it the GPS target.
		GameObject flag = find("ObjectCollectionManager").GetComponent<ObjectCollectionManager>().objectToCollect;
		Assert.False(flag.activeSelf);
		car.position = new Vector3(managers.taxiCustomerManager.customerObject.transform.position.x, 0f, 0f);
		run("wait 0.1");
		Assert.True(flag.activeSelf);
		Vector3 first = flag.transform.position;
		car.position = first;
		run("wait 0.1");
		Assert.True(flag.activeSelf);
		Assert.NotEqual(first, flag.transform.position);
		Assert.Same(flag, managers.gpsManager.target);
		Transform arrow = managers.gpsManager.arrow.transform;
		Vector3 way = flag.transform.position - arrow.position;
		way.y = 0f;
		// GpsManager.Update sets the arrow's yaw to atan2(x, z) of the way, so its forward is
		// (sin, 0, cos) of that yaw. For example, a way of (3, 0, 4) gives 36.9° and forward (0.6,
		// 0, 0.8), which is the way normalized, so the dot product is 1.
		Assert.True(Vector3.Dot(arrow.forward, way.normalized) > 0.999f);
	}

	[Fact]
	public void thePoliceChaseAndTheDropsFollowTheStagesAndDifficulty() {
		float failedAt = 0f;
		FollowManager.ChaseFailedEventHandler failed = distance => failedAt = distance;
		FollowManager.onChaseFailed += failed;
		try {
			start();
			run("click BtnStartFree");
			toVerge();
			FollowManager police = managers.followManager;
			// After 5 s the police run at top speed, and police and drops are both at difficulty
			// 2. With the car standing, the chase fails at a distance greater than distanceToFail.
			run("wait 5");
			Assert.Equal(police.speedMax, police.speed);
			Assert.Equal(2, police.difficultyLevel);
			Assert.Equal(2, managers.dropItemManager.difficultyLevel);
			Assert.True(waitFor(() => police.isChaseFailed, 20));
			Assert.True(failedAt > police.distanceToFail);
			run("press BtnGas");
			// At more than 99 km/h, a dropped item falls behind: it hides within 5 s, more than 10
			// units behind the car.
			Assert.True(waitFor(() => find("DropItem1(Clone)") != null, 20, 0.05f));
			GameObject item = find("DropItem1(Clone)");
			Assert.True(managers.playerManager.speed > 99f);
			Assert.True(waitFor(() => !item.activeSelf, 5, 0.05f));
			Assert.True(car.position.x - item.transform.position.x > 10f);
			// The next stage raises the police to a top speed of 36 and a fail distance of 200.
			// Placed 500 behind, they are pulled up within one frame to 125 less 5 per difficulty
			// level; for example, 115 at level 2.
			managers.stageManager.nextStage();
			Assert.Equal(36f, police.speedMax);
			Assert.Equal(200f, police.distanceToFail);
			police.transform.position = car.position - new Vector3(500f, 0f, 0f);
			Engine.RunFrame();
			Assert.Equal(125f - 5f * police.difficultyLevel, car.position.x - police.transform.position.x, 0.01f);
			GameObject mostRight = managers.dropItemManager.pivots[2];
			// Eight more difficulty steps are expected to bring the rightmost drop pivot into use,
			// and stopping the manager hides it again.
			for (int i = 0; i < 8; i++) managers.dropItemManager.increaseDifficulty();
			Assert.True(waitFor(() => mostRight.activeSelf, 10, 0.05f));
			managers.dropItemManager.stopAndResetManager();
			Assert.False(mostRight.activeSelf);
		} finally {
			FollowManager.onChaseFailed -= failed;
		}
	}

	[Fact]
	public void levelObjectsReturnWhenTheLevelResets() {
		start();
		run("click BtnLevel1");
		GameObject piece = ((LevelObject)managers.levelManager.levels[0].levelObjectList[1]).gameObject;
		Vector3 place = piece.transform.position;
		// The piece is moved, turned and pushed. resetLevel must restore its place, zero rotation
		// and zero velocity straight away, with no frame run.
		piece.transform.position = place + new Vector3(0f, 3f, 1f);
		piece.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
		piece.rigidbody.velocity = new Vector3(1f, 0f, 0f);
		managers.levelManager.resetLevel();
		Assert.Equal(place, piece.transform.position);
		Assert.Equal(Vector3.zero, piece.transform.rotation.eulerAngles);
		Assert.Equal(Vector3.zero, piece.rigidbody.velocity);
	}

	[Fact]
	public void theCarFallsOnceUntilReset() {
		int falls = 0;
		FallDetector.FallDetectorEventHandler counter = () => falls++;
		FallDetector.onObjectFalled += counter;
		try {
			start();
			run("click BtnStartFree");
			// At y −101 the car has fallen. The event fires once over half a second of frames, and
			// going home clears the fallen flag.
			car.position = new Vector3(0f, -101f, -10f);
			run("wait 0.5");
			Assert.True(managers.fallDetector.isFallen);
			Assert.Equal(1, falls);
			run("click BtnPause", "click BtnPauseHome");
			Assert.False(managers.fallDetector.isFallen);
		} finally {
			FallDetector.onObjectFalled -= counter;
		}
	}

	[Fact]
	public void savedDataOutlivesARestart() {
		start();
		// Each stored kind is written and read back after start. deleteDatabase must then remove
		// these keys and the ones saveGame wrote.
		DB.saveDataInt("Int", 5);
		DB.saveDataFloat("Float", 1.5f);
		DB.saveDataBool("Bool", true);
		DB.saveDataList("List", new List<string> { "a", "b" });
		DB.saveDataDictionary("Dictionary", new Dictionary<string, int> { { "x", 1 } });
		data.bestScore = 42;
		data.carHasTc = false;
		DatabaseManager.Instance.saveGame();
		start();
		Assert.Equal(5, DB.loadDataInt("Int", 0, false));
		Assert.Equal(1.5f, DB.loadDataFloat("Float", 0f, false));
		Assert.True(DB.loadDataBool("Bool", false, false));
		Assert.Equal(new List<string> { "a", "b" }, DB.loadDataList<string>("List", null, false));
		Assert.Equal(1, DB.loadDataDictionary<string, int>("Dictionary", null, false)["x"]);
		Assert.Equal(42, data.bestScore);
		Assert.False(data.carHasTc);
		DB.deleteDatabase();
		Assert.False(DB.isExist("Int"));
		Assert.False(DB.isExist("KeyBestScore"));
	}

	[Fact]
	public void controllerSettingsLoadWithDefaultsAndAreSavedWhenSet() {
		int changes = 0;
		ControllerSettings.ControllerEventHandler counter = () => changes++;
		ControllerSettings.onControllerSettingsChanged += counter;
		try {
			start();
			ControllerSettings settings = ControllerSettings.Instance;
			// The defaults are 0.5 for both sizes and 1 for transparency. Each setter fires the
			// change event once, and its value survives start.
			Assert.Equal(0.5f, settings.getControllerSize01());
			Assert.Equal(0.5f, settings.getControllerSize02());
			Assert.Equal(1f, settings.getControllerTransparency01());
			settings.setControllerSize02(0.8f);
			settings.setControllerTransparency01(0.4f);
			Assert.Equal(2, changes);
			start();
			Assert.Equal(0.8f, ControllerSettings.Instance.getControllerSize02());
			Assert.Equal(0.4f, ControllerSettings.Instance.getControllerTransparency01());
		} finally {
			ControllerSettings.onControllerSettingsChanged -= counter;
		}
	}

	[Fact]
	public void adsShowOnAndroidOnly() {
		start(RuntimePlatform.Android);
		Assert.Equal(1, count("GoogleMobileAds: showing banner"));
		run("click BtnStartFree");
		Assert.Equal(1, count("GoogleMobileAds: hiding banner"));
		AdManager.Instance.GUITest = true;
		// The simulated click reaches GUI.Button only on the next frame, so one frame is run
		// before the fullscreen ad is counted.
		GUI.SimulateClick("Show Interstitial");
		Engine.RunFrame();
		Assert.Equal(1, count("RevMob: showing fullscreen"));
		start(RuntimePlatform.Android);
		Assert.Equal(2, count("RevMob: showing fullscreen"));
		start();
		Assert.Equal(2, count("GoogleMobileAds: showing banner"));
		// On Linux the manager logs that it won't show an ad. Setting isTest and calling setUp
		// then loads a banner that the stub logs as a test banner.
		Assert.Contains("AdManager: Wont show AD! Platfrom is LinuxPlayer", log);
		AdCompany_Admob admob = AdManager.Instance.adCompanies.admob;
		admob.isTest = true;
		admob.setUp();
		Assert.Equal(1, count("GoogleMobileAds: loading test banner"));
	}

	[Fact]
	public void keyRTakesNumberedScreenshotsAcrossRuns() {
		start();
		// Screenshot numbers carry on across a restart: 01 and 02 in the first run, 03 after
		// start.
		run("key r", "key r");
		Assert.True(File.Exists(Path.Combine(folder, "ScreenShots", "Screenshot_01.png")));
		Assert.True(File.Exists(Path.Combine(folder, "ScreenShots", "Screenshot_02.png")));
		start();
		run("key r");
		Assert.True(File.Exists(Path.Combine(folder, "ScreenShots", "Screenshot_03.png")));
	}

	[Fact]
	public void popUpsScaleInAndOutWithTheBackgroundCollider() {
		start();
		ScreenPopUpManager popUps = ScreenPopUpManager.Instance;
		Collider background = popUps.bgColliderContainer.collider;
		popUps.showPopUp(ScreenPopUpManager.ScreenPopUps.SETTINGS);
		GameObject settings = find("PopUpSettings");
		Assert.Equal(Vector3.one, settings.transform.localScale);
		Assert.True(background.enabled);
		Assert.Equal(ScreenPopUpManager.ScreenPopUps.SETTINGS, popUps.currentPopUp);
		Assert.Null(find("PopUpCredits"));
		popUps.closePopUp(ScreenPopUpManager.ScreenPopUps.SETTINGS);
		Assert.False(settings.activeSelf);
		Assert.Equal(Vector3.zero, settings.transform.localScale);
		Assert.False(background.enabled);
		Assert.Equal(ScreenPopUpManager.ScreenPopUps.NONE, popUps.currentPopUp);
		popUps.showPopUp(ScreenPopUpManager.ScreenPopUps.SHOP);
		Assert.Contains("ScreenPopUpManager: Cannot found pop up: SHOP", log);
	}

	[Fact]
	public void rotatorsSpinWhileTimeRuns() {
		start();
		Transform windmill = find("Windmill").transform;
		Transform sign = find("SpinningSign").transform;
		// At home the time scale is 0, so a second passes with the windmill still. During a run,
		// one second turns the sign to roughly 101° of yaw.
		run("wait 1");
		Assert.Equal(Quaternion.identity, windmill.rotation);
		run("click BtnStartFree", "wait 1");
		Assert.NotEqual(Quaternion.identity, windmill.rotation);
		Assert.InRange(sign.rotation.eulerAngles.y, 99f, 103f);
	}

	[Fact]
	public void panelsShowTheGameData() {
		start();
		data.bestSpeed = 150;
		data.bestDistance = 12.3f;
		data.bestObjectCollected = 4;
		data.bestDriftTime = 3.2f;
		data.currentBestSpeed = 90;
		data.currentDistance = 1.2f;
		data.curretnBestDriftTime = 2f;
		data.currentObjectCollected = 2;
		run("wait 0.1");
		Assert.Equal("150 kph", text("HomeBestSpeed"));
		Assert.Equal("12.3 km", text("HomeBestDistance"));
		// No UIType names the win panel, so it is switched on by hand among UIManager's children
		// before the game-over panel is shown.
		foreach (Transform panel in find("UIManager").transform)
			if (panel.name == "PanelGameWin") panel.gameObject.SetActive(true);
		UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_GAME_OVER, true);
		run("wait 0.1");
		Assert.Equal("90 kph", text("WinSpeed"));
		Assert.Equal("1.2 km", text("WinDistance"));
		Assert.Equal("90 kph", text("OverSpeed"));
		Assert.Equal("2.0 sec", text("OverDrift"));
		Assert.Equal("2", text("OverFlags"));
		Assert.Equal("4", text("OverBestFlags"));
		Assert.Equal("3.2 sec", text("OverBestDrift"));
		// A new free run resets the HUD: no flags, shown as +0, and gear N while the car stands.
		run("click BtnOverHome", "click BtnStartFree", "wait 0.1");
		Assert.Equal("+0", text("HudFlags"));
		Assert.Equal("N", text("HudGear"));
	}
}
