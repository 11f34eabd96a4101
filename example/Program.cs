// The start, in the engine's part: makes the scenes, presses the buttons that typed lines name, runs frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using static UnityEngine.Application;
using GameType = SceneVehicleSpawner.GameType;
using DayType = SceneVehicleSpawner.DayType;

public static class Program {
	public static void Main() {
		Scenes();
		LoadLevel("MainMenu");
		Frame();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "Frames")
				for (int i = int.Parse(words[1]); i > 0; i--) Frame();
			else if (words[0] == "Show") Show();
			else Press(words[0], words.Length > 1 ? words[1] : null);
		}
	}

	// As a button's OnClick, on the scene's script that has the method; then a frame runs.
	static void Press(string method, string arg) {
		foreach (MonoBehaviour b in Object.FindObjectsOfType(typeof(MonoBehaviour))) {
			var m = b.GetType().GetMethod(method);
			if (m == null) continue;
			Type p = m.GetParameters().FirstOrDefault()?.ParameterType;
			object a = p == typeof(GameObject) ? objects.Find(g => g.name == arg) : p == null ? null : Convert.ChangeType(arg, p);
			m.Invoke(b, p == null ? null : new[] { a });
			Frame();
			return;
		}
		Console.WriteLine($"No button calls {method}");
	}

	static void Show() {
		foreach (string k in "PlayerCoins PlayerVolume TrafficSide CarIndex EnvNumb ModeNumb FreeRoamPlays TotalHighwayPlays TotalArenaPlays".Split(' '))
			if (PlayerPrefs.HasKey(k)) Console.Write($"{k} {PlayerPrefs.GetInt(k)}, ");
		Console.WriteLine($"SceneIndex {PlayerPrefs.GetString("SceneIndex")}, time scale {Time.timeScale}, volume {AudioListener.volume}, quality {QualitySettings.GetQualityLevel()}, skybox {RenderSettings.skybox?.name}");
		foreach (GameObject g in objects.Where(g => g.activeInHierarchy)) {
			Light l = g.GetComponent<Light>();
			TrailRenderer t = g.GetComponent<TrailRenderer>();
			Image i = g.GetComponent<Image>();
			Text x = g.GetComponent<Text>();
			Console.WriteLine($"  {g.name} {g.transform.position}"
				+ (l ? $" light {l.intensity:0.##} {l.color}{(l.flare ? " flare" : "")}" : "")
				+ (t ? $" trail {(t.enabled ? "on" : "off")}" : "")
				+ (i ? $" sprite {i.sprite?.name}" : "") + (x ? $" text {x.text}" : ""));
		}
	}

	public static void Scenes() {
		scenes["MainMenu"] = MainMenu;
		scenes["FreeRoam"] = () => Driving(GameType.freeRoamMode, DayType.day);
		scenes["Highway"] = () => Driving(GameType.highwayMode, DayType.day);
		scenes["HighwayNight"] = () => Driving(GameType.highwayMode, DayType.night);
		scenes["Arena"] = () => Driving(GameType.arenaMode, DayType.day);
	}

	static GameObject Make(string name, Vector3 at = default, Transform parent = null, bool active = true) {
		var g = new GameObject(name) { activeSelf = active };
		g.transform.parent = parent;
		g.transform.localPosition = at;
		return g;
	}

	static Light Lamp(string name, Vector3 at, Transform car) {
		GameObject lamp = Make(name, at, car);
		lamp.AddComponent<TrailRenderer>();
		return lamp.AddComponent<Light>();
	}

	static void MainMenu() {
		MenuHandlerMainMenu m = Make("Menu").AddComponent<MenuHandlerMainMenu>();
		m.backgroundMenu = Make("Background");
		m.entranceMenu = Make("Entrance");
		m.optionsMenu = Make("Options", active: false);
		m.graphicsMenu = Make("Graphics", active: false);
		m.gameTypeMenu = Make("GameType", active: false);
		m.selectVehicleMenu = Make("SelectVehicle", active: false);
		m.parkingStagesMenu = Make("ParkingStages", active: false);
		m.getCoinsMenu = Make("GetCoins", active: false);
		m.loadingMenu = Make("Loading", active: false);
		m.coinsLabel = Make("Coins").AddComponent<Text>();
		m.soundSprite = Make("Sound").AddComponent<Image>();
		m.soundsONSprite = new Sprite { name = "SoundOn" };
		m.soundsOFFSprite = new Sprite { name = "SoundOff" };
		m.musicSource = Make("Music").AddComponent<AudioSource>();
		m.Traf = Make("TrafficButton").AddComponent<Image>();
		m.Oneway = new Sprite { name = "OneWay" };
		m.twoway = new Sprite { name = "TwoWay" };
		m.showroom = Make("Showroom", new Vector3(0, 0, 10), active: false);
		m.showroom.AddComponent<Showroom>().cars = Cars();
	}

	// The car models, CarIndex 0 to 8, kept out of the scene.
	static GameObject[] Cars() => Enumerable.Range(0, 9).Select(i => {
		GameObject car = Make("Car " + i);
		car.tag = "Player";
		car.layer = LayerMask.NameToLayer("Player");
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4);
		car.AddComponent<RCCCarControllerV2>();
		VehicleCameraConfig cam = car.AddComponent<VehicleCameraConfig>();
		cam.distance = 5 + i;
		cam.reverseCam = i % 2 == 0;
		foreach (float x in new[] { -0.7f, 0.7f }) Lamp("Head light", new Vector3(x, 0.5f, 2), car.transform).flare = new Flare();
		return car.Prefab();
	}).ToArray();

	static void Driving(GameType type, DayType day) {
		Management m = Make("Management").AddComponent<Management>();
		GameObject[] Set(string name) => Enumerable.Range(0, 4).Select(i => Make(name + " " + i)).ToArray();
		m.bamboo = Set("Bamboo");
		m.Forest = Set("Forest");
		m.Desert = Set("Desert");
		m.Snow = Set("Snow");
		m.DirectionLight = Make("Sun");
		m.DirectionLight.AddComponent<Light>().flare = new Flare();
		m.SkyBox1 = new Material { name = "SkyBox1" };
		m.Skybox2 = new Material { name = "Skybox2" };
		m.SnowParticle = Make("SnowParticle", active: false);
		m.RainParticle = Make("RainParticle", active: false);
		m.horn = Make("Horn").AddComponent<AudioSource>();
		m.Traffic1 = Make("Traffic1");
		m.Traffic2 = Make("Traffic2");
		m.Traffic3 = Make("Traffic3");
		GameObject camera = Make("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<FlareLayer>();
		bool night = day == DayType.night;
		if (type == GameType.highwayMode) {
			Pool<TrafficPooling>(m.Traffic1, new[] { -2f, 2f }, 0, night);
			Pool<TrafficFront>(m.Traffic2, new[] { 2f }, 1, night);
			Pool<TrafficOppposite>(m.Traffic3, new[] { -2f }, 2, night);
			RoadPooling road = Make("Road").AddComponent<RoadPooling>();
			road.roads = Enumerable.Range(0, 3).Select(i => Make("Road " + i, parent: road.transform).transform).ToArray();
			CoinsPooling coins = Make("Coins").AddComponent<CoinsPooling>();
			coins.lanes = new[] { -2f, 2f };
			coins.coins = Enumerable.Range(0, 5).Select(i => Make("Coin " + i, new Vector3(0, 1, 0), coins.transform).transform).ToArray();
		} else {
			camera.AddComponent<VehicleCamera>();
			Make("Platforms");
		}
		if (type == GameType.arenaMode) {
			ArenaHandler arena = Make("Arena").AddComponent<ArenaHandler>();
			arena.aiCars = new[] { Make("AI car 0").Prefab(), Make("AI car 1").Prefab() };
			arena.spawnPoints = new[] { Make("AI spawn 0", new Vector3(-20, 0.5f, 20)).transform, Make("AI spawn 1", new Vector3(20, 0.5f, 20)).transform };
		}
		SceneVehicleSpawner spawner = Make("Spawner", new Vector3(2, 0.5f, 0)).AddComponent<SceneVehicleSpawner>();
		spawner._gameType = type;
		spawner._dayType = day;
		spawner.player = Cars();
	}

	// Four traffic cars, children of the pool, parked behind the start until the pool spreads them.
	static void Pool<T>(GameObject traffic, float[] lanes, int index, bool night) where T : TrafficPooling, new() {
		traffic.AddComponent<T>().lanes = lanes;
		for (int i = 0; i < 4; i++) {
			GameObject car = Make("Traffic car", new Vector3(lanes[0], 0.5f, -100 - 10 * i - 50 * index), traffic.transform);
			car.layer = LayerMask.NameToLayer("TrafficCar");
			car.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
			car.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4);
			Collider trigger = car.AddComponent<Collider>();
			trigger.size = new Vector3(2, 1.5f, 4.4f);
			trigger.isTrigger = true;
			foreach (float z in new[] { 1.5f, -1.5f }) Make("Wheel", new Vector3(0, 0, z), car.transform).AddComponent<WheelCollider>();
			TrafficCarController c = car.AddComponent<TrafficCarController>();
			c.CoM = Make("CoM", new Vector3(0, -0.3f, 0), car.transform).transform;
			c.layer = (1 << LayerMask.NameToLayer("TrafficCar")) | (1 << LayerMask.NameToLayer("Player"));
			c.nightMode = night;
			foreach (string name in new[] { "Brake Light", "Signal Light" }) Lamp(name, new Vector3(0, 0.5f, -2), car.transform);
		}
	}
}
