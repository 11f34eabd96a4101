using UnityEngine;

/// <summary>
/// Added to the player's car by SceneVehicleSpawner; ends the run when the car crashes.
/// </summary>
public class PlayerHandler : MonoBehaviour {

	public void EndGame()
	{
		// Stops the game's time; MenuHandlerMainMenu.Start sets it going again.
		Time.timeScale = 0;
	}
}
