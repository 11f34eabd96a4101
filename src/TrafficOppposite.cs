/// <summary>
/// The traffic on the opposite side of a two-way road.
/// </summary>
public class TrafficOppposite : TrafficPooling {

	private static TrafficOppposite _Instance;
	public static new TrafficOppposite Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<TrafficOppposite>();
			}
			return _Instance;
		}
	}
}
