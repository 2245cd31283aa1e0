// The engine's part that its scene files play: builds, in code, the objects of the menu scene and
// of a level scene in each mode, with the scene-set fields that the scripts read, then starts
// them, roots in order, as the engine loads a scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Root objects are kept in creation order and stay inactive until Start switches them on one after
/// another, so components on earlier roots wake first. GameManager, made first by Common, is
/// therefore awake before any later script.
/// </summary>
public class Scene
{
	List<GameObject> roots = new List<GameObject>();

	/// <summary>A scene object; it starts when the scene starts.</summary>
	protected GameObject Root (string name, string tag = "Untagged")
	{
		// Made through Prefab, so the object starts inactive: components added and fields set
		// before Start are all in place when their Awake runs.
		GameObject go = Prefab(name);
		go.tag = tag;
		roots.Add(go);
		return go;
	}

	/// <summary>An object kept outside the scene, for the scripts to copy.</summary>
	protected static GameObject Prefab (string name)
	{
		var go = new GameObject(name);
		// An inactive object outside roots is never switched on by Start, so scripts on it do not
		// run while it serves as a template.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// An inactive child stays hidden when its root starts; this is used for windows and banners
	/// that scripts show later. An active child still waits for its parent root to be switched on.
	/// </summary>
	protected static GameObject Child (GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		go.transform.parent = parent.transform;
		return go;
	}

	protected static T Add<T> (GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	protected static UILabel Label (GameObject parent, string name, bool active = true) { return Add<UILabel>(Child(parent, name, active)); }

	/// <summary>Sets a serialized field, private or not, as the engine's scene loader does.</summary>
	protected static void Set (object target, string field, object value)
	{
		// Looks up an instance field, public or not, on the target's runtime type. A name that
		// matches no field leaves f null, and SetValue then throws.
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// An int given for an enum field is turned into that enum, so the 0 or 1 that Window
		// passes for tween fits either kind of field.
		f.SetValue(target, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
	}

	/// <summary>
	/// Every button object gets a UIButton, a UIPlaySound and the behaviour T, in that order. The
	/// caller gets T back and takes its gameObject where needed.
	/// </summary>
	protected static T Button<T> (GameObject parent, string name, bool active = true) where T : Component, new()
	{
		GameObject go = Child(parent, name, active);
		Add<UIButton>(go);
		Add<UIPlaySound>(go);
		return Add<T>(go);
	}

	/// <summary>
	/// Gives a window object its panel and an OnEnableWindow set to the tween index, a 0.3-second
	/// duration and that panel. The pause window uses tween 0 and the options window uses 1.
	/// </summary>
	protected static void Window (GameObject go, int tween)
	{
		UIPanel panel = Add<UIPanel>(go);
		OnEnableWindow window = Add<OnEnableWindow>(go);
		Set(window, "tween", tween);
		Set(window, "duration", 0.3f);
		Set(window, "panel", panel);
	}

	public void Start ()
	{
		// Switches roots on in the order they were made; a root made after Start is listed but
		// left inactive.
		foreach (GameObject go in roots) go.SetActive(true);
	}

	/// <summary>The objects that every scene starts with: the kept GameManager and FBConnect.</summary>
	protected GameManager Common (GameMode mode, Control ctrl, int level)
	{
		// Created as the first root in both scenes, so GameManager wakes first: it sets Instance
		// and loads the saved userinfo before scripts on later roots read them.
		GameObject root = Root("GameManager");
		GameManager manager = Add<GameManager>(root);
		Add<SyncManager>(root);
		manager.gameMode = mode;
		manager.ctrl = ctrl;
		// Set before Start, so Awake sees them: 0 for the menu and 1 to 3 for the levels.
		manager.currentLevelInd = level;
		manager.defaultPicture = new Texture();
		return manager;
	}
}

public class MenuScene : Scene
{
	/// <summary>
	/// Kept as fields so Program can send messages to these objects and read their state after the
	/// scene starts.
	/// </summary>
	public GameObject login, logout, FBObj, message, adOverlay, houseAd, moreApps, share;
	public UIToggle sound;
	public UISlider volume;
	public UILabel driverName;
	public CarGUI driver;
	public Transform driverTarget;

	public MenuScene (string houseAdId = "ad1")
	{
		// The menu is level 0, run with survival mode and on-screen control.
		Common(GameMode.Survival, Control.OnScreen, 0);

		GameObject analytics = Root("Analytics");
		// Analytics.ga points at the CGoogleAnalytics added on the same object, whose profile id
		// and app name are set next.
		Add<Analytics>(analytics).ga = Add<CGoogleAnalytics>(analytics);
		analytics.GetComponent<CGoogleAnalytics>().profileId = "UA-0";
		analytics.GetComponent<CGoogleAnalytics>().appname = "Rally";

		GameObject ui = Root("UI");
		MenuUIs uis = Add<MenuUIs>(ui);
		MenuManager menu = Add<MenuManager>(ui);
		// Starts inactive and is handed to MenuUIs below; Program reads its activeSelf after login
		// to see whether the picture is shown.
		FBObj = Child(ui, "FBPicture", false);
		Add<UITexture>(FBObj);
		Add<FBPicture>(FBObj);
		message = Label(ui, "Message").gameObject;
		adOverlay = Child(ui, "AdOverlay", false);
		GameObject FBLoading = Child(ui, "FBLoading", false);
		// Login starts active and Logout inactive; after a login or logout, Program tells the
		// signed-in state from which of them is showing.
		login = Button<FBLogin>(ui, "Login").gameObject;
		logout = Button<FBLogout>(ui, "Logout", false).gameObject;
		uis.FBObj = FBObj;
		uis.messageObj = message;
		uis.adOverlay = adOverlay;
		uis.FBLoading = FBLoading;
		uis.fbLoginButton = login;
		uis.fbLogoutButton = logout;
		// The login object's UIButton also serves as the connect button.
		uis.fbConnectButton = login.GetComponent<UIButton>();

		houseAd = Child(ui, "HouseAd");
		Add<HouseAd>(houseAd);
		menu.houseAd = houseAd;
		menu.houseAdId = houseAdId;
		moreApps = Button<MoreApps>(ui, "MoreApps").gameObject;

		// The menu's Sound and Volume keep inGame at its default, unlike the level's options
		// window, which sets it to true.
		sound = Add<UIToggle>(Child(ui, "Sound"));
		Add<Sound>(sound.gameObject);
		volume = Add<UISlider>(Child(ui, "Volume"));
		Add<Volume>(volume.gameObject);

		GameObject record = Child(ui, "HighScore");
		share = Button<FBShareScore>(record, "Share").gameObject;
		// HighScore.ShareScore disables this share button while its feed post runs, and OpenShare
		// enables it again.
		Add<HighScore>(record).shareButton = share.GetComponent<UIButton>();
		GameObject invite = Child(ui, "Invite");
		// The invite button is a UIButton on its own child and is enabled by
		// InviteFriends.OpenInvite.
		Add<InviteFriends>(invite).inviteButton = Add<UIButton>(Child(invite, "InviteButton"));

		GameObject gui = Child(ui, "CarGUI");
		Add<UIFollowTarget>(gui);
		driver = Add<CarGUI>(gui);
		// One label object serves as both CarGUI.username and driverName, which Program reads
		// after ShowDriver.
		driver.username = driverName = Label(gui, "Name");
		driver.picture = Add<UITexture>(Child(gui, "Picture"));
		// MenuCar is a root placed at (0, 1.5, 5), and Program passes it to ShowDriver as the
		// target.
		driverTarget = Root("MenuCar").transform;
		driverTarget.position = new Vector3(0, 1.5f, 5);

		// FBConnect is the menu's last root, so it wakes after MenuUIs and every other menu
		// script.
		Add<FBConnect>(Root("FBConnect"));
		Start();
	}
}

public class LevelScene : Scene
{
	public GameObject car, carBody, offroad, checkpoint, gas, brake, handBrake, right;
	public GameObject switchCamera, pause, options, closeOptions, resume, tapToPlay;
	public GameObject reviveButton, cancelRevive, reviveCounter, reviveGo, tryAgain, restart, toMenu, connect, shareRecord;
	public GameObject counterPanel, goBanner, intro, radar, pauseWindow, optionsWindow, blackOverlay;
	public GameObject reviveWindow, gameOverWindow, ingamePanel, hiScoreTitle, record, result, scoreList, drawPath;
	/// <summary>
	/// The same array becomes Counter.on in BuildUI, so Program counts exactly the objects the
	/// counter holds.
	/// </summary>
	public GameObject[] lights = new GameObject[3];
	public UILabel mph, gear, timer, timeText, hitText, laps, best, goals, arenaHits, price, loading;
	public UILabel goDistance, goHit, goGoals, goMoney, goTrialTime, shareLabel, reviveCount;
	/// <summary>
	/// Eight digit labels, index 0 first, each handed to DistanceText in BuildUI.
	/// </summary>
	public UILabel[] odometer = new UILabel[8];
	public UIToggle sound;
	public UISlider volume;
	public Transform arrow, targetBlip, mainCamera, finishCamera;
	public Transform[] spawnPoints;
	public CarCameras carCameras;
	public MeshRenderer body;
	public CarExhaust exhaust;
	/// <summary>
	/// Kept for LevelManager.m_CarVisuals and for the fields that BuildCar sets on it by name.
	/// </summary>
	CarVisuals visuals;

	/// <summary>Level 1 is survival, 2 arena, 3 the time trial.</summary>
	public LevelScene (GameMode mode, Control ctrl = Control.OnScreen, bool saveGhost = true, float startSeconds = 30)
	{
		// Common runs first, so GameManager exists before LevelManager, whose Update reads
		// GameManager.Instance.ctrl.
		Common(mode, ctrl, mode == GameMode.Survival ? 1 : mode == GameMode.Arena ? 2 : 3);
		Add<FBConnect>(Root("FBConnect"));

		// The ground's collider goes to each wheel's WheelCollider.ground in BuildCar.
		GameObject ground = Root("Ground", "Asfalt");
		Collider groundCollider = Add<Collider>(ground);
		offroad = Root("Offroad", "Offroad");

		// The player's radar marker is made here so it can serve as LevelManager.playerRadarObj
		// and as the radar's center in BuildUI.
		GameObject radarMarker = Root("PlayerRadarMarker");
		// BuildCar has to run before LevelManager is set up, because that setup reads the car's
		// components and visuals.
		BuildCar(groundCollider);

		GameObject asphalt = Prefab("AsphaltSmoke");
		Add<ParticleSystem>(asphalt);
		GameObject[] levelParticles = { Prefab("DustFront"), Prefab("DustRear") };
		foreach (GameObject p in levelParticles) Add<ParticleSystem>(p);
		GameObject ghostCar = Prefab("GhostCar");
		Add<GhostObject>(ghostCar);
		// Index 0 matches the car's CarInfo, so LevelManager.Awake files this prefab under
		// ghostCars["0"], and GV.carsByInd maps "0" to Rally.
		Add<CarInfo>(ghostCar).index = "0";

		// LevelManager.Awake reads m_Car's CarInfo, ghostCarPrefabs and camValues, so these are
		// all assigned here before Start wakes it.
		LevelManager level = Add<LevelManager>(Root("LevelManager"));
		level.m_Car = car.GetComponent<CarControl>();
		level.m_CarSound = car.GetComponent<CarSound>();
		level.m_CarVisuals = visuals;
		level.m_GhostObject = car.GetComponent<GhostObject>();
		level.cubeMap = new Texture();
		level.playerRadarObj = radarMarker.transform;
		level.asphaltParticle = asphalt;
		level.levelParticle = levelParticles;
		level.ghostCarPrefabs = new[] { ghostCar };
		// A single entry for Rally, which LevelManager.Awake keys into camValuesDic.
		level.camValues = new[] { new CamValues { car = CarName.Rally, height = 1.5f, distance = 5, driftDistance = 4 } };
		level.saveGhost = saveGhost;
		// Survival and arena count down from this value; LevelManager.Awake keeps it as startTime,
		// which Revive restores.
		level.time = startSeconds;
		Add<GhostManager>(Root("GhostManager"));

		GameObject cam = Root("MainCamera");
		mainCamera = cam.transform;
		Add<CameraControl>(cam);
		Add<CamSmoothFollow>(cam).target = car.transform;
		Add<CamFixPos>(cam);
		GameObject finish = Root("FinishCamera");
		finishCamera = finish.transform;
		Add<FinishCamera>(finish);
		GameObject cameras = Root("CarCameras");
		carCameras = Add<CarCameras>(cameras);
		GameObject mirror = Child(cameras, "Mirror");
		carCameras.mirror = Add<Camera>(mirror);
		Add<CarMirror>(mirror);
		carCameras.FixedCameras = new[] { Add<Camera>(Child(cameras, "Fixed1")), Add<Camera>(Child(cameras, "Fixed2")) };
		carCameras.DriverFront = car.GetComponent<CarControl>().driverFrontPivot;
		carCameras.showFixedCams = true;
		// Set to the number of fixed cameras, which is 2 here.
		carCameras.startupFixedCam = carCameras.FixedCameras.Length;

		BuildUI(mode, radarMarker.transform);

		// Arena builds the arrow and spawn points instead, so checkpoint stays null there and
		// Program sends the arena's trigger to the arrow.
		if (mode == GameMode.Arena) BuildArena();
		else
		{
			checkpoint = Root("Checkpoint");
			checkpoint.transform.position = new Vector3(0, 0, 60);
			// The time is 0 in a time trial, where the checkpoint marks laps, and 10 otherwise,
			// which is the number of seconds CheckpointPassed would add outside a trial.
			Add<CarCheckpointTime>(checkpoint).time = mode == GameMode.TimeTrial ? 0 : 10;
			Add<Collider>(checkpoint);
		}

		drawPath = Root("Path");
		Add<DrawPath>(drawPath);
		// The path points sit 50 apart on the local z axis, at 0, 50 and 100.
		for (int i = 0; i < 3; i++) Child(drawPath, "Point" + i).transform.localPosition = new Vector3(0, 0, 50 * i);
		// Start runs last, once every object and field is in place.
		Start();
	}

	void BuildCar (Collider ground)
	{
		// The car root is tagged Player; its Collider child is tagged Car and is the collider that
		// Program passes into OnTriggerEnter.
		car = Root("Car", "Player");
		Add<Rigidbody>(car);
		CarControl control = Add<CarControl>(car);
		Add<CarSound>(car);
		visuals = Add<CarVisuals>(car);
		Add<GhostObject>(car);
		Add<CarInfo>(car).index = "0";
		body = Add<MeshRenderer>(Child(car, "Body"));
		carBody = Child(car, "Collider");
		carBody.tag = "Car";
		Add<Collider>(carBody);
		Child(car, "HITTEXT").transform.localPosition = new Vector3(0, 2, 0);
		control.CenterOfMass = Child(car, "CenterOfMass").transform;
		control.windowPivot = Child(car, "WindowPivot").transform;
		control.windowPivot.localPosition = new Vector3(-0.4f, 1.2f, 0.2f);
		control.driverFrontPivot = Child(car, "DriverFrontPivot").transform;
		control.driverFrontPivot.localPosition = new Vector3(0, 1, 2);
		Add<CamFreeView>(control.driverFrontPivot.gameObject);

		string[] names = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		var wheels = new CarWheel[4];
		Transform[] pivots = new Transform[4], meshes = new Transform[4], smoke = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indexes sit on the left (x -0.8) and indexes 0 and 1 at the front (z 1.3), so i
			// = 3, WheelRR, lands at (0.8, 0.35, -1.3).
			var at = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.35f, i < 2 ? 1.3f : -1.3f);
			// These object names double as LevelManager.wheelDrifting keys, which its FixedUpdate
			// sets from wheel.gameObject.name.
			GameObject wheel = Child(car, names[i]);
			wheel.transform.localPosition = at;
			wheels[i] = Add<CarWheel>(wheel);
			Add<WheelCollider>(wheel).ground = ground;
			// Each pivot copies its wheel's position and holds the Mesh child; the pivots, meshes
			// and smoke points go into CarVisuals fields below.
			pivots[i] = Child(car, names[i] + "Pivot").transform;
			pivots[i].localPosition = at;
			meshes[i] = Child(pivots[i].gameObject, "Mesh").transform;
			smoke[i] = Child(car, names[i] + "Smoke").transform;
		}
		control.WheelFL = wheels[0];
		control.WheelFR = wheels[1];
		control.WheelRL = wheels[2];
		control.WheelRR = wheels[3];
		// Set reaches these CarVisuals fields by name, private ones included.
		Set(visuals, "kasa", body);
		Set(visuals, "pivots", pivots);
		Set(visuals, "meshes", meshes);
		Set(visuals, "particlePivots", smoke);

		GameObject exhaustGo = Child(car, "Exhaust");
		Add<ParticleSystem>(exhaustGo);
		exhaust = Add<CarExhaust>(exhaustGo);
	}

	void BuildUI (GameMode mode, Transform radarCenter)
	{
		GameObject ui = Root("UI");
		LevelUIs uis = Add<LevelUIs>(ui);
		uis.loadingWindow = Child(ui, "Loading", false);
		blackOverlay = uis.blackOverlay = Child(ui, "BlackOverlay", false);
		ingamePanel = uis.ingamePanel = Child(ui, "InGame");

		GameObject modeUI = Child(ingamePanel, "SetGameMode");
		SetGameMode setMode = Add<SetGameMode>(modeUI);
		// The timer shows only in a time trial, while the distance panel starts hidden in every
		// mode; SetGameMode holds both.
		GameObject timerGo = Child(ingamePanel, "Timer", mode == GameMode.TimeTrial);
		timer = Add<UILabel>(timerGo);
		Add<AudioSource>(timerGo);
		Add<Timer>(timerGo).icon = Add<UISprite>(Child(timerGo, "Icon")).gameObject;
		GameObject distance = Child(ingamePanel, "Distance", false);
		for (int i = 0; i < 8; i++) odometer[i] = Label(distance, "Digit" + i);
		DistanceText dt = Add<DistanceText>(distance);
		// DistanceText receives the digit labels one to one, odometer[0] as a through odometer[7]
		// as h.
		dt.a = odometer[0]; dt.b = odometer[1]; dt.c = odometer[2]; dt.d = odometer[3];
		dt.e = odometer[4]; dt.f = odometer[5]; dt.g = odometer[6]; dt.h = odometer[7];
		setMode.timer = timerGo;
		setMode.distance = distance;

		GameObject counterGo = Child(ingamePanel, "Counter");
		Counter counter = Add<Counter>(counterGo);
		Add<UIPlaySound>(counterGo);
		counterPanel = Child(counterGo, "CounterPanel");
		GameObject lightsGo = Child(counterPanel, "Lights");
		// Three Off and three On objects are created in pairs, one pair per light index.
		counter.off = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			counter.off[i] = Child(lightsGo, "Off" + i);
			lights[i] = Child(lightsGo, "On" + i);
		}
		counter.on = lights;
		// The GO banner starts hidden, and Program checks its activeInHierarchy to see whether it
		// has been shown.
		counter.go = goBanner = Child(counterGo, "GO", false);

		GameObject timeTextGo = Child(ingamePanel, "TimeText");
		Add<UIPanel>(timeTextGo);
		timeText = Label(timeTextGo, "Text");
		Add<TimeText>(timeTextGo);
		mph = Label(ingamePanel, "Mph");
		Add<MphText>(mph.gameObject);
		gear = Label(ingamePanel, "Gear");
		Add<GearText>(gear.gameObject);

		GameObject hit = Child(ingamePanel, "HitText");
		Add<UIPanel>(hit);
		Add<UIFollowTarget>(hit);
		Add<UIPlaySound>(hit);
		hitText = Label(hit, "Text");
		HitText hitScript = Add<HitText>(hit);
		hitScript.clips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		hitScript.perfect = Add<UISprite>(Child(hit, "Perfect")).gameObject;
		hitScript.excellent = Add<UISprite>(Child(hit, "Excellent")).gameObject;
		hitScript.outstanding = Add<UISprite>(Child(hit, "Outstanding")).gameObject;

		// The laps and best labels show only in a time trial, and the arena panel only in arena.
		laps = Label(ingamePanel, "Laps", mode == GameMode.TimeTrial);
		Add<TrialLapsUI>(laps.gameObject);
		best = Label(ingamePanel, "Best", mode == GameMode.TimeTrial);
		Add<BestTimeUI>(best.gameObject);
		GameObject arenaUI = Child(ingamePanel, "ArenaUI", mode == GameMode.Arena);
		ArenaGoalsAndHitsUI goalsUI = Add<ArenaGoalsAndHitsUI>(arenaUI);
		// Set fills ArenaGoalsAndHitsUI's label fields by name and keeps the labels for Program to
		// read.
		Set(goalsUI, "goalsLabel", goals = Label(arenaUI, "Goals"));
		Set(goalsUI, "hitsLabel", arenaHits = Label(arenaUI, "Hits"));

		// Program presses Gas, HandBrake and Right with OnPress; Left and Right differ only in
		// their ArrowType.
		gas = Child(ingamePanel, "Gas");
		Add<Gas>(gas);
		brake = Child(ingamePanel, "Brake");
		Add<Brake>(brake);
		handBrake = Child(ingamePanel, "HandBrake");
		Add<HandBrake>(handBrake);
		GameObject left = Child(ingamePanel, "Left");
		Add<Arrows>(left).arrow = Arrows.ArrowType.Left;
		right = Child(ingamePanel, "Right");
		Add<Arrows>(right).arrow = Arrows.ArrowType.Right;
		switchCamera = Button<SwitchCamera>(ingamePanel, "SwitchCamera").gameObject;

		pauseWindow = Child(ui, "PauseWindow", false);
		Window(pauseWindow, 0);
		optionsWindow = Child(ui, "OptionsWindow", false);
		Window(optionsWindow, 1);
		// Pause opens the pause window, and Options inside it opens the options window. Close,
		// with close set, points back at the pause window.
		WindowOpenClose pauseButton = Button<WindowOpenClose>(ingamePanel, "Pause");
		pauseButton.window = WindowOpenClose.Window.Pause;
		pauseButton.panel = pauseWindow;
		pause = pauseButton.gameObject;
		resume = Button<TapToPlay>(pauseWindow, "Resume").gameObject;
		WindowOpenClose optionsButton = Button<WindowOpenClose>(pauseWindow, "Options");
		optionsButton.window = WindowOpenClose.Window.Options;
		optionsButton.panel = optionsWindow;
		options = optionsButton.gameObject;
		WindowOpenClose close = Button<WindowOpenClose>(optionsWindow, "Close");
		close.close = true;
		close.panel = pauseWindow;
		closeOptions = close.gameObject;
		sound = Add<UIToggle>(Child(optionsWindow, "Sound"));
		Add<Sound>(sound.gameObject).inGame = true;
		volume = Add<UISlider>(Child(optionsWindow, "Volume"));
		Add<Volume>(volume.gameObject).inGame = true;

		intro = uis.intro = Child(ui, "Intro");
		Add<UIPanel>(intro);
		Add<Intro>(intro);
		// The intro starts shown, with its TapToPlay button hidden.
		tapToPlay = uis.tapToPlay = Button<TapToPlay>(intro, "TapToPlay", false).gameObject;

		radar = uis.radar = Child(ui, "Radar");
		Radar radarScript = Add<Radar>(radar);
		radarScript.carBlip = Child(radar, "CarBlip").transform;
		radarScript.targetBlip = targetBlip = Child(radar, "TargetBlip").transform;
		// The radar centers on the player's radar marker passed in from the constructor.
		radarScript.centerObject = radarCenter;

		// Hidden until LevelManager.Update shows it on Timeout; the revive counter and its GO also
		// start hidden inside it.
		reviveWindow = uis.reviveWindow = Child(ui, "ReviveWindow", false);
		reviveButton = Button<Revive>(reviveWindow, "Revive").gameObject;
		cancelRevive = Button<CancelRevive>(reviveWindow, "Cancel").gameObject;
		price = Label(reviveWindow, "Price");
		Add<RevivePrice>(price.gameObject);
		reviveCounter = Child(reviveWindow, "ReviveCounter", false);
		reviveCount = Label(reviveCounter, "Count");
		Add<ReviveCounter>(reviveCounter).go = reviveGo = Child(reviveCounter, "GO", false);

		BuildGameOver(uis, ui, mode);
	}

