/*
 * Checks rules of the scene's components one fact at a time. Most tests call start, which sets the
 * platform and starts the program in the empty folder Play gives each test. They then act through
 * run commands, such as clicks, slides and waits, or by calling managers directly. Results are
 * read from game data, manager fields or the captured log. The log holds only this test's output,
 * so counts of a line start from zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, in the scene's own components.
public class RuleTests : Play {
	[Fact]
	public void dbGivesDefaultsAndCreatesTheKeyOnlyWhenAsked() {
		// With create false, a missing key yields the given default and stays absent. With true,
		// the default is also saved, so the next read without a default finds 7, while a key never
		// saved reads as 0.
		Assert.Equal(7, DB.loadDataInt("Int", 7, false));
		Assert.False(DB.isExist("Int"));
		Assert.Equal(7, DB.loadDataInt("Int", 7, true));
		Assert.Equal(7, DB.loadDataInt("Int"));
		Assert.Equal(0, DB.loadDataInt("Missing"));
		// A float default alone leaves the key absent, while the bool call with create true stores
		// it.
		Assert.Equal(1.5f, DB.loadDataFloat("Float", 1.5f));
		Assert.False(DB.isExist("Float"));
		Assert.True(DB.loadDataBool("Bool", true, true));
		Assert.True(DB.isExist("Bool"));
		// Lists differ from ints: with create false, a missing list reads as null rather than the
		// default. Once saved, a read with a null default returns the stored list. A missing
		// dictionary also reads as null.
		Assert.Null(DB.loadDataList("List", new List<int> { 1 }, false));
		Assert.Equal(new List<int> { 1 }, DB.loadDataList("List", new List<int> { 1 }, true));
		Assert.Equal(new List<int> { 1 }, DB.loadDataList<int>("List", null, false));
		Assert.Null(DB.loadDataDictionary("Dictionary", new Dictionary<string, int>(), false));
	}

	[Fact]
	public void carSettingLevelsStayWithinOneToElevenAndColoursWrap() {
		// Colour index 34 is saved before start, and one click of the colour button leaves it at
		// 0, so the index wraps instead of growing.
		DB.saveDataInt("KeyCarColorIndex", 34);
		start();
		// Slider positions map to levels: 0 gives level 1 and the slider snaps to 0.1, 1 gives 11,
		// and 0.55 gives 5.
		run("click BtnSettings", "slide SliderDrift 0", "slide SliderBrake 1", "slide SliderEsp 0.55", "click BtnColor");
		Assert.Equal(1, data.carDriftLevel);
		Assert.Equal(0.1f, find("SliderDrift").GetComponent<UISlider>().value);
		Assert.Equal(11, data.carBrakeMaxLevel);
		Assert.Equal(5, data.carEspLevel);
		Assert.Equal(0, data.carColorIndex);
		PlayerManager player = managers.playerManager;
		// The chosen colour is applied to the car's material, not only stored in game data.
		Assert.Equal((Color)player.colors[0], player.carMaterial.renderer.material.color);
	}

	[Fact]
	public void crashAllowanceCostsMoreForEachAllowance() {
		start();
		// Two allowances by default cost 400000. After saving five and starting again the cost is
		// 700000, so three more allowances add 300000.
		Assert.Equal(2, data.playerCrashAllowance);
		Assert.Equal(400000, data.CRASH_ALLOWANCE_COST);
		DB.saveDataInt("KeyPlayerCrashAllowance", 5);
		start();
		Assert.Equal(700000, data.CRASH_ALLOWANCE_COST);
	}

	[Fact]
	public void anInterstitialComesAfterFourPausesTwoAppOpensOrFourFailedGames() {
		// Runs as Android and counts the fullscreen ad lines the program logs.
		start(RuntimePlatform.Android);
		AdStrategies strategies = new AdStrategies();
		// Pauses, failed games and app opens keep separate counters. An ad shows on the fourth
		// pause, on the fourth fail, and on the second app open. After that ad the saved app open
		// count is back at 0.
		for (int i = 0; i < 3; i++) strategies.increaseCountForPauseClick();
		Assert.Equal(0, count("RevMob: showing fullscreen"));
		strategies.increaseCountForPauseClick();
		Assert.Equal(1, count("RevMob: showing fullscreen"));
		for (int i = 0; i < 3; i++) strategies.increaseCountForGameFail();
		Assert.Equal(1, count("RevMob: showing fullscreen"));
		strategies.increaseCountForGameFail();
		Assert.Equal(2, count("RevMob: showing fullscreen"));
		strategies.increaseCountForAppOpen();
		Assert.Equal(1, DB.loadDataInt("KeyAppOpenForAds"));
		strategies.increaseCountForAppOpen();
		Assert.Equal(3, count("RevMob: showing fullscreen"));
		Assert.Equal(0, DB.loadDataInt("KeyAppOpenForAds"));
	}

	[Fact]
	public void gameTimeShowsRoundedMinutesAndSecondsWithoutHours() {
		// Seconds are rounded, so 45.6 shows 00:46. Hours are dropped, so 3661 seconds, one hour
		// one minute one second, shows 01:01.
		Assert.Equal("00:00", TimeManager.getGameTime(0f));
		Assert.Equal("00:46", TimeManager.getGameTime(45.6f));
		Assert.Equal("02:05", TimeManager.getGameTime(125f));
		Assert.Equal("01:01", TimeManager.getGameTime(3661f));
	}

	[Fact]
	public void onlyLevelsOneToThreeStart() {
		start();
		LevelManager levels = managers.levelManager;
		// Requests for 0 and 4 are refused and logged, leaving currentLevel at 0. Level 3
		// activates levels[2] and leaves levels[0] inactive.
		levels.startLevel(0);
		levels.startLevel(4);
		Assert.Equal(0, levels.currentLevel);
		Assert.Contains("OUT OF INDEX LEVEL: Requested Level: 4 - Range should be [1-3] INCLUSIVE", log);
		levels.startLevel(3);
		Assert.Equal(3, levels.currentLevel);
		Assert.Equal(3, levels.currentLevelObjects);
		Assert.True(levels.levels[2].gameObject.activeSelf);
		Assert.False(levels.levels[0].gameObject.activeSelf);
	}

	[Fact]
	public void stagesUpToSevenAndFromEightSetThePoliceApart() {
		start();
		StageManager stages = managers.stageManager;
		FollowManager police = managers.followManager;
		// After repeatStage the police have top speed 33 and fail distance 200. Through stage 7
		// only the speed rises, to 51. Stage 8 raises both, to 52 and 216. Ten more nextStage
		// calls stop at NUMBER_OF_STAGES, with the speed at 60.
		stages.repeatStage();
		Assert.Equal(33f, police.speedMax);
		Assert.Equal(200f, police.distanceToFail);
		while (stages.stage < 7) stages.nextStage();
		Assert.Equal(51f, police.speedMax);
		Assert.Equal(200f, police.distanceToFail);
		stages.nextStage();
		Assert.Equal(52f, police.speedMax);
		Assert.Equal(216f, police.distanceToFail);
		for (int i = 0; i < 10; i++) stages.nextStage();
		Assert.Equal(StageManager.NUMBER_OF_STAGES, stages.stage);
		Assert.Equal(60f, police.speedMax);
	}

	[Fact]
	public void carryTimeIsShorterForEachCustomerCarriedDownToTwentySecondsAKilometre() {
		start();
		run("click BtnStartTraffic");
		TaxiCustomerManager taxi = managers.taxiCustomerManager;
		// The countdown is whole kilometres times seconds per kilometre: 27 for a first customer,
		// 24 after three carried, 20 after twelve. For example, a 3400 m trip truncates to 3 km
		// and gives 81 seconds at first. The drop object is placed that distance ahead along x.
		taxi.takeCustomer(null, null, 1);
		Assert.Equal(27 * (int)(taxi.distanceToCarry / 1000f), managers.timeManager.countDown);
		Assert.InRange(taxi.distanceToCarry, 2100f, 4500f);
		Assert.Equal(taxi.distanceToCarry, taxi.dropObject.transform.position.x - car.position.x, 0.01f);
		taxi.customerCarried = 3;
		taxi.takeCustomer(null, null, 1);
		Assert.Equal(24 * (int)(taxi.distanceToCarry / 1000f), managers.timeManager.countDown);
		taxi.customerCarried = 12;
		taxi.takeCustomer(null, null, 1);
		Assert.Equal(20 * (int)(taxi.distanceToCarry / 1000f), managers.timeManager.countDown);
	}

	[Fact]
	public void aLaneSpawnsOnlyAtSafeDistancesFromItsFrontVehicle() {
		start();
		TrafficLane lane = find("LaneCar").GetComponent<TrafficLane>();
		GameObject prefab = managers.trafficManager.trafficVehicles[0];
		// The first vehicle in an empty lane appears at x 150.
		lane.addVehicle(prefab, car.gameObject);
		float front = lane.getFrontVehicle().transform.position.x;
		Assert.Equal(150f, front);
		// With the car 130 behind the front vehicle nothing is added. At 100 behind, the new
		// vehicle lands 55 to 85 ahead of the old front; at 70 behind, it lands 175 to 205 ahead.
		car.position = new Vector3(front - 130f, 0f, -10f);
		lane.addVehicle(prefab, car.gameObject);
		Assert.Single(lane.trafficVehicles);
		car.position = new Vector3(front - 100f, 0f, -10f);
		lane.addVehicle(prefab, car.gameObject);
		Assert.InRange(lane.getFrontVehicle().transform.position.x - front, 55f, 85f);
		front = lane.getFrontVehicle().transform.position.x;
		car.position = new Vector3(front - 70f, 0f, -10f);
		lane.addVehicle(prefab, car.gameObject);
		Assert.InRange(lane.getFrontVehicle().transform.position.x - front, 175f, 205f);
		Assert.Equal(3, lane.trafficVehicles.Count);
		// setLaneSpeed reaches every vehicle already in the lane.
		lane.setLaneSpeed(33f);
		Assert.All(lane.trafficVehicles.ToArray(), v => Assert.Equal(33f, ((GameObject)v).GetComponent<TrafficVehicle>().speed));
	}

	[Fact]
	public void aNearMissCountsOnceInThreeSecondsAndNotForCrashedOrUncrashableThings() {
		start();
		run("click BtnStartFree");
		TrafficLane lane = find("LaneLeft").GetComponent<TrafficLane>();
		lane.addVehicle(managers.trafficManager.trafficVehicles[0], car.gameObject);
		GameObject vehicle = lane.getFrontVehicle();
		NearMissManager nearMiss = managers.nearMissManager;
		// A second near miss with the same vehicle right away is not counted. After four seconds,
		// the Target does not count, nor does the vehicle while marked crashed.
		nearMiss.nearMiss(vehicle);
		nearMiss.nearMiss(vehicle);
		Assert.Equal(1, nearMiss.nearMissCounter);
		run("wait 4");
		nearMiss.nearMiss(find("Target"));
		Assert.Equal(1, nearMiss.nearMissCounter);
		vehicle.GetComponent<Crashable>().isCrashed = true;
		nearMiss.nearMiss(vehicle);
		Assert.Equal(1, nearMiss.nearMissCounter);
		vehicle.GetComponent<Crashable>().isCrashed = false;
		nearMiss.nearMiss(vehicle);
		Assert.Equal(2, nearMiss.nearMissCounter);
		// After stopAndResetManager the time scale is 1.
		nearMiss.stopAndResetManager();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void aSingletonReadBeforeItsAwakeStaysTheSceneObject() {
		UIManager ui = null;
		GameDataManager dataManager = null;
		// Instance is read right after AddComponent, inside LoadScene. The same objects must still
		// be Instance once the scene has loaded, and the data manager must then hold gameData.
		Engine.LoadScene(() => {
			ui = new GameObject("UIManager").AddComponent<UIManager>();
			dataManager = new GameObject("GameDataManager").AddComponent<GameDataManager>();
			Assert.Same(ui, UIManager.Instance);
			Assert.Same(dataManager, GameDataManager.Instance);
		});
		Assert.Same(ui, UIManager.Instance);
		Assert.Same(dataManager, GameDataManager.Instance);
		Assert.NotNull(dataManager.gameData);
	}

	[Fact]
	public void detectorsGoByTagOrLayerAndSkipIgnoredObjects() {
		start();
		GameObject playerCar = car.gameObject;
		TrafficLane lane = find("LaneCar").GetComponent<TrafficLane>();
		lane.addVehicle(managers.trafficManager.trafficVehicles[0], playerCar);
		GameObject vehicle = lane.getFrontVehicle();
		CrashDetector crash = managers.crashDetector;
		// While the vehicle is in ignoredObjects, a collision with it, and one with the Target,
		// leave crashCounter at 0. Once the list is empty, the same collision counts and marks the
		// vehicle crashed.
		crash.ignoredObjects = new GameObject[] { vehicle };
		playerCar.SendMessage("OnCollisionEnter", new Collision { collider = vehicle.collider });
		playerCar.SendMessage("OnCollisionEnter", new Collision { collider = find("Target").collider });
		Assert.Equal(0, crash.crashCounter);
		crash.ignoredObjects = new GameObject[0];
		playerCar.SendMessage("OnCollisionEnter", new Collision { collider = vehicle.collider });
		Assert.Equal(1, crash.crashCounter);
		Assert.True(vehicle.GetComponent<Crashable>().isCrashed);

		CollisionDetector collision = playerCar.GetComponent<CollisionDetector>();
		GameObject customer = managers.taxiCustomerManager.customerObject;
		// Triggers follow the same rule: the customer counts only when not ignored, and counting
		// it deactivates the customer.
		playerCar.SendMessage("OnTriggerEnter", find("Target").collider);
		collision.ignoredObjects = new GameObject[] { customer };
		playerCar.SendMessage("OnTriggerEnter", customer.collider);
		Assert.Equal(0, collision.collisonCounter);
		collision.ignoredObjects = new GameObject[0];
		playerCar.SendMessage("OnTriggerEnter", customer.collider);
		Assert.Equal(1, collision.collisonCounter);
		Assert.False(customer.activeSelf);

		ParkDetector lot = find("ParkingLot").GetComponent<ParkDetector>();
		// The lot reacts to the player's car but not to a traffic vehicle.
		lot.gameObject.SendMessage("OnTriggerEnter", vehicle.collider);
		Assert.False(lot.isVehicleInParkingLot);
		lot.gameObject.SendMessage("OnTriggerEnter", playerCar.collider);
		Assert.True(lot.isVehicleInParkingLot);
	}

	[Fact]
	public void leavingTheLotBeforeThreeSecondsStartsTheTimerAgain() {
		start();
		run("click BtnStartParking");
		ParkDetector lot = find("ParkingLot").GetComponent<ParkDetector>();
		// At x 60 the car is in the lot and the timer runs. Moving to x 0 leaves the lot and
		// zeroes the timer. Back in, two seconds are not enough to park, but 3.1 seconds are.
		car.position = new Vector3(60f, 0f, 0f);
		run("wait 2");
		Assert.InRange(lot.parkingTimer, 1.9f, 2.1f);
		car.position = new Vector3(0f, 0f, 0f);
		run("wait 0.1");
		Assert.False(lot.isVehicleInParkingLot);
		Assert.Equal(0f, lot.parkingTimer);
		car.position = new Vector3(60f, 0f, 0f);
		run("wait 2");
		Assert.False(lot.isVehicleParked);
		run("wait 1.1");
		Assert.True(lot.isVehicleParked);
	}

	[Fact]
	public void theChaseFailsOnceBeyondTheFailDistanceUntilReset() {
		int fails = 0;
		// The event is static, so the handler is removed in finally to keep it from counting in
		// later tests.
		FollowManager.ChaseFailedEventHandler counter = distance => fails++;
		FollowManager.onChaseFailed += counter;
		try {
			start();
			run("click BtnStartFree");
			FollowManager police = managers.followManager;
			// At exactly distanceToFail the chase has not failed. One unit beyond, it fails within
			// a second and raises the event once. A reset clears the flag and moves the police to
			// x -120, and after startManager the same distance fails again.
			police.transform.position = new Vector3(police.distanceToFail, 0f, 0f);
			Engine.RunFrame();
			Assert.False(police.isChaseFailed);
			police.transform.position = new Vector3(police.distanceToFail + 1f, 0f, 0f);
			run("wait 1");
			Assert.True(police.isChaseFailed);
			Assert.Equal(1, fails);
			police.stopAndResetManager();
			Assert.False(police.isChaseFailed);
			Assert.Equal(-120f, police.transform.position.x);
			police.startManager();
			police.transform.position = new Vector3(police.distanceToFail + 1f, 0f, 0f);
			run("wait 1");
			Assert.Equal(2, fails);
		} finally {
			FollowManager.onChaseFailed -= counter;
		}
	}

	[Fact]
	public void inGodModeOnlyTheUserEndsTheGame() {
		start();
		run("click BtnStartFree");
		GameEndManager end = managers.gameEndManager;
		// With godMode set, neither a crash nor the time running out ends the game. The play panel
		// stays and the god mode line is logged. The pause menu's home button still ends the game
		// and shows the home panel.
		end.godMode = true;
		end.gameEndedByCrash(car.gameObject, null, 1);
		end.gameEndedByTimeIsUp();
		run("wait 1");
		Assert.Equal(GameStateManager.GameStates.RUNNING, state);
		Assert.NotNull(find("PanelGamePlay"));
		Assert.Contains("!!! IN GOD MODE !!!", log);
		run("click BtnPause", "click BtnPauseHome");
		Assert.Equal(GameStateManager.GameStates.GAME_OVER, state);
		Assert.NotNull(find("PanelHome"));
	}
}
