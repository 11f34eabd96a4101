using UnityEngine;

/// <summary>
/// Puts the AI cars at their spawn points in the arena, around the player's car.
/// </summary>
public class ArenaHandler : MonoBehaviour {

	public GameObject playerCar;
	public GameObject[] aiCars;
	public Transform[] spawnPoints;

	public void SpawnAI()
	{
		for (int i = 0; i < aiCars.Length; i++)
			Instantiate(aiCars[i], spawnPoints[i].position, spawnPoints[i].rotation);
	}
}
