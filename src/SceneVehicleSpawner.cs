/*
 * Spawns the player's chosen vehicle at this object's position and rotation when the scene wakes,
 * then wires it into the systems of the active game mode and applies day or night lighting. Awake
 * sets time scale and frame rate, finds the VehicleCamera, loads a light shaft prefab from
 * Resources and calls Spawn with the index stored under "CarIndex". Spawn may strip lens flares
 * scene-wide, then branches on _gameType. Free roam and arena hand the car to the camera using its
 * VehicleCameraConfig, while highway hands it to the road, coin and traffic pooling singletons.
 * Each mode increments its own play counter in PlayerPrefs. Because Spawn runs inside Awake, the
 * camera, pooling and arena objects it uses must already be present in the scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class SceneVehicleSpawner : MonoBehaviour{
	
	private static SceneVehicleSpawner _Instance;
	/// <summary>
	/// Lazily searches the scene for the first SceneVehicleSpawner and caches it; Awake never
	/// assigns _Instance, so the first access always performs the search.
	/// </summary>
	public static SceneVehicleSpawner Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<SceneVehicleSpawner>();
            }
 
            return _Instance;
        }
    }
    
	public enum GameType{
		freeRoamMode,
		highwayMode,
		arenaMode
	}

	public enum DayType{
		day,
		night
	}

	public GameType _gameType;
	public DayType _dayType;
	[HideInInspector]internal GameObject[] playerCars;
	[HideInInspector]internal VehicleCamera carCamera;
	private GameObject lightShaft;

	public GameObject[] player;
		
	void Awake() {
		// A time scale of 1.2 makes game time, physics and Time.deltaTime run 20% faster than real
		// time for every script in the scene.
		Time.timeScale = 1.2f;
		Application.targetFrameRate = 50;
		carCamera = FindObjectOfType<VehicleCamera>();
		lightShaft = Resources.Load("LightShaft", typeof(GameObject)) as GameObject;	
		// GetInt returns 0 for a missing key, so the first prefab in player is used until a car
		// has been chosen; an index past the array's end throws.
		Spawn(PlayerPrefs.GetInt("CarIndex"));
	}

	private  void Spawn(int carIndex){
		GameObject car = Instantiate(player[carIndex], transform.position, transform.rotation) as GameObject;
		TrailRenderer[] trails = car.GetComponentsInChildren<TrailRenderer>();
		Light[] allLights = car.GetComponentsInChildren<Light>();
		// Gathers every Light in the scene, not just the car's, so the flare setting applies
		// globally.
		Light[] allLightsLensFlare = FindObjectsOfType(typeof(Light)) as Light[];

		// A stored 0, which is also the default when the key is unset, turns flares off by
		// clearing each light's flare and disabling each camera's FlareLayer.
		if(PlayerPrefs.GetInt("LensFlares") == 0) {
			foreach (Light li in allLightsLensFlare) {
				li.flare = null;
			}

			Camera[] camerasLens  = FindObjectsOfType(typeof(Camera)) as Camera[];
			foreach(Camera c  in camerasLens){
				if(c.GetComponent<FlareLayer>()){
					c.GetComponent<FlareLayer>().enabled = false;
				}
			}
		}

		switch(_gameType){
		case GameType.freeRoamMode:
			car.AddComponent<PlayerHandler>();
			carCamera.playerCar = car.transform;
			carCamera.distance = car.GetComponent<VehicleCameraConfig>().distance;
			carCamera.height = car.GetComponent<VehicleCameraConfig>().height;
			carCamera.reverseCam = car.GetComponent<VehicleCameraConfig>().reverseCam;
			
			if(carIndex == 8){
				GameObject platforms = GameObject.Find("Platforms");
				if(platforms)
					platforms.SetActive(false);
			}
			int freeRoamPlays = PlayerPrefs.GetInt("FreeRoamPlays");
			freeRoamPlays++;
			PlayerPrefs.SetInt("FreeRoamPlays", freeRoamPlays);
			break;

		case GameType.highwayMode:
			RoadPooling.Instance.player = car.transform;
			CoinsPooling.Instance.player = car.transform;
			RoadPooling.Instance.Initializing();
			CoinsPooling.Instance.Initializing();
			// A TrafficSide of 0 (the default) uses single-direction pooling, 1 starts both front
			// and opposite traffic, and any other value spawns no traffic.
			if(PlayerPrefs.GetInt("TrafficSide") ==  0){
				TrafficPooling.Instance.player = car.transform;
				TrafficPooling.Instance.Initializing();
			}else if(PlayerPrefs.GetInt("TrafficSide") == 1){
				TrafficFront.Instance.player = car.transform;
				TrafficOppposite.Instance.player = car.transform;
				TrafficFront.Instance.Initializing();
				TrafficOppposite.Instance.Initializing();
			}

			// One-off forward push of 250 in acceleration mode, so the car's mass does not affect
			// the launch.
			car.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 250f, ForceMode.Acceleration);
			car.GetComponent<RCCCarControllerV2>().highwayMode = true;
			car.GetComponent<RCCCarControllerV2>().highspeedsteerAngle = 15;
			car.AddComponent<PlayerHandler>();
			int highwayPlays = PlayerPrefs.GetInt("TotalHighwayPlays");
			highwayPlays++;
			PlayerPrefs.SetInt("TotalHighwayPlays", highwayPlays);
			break;

		case GameType.arenaMode:
			ArenaHandler arenaHandler = FindObjectOfType<ArenaHandler>();
			car.AddComponent<PlayerHandler>();
			arenaHandler.playerCar = car;
			carCamera.playerCar = car.transform;
			carCamera.distance = car.GetComponent<VehicleCameraConfig>().distance;
			carCamera.height = car.GetComponent<VehicleCameraConfig>().height;
			carCamera.reverseCam = car.GetComponent<VehicleCameraConfig>().reverseCam;
			arenaHandler.SpawnAI();
			int totalArenaPlays = PlayerPrefs.GetInt("TotalArenaPlays");
			totalArenaPlays++;
			PlayerPrefs.SetInt("TotalArenaPlays", totalArenaPlays);
			break;
		}

		// The trails and lights were collected from the car before the mode switch; only lights
		// whose object is named "Head light" change intensity.
		switch(_dayType){
		case DayType.day:
			if(trails.Length > 0){
				foreach(TrailRenderer tr in trails){
					tr.enabled = false;
				}
			}
			if(allLights.Length > 0){
				foreach(Light li in allLights){
					if(li.transform.name == "Head light"){
						li.intensity = 0;
					}
				}
			}
			break;
		
		case DayType.night:
			// DontRequireReceiver prevents an error when no component on the car handles
			// EnableNightMode.
			car.SendMessage("EnableNightMode", SendMessageOptions.DontRequireReceiver);
			if(trails.Length > 0){
				foreach(TrailRenderer tr in trails){
					tr.enabled = true;
				}
			}
			if(allLights.Length > 0){
				foreach(Light li in allLights){
					if(li.transform.name == "Head light"){
						li.intensity = 1;
					}
				}
			}
			// Each head light gets its own light shaft instance, parented to it so the shaft
			// follows the lamp.
			foreach (Light li in allLights) {
				if(li.name == "Head light"){
					GameObject ls = Instantiate(lightShaft, li.transform.position, li.transform.rotation) as GameObject;
					ls.transform.parent = li.transform;
				}
			}
			break;
		}
	}
}
