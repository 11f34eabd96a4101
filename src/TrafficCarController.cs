/*
 * Drives an AI traffic car. Start caches the player, wheel colliders and spawn height, collects
 * lights named "Brake Light" and "Signal Light", and re-rolls the speed cap every five seconds.
 * Each physics step keeps the car level, then sets throttle or brakes on every wheel collider from
 * a forward raycast and the speed cap. A collision with the Player-tagged object marks the car
 * crashed, frees its rigidbody constraints and ends the game through the player's PlayerHandler.
 * Signal lights blink while control is lost, until the car is more than 20 units ahead of the
 * player on z and is reset.
 */
using UnityEngine;
using System.Collections.Generic;


public class TrafficCarController : MonoBehaviour {

	//Car Control States
	public bool canControl = true;
	public float dist;
	private GameObject player;
	public float speed;

	
	//Car Stats
	public float engineTorque = 0.15f;
	public float maximumSpeed = 50f;
	/// <summary>
	/// Base value for RandomizeSpeed, so the cap wanders around the inspector value instead of
	/// drifting.
	/// </summary>
	private float defMaximumSpeed;
	public float brake = 100f;

	public Transform CoM;//Make another game object to adjust the pivot incase we flip the car over
	private Rigidbody rb;
	public LayerMask layer;//Raycast will only hit this layer
	public List<Light> brakeLights = new List<Light>();
	public List<Light> signalLights = new List<Light>();
	private WheelCollider[] wc;
	/// <summary>
	/// Height restored when a crashed car is recovered.
	/// </summary>
	private float defY;
	public bool crashed;
	public bool nightMode;
	void Start() {
		player = GameObject.FindGameObjectWithTag("Player");
		wc = GetComponentsInChildren<WheelCollider>();
		defY = transform.position.y;
		defMaximumSpeed = maximumSpeed;
		//Center Of Mass
		GetComponent<Rigidbody>().centerOfMass = CoM.localPosition;
		// First re-roll happens after five seconds, then every five seconds.
		InvokeRepeating("RandomizeSpeed", 5f, 5f);

	
		// Lights are matched by exact object name and appended, so entries assigned in the
		// inspector are kept.
		foreach (Light li in transform.GetComponentsInChildren<Light>()) {
			if(li.name == "Brake Light"){
				brakeLights.Add(li);
			}
		}
		foreach (Light li in transform.GetComponentsInChildren<Light>()) {
			if(li.name == "Signal Light"){
				signalLights.Add(li);
			}
		}

		if(nightMode){
			foreach (Light li in brakeLights) {
				li.enabled = true;
				li.intensity = 0.35f;
				li.GetComponent<TrailRenderer>().enabled = true;
			}
		}else{
			foreach (Light li in brakeLights) {
				li.GetComponent<TrailRenderer>().enabled = false;
			}		
		}
	}
	
	void FixedUpdate() {		
		// Resetting rotation each step until a crash keeps the car level and facing world forward.
		if(!crashed) gameObject.transform.rotation = Quaternion.Euler(0 ,0 , 0);//No Roll and Pitch cause its an infinite Runner
		
		SignalLights();
		// Scales velocity by 3 for comparison with maximumSpeed; for example, 15 m/s gives 45,
		// which is still under a cap of 50, so torque is applied.
		speed = GetComponent<Rigidbody>().velocity.magnitude * 3.0f;
		
		//If Car Gets Too Close Stop
		Debug.DrawRay(transform.position, transform.forward * 10, Color.white);
		RaycastHit hit;
		// An obstacle on the chosen layer within 10 units forces full braking. Otherwise the car
		// drives only while under the cap, and brakes at or above it or when control is lost.
		if (Physics.Raycast(transform.position, transform.forward, out hit,10.0f,layer) && canControl){ 
			Debug.DrawRay(transform.position, transform.forward * 10, Color.red);
			foreach (WheelCollider col in wc){
				col.motorTorque = 0;
				col.brakeTorque = brake;
			}
		}else if(canControl && speed < maximumSpeed){//Check If We Should be Driving
			foreach (WheelCollider col in wc){
				col.motorTorque = engineTorque;
				col.brakeTorque = 0;
			}
		}else{//Else STop
			foreach (WheelCollider col in wc){
				col.motorTorque = 0;
				col.brakeTorque = brake;
			}
		}

		//////////////Depoof/////////////
		dist = transform.position.z - player.transform.position.z;
		// Only cars that lost control are recovered: rotation and height are reset and brakes
		// released.
		if(dist > 20 && !canControl){
			transform.rotation=Quaternion.identity;
			transform.position = new Vector3(transform.position.x, defY, transform.position.z);
			canControl = true;
			crashed = false;
			foreach (WheelCollider col in wc){
				col.brakeTorque = 0.0f;
			}
		}
	}

	void OnTriggerStay(Collider col){
		if(col.transform.gameObject.layer == LayerMask.NameToLayer("TrafficCar")){
			// Overlapping another TrafficCar-layer collider makes TrafficPooling move this car
			// elsewhere.
			TrafficPooling.RePositionObjects(this.gameObject);
		}
	}

	void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag == "Player"){
			print("Ads  Traffic");
			canControl = false;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			crashed = true;
			foreach (WheelCollider wheelC in wc){
				wheelC.brakeTorque = brake;
			}
			GameObject.FindWithTag("Player").GetComponent<PlayerHandler>().EndGame();
		}
	}

	void SignalLights(){
		for (int i = 0; i < signalLights.Count; i ++) {
			if (!canControl && signalLights.Count >0){
				// The integer part of Time.time*2 flips parity every half second, so at 1.2 s (2)
				// the light fades toward 3 and at 1.7 s (3) toward 0.
				if  (Mathf.Approximately((int)( Time.time *2 ) % 2  , 0)){
					signalLights[i].intensity = Mathf.Lerp(signalLights[i].intensity, 3, Time.deltaTime * 10);
				}else{
					signalLights[i].intensity = Mathf.Lerp(signalLights[i].intensity, 0, Time.deltaTime * 10);
				}
			}else{
				signalLights[i].intensity = 0;
			}
		}
	}

	void RandomizeSpeed(){
		// With the default cap of 50, each re-roll picks a float between 40 and 60.
		maximumSpeed = Random.Range(defMaximumSpeed-10f,defMaximumSpeed+10f);
	}
}
