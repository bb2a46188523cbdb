// The game's four scenes, built as the engine would load them: each object with its components
// and the scripts' fields wired. Textures and clips are blank placeholders with names.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Program
{
	/// <summary>
	/// The keys are the names that Load and Application.LoadLevel accept. Each action only adds
	/// objects, since Load has already cleared the old ones.
	/// </summary>
	static Dictionary<string, Action> scenes = new Dictionary<string, Action>
	{
		{ "mainMenu", MainMenuScene },
		{ "settings", SettingsScene },
		{ "chase", ChaseScene },
		{ "race", RaceScene }
	};

	/// <summary>
	/// The new object joins GameObject.all as soon as it is constructed.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The box is centred on the object. Box(Make(.., y -0.5), .., 1, ..) therefore has its top
	/// face at y 0.
	/// </summary>
	static GameObject Box(GameObject go, float x, float y, float z)
	{
		go.AddComponent<Collider>().size = new Vector3(x, y, z);
		return go;
	}

	static GameObject Car(string name, float x, float y, float z, string tag)
	{
		// A car body at y 0.5 spans y -0.25 to 1.25, x ±1 and z ±2 around its position.
		GameObject car = Box(Make(name, x, y, z), 2, 1.5f, 4);
		car.tag = tag;
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		return car;
	}

	/// <summary>Front left, front right, rear left and rear right, on the ground at y 0.</summary>
	static WheelCollider[] Wheels(string car, Vector3 at)
	{
		string[] names = { "FL", "FR", "RL", "RR" };
		WheelCollider[] wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			// For a car at (10.5, 0.5, 0) the wheels sit at FL (9.6, 0.5, 1.5), FR (11.4, 0.5,
			// 1.5), RL (9.6, 0.5, -1.5) and RR (11.4, 0.5, -1.5). Each wheel's centre starts
			// inside the car box, so Raycast skips that box. The downward ray of 0.4 + 0.5 = 0.9
			// hits the ground top at a distance of 0.5.
			wheels[i] = Make(car + names[i], at.x + (i % 2 == 0 ? -0.9f : 0.9f), 0.5f, at.z + (i < 2 ? 1.5f : -1.5f)).AddComponent<WheelCollider>();
			wheels[i].radius = 0.4f;
			wheels[i].suspensionDistance = 0.5f;
		}
		return wheels;
	}

	static float[] Gears()
	{
		// A new array on each call, so the two chase cars never share their ratios.
		return new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
	}

	static T Blank<T>(string name) where T : UnityEngine.Object, new()
	{
		// The name is all the object holds, and Show prints it.
		T thing = new T();
		thing.name = name;
		return thing;
	}

	static GUIText Label(string name)
	{
		return Make(name, 0, 0, 0).AddComponent<GUIText>();
	}

	/// <summary>A GUITexture at a screen rect in pixels from the bottom left.</summary>
	static GUITexture Button(string name, float x, float y, float width, float height)
	{
		// The "music" button at (234, 500, 100, 100) spans y 500..600 from the bottom. A click at
		// y 474 from the top maps to y 1024 - 474 = 550.
		GUITexture button = Make(name, 0, 0, 0).AddComponent<GUITexture>();
		button.pixelInset = new Rect(x, y, width, height);
		button.texture = Blank<Texture2D>(name);
		return button;
	}

	static void MainMenuScene()
	{
		GameObject mainMusic = Make("MainMusic", 0, 0, 0);
		// Scripts reach this through the audio property, which looks up an AudioSource on the same
		// object.
		mainMusic.AddComponent<AudioSource>();
		mainMusic.AddComponent<MainMenu_Music>();

		GUITexture musicButton = Button("music", 234, 500, 100, 100);
		// The AudioSource is present before the script is added, so the script's Awake can already
		// find it.
		musicButton.gameObject.AddComponent<AudioSource>();
		MenuMusic music = musicButton.gameObject.AddComponent<MenuMusic>();
		// Fields set after AddComponent are unset during Awake. Only Start, sent after the build,
		// sees them.
		music.menuSound = musicButton;
		music.Sound_tex_on = new[] { Blank<Texture2D>("music on") };
		music.Sound_tex_off = new[] { Blank<Texture2D>("music off") };
		music.click = Blank<AudioClip>("click");

		GUITexture soundButton = Button("sound", 434, 500, 100, 100);
		soundButton.gameObject.AddComponent<AudioSource>();
		MenuSound sound = soundButton.gameObject.AddComponent<MenuSound>();
		sound.menuSound = soundButton;
		sound.Sound_tex_on = new[] { Blank<Texture2D>("sound on") };
		sound.Sound_tex_off = new[] { Blank<Texture2D>("sound off") };
		sound.click = Blank<AudioClip>("click");
	}

	static void SettingsScene()
	{
		GameObject startUp = Make("StartUpSound", 0, 0, 0);
		startUp.AddComponent<AudioSource>();
		startUp.AddComponent<StartUpSoundController_Script>().buttonSound = Blank<AudioClip>("button");

		settingSoundVolumeController_Script settings = Make("settings", 0, 0, 0).AddComponent<settingSoundVolumeController_Script>();
		settings.progressBarTexture = Blank<Texture2D>("bar");
		settings.progressBarBGTexture = Blank<Texture2D>("bar background");
		settings.settingsTexture = Blank<Texture2D>("settings");
		// The chained assignment makes all four fields share one GUIStyle instance. The same holds
		// for the two label styles below.
		settings.bgLayerStyle = settings.plusButtonStyle = settings.minusButtonStyle = settings.backButtonStyle = new GUIStyle();
		settings.musicLabelStyle = settings.fxLabelStyle = new GUIStyle();
	}

	static void ChaseScene()
	{
		// The ground spans x -5..35 with its top at y 0. Along z it is effectively endless.
		Box(Make("ground", 15, -0.5f, 0), 40, 1, 1000000);
		GameObject gameMusic = Make("GameMusic", 0, 0, 0);
		gameMusic.AddComponent<AudioSource>();
		gameMusic.AddComponent<MainMenu_Music>();

		GameObject enemy = Car("enemy", 3.5f, 0.5f, 30, "enemy");
		WheelCollider[] enemyWheels = Wheels("enemy", enemy.transform.position);
		AICar_Script flee = enemy.AddComponent<AICar_Script>();
		flee.car = enemy.transform;
		flee.FrontLeftWheel = enemyWheels[0];
		flee.FrontRightWheel = enemyWheels[1];
		flee.terrain = Make("terrain", 0, 0, 0).transform;
		flee.GearRatio = Gears();
		// The @ is needed because the field's name is a C# keyword.
		flee.@object = Make("waypoint", 3.5f, 0, 1000).transform;
		// The two values equal the enemy's starting x and the traffic cars' x.
		flee.objectx = new float[] { 3.5f, 26.5f };
		flee.healthTex = Make("health", 0.5f, 0.95f, 0);
		flee.CollidingSound = Blank<AudioClip>("crash");

		string[] trafficNames = { "car", "car1", "car2" };
		// These values are matched by index: "car" gets 1, "car1" gets 3 and "car2" gets 2.
		int[] curCars = { 1, 3, 2 };
		GameObject[] traffic = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Traffic stands at x 26.5 at z 100, 150 and 200.
			traffic[i] = Box(Make(trafficNames[i], 26.5f, 0.1f, 100 + 50 * i), 2, 3, 4);
			traffic[i].tag = "computercar";
		}

		GameObject player = Car("player", 10.5f, 0.5f, 0, "policecar");
		WheelCollider[] wheels = Wheels("player", player.transform.position);
		PlayerCar_Script drive = player.AddComponent<PlayerCar_Script>();
		drive.Env = Make("Env", 0, 0, 0).transform;
		drive.Playercar = player.transform;
		drive.Enemycar = enemy.transform;
		drive.other = Make("other", 10.5f, 0, 0).transform;
		drive.FrontLeftWheel = wheels[0];
		drive.FrontRightWheel = wheels[1];
		drive.BackLeftWheel = wheels[2];
		drive.BackRightWheel = wheels[3];
		drive.GameOverMenu = Make("GameOverMenu", 0, 0, 0);
		drive.ArrestedMenu = Make("ArrestedMenu", 0, 0, 0);
		// Both menus start inactive, so Each skips them and GameObject.Find misses them until a
		// script activates them.
		drive.GameOverMenu.active = drive.ArrestedMenu.active = false;
		drive.scriptAI = flee;
		drive.GearRatio = Gears();
		drive.timetext = Label("time");
		drive.besttimetext = Label("besttime");
		drive.speedtext = Label("speed");
		drive.distancetext = Label("distance");
		drive.forward = Button("forward", 620, 20, 128, 128);
		drive.backward = Button("backward", 470, 20, 128, 128);
		drive.Break = Button("brake", 20, 20, 128, 128);
		drive.pausetexture = Button("pause", 688, 944, 64, 64);
		drive.hitsound = Blank<AudioClip>("hit");

		AntirollCar_Script antiroll = player.AddComponent<AntirollCar_Script>();
		antiroll.WheelL = wheels[0];
		antiroll.WheelR = wheels[1];
		GameRestart restart = player.AddComponent<GameRestart>();
		restart.player = player.transform;
		restart.target = enemy.transform;
		// One light starts at intensity 1.5 and the other at 0.
		Light[] lights = { Make("light1", 10, 1.5f, 0).AddComponent<Light>(), Make("light2", 11, 1.5f, 0).AddComponent<Light>() };
		lights[0].intensity = 1.5f;
		lights[1].intensity = 0;
		player.AddComponent<PoliceCarLights>().lights = lights;

		for (int i = 0; i < 3; i++)
		{
			// Every traffic car has its own TrafficControl with the same three car references.
			// Only curCar differs between them.
			TrafficControl control = traffic[i].AddComponent<TrafficControl>();
			control.car = traffic[0];
			control.car1 = traffic[1];
			control.car2 = traffic[2];
			control.Playercar = player;
			control.Enemycar = enemy;
			control.curCar = curCars[i];
			control.PlayerScript = drive;
		}
		// The player script holds the first car's controller only.
		drive.script = traffic[0].GetComponent<TrafficControl>();

		GameObject camera = Make("camera", 10.5f, 3, -10);
		// Camera.main finds the camera through this tag.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Label("label").gameObject.AddComponent<Tracking>().target = enemy.transform;
		Box(Make("obstacle", 26.5f, 1, 500), 2, 2, 2).AddComponent<Obstacles>();
	}

	static void RaceScene()
	{
		// The road spans x -10..10 with its top at y 0.
		Box(Make("straighRoad", 0, -0.5f, 0), 20, 1, 1000000).tag = "road";
		// The barrier is as wide as the road and crosses it at z 200.
		Box(Make("barrier", 0, 1, 200), 20, 2, 2);
		GameObject car = Car("car", 0, 0.5f, 0, "Player");
		WheelCollider[] wheels = Wheels("car", car.transform.position);
		PlayerCar_Script1 race = car.AddComponent<PlayerCar_Script1>();
		race.FrontLeftWheel = wheels[0];
		race.FrontRightWheel = wheels[1];
		race.RearLeftWheel = wheels[2];
		race.RearRightWheel = wheels[3];
		race.GearRatio = Gears();
		race.EngineTorque = 600;
		// With no parents, this point is a world position and does not move with the car.
		race.centerofMass = Make("centerofMass", 0, -0.3f, 0.2f);
	}
}