	void BuildGameOver (LevelUIs uis, GameObject ui, GameMode mode)
	{
		// Hidden until LevelManager.OpenGameOverPanel shows it and hides the in-game panel.
		gameOverWindow = uis.gameOverWindow = Child(ui, "GameOverWindow", false);
		GameOver gameOver = Add<GameOver>(gameOverWindow);
		Add<UIPlaySound>(gameOverWindow);

		// All three mode groups are built in every mode and handed to GameOver below.
		GameObject survival = Child(gameOverWindow, "Survival");
		goDistance = Label(survival, "Distance");
		Add<GO_DistanceText>(goDistance.gameObject);
		UILabel survivalHit = Label(survival, "Hit");
		Add<GO_Hit>(survivalHit.gameObject).count = true;
		GameObject trial = Child(gameOverWindow, "TimeTrial");
		goTrialTime = Label(trial, "Time");
		Add<GO_TrialTime>(goTrialTime.gameObject);
		GameObject arena = Child(gameOverWindow, "Arena");
		goGoals = Label(arena, "Goals");
		Add<GO_Goals>(goGoals.gameObject);
		UILabel arenaHit = Label(arena, "Hit");
		Add<GO_Hit>(arenaHit.gameObject);
		// Arena reads its own hit label; survival and time trial read the survival one, which is
		// the only one with count set.
		goHit = mode == GameMode.Arena ? arenaHit : survivalHit;

		goMoney = Label(gameOverWindow, "Money");
		Add<UIPlaySound>(goMoney.gameObject);
		Add<GO_Money>(goMoney.gameObject);
		GO_ShowInfo info = Add<GO_ShowInfo>(Child(gameOverWindow, "Info"));
		info.record = record = Child(info.gameObject, "Record");
		info.result = result = Child(info.gameObject, "Result");
		shareRecord = Button<GO_FBShareRecord>(gameOverWindow, "Share").gameObject;
		shareLabel = Label(shareRecord, "Label");
		loading = Label(gameOverWindow, "Loading", false);
		// Starts hidden; Program prints NEW RECORD only when it has been switched on.
		hiScoreTitle = Child(gameOverWindow, "HiScoreTitle", false);

		// ScoreRow is an inactive template with rank, name and score labels, given to GO_ScoreList
		// as scrollObj.
		GameObject row = Prefab("ScoreRow");
		Label(row, "Rank");
		Label(row, "Name");
		Label(row, "Score");
		scoreList = Child(gameOverWindow, "ScoreList", false);
		Add<UIScrollView>(scoreList);
		Add<GO_ScoreList>(scoreList).scrollObj = row;

		connect = Button<GO_ConnectGPGS>(gameOverWindow, "ConnectGPGS").gameObject;
		tryAgain = Button<GO_TryAgain>(gameOverWindow, "TryAgain").gameObject;
		restart = Button<RestartLevel>(gameOverWindow, "Restart").gameObject;
		toMenu = Button<SwitchLevel>(gameOverWindow, "Menu").gameObject;

		// These GameOver fields are filled by name, private ones included.
		Set(gameOver, "scoreList", scoreList);
		Set(gameOver, "survival", survival);
		Set(gameOver, "timeTrial", trial);
		Set(gameOver, "arena", arena);
		Set(gameOver, "shareButton", shareRecord);
		Set(gameOver, "loading", loading);
		Set(gameOver, "hiScoreTitle", hiScoreTitle);
	}

