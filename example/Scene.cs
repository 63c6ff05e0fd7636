// The host's part, as Unity's scene load: builds the game's scene in code inside the engine's load
// call. One plain object a role, no art, with the game's components and the fields a Unity scene
// would set. The home panel is shown, the other panels are hidden; prefabs are inactive objects.
using PathologicalGames;
using UnityEngine;

public static class Scene {
	/// <summary>
	/// The layer for traffic vehicles; the crash and near-miss detectors below take it as the mask
	/// 1 &lt;&lt; 8, which is 256.
	/// </summary>
	public const int TRAFFIC_LAYER = 8;

	/// <summary>
	/// Engine.LoadScene clears the old scene and runs build with its loading flag set; Awake and
	/// OnEnable only follow once build returns, so every field assigned below is in place before
	/// any of the game's components wakes.
	/// </summary>
	public static void load() { Engine.LoadScene(build); }

	/// <summary>
	/// Parents first and then sets the local position, so x, y and z are offsets from the parent,
	/// or world coordinates when parent is null; the rotation starts as identity.
	/// </summary>
	static GameObject make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// LoadScene only wakes components whose object is active in the hierarchy, so a hidden object
	/// and everything under it get no Awake or OnEnable at load; this marks the prefabs and panels
	/// that are not to run yet.
	/// </summary>
	static GameObject hidden(GameObject go) {
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The size is in the object's local units; trigger makes the box a trigger collider instead of
	/// a solid one.
	/// </summary>
	static BoxCollider box(GameObject go, float x, float y, float z, bool trigger = false) {
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static UILabel label(string name, GameObject parent) { return make(name, parent).AddComponent<UILabel>(); }

	/// <summary>
	/// Each of these button objects carries only its BtnMenu; the type field picks what it does,
	/// and its object name is what the command line's click takes.
	/// </summary>
	static BtnMenu menu(string name, GameObject parent, BtnMenu.Type type) {
		BtnMenu b = make(name, parent).AddComponent<BtnMenu>();
		b.type = type;
		return b;
	}

	/// <summary>
	/// The NGUI control of type T is added before the BtnCarSettings on the same object; the
	/// command line's slide finds the UISlider there by GetComponent, and a click sends OnClick,
	/// which flips the UIToggle's value.
	/// </summary>
	static BtnCarSettings setting<T>(string name, GameObject parent, BtnCarSettings.Type type) where T : Component {
		GameObject go = make(name, parent);
		go.AddComponent<T>();
		BtnCarSettings b = go.AddComponent<BtnCarSettings>();
		b.type = type;
		return b;
	}

	static BtnVehicle pedal(string name, GameObject parent, BtnVehicle.Type type) {
		BtnVehicle b = make(name, parent).AddComponent<BtnVehicle>();
		b.type = type;
		return b;
	}

	/// <summary>
	/// Each pool gets a root object of its own, and poolName repeats that object's name, such as
	/// RoadPool.
	/// </summary>
	static SpawnPool pool(string name) {
		SpawnPool p = make(name).AddComponent<SpawnPool>();
		p.poolName = name;
		return p;
	}

	/// <summary>
	/// Makes count children named prefix1, prefix2 and so on, spaced 10 apart along local x from
	/// 20; with count 2 and z -8, Sign1 sits at (20, 0, -8) and Sign2 at (30, 0, -8).
	/// </summary>
	static GameObject[] children(GameObject parent, string prefix, int count, float z) {
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++) list[i] = make(prefix + (i + 1), parent, 20f + 10f * i, 0f, z);
		return list;
	}

	/// <summary>
	/// A hidden road prefab running 100 units along its local x: StartPoint at its origin, EndPoint
	/// and CreationPoint both at x 100, with signs at z -8, structures at z 12 and extras at z -12.
	/// </summary>
	static Road road(string name) {
		GameObject go = hidden(make(name));
		Road r = go.AddComponent<Road>();
		r.startPoint = make("StartPoint", go).transform;
		r.endPoint = make("EndPoint", go, 100f).transform;
		r.creationPoint = make("CreationPoint", go, 100f).transform;
		r.randomSigns = children(go, "Sign", 2, -8f);
		r.randomStructures = children(go, "Structure", 2, 12f);
		r.randomExtras = children(go, "Extra", 2, -12f);
		return r;
	}

	/// <summary>
	/// A hidden traffic prefab tagged NearMissObject, on the traffic layer, with the same 4 by 1.5
	/// by 2 box as the player car, a Crashable, a Material of its own and one extra part named Bed.
	/// </summary>
	static TrafficVehicle vehicle(string name, int id, VehicleColors.ColorChoice colors) {
		GameObject go = hidden(make(name));
		go.tag = "NearMissObject";
		go.layer = TRAFFIC_LAYER;
		box(go, 4f, 1.5f, 2f);
		go.AddComponent<Crashable>();
		TrafficVehicle v = go.AddComponent<TrafficVehicle>();
		v.vehicleID = id;
		v.colorChoice = colors;
		v.material = new Material();
		v.extraParts = new GameObject[] { make("Bed", go) };
		return v;
	}

	/// <summary>
	/// Lanes are root objects; z sets each one's place across the road, and the lane number and
	/// speed go to its TrafficLane.
	/// </summary>
	static TrafficLane lane(string name, int number, float speed, float z) {
		TrafficLane l = make(name, null, 0f, 0f, z).AddComponent<TrafficLane>();
		l.laneNumber = number;
		l.laneSpeed = speed;
		return l;
	}

	static void build() {
		// Game
		GameObject game = make("Game");
		// The game-wide managers share one root object named Game.
		game.AddComponent<GameMainManager>();
		game.AddComponent<GameStateManager>();
		game.AddComponent<GameDataManager>();
		game.AddComponent<DatabaseManager>();
		game.AddComponent<ControllerSettings>();
		game.AddComponent<TakeScreenShot>();

		GameObject ads = make("AdManager");
		// The ad components all sit on the AdManager object, and AdCompanies holds the two network
		// components for it.
		AdManager adManager = ads.AddComponent<AdManager>();
		adManager.adCompanies = ads.AddComponent<AdCompanies>();
		adManager.adCompanies.admob = ads.AddComponent<AdCompany_Admob>();
		adManager.adCompanies.revmob = ads.AddComponent<AdCompany_Revmob>();

		// Player car, heading +x
		GameObject car = make("PlayerCar");
		car.tag = "ParkableObject";
		// A yaw of 90 degrees turns the car's forward, its local +z, to world +x, so
		// CamSmoothFollow, which stands distance back along the target's forward, sits at x -6 and
		// 3 up while the car is at the origin.
		car.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		car.AddComponent<Rigidbody>();
		box(car, 4f, 1.5f, 2f);
		PlayerManager player = car.AddComponent<PlayerManager>();
		player.carControl = car.AddComponent<CarControl>();
		player.carSettings = car.AddComponent<CarSettings>();
		player.carDamage = car.AddComponent<CarDamage>();
		player.carTelemetry = car.AddComponent<CarTelemetry>();
		player.carSound = car.AddComponent<CarSound>();
		player.carVisuals = car.AddComponent<CarVisuals>();
		player.skidmarks = car.AddComponent<Skidmarks>();
		// The front wheels sit at local x -1 and 1, z 1.5; each carries both a WheelCollider and a
		// CarWheel, and only the CarWheels are handed to carControl.
		GameObject wheelFL = make("WheelFL", car, -1f, 0f, 1.5f);
		GameObject wheelFR = make("WheelFR", car, 1f, 0f, 1.5f);
		wheelFL.AddComponent<WheelCollider>();
		wheelFR.AddComponent<WheelCollider>();
		player.carControl.WheelFL = wheelFL.AddComponent<CarWheel>();
		player.carControl.WheelFR = wheelFR.AddComponent<CarWheel>();
		GameObject body = make("CarBody", car);
		body.AddComponent<Renderer>();
		player.carMesh = body;
		// carMesh and carMaterial both get CarBody, the object with the Renderer.
		player.carMaterial = body;
		CrashDetector crashDetector = car.AddComponent<CrashDetector>();
		crashDetector.detectionType = CrashDetector.CrashDetection.LAYER;
		// Crash detection goes by layer: only objects on layer 8, the traffic vehicles, match this
		// mask.
		crashDetector.detectionLayer = 1 << TRAFFIC_LAYER;
		CollisionDetector collisionDetector = car.AddComponent<CollisionDetector>();
		collisionDetector.collisionType = CollisionDetector.CollisionType.TRIGGER_ENTER;
		collisionDetector.collisionLevel = CollisionDetector.CollisionLevel.TAG;
		FallDetector fallDetector = car.AddComponent<FallDetector>();
		PlayerCarSettings carSettings = car.AddComponent<PlayerCarSettings>();
		carSettings.playerCars = new PlayerManager[] { player };

		// The near-miss zone moves with the car as its child: a trigger box of 6 by 1.5 by 7,
		// wider and longer than the car's 4 by 1.5 by 2, tagged like the traffic vehicles and
		// checking the same layer mask.
		GameObject nearMissZone = make("NearMissZone", car);
		nearMissZone.tag = "NearMissObject";
		box(nearMissZone, 6f, 1.5f, 7f, true);
		NearMissManager nearMiss = nearMissZone.AddComponent<NearMissManager>();
		nearMiss.player = car;
		nearMiss.detectionLayer = 1 << TRAFFIC_LAYER;

		Turret turret = make("Turret", car).AddComponent<Turret>();
		// The explosion is a hidden root object rather than a child of the turret, and it carries
		// the Detonator.
		turret.explosion = hidden(make("Explosion"));
		turret.explosion.AddComponent<Detonator>();

		GameObject mainCamera = make("MainCamera");
		Camera camera = mainCamera.AddComponent<Camera>();
		// The main camera follows the player car's transform.
		mainCamera.AddComponent<CamSmoothFollow>().target = car.transform;
		CarControlInput carControlInput = make("CarControlInput").AddComponent<CarControlInput>();

		// UI
		Camera uiCamera = make("UICamera").AddComponent<Camera>();
		// The UI camera is a separate root Camera; the only part of the scene given it is the
		// steering wheel below.
		GameObject ui = make("UIManager");
		UIManager uiManager = ui.AddComponent<UIManager>();
		uiManager.uiManinMenu = ui.AddComponent<UI_MainMenu>();
		// Only PanelHome starts active; the other five are hidden and follow it in
		// uiManager.panels in this order: settings, pause, map, game over, gameplay.
		GameObject home = make("PanelHome", ui);
		GameObject settings = hidden(make("PanelSettings", ui));
		GameObject pause = hidden(make("PanelPause", ui));
		GameObject map = hidden(make("PanelMap", ui));
		GameObject gameOver = hidden(make("PanelGameOver", ui));
		GameObject gamePlay = hidden(make("PanelGamePlay", ui));
		uiManager.panels = new GameObject[] { home, settings, pause, map, gameOver, gamePlay };

		UI_Home uiHome = home.AddComponent<UI_Home>();
		uiHome.lblBestSpeed = label("HomeBestSpeed", home);
		uiHome.lblBestDistane = label("HomeBestDistance", home);
		uiHome.lblBestFlag = label("HomeBestFlag", home);
		uiHome.lblBestDrift = label("HomeBestDrift", home);
		menu("BtnStartFree", home, BtnMenu.Type.START_FREE);
		menu("BtnStartChallenge", home, BtnMenu.Type.START_CHALLENGE);
		menu("BtnStartLevels", home, BtnMenu.Type.START_LEVELS);
		menu("BtnStartParking", home, BtnMenu.Type.START_PARKING);
		menu("BtnStartTraffic", home, BtnMenu.Type.START_TRAFFIC);
		menu("BtnStartSpecial", home, BtnMenu.Type.START_SPECIAL);
		// BtnLevel1 to BtnLevel3, each with the levelNumber of its name's digit and a UIButton and
		// UISprite beside its BtnLevel.
		for (int i = 1; i <= 3; i++) {
			GameObject level = make("BtnLevel" + i, home);
			level.AddComponent<UIButton>();
			level.AddComponent<UISprite>();
			level.AddComponent<BtnLevel>().levelNumber = i;
		}
		menu("BtnSettings", home, BtnMenu.Type.SETTINGS);
		menu("BtnRate", home, BtnMenu.Type.RATE);
		make("BtnTryNewGame", home).AddComponent<BtnTryNewGame>();

		// Six sliders and six toggles, each paired with a BtnCarSettings whose type names the car
		// setting it edits.
		setting<UISlider>("SliderDrift", settings, BtnCarSettings.Type.DRIFT);
		setting<UISlider>("SliderSteering", settings, BtnCarSettings.Type.STEERING_WHEEL);
		setting<UISlider>("SliderMotor", settings, BtnCarSettings.Type.MOTOR_PEAK_PERFORMANCE);
		setting<UISlider>("SliderBrake", settings, BtnCarSettings.Type.BRAKE_MAX);
		setting<UISlider>("SliderEsp", settings, BtnCarSettings.Type.ESP);
		setting<UISlider>("SliderHeight", settings, BtnCarSettings.Type.HEIGHT);
		setting<UIToggle>("ToggleAbs", settings, BtnCarSettings.Type.HAS_ABS);
		setting<UIToggle>("ToggleTc", settings, BtnCarSettings.Type.HAS_TC);
		setting<UIToggle>("ToggleEsp", settings, BtnCarSettings.Type.HAS_ESP);
		setting<UIToggle>("ToggleSkidmarks", settings, BtnCarSettings.Type.HAS_SKIDMARKS);
		setting<UIToggle>("ToggleDamage", settings, BtnCarSettings.Type.HAS_DAMAGE);
		setting<UIToggle>("ToggleSmoke", settings, BtnCarSettings.Type.HAS_SMOKE);
		// BtnColor has a BtnCarSettings of type COLOR_INDEX and no NGUI control.
		make("BtnColor", settings).AddComponent<BtnCarSettings>().type = BtnCarSettings.Type.COLOR_INDEX;
		make("BtnBuyCrashAllowance", settings).AddComponent<BtnBuyCrashAllowance>();
		menu("BtnSettingsBack", settings, BtnMenu.Type.BACK);

		menu("BtnResume", pause, BtnMenu.Type.RESUME);
		menu("BtnPauseHome", pause, BtnMenu.Type.HOME);
		menu("BtnPauseReplay", pause, BtnMenu.Type.REPLAY);
		menu("BtnPauseSettings", pause, BtnMenu.Type.SETTINGS_FROM_GAMEPLAY);
		menu("BtnMap", pause, BtnMenu.Type.MAP);

		menu("BtnMapBack", map, BtnMenu.Type.BACK);

		UI_GameOver uiGameOver = gameOver.AddComponent<UI_GameOver>();
		// The game-end message label belongs to UI_MainMenu but lives in the game-over panel.
		uiManager.uiManinMenu.lblGameEnd = label("GameEndMessage", gameOver);
		uiGameOver.lblCurrentBestSpeed = label("OverSpeed", gameOver);
		uiGameOver.lblCurrentDistance = label("OverDistance", gameOver);
		uiGameOver.lblCurrentBestDrift = label("OverDrift", gameOver);
		uiGameOver.lblCurrentFlag = label("OverFlags", gameOver);
		uiGameOver.lblBestSpeed = label("OverBestSpeed", gameOver);
		uiGameOver.lblBestDistane = label("OverBestDistance", gameOver);
		uiGameOver.lblBestFlag = label("OverBestFlags", gameOver);
		uiGameOver.lblBestDrift = label("OverBestDrift", gameOver);
		menu("BtnReplay", gameOver, BtnMenu.Type.REPLAY);
		menu("BtnOverHome", gameOver, BtnMenu.Type.HOME);

		UI_GamePlay hud = gamePlay.AddComponent<UI_GamePlay>();
		hud.lblSpeed = label("HudSpeed", gamePlay);
		hud.lblGear = label("HudGear", gamePlay);
		hud.lblCollectedItems = label("HudFlags", gamePlay);
		hud.driftExtraTimeHud = make("HudDriftExtra", gamePlay);
		hud.driftExtraTimeHud.AddComponent<UIWidget>();
		hud.lblDriftExtraTime = label("HudDriftExtraTime", hud.driftExtraTimeHud);
		hud.boxLevelMode = make("HudLevelMode", gamePlay);
		// The customer and time boxes start hidden, and their labels are their children, so each
		// label only becomes active along with its box.
		hud.findCustomer = hidden(make("HudFindCustomer", gamePlay));
		hud.lblFindCountdown = label("HudFindCountdown", hud.findCustomer);
		hud.carryCustomer = hidden(make("HudCarryCustomer", gamePlay));
		hud.lblCarryCountdown = label("HudCarryCountdown", hud.carryCustomer);
		hud.lblDistanceToCarry = label("HudDistanceToCarry", hud.carryCustomer);
		hud.redLight = make("HudRedLight", gamePlay);
		hud.greenLight = make("HudGreenLight", gamePlay);
		hud.timeLeft = hidden(make("HudTimeLeft", gamePlay));
		// The five pedal buttons also go to managers.buttonsVehicle at the end of build.
		BtnVehicle[] pedals = {
			pedal("BtnGas", gamePlay, BtnVehicle.Type.GAS),
			pedal("BtnReverse", gamePlay, BtnVehicle.Type.REVERSE),
			pedal("BtnBrake", gamePlay, BtnVehicle.Type.BREAK),
			pedal("BtnLeft", gamePlay, BtnVehicle.Type.LEFT),
			pedal("BtnRight", gamePlay, BtnVehicle.Type.RIGHT)
		};
		// The wheel's UIWidget centre is its world position (-500, -200, 0); through Camera's
		// WorldToScreenPoint, with the UI camera at the origin and a 1280 by 720 screen, it lands
		// at screen (140, 160).
		GameObject wheel = make("SteeringWheel", gamePlay, -500f, -200f, 0f);
		wheel.AddComponent<UIWidget>();
		CarSteeringWheel steeringWheel = wheel.AddComponent<CarSteeringWheel>();
		steeringWheel.camera = uiCamera;
		player.carSteeringWheel = steeringWheel;
		// BtnCamera gets the main camera's CamSmoothFollow to act on.
		make("BtnCamera", gamePlay).AddComponent<BtnCamera>().camera = mainCamera.GetComponent<CamSmoothFollow>();
		make("BtnShoot", gamePlay).AddComponent<BtnShoot>();
		menu("BtnPause", gamePlay, BtnMenu.Type.PAUSE);

		GameObject gameWin = hidden(make("PanelGameWin", ui));
		// A hidden win panel with its own labels for speed and distance.
		UI_GameWin uiGameWin = gameWin.AddComponent<UI_GameWin>();
		uiGameWin.lblCurrentBestSpeed = label("WinSpeed", gameWin);
		uiGameWin.lblCurrentDistance = label("WinDistance", gameWin);

		// The pop-ups hang at y 10000, away from the rest; their background box matches Screen's
		// 1280 by 720.
		GameObject popUps = make("PopUps", null, 0f, 10000f, 0f);
		ScreenPopUpManager popUpManager = popUps.AddComponent<ScreenPopUpManager>();
		popUpManager.bgColliderContainer = make("PopUpBackground", popUps);
		box(popUpManager.bgColliderContainer, 1280f, 720f, 1f);
		ScreenPopUp popUpSettings = make("PopUpSettings", popUps).AddComponent<ScreenPopUp>();
		popUpSettings.type = ScreenPopUpManager.ScreenPopUps.SETTINGS;
		ScreenPopUp popUpCredits = make("PopUpCredits", popUps).AddComponent<ScreenPopUp>();
		popUpCredits.type = ScreenPopUpManager.ScreenPopUps.CREDITS;
		// screenPopUpList holds the settings and credits pop-ups, each marked by its type.
		popUpManager.screenPopUpList = new ScreenPopUp[] { popUpSettings, popUpCredits };

		// Roads
		pool("RoadPool");
		// RoadManager receives the player car, the hidden RoadStart prefab apart from the RoadA
		// and RoadB prefabs, a RoadBackEnd object and its three distances.
		RoadManager roadManager = make("RoadManager").AddComponent<RoadManager>();
		roadManager.player = car;
		roadManager.roadStartPrefab = road("RoadStart").gameObject;
		roadManager.roadPrefabs = new GameObject[] { road("RoadA").gameObject, road("RoadB").gameObject };
		roadManager.roadBackEnd = make("RoadBackEnd");
		roadManager.distanceCreate = 200f;
		roadManager.distanceDestroy = 50f;
		roadManager.distanceBackEnd = 30f;

		// Traffic: the first lane is the car's
		pool("TrafficVechiclePool");
		TrafficManager trafficManager = make("TrafficManager").AddComponent<TrafficManager>();
		trafficManager.player = car;
		// LaneCar, number 1 and speed 20, sits at z 0, the car's own line; LaneLeft, number 2 and
		// speed 12, sits at z 4.
		trafficManager.trafficLanes = new GameObject[] { lane("LaneCar", 1, 20f, 0f).gameObject, lane("LaneLeft", 2, 12f, 4f).gameObject };
		// Both vehicle prefabs are hidden, with ids 1 and 2 and different colour choices.
		trafficManager.trafficVehicles = new GameObject[] {
			vehicle("VehicleSedan", 1, VehicleColors.ColorChoice.VIVID).gameObject,
			vehicle("VehicleTruck", 2, VehicleColors.ColorChoice.DARK).gameObject
		};

		// Taxi
		TaxiCustomerManager taxi = make("TaxiCustomerManager").AddComponent<TaxiCustomerManager>();
		taxi.player = car;
		// The customer stands at x 250 inside a trigger box of 2 by 3 by 12, so it stretches 12
		// across the road; the left and right customer points sit at z 2 and -2.
		taxi.customerObject = make("Customer", null, 250f);
		taxi.customerObject.tag = "CollidableObject";
		box(taxi.customerObject, 2f, 3f, 12f, true);
		taxi.dropObject = make("Drop");
		taxi.leftPoint = make("CustomerLeft", null, 0f, 0f, 2f).transform;
		taxi.rightPoint = make("CustomerRight", null, 0f, 0f, -2f).transform;
		taxi.dropPoint = make("DropPoint").transform;
		TimeManager timeManager = make("TimeManager").AddComponent<TimeManager>();

		// Flags and GPS
		ObjectCollectionManager collection = make("ObjectCollectionManager").AddComponent<ObjectCollectionManager>();
		collection.spawnPointsListParentObject = make("FlagSpawnPoints");
		// Spawn points go at x 600, 900 and 1200, from 300 × (i + 1), under one parent object; the
		// first flag point is at x 300.
		for (int i = 1; i <= 3; i++) make("FlagSpawnPoint" + i, collection.spawnPointsListParentObject, 300f * (i + 1));
		collection.startSpawnPoint = make("FlagStartPoint", null, 300f).transform;
		collection.objectToCollect = make("Flag");
		collection.objectToCollect.tag = "CollidableObject";
		box(collection.objectToCollect, 2f, 3f, 2f, true);
		GpsManager gps = make("GpsManager").AddComponent<GpsManager>();
		// The arrow is a child of the car, 3 above it, so it moves with the car; GpsManager's
		// Update turns it about y toward its target.
		gps.arrow = make("GpsArrow", car, 0f, 3f, 0f);

		// Chase
		FollowManager follow = make("PoliceCar", null, -120f).AddComponent<FollowManager>();
		// The police car starts 120 behind the origin on x.
		follow.player = car;
		pool("DropItemPool");
		GameObject drops = make("DropItemManager", null, 50f);
		DropItemManager dropItemManager = drops.AddComponent<DropItemManager>();
		dropItemManager.player = car;
		// Three pivots at y 2 on z 2, -2 and -4; the third, PivotMostRight, starts hidden.
		dropItemManager.pivots = new GameObject[] { make("PivotLeft", drops, 0f, 2f, 2f), make("PivotRight", drops, 0f, 2f, -2f), hidden(make("PivotMostRight", drops, 0f, 2f, -4f)) };
		dropItemManager.dropItemList = new GameObject[10];
		// Ten hidden drop items, each a unit box with a Rigidbody and a Crashable.
		for (int i = 0; i < 10; i++) {
			GameObject item = hidden(make("DropItem" + (i + 1)));
			item.AddComponent<Rigidbody>();
			item.AddComponent<Crashable>();
			box(item, 1f, 1f, 1f);
			dropItemManager.dropItemList[i] = item;
		}
		StageManager stageManager = make("StageManager").AddComponent<StageManager>();
		DifficultyManager difficultyManager = make("DifficultyManager").AddComponent<DifficultyManager>();

		// Levels, play-mode worlds, parking, the target, rotating things
		Level[] levels = new Level[3];
		// Levels sit at x 100, 200 and 300 with z 20, each with three Rigidbody objects at local x
		// 10, 20 and 30.
		for (int i = 0; i < 3; i++) {
			GameObject level = make("Level" + (i + 1), null, 100f * (i + 1), 0f, 20f);
			for (int j = 1; j <= 3; j++) make("Level" + (i + 1) + "Object" + j, level, 10f * j).AddComponent<Rigidbody>();
			levels[i] = level.AddComponent<Level>();
		}
		LevelManager levelManager = make("LevelManager").AddComponent<LevelManager>();
		levelManager.levels = levels;

		GamePlayModeManager modes = make("GamePlayModeManager").AddComponent<GamePlayModeManager>();
		modes.worldFree = make("WorldFree");
		modes.worldChallenge = make("WorldChallenge");
		modes.worldParking = make("WorldParking");
		modes.worldObstacleSpecial = make("WorldSpecial");
		modes.worldTraffic = make("WorldTraffic");

		// The parking lot is a trigger box of 10 by 3 by 6 at x 60 with a ParkDetector.
		GameObject parkingLot = make("ParkingLot", null, 60f);
		box(parkingLot, 10f, 3f, 6f, true);
		parkingLot.AddComponent<ParkDetector>();

		// The target at x 30 has a solid 1 by 2 by 1 box and the TargetObject tag.
		GameObject target = make("Target", null, 30f);
		target.tag = "TargetObject";
		box(target, 1f, 2f, 1f);

		// The windmill at z 40 gets Rotate and the sign at z -40 gets RotateY.
		make("Windmill", null, 0f, 0f, 40f).AddComponent<Rotate>();
		make("SpinningSign", null, 0f, 0f, -40f).AddComponent<RotateY>();

		// Managers
		GameObject managersObject = make("Managers");
		// Managers gathers the references to the scene's managers, the player parts and the input
		// objects made above.
		Managers managers = managersObject.AddComponent<Managers>();
		managers.camera = camera;
		managers.dropItemManager = dropItemManager;
		managers.followManager = follow;
		managers.playerManager = player;
		managers.roadManager = roadManager;
		managers.timeManager = timeManager;
		managers.difficultyManager = difficultyManager;
		managers.nearMissManager = nearMiss;
		managers.stageManager = stageManager;
		managers.levelManager = levelManager;
		managers.playerCarSettings = carSettings;
		managers.gpsManager = gps;
		managers.turret = turret;
		managers.gamePlayModeManager = modes;
		managers.trafficManager = trafficManager;
		managers.taxiCustomerManager = taxi;
		// GameEndManager and GameStartManager are added here, on the Managers object itself.
		managers.gameEndManager = managersObject.AddComponent<GameEndManager>();
		managers.gameStartManager = managersObject.AddComponent<GameStartManager>();
		managers.carControlInput = carControlInput;
		managers.carSteeringWheel = steeringWheel;
		managers.buttonsVehicle = pedals;
		managers.crashDetector = crashDetector;
		managers.fallDetector = fallDetector;
	}
}
