using UnityEngine;

/// <summary>
/// Lays the road pieces end to end ahead of the player and moves each piece that the player has passed
/// to the front of the row, so the highway never ends.
/// </summary>
public class RoadPooling : MonoBehaviour {

	private static RoadPooling _Instance;
	public static RoadPooling Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<RoadPooling>();
			}
			return _Instance;
		}
	}

	public Transform player;
	public Transform[] roads;
	public float length = 100f;

	public void Initializing()
	{
		for (int i = 0; i < roads.Length; i++)
			roads[i].position = new Vector3(roads[i].position.x, roads[i].position.y, player.position.z + i * length);
	}

	void Update()
	{
		if (!player)
			return;
		// A piece is centred on its position.
		foreach (Transform road in roads)
			if (road.position.z + length / 2 < player.position.z)
				road.position += Vector3.forward * (length * roads.Length);
	}
}