	void BuildArena ()
	{
		GameObject go = Root("ArenaManager");
		ArenaManager arena = Add<ArenaManager>(go);
		// The arrow root has a Collider and an ArrowTrigger, and Program sends OnTriggerEnter to
		// it in arena.
		GameObject arrowGo = Root("Arrow");
		Add<UIPlaySound>(arrowGo);
		Add<ArrowTrigger>(arrowGo);
		Add<Collider>(arrowGo);
		arena.arrow = arrow = arrowGo.transform;
		GameObject first = Root("FirstSpawn");
		// The first spawn is at z 40, and the spawn points follow at 50, 130, 300 and 800, each
		// named by its distance, such as Spawn130.
		first.transform.position = new Vector3(0, 0, 40);
		GameObject spawns = Root("SpawnPoints");
		float[] distances = { 50, 130, 300, 800 };
		spawnPoints = new Transform[distances.Length];
		for (int i = 0; i < distances.Length; i++)
		{
			spawnPoints[i] = Child(spawns, "Spawn" + distances[i]).transform;
			spawnPoints[i].position = new Vector3(0, 0, distances[i]);
		}
		Set(arena, "firstSpawnPoint", first.transform);
		// The arrow's radar marker is a root made inline here, which ArenaManager reads through
		// radarObj.
		Set(arena, "radarObj", Root("ArrowRadarMarker").transform);
		Set(arena, "arrowSpawnParent", spawns.transform);
	}
}
