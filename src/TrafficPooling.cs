using UnityEngine;

/// <summary>
/// Spreads the traffic cars, the children of this object, ahead of the player in random lanes and moves
/// each car that the player has left behind on ahead.
/// </summary>
public class TrafficPooling : MonoBehaviour {

	private static TrafficPooling _Instance;
	public static TrafficPooling Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<TrafficPooling>();
			}
			return _Instance;
		}
	}

	public Transform player;
	public float[] lanes;
	public float gap = 30f;
	private TrafficCarController[] cars;
	private float front;

	public void Initializing()
	{
		cars = GetComponentsInChildren<TrafficCarController>();
		front = player.position.z;
		foreach (TrafficCarController car in cars)
			MoveAhead(car.transform);
	}

	void Update()
	{
		if (cars == null)
			return;
		foreach (TrafficCarController car in cars)
			if (car.transform.position.z < player.position.z - gap)
				MoveAhead(car.transform);
	}

	void MoveAhead(Transform car)
	{
		front = Mathf.Max(front, player.position.z) + gap;
		car.position = new Vector3(lanes[Random.Range(0, lanes.Length)], car.position.y, front);
	}

	// Moves a car that runs into another traffic car to the free place in front of its pool's row.
	public static void RePositionObjects(GameObject car)
	{
		car.transform.parent.GetComponent<TrafficPooling>().MoveAhead(car.transform);
	}
}
