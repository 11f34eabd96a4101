/// <summary>
/// The traffic on the player's side of a two-way road.
/// </summary>
public class TrafficFront : TrafficPooling {

	private static TrafficFront _Instance;
	public static new TrafficFront Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<TrafficFront>();
			}
			return _Instance;
		}
	}
}
