using UnityEngine;

/// <summary>
/// Spreads the coins ahead of the player in random lanes and moves each coin that the player has passed
/// on to the front.
/// </summary>
public class CoinsPooling : MonoBehaviour {

	private static CoinsPooling _Instance;
	public static CoinsPooling Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<CoinsPooling>();
			}
			return _Instance;
		}
	}

	public Transform player;
	public Transform[] coins;
	public float[] lanes;
	public float gap = 20f;

	public void Initializing()
	{
		for (int i = 0; i < coins.Length; i++)
			Place(coins[i], player.position.z + (i + 1) * gap);
	}

	void Update()
	{
		if (!player)
			return;
		foreach (Transform coin in coins)
			if (coin.position.z < player.position.z)
				Place(coin, coin.position.z + coins.Length * gap);
	}

	void Place(Transform coin, float z)
	{
		coin.position = new Vector3(lanes[Random.Range(0, lanes.Length)], coin.position.y, z);
	}
}
