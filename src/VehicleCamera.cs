using UnityEngine;

/// <summary>
/// Follows playerCar from distance behind and height above it; with reverseCam it looks from the front
/// while the car goes backwards.
/// </summary>
public class VehicleCamera : MonoBehaviour {

	public Transform playerCar;
	public float distance = 6f;
	public float height = 2f;
	public bool reverseCam;

	void LateUpdate()
	{
		if (!playerCar)
			return;
		Quaternion look = playerCar.rotation;
		Rigidbody rb = playerCar.GetComponent<Rigidbody>();
		if (reverseCam && rb && Vector3.Dot(rb.velocity, playerCar.forward) < 0)
			look = look * Quaternion.Euler(0, 180, 0);
		transform.rotation = look;
		transform.position = playerCar.position - look * Vector3.forward * distance + Vector3.up * height;
	}
}
