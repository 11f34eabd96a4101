using UnityEngine;

/// <summary>
/// Shows the car picked with SelectCar on the showroom's stand.
/// </summary>
public class Showroom : MonoBehaviour {

	private static Showroom _Instance;
	public static Showroom Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<Showroom>();
			}
			return _Instance;
		}
	}

	// The car models, in "CarIndex" order.
	public GameObject[] cars;
	private GameObject shownCar;

	public void SpawnCar()
	{
		if (shownCar)
			Destroy(shownCar);
		shownCar = Instantiate(cars[PlayerPrefs.GetInt("CarIndex")], transform.position, transform.rotation) as GameObject;
		// A child of the stand, so it hides with the showroom.
		shownCar.transform.parent = transform;
	}
}
