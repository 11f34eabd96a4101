using UnityEngine;

/// <summary>
/// The camera settings of one car, handed to the VehicleCamera by SceneVehicleSpawner.
/// </summary>
public class VehicleCameraConfig : MonoBehaviour {

	public float distance = 6f;
	public float height = 2f;
	public bool reverseCam;
}
