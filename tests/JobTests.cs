using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Heyzap;
using Xunit;
using static UnityEngine.Object;
using static UnityEngine.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	public JobTests() {
		Program.Scenes();
		Advertisement.ready = HZInterstitialAd.available = false;
	}

	static MenuHandlerMainMenu Menu() {
		LoadLevel("MainMenu");
		Frame();
		return MenuHandlerMainMenu.Instance;
	}

	static GameObject Drive(string scene, int car = 0) {
		Set("CarIndex", car);
		LoadLevel(scene);
		Frame();
		return GameObject.FindWithTag("Player");
	}

	static void Set(string key, int value) => PlayerPrefs.SetInt(key, value);
	static int Get(string key) => PlayerPrefs.GetInt(key);
	static T[] All<T>() => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

	// A one-way highway run whose player's car stands still.
	static TrafficCarController[] Traffic() {
		Set("TrafficSide", 0);
		Drive("Highway").GetComponent<Rigidbody>().velocity = default;
		return All<TrafficCarController>();
	}

	static string Output(Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		action();
		Console.SetOut(console);
		return output.ToString().Trim();
	}

	[Fact]
	public void MenuOpensWithStoredSettings() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 0;
		MenuHandlerMainMenu m = Menu();
		Assert.True(PlayerPrefs.HasKey("PlayerCoins"));
		Assert.Equal((1, m.Oneway, 1f, 50), (Get("PlayerVolume"), m.Traf.sprite, Time.timeScale, targetFrameRate));
		Set("PlayerVolume", 0);
		Set("TrafficSide", 1);
		m = Menu();
		Assert.Equal((0f, m.soundsOFFSprite, m.twoway, 1), (AudioListener.volume, m.soundSprite.sprite, m.Traf.sprite, Get("TrafficSide")));
	}

	[Fact]
	public void SoundButtonFlipsVolume() {
		Set("PlayerVolume", 0);
		MenuHandlerMainMenu m = Menu();
		m.EnableSound();
		Assert.Equal((1, 1f, m.soundsONSprite), (Get("PlayerVolume"), AudioListener.volume, m.soundSprite.sprite));
		m.EnableSound();
		Assert.Equal((0, 0f, m.soundsOFFSprite), (Get("PlayerVolume"), AudioListener.volume, m.soundSprite.sprite));
	}

	[Fact]
	public void TrafficButtonFlipsTrafficSide() {
		Set("TrafficSide", 0);
		MenuHandlerMainMenu m = Menu();
		m.Traffic();
		Assert.Equal((1, m.twoway), (Get("TrafficSide"), m.Traf.sprite));
		m.Traffic();
		Assert.Equal((0, m.Oneway), (Get("TrafficSide"), m.Traf.sprite));
	}

	[Fact]
	public void PanelsOpenOneAtATime() {
		MenuHandlerMainMenu m = Menu();
		m.EnableMenu(m.gameTypeMenu);
		Assert.Equal("Menu Background GameType Coins Sound Music TrafficButton", string.Join(" ", objects.Where(g => g.activeSelf).Select(g => g.name)));
		m.GraphicsMenu();
		m.OptionsMenu();
		Assert.Equal((true, false), (m.optionsMenu.activeSelf, m.graphicsMenu.activeSelf));
		m.GraphicsMenu();
		m.GraphicsMenu();
		m.DisableBackground();
		Assert.Equal((false, false, false), (m.optionsMenu.activeSelf, m.graphicsMenu.activeSelf, m.backgroundMenu.activeSelf));
		m.EnableBackground();
		Assert.True(m.backgroundMenu.activeSelf);
	}

	[Fact]
	public void ShowroomShowsThePickedCarInPlaceOfTheLastOne() {
		MenuHandlerMainMenu m = Menu();
		m.SelectCar(3);
		m.ShowroomMenu();
		m.ShowroomMenu();
		Assert.False(m.showroom.activeSelf);
		m.SelectCar(5);
		m.ShowroomMenu();
		Assert.Null(GameObject.Find("Car 3"));
		Assert.Equal(m.showroom.transform.position, GameObject.Find("Car 5").transform.position);
	}

	[Fact]
	public void PickedSceneStartsWithTheChoicesStored() {
		MenuHandlerMainMenu m = Menu();
		m.SelectCar(4);
		m.Environment(2);
		m.Mode(3);
		m.SelectScene("Arena");
		Assert.Equal((2, 3), (Get("EnvNumb"), Get("ModeNumb")));
		m.StartScene();
		Assert.Equal("Car 4", GameObject.FindWithTag("Player").name);
		m = Menu();
		m.SelectScene("Nowhere");
		Assert.Equal("Scene 'Nowhere' couldn't be loaded", Output(m.StartScene));
		Assert.True(MenuHandlerMainMenu.Instance == m);
	}

	[Fact]
	public void RewardedAdAddsCoinsToTheLabel() {
		Set("PlayerCoins", 200);
		MenuHandlerMainMenu m = Menu();
		m.EarnVirtualItem(false);
		m.EarnVirtualItem(true);
		Frame();
		Assert.Equal("1700", m.coinsLabel.text);
	}

	[Fact]
	public void GraphicsButtonsSetQuality() {
		MenuHandlerMainMenu m = Menu();
		m.MedGraphics();
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		m.HighGraphics();
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		m.LowGraphics();
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void ExitQuits() {
		Menu().Exit();
		Assert.True(quit);
	}

	[Fact]
	public void SceneIsSetUpByTheMenusChoices() {
		Set("TrafficSide", 1);
		Set("EnvNumb", 1);
		Set("ModeNumb", 1);
		string printed = Output(() => Drive("FreeRoam"));
		Management g = FindObjectOfType<Management>();
		Assert.Equal((false, true, true), (g.Traffic1.activeSelf, g.Traffic2.activeSelf, g.Traffic3.activeSelf));
		Assert.Equal(g.Forest, g.bamboo.Concat(g.Forest).Concat(g.Desert).Concat(g.Snow).Where(o => o.activeSelf));
		Assert.Equal((new Color(0, 0, 0), g.Skybox2), (g.DirectionLight.GetComponent<Light>().color, RenderSettings.skybox));
		Assert.Contains("EnvNumb   1", printed);
		Assert.EndsWith("Native banner Native2 removed", printed);
		Set("ModeNumb", 3);
		Drive("FreeRoam");
		Assert.True(FindObjectOfType<Management>().RainParticle.activeSelf);
	}

	[Fact]
	public void HornPlaysAndPauseShowsUnityAdFirstThenHeyzap() {
		Drive("FreeRoam");
		Management g = FindObjectOfType<Management>();
		g.Horn();
		Assert.Equal(1, g.horn.plays);
		Assert.Equal("", Output(g.pause));
		HZInterstitialAd.available = true;
		Assert.Equal("Heyzap ad shown", Output(g.pause));
		Advertisement.ready = true;
		Assert.Equal("Unity ad shown", Output(g.pause));
	}

	[Fact]
	public void PickedCarIsSpawnedAndFlaresGo() {
		Set("LensFlares", 0);
		GameObject car = Drive("FreeRoam", 6);
		Assert.Equal(("Car 6", FindObjectOfType<SceneVehicleSpawner>().transform.position), (car.name, car.transform.position));
		Assert.All(All<Light>(), l => Assert.Null(l.flare));
		Assert.False(FindObjectOfType<FlareLayer>().enabled);
	}

	[Fact]
	public void FreeRoamCameraFollowsTheCar() {
		Set("FreeRoamPlays", 2);
		GameObject car = Drive("FreeRoam", 2);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -5);
		Frame();
		Vector3 camera = FindObjectOfType<VehicleCamera>().transform.position - car.transform.position;
		Assert.Equal((7, 2), (Math.Round(camera.z, 3), Math.Round(camera.y, 3)));
		Assert.NotNull(GameObject.Find("Platforms"));
		Assert.Equal(3, Get("FreeRoamPlays"));
	}

	[Fact]
	public void Car8HidesThePlatforms() {
		Drive("FreeRoam", 8);
		Assert.Null(GameObject.Find("Platforms"));
	}

	[Fact]
	public void HighwayStartsThePoolsAroundThePushedCar() {
		Set("TotalHighwayPlays", 0);
		Set("TrafficSide", 0);
		GameObject car = Drive("Highway");
		Assert.Equal(new[] { 0f, 100f, 200f }, RoadPooling.Instance.roads.Select(r => r.position.z));
		Assert.All(CoinsPooling.Instance.coins.Concat(All<TrafficCarController>().Select(c => c.transform)), t => Assert.True(t.position.z > 0));
		Assert.True(car.GetComponent<Rigidbody>().velocity.z > 0);
		RCCCarControllerV2 controller = car.GetComponent<RCCCarControllerV2>();
		Assert.Equal((true, 15f, 1), (controller.highwayMode, controller.highspeedsteerAngle, Get("TotalHighwayPlays")));
	}

	[Fact]
	public void OtherTrafficSideStartsNoTraffic() {
		Set("TrafficSide", 2);
		Drive("Highway");
		Assert.All(All<TrafficCarController>(), c => Assert.True(c.transform.position.z < 0));
	}

	[Fact]
	public void ArenaSpawnsTheAiCarsAndTheCameraFollows() {
		Set("TotalArenaPlays", 0);
		GameObject car = Drive("Arena");
		ArenaHandler arena = FindObjectOfType<ArenaHandler>();
		Assert.Equal(arena.spawnPoints[1].position, GameObject.Find("AI car 1").transform.position);
		Assert.Equal((car, car.transform, 1), (arena.playerCar, FindObjectOfType<VehicleCamera>().playerCar, Get("TotalArenaPlays")));
	}

	[Fact]
	public void LightsFollowDayAndNight() {
		Assert.All(Traffic(), c => Assert.False(c.brakeLights[0].GetComponent<TrailRenderer>().enabled));
		Assert.All(GameObject.FindWithTag("Player").GetComponentsInChildren<Light>(), l => Assert.Equal((0f, false), (l.intensity, l.GetComponent<TrailRenderer>().enabled)));
		GameObject car = Drive("HighwayNight");
		Light[] heads = car.GetComponentsInChildren<Light>();
		Assert.All(heads, l => Assert.Equal((1f, true), (l.intensity, l.GetComponent<TrailRenderer>().enabled)));
		car.transform.position += new Vector3(0, 0, 10);
		Assert.Equal(heads.Select(l => l.transform.position), objects.Where(g => g.name == "LightShaft").Select(s => s.transform.position));
		Assert.All(All<TrafficCarController>().Select(c => c.brakeLights[0]), l => Assert.Equal((0.35f, true), (l.intensity, l.GetComponent<TrailRenderer>().enabled)));
	}

	[Fact]
	public void PassedRoadCoinsAndTrafficMoveOnAhead() {
		TrafficCarController[] cars = Traffic();
		GameObject.FindWithTag("Player").transform.position = new Vector3(2, 0.5f, 400);
		for (int i = 0; i < 5; i++) Frame();
		Assert.Equal(new[] { 400f, 500f, 600f }, RoadPooling.Instance.roads.Select(r => r.position.z).Order());
		Assert.All(CoinsPooling.Instance.coins.Concat(cars.Select(c => c.transform)), t => Assert.True(t.position.z >= 400));
	}

	[Fact]
	public void TrafficCarsDriveAndBrakeForObstaclesAndTopSpeed() {
		TrafficCarController[] cars = Traffic();
		TrafficCarController car = cars[0];
		WheelCollider wheel = car.GetComponentsInChildren<WheelCollider>()[0];
		(float, float) Torque() => (wheel.motorTorque, wheel.brakeTorque);
		Assert.Equal((car.engineTorque, 0f), Torque());
		cars[1].transform.position = car.transform.position + new Vector3(0, 0, 8);
		Frame();
		Assert.Equal((0f, car.brake), Torque());
		cars[1].transform.position += new Vector3(0, 0, 500);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Frame();
		Assert.Equal((0f, car.brake), Torque());
		car.GetComponent<Rigidbody>().velocity = default;
		for (int i = 0; i < 220; i++) Frame();
		Assert.InRange(car.maximumSpeed, 40, 60);
		Assert.NotEqual(50, car.maximumSpeed);
	}

	[Fact]
	public void HittingATrafficCarStopsItAndEndsTheRun() {
		Set("TrafficSide", 1);
		Drive("Highway");
		for (int i = 0; i < 500 && Time.timeScale > 0; i++) Frame();
		TrafficCarController hit = All<TrafficCarController>().Single(c => c.crashed);
		Assert.Equal((0f, false, RigidbodyConstraints.None), (Time.timeScale, hit.canControl, hit.GetComponent<Rigidbody>().constraints));
		Assert.All(hit.GetComponentsInChildren<WheelCollider>(), w => Assert.Equal(hit.brake, w.brakeTorque));
	}

	[Fact]
	public void StoppedTrafficCarBlinksAndDrivesAgainOnceAhead() {
		TrafficCarController car = Traffic()[0];
		car.canControl = false;
		car.transform.position = new Vector3(car.transform.position.x, 3, 10);
		float blink = 0;
		for (int i = 0; i < 30; i++, Frame()) blink = Math.Max(blink, car.signalLights[0].intensity);
		Assert.Equal((true, false), (blink > 0, car.canControl));
		car.transform.position += new Vector3(0, 0, 15);
		Frame();
		Assert.Equal((true, 0.5f), (car.canControl, car.transform.position.y));
	}

	[Fact]
	public void TrafficCarRunningIntoAnotherIsMovedAway() {
		TrafficCarController[] cars = Traffic();
		cars[1].transform.position = cars[0].transform.position + new Vector3(0, 0, 1);
		Frame();
		Assert.True(Math.Abs(cars[1].transform.position.z - cars[0].transform.position.z) > 90);
	}
}
