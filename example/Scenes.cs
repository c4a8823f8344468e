// The host's scenes and prefabs: what Unity's scene files would hold (objects, names, tags, links and
// inspector values), written as plain code. Names are the ones the scripts look up; the data (car
// names, prices, track names, times) is made up, sized to what the scripts index. Textures are blank
// placeholders. See HOST.md.
using UnityEngine;

/// <summary>
/// Each builder here runs inside Engine.LoadNow while its building counter is above zero, so
/// nothing created is woken until the builder returns; LoadNow then wakes and numbers only the
/// objects still in the scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every entry is registered as a level built by TrackScene and is also handed to the menu as
	/// nameOfTrackFile, so both always name the same four levels.
	/// </summary>
	public static readonly string[] trackFiles = { "Track1", "Track2", "Track3", "Track4" };
	static readonly string[] wheelNames = { "FrontLeftWheel", "FrontRightWheel", "BackLeftWheel", "BackRightWheel" };

	/// <summary>
	/// LoadNow looks the requested level up in this dictionary; a name missing from it is only
	/// logged as not loadable. Calling this again just overwrites the same keys.
	/// </summary>
	public static void Register()
	{
		Engine.levels["MainMenu"] = MainMenuScene;
		foreach (string track in trackFiles) Engine.levels[track] = TrackScene;
	}

	/// <summary>
	/// The parent is set before localPosition, so the given position is taken relative to the
	/// parent when there is one.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// These textures carry only a name, which Host.Screen prints for pictures and GUI controls.
	/// </summary>
	static Texture2D Blank(string name, int width = 64, int height = 64) { return new Texture2D(width, height) { name = name }; }

	/// <summary>
	/// Calls item once per index in order, so Fill(3, i =&gt; 2 * i) gives {0, 2, 4}; a count of
	/// zero gives an empty array.
	/// </summary>
	static T[] Fill<T>(int count, System.Func<int, T> item)
	{
		var items = new T[count];
		for (int i = 0; i < count; i++) items[i] = item(i);
		return items;
	}

	/// <summary>
	/// Engine.Prefab takes the finished object out of the scene, so this GameStatus is neither
	/// woken nor updated until something instantiates it.
	/// </summary>
	static GameObject GameStatusPrefab()
	{
		GameObject go = Make("GameStatus");
		GameStatus status = go.AddComponent<GameStatus>();
		status.startMenu = "MainMenu";
		// The championship: three races, each a scheduled track number plus the difficulty offset.
		status.nextTrack = new[] { "Track1", "Track2", "Track3" };
		// Indices 0, 6 and 12 are the first entries of track files 1, 2 and 3 in MainMenuScene's
		// nameOfTrack, which holds six entries per file.
		status.nextTrackNumber = new[] { 0, 6, 12 };
		status.nextNormalReverse = new[] { "Normal", "Normal", "Normal" };
		status.examMinutes = Fill(10, i => 0f);
		// Ten exams with 30 + 2i seconds: exam 1 gets 30 and exam 10 gets 48.
		status.examSeconds = Fill(10, i => 30f + 2 * i);
		status.examFractions = Fill(10, i => 0f);
		// Cycles car numbers 1, 2, 3, 1, ... across the ten exams.
		status.examCars = Fill(10, i => i % 3 + 1);
		return Engine.Prefab(go);
	}

	/// <summary>The camera with the menu script, in the menu (asStartMenu) and in every level.</summary>
	static MainMenu MenuCamera(bool asStartMenu)
	{
		GameObject camera = Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		// LoadNow numbers scene NetworkViews in creation order, so this camera's view is numbered
		// before the Race object's in TrackScene.
		camera.AddComponent<NetworkView>();
		MainMenu menu = camera.AddComponent<MainMenu>();
		menu.asStartMenu = asStartMenu;
		menu.tempx = 100; menu.tempy = 200; menu.tempz = 350;
		menu.temp1x = 100; menu.temp1y = 60; menu.temp2x = 1024; menu.temp2y = 768;
		menu.credits = new[] { "Bet Race", "Game design and programming: the Bet Race team", "Engine: the stand-in host example" };
		menu.crediticons = new Texture[] { Blank("Team logo") };
		menu.buttonAudioClip = new AudioClip { name = "Click" };
		menu.alternateBackground = Blank("Pause background");
		// A fresh GameStatus prefab is built each time a level creates its menu camera.
		menu.gameStatusPref = GameStatusPrefab();
		return menu;
	}

	/// <summary>
	/// Host's hover command multiplies position x and y by the screen size, so these positions are
	/// screen fractions: 0.7 puts a picture 70% of the way across.
	/// </summary>
	static GUITexture Picture(string name, Vector3 position, Texture texture)
	{
		GameObject go = Make(name, "Untagged", null, position);
		go.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		GUITexture picture = go.AddComponent<GUITexture>();
		picture.texture = texture;
		return picture;
	}

	static void MainMenuScene()
	{
		MainMenu menu = MenuCamera(true);
		// Names, prices and previews all hold 11 entries, matching the 11 car prefabs TrackScene
		// builds; keep the lengths equal.
		menu.carName = Fill(11, i => "Car " + (i + 1));
		menu.carPrice = new[] { 500, 600, 700, 800, 900, 1000, 1500, 2000, 3000, 4000, 5000 };
		menu.carTexture = Fill(11, i => Blank("Car " + (i + 1) + " preview", 800, 600));
		menu.trackTexture = Fill(4, i => Blank("Track " + (i + 1) + " preview", 800, 600));
		// Each track file has three Normal and three Reverse entries.
		menu.nameOfTrack = Fill(24, i => "Track " + (i / 6 + 1) + (i % 6 < 3 ? " Normal " : " Reverse ") + (i % 3 + 1));
		// Two entries per track file, Normal then Reverse: index 3 is "Track 2 Reverse".
		menu.nameOfTrackMultiplayer = Fill(8, i => "Track " + (i / 2 + 1) + (i % 2 == 0 ? " Normal" : " Reverse"));
		menu.nameOfTrackFile = trackFiles;
		// Prices run from 100 to 1250 and awards from 200 to 2500 for index 23.
		menu.trackPrice = Fill(24, i => 100 + 50 * i);
		menu.trackAward = Fill(24, i => 200 + 100 * i);
		menu.championshipPrice = new[] { 300, 2000, 5000 };
		menu.championshipAward = new[] { 1000, 4000, 10000 };
		// Both previews share one spot; the car preview starts without a texture, and the track
		// preview starts with track 1's.
		menu.guiTextureCar = Picture("CarPreview", new Vector3(0.7f, 0.5f, 0), null);
		menu.guiTextureTrack = Picture("TrackPreview", new Vector3(0.7f, 0.5f, 0), menu.trackTexture[0]);
		menu.guiTextureTrack.gameObject.AddComponent<AspectCorrection>();
		GUIResize resize = Make("GUIResize").AddComponent<GUIResize>();
		resize.gameGUITextures = new[] { menu.guiTextureCar, menu.guiTextureTrack };
		resize.scaleFactorX = 400;
		resize.scaleFactorY = 300;

		// Text for the first six icons only; icons 6 and up name an exam instead.
		string[] about = { "tracks 1 to 6", "tracks 7 to 12", "tracks 13 to 18", "tracks 19 to 24", "the achievement time in every exam", "the championship" };
		menu.guiAchievementTexture = Fill(18, i => Blank("Achievement " + (i + 1)));
		menu.guiNoAchievementTexture = Fill(18, i => Blank("No achievement " + (i + 1)));
		Texture hover = Blank("Achievement hover");
		// Eighteen hidden icons in three rows of six: icon 7 (i = 7) sits at x 0.22, y 0.65, and i
		// = 6 names exam 1.
		menu.guiAchievementComponents = Fill(18, i =>
		{
			GUITexture icon = Picture("Achievement" + (i + 1), new Vector3(0.1f + 0.12f * (i % 6), 0.8f - 0.15f * (i / 6), 0), null);
			icon.enabled = false;
			GUITextureAsButton button = icon.gameObject.AddComponent<GUITextureAsButton>();
			button.howerTexture = hover;
			string what = i < 6 ? about[i] : "the achievement time in exam " + (i - 5);
			button.textAchievement = "Achievement earned: " + what;
			button.textNoAchievement = "No achievement yet: " + what;
			return icon;
		});

		GameObject connect = Make("DirectConnectGUI");
		connect.AddComponent<ConnectGui>();
		menu.DirectConnectGUI = Engine.Prefab(connect);
	}

	/// <summary>
	/// The marker's name and tag are both the given tag; heading turns it about the y axis.
	/// </summary>
	static GameObject Marker(string tag, Vector3 position, float heading)
	{
		GameObject marker = Make(tag, tag, null, position);
		marker.transform.rotation = Quaternion.Euler(0, heading, 0);
		return marker;
	}

	static GameObject Checkpoint(string name, string tag, GameObject parent, Vector3 position)
	{
		GameObject checkpoint = Make(name, tag, parent, position);
		checkpoint.AddComponent<MeshRenderer>();
		checkpoint.AddComponent<BoxCollider>();
		checkpoint.AddComponent<checkpoints>();
		return checkpoint;
	}

	/// <summary>A start line (checkpoint 0, the container) and two checkpoints after it.</summary>
	static void Course(string name, string tag, string prefix, GameObject parent, Vector3 position)
	{
		// The two checkpoints are children of the start line, so their offsets are local to it: a
		// line at (0, 0, 10) puts checkpoint 1 at z 70.
		GameObject line = Checkpoint(name, tag, parent, position);
		Checkpoint(prefix + "1", "Untagged", line, new Vector3(0, 0, 60));
		Checkpoint(prefix + "2", "Untagged", line, new Vector3(60, 0, 60));
	}

	/// <summary>
	/// Index order is front left, front right, back left, back right: i = 0 sits at (-0.8, 0, 1.3)
	/// and i = 3 at (0.8, 0, -1.3). Each mesh object is a sibling of its wheel, not a child, and
	/// meshes must hold at least four slots.
	/// </summary>
	static WheelCollider[] Wheels(GameObject car, GameObject[] meshes = null)
	{
		return Fill(4, i =>
		{
			var position = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.3f : -1.3f);
			WheelCollider wheel = Make(wheelNames[i], "Untagged", car, position).AddComponent<WheelCollider>();
			wheel.radius = 0.33f;
			wheel.suspensionDistance = 0.1f;
			// Starts grounded; Host's wheel command can change this, and rpm and slip, later.
			wheel.isGrounded = true;
			WheelAlignment_Script alignment = Make(wheelNames[i] + "Mesh", "Untagged", car, position).AddComponent<WheelAlignment_Script>();
			alignment.CorrespondingCollider = wheel;
			if (meshes != null) meshes[i] = alignment.gameObject;
			return wheel;
		});
	}

	/// <summary>
	/// All car prefabs share this array, but Engine.Instantiate clones arrays when copying fields,
	/// so each spawned car gets its own.
	/// </summary>
	static readonly float[] gears = { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };

	static GameObject PlayerCarPrefab(int number)
	{
		GameObject car = Make("Car" + number, "InstantiateCar");
		car.AddComponent<Rigidbody>().mass = 1200;
		car.AddComponent<AudioSource>();
		car.AddComponent<NetworkView>();
		WheelCollider[] w = Wheels(car);
		PlayerCar_Script drive = car.AddComponent<PlayerCar_Script>();
		// Engine only runs enabled scripts, so this script gets neither Start nor Update until
		// something enables it.
		drive.enabled = false;
		drive.FrontLeftWheel = w[0]; drive.FrontRightWheel = w[1]; drive.BackLeftWheel = w[2]; drive.BackRightWheel = w[3];
		drive.GearRatio = gears;
		drive.minSterring = 10;
		drive.highSpeed = 50;
		car.AddComponent<player>();
		WheelFriction_Script friction = car.AddComponent<WheelFriction_Script>();
		friction.FrontLeftWheel = w[0]; friction.FrontRightWheel = w[1]; friction.BackLeftWheel = w[2]; friction.BackRightWheel = w[3];
		// Axle 0 pairs wheels 0 and 1 (front), axle 1 pairs 2 and 3 (back), one anti-roll script
		// each.
		for (int axle = 0; axle < 2; axle++)
		{
			WheelAntiRoll_Script antiRoll = car.AddComponent<WheelAntiRoll_Script>();
			antiRoll.WheelL = w[axle * 2];
			antiRoll.WheelR = w[axle * 2 + 1];
		}
		WheelSuspension_Script suspension = car.AddComponent<WheelSuspension_Script>();
		suspension.FrontLeftWheel = w[0]; suspension.FrontRightWheel = w[1]; suspension.BackLeftWheel = w[2]; suspension.BackRightWheel = w[3];
		car.AddComponent<AutoConnectToCamera>();
		car.AddComponent<ForceOnImpact>();
		// A child object tagged Player carries the car's own collider.
		Make("PlayerCollider", "Player", car).AddComponent<BoxCollider>();
		GameObject dial = Make("Speedo", "Untagged", car);
		Speedo speedo = dial.AddComponent<Speedo>();
		speedo.dialTex = Blank("Speedo dial", 256, 256);
		speedo.needleTex = Blank("Speedo needle", 128, 16);
		speedo.topSpeed = 100;
		speedo.stopAngle = 0;
		speedo.topSpeedAngle = 270;
		dial.AddComponent<NetworkView>();
		return Engine.Prefab(car);
	}

	static GameObject AICarPrefab()
	{
		GameObject car = Make("AICar", "InstantiateAICar");
		car.AddComponent<Rigidbody>().mass = 1200;
		car.AddComponent<AudioSource>();
		car.AddComponent<BoxCollider>();
		var meshes = new GameObject[4];
		// Wheels fills meshes in the same order as the colliders, so each Obj field matches its
		// wheel.
		WheelCollider[] w = Wheels(car, meshes);
		AICar_Script drive = car.AddComponent<AICar_Script>();
		drive.enabled = false;
		drive.FrontLeftWheel = w[0]; drive.FrontRightWheel = w[1]; drive.BackLeftWheel = w[2]; drive.BackRightWheel = w[3];
		drive.FrontLeftWheelObj = meshes[0]; drive.FrontRightWheelObj = meshes[1]; drive.BackLeftWheelObj = meshes[2]; drive.BackRightWheelObj = meshes[3];
		drive.GearRatio = gears;
		car.AddComponent<AICar_Lap>();
		Make("AICarCollider", "AICarCollider", car).AddComponent<BoxCollider>();
		return Engine.Prefab(car);
	}

	static GameObject WaypointsPrefab()
	{
		GameObject container = Make("AIWaypoints", "AIWaypoints");
		container.AddComponent<DrawWaypointGizmos_Script>();
		// Four points around the course; only the third has a nonzero brake value, 2000.
		Vector3[] points = { new Vector3(0, 0, 60), new Vector3(60, 0, 60), new Vector3(60, 0, 0), new Vector3(0, 0, -20) };
		int[] brakes = { 0, 0, 2000, 0 };
		for (int i = 0; i < points.Length; i++) Make("Waypoint" + (i + 1), "Untagged", container, points[i]).AddComponent<WaypointBrake>().brake = brakes[i];
		return Engine.Prefab(container);
	}

	static GameObject ExamPrefab(int number)
	{
		GameObject exam = Make("Exam" + number);
		Course("ExamCheckpoints", "PlayerWaypointsLicense", "ExamCheckpoint", exam, new Vector3(0, 0, 10));
		Make("InsExamPlayerCar", "InsExamPlayerCar", exam, new Vector3(0, 0.5f, 0));
		// Two cones at x 4 and 8, z 30, each with a collider and a cone-collision script.
		for (int i = 1; i <= 2; i++) Make("Cone" + i, "Untagged", exam, new Vector3(4 * i, 0, 30)).AddComponent<BoxCollider>().gameObject.AddComponent<TrafficConeCollision>();
		return Engine.Prefab(exam);
	}

	/// <summary>
	/// Every track file is built by this one builder, so the four levels differ only in name.
	/// </summary>
	static void TrackScene()
	{
		MainMenu menu = MenuCamera(false);
		menu.gameObject.AddComponent<SmoothFollow>();
		Make("CheckpointText", "Untagged", menu.gameObject).AddComponent<TextMesh>();
		GUIText condition = Make("GUI_GameCondition").AddComponent<GUIText>();

		Marker("InsPlayerCar", new Vector3(0, 0.5f, 0), 0);
		Marker("InsPlayerCarReverse", new Vector3(0, 0.5f, 20), 180);
		Marker("InsAICar", new Vector3(5, 0.5f, 0), 0);
		Marker("InsAICarReverse", new Vector3(5, 0.5f, 20), 180);
		Marker("InsAIWaypoint", Vector3.zero, 0);
		Marker("InsExam", new Vector3(0, 0, 200), 0);
		Course("PlayerWaypoints", "PlayerWaypoints", "Checkpoint", null, new Vector3(0, 0, 10));
		Course("PlayerWaypointsReverse", "PlayerWaypointsReverse", "ReverseCheckpoint", null, new Vector3(0, 0, 10));

		// Created after the menu camera, so its NetworkView gets the later scene number.
		GameObject race = Make("Race");
		race.AddComponent<NetworkView>();
		TextMesh clock = race.AddComponent<TextMesh>();
		// Engine.Prefab removes each car from the scene list, so LoadNow's range of created
		// objects leaves them out and they are not woken.
		race.AddComponent<InstantiateSelectedPlayerCar>().Cars = Fill(11, i => PlayerCarPrefab(i + 1));
		InstantiateSelectedAICar ai = race.AddComponent<InstantiateSelectedAICar>();
		GameObject aiCar = AICarPrefab(), waypoints = WaypointsPrefab();
		// The same AICar and waypoint prefabs fill all 24 slots.
		ai.AICar1 = Fill(24, i => aiCar);
		ai.Waypoint = Fill(24, i => waypoints);
		race.AddComponent<InstantiateLicenseStartAndEndPoint>().Exam = Fill(10, i => ExamPrefab(i + 1));
		Timer timer = race.AddComponent<Timer>();
		// Starts disabled like the win/lose check below, so neither runs until a script enables
		// it.
		timer.enabled = false;
		timer.countDownAmount = 4;
		timer.timeTextMesh = clock;
		WinLoseCondition result = race.AddComponent<WinLoseCondition>();
		result.enabled = false;
		result.lapToEndRace = 2;
		result.GUI_GameCondition = condition;
	}
}
