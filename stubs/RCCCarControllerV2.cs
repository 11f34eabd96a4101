// Stand-in for the RCC car controller asset: keeps the two settings that the spawner sets and drives nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool highwayMode;
	public float highspeedsteerAngle;
}
