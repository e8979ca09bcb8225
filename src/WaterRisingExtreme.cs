/*
 * Rocks the water gently around z with a sine of time, and plays the splash sound the first time a
 * Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class WaterRisingExtreme : MonoBehaviour {
	public float risingSpeed = 1;
	public float timeTillStart = 5;
	public float endHeight = 10;
	public bool isRising = true;
	
	float timePassed = 0;
	ControlBasics gameControl;
	
	public AudioClip splashSound;
	
	bool isPlayerSplashed = false;

	void Start () {
	
	}

	void Update () {
		isRising = false;
	}
	
	void FixedUpdate(){
		transform.Rotate(new Vector3(0f,0f,Mathf.Sin(Time.time)/50));
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && !isPlayerSplashed){
			ControlBasics.PlaySound(splashSound);
			isPlayerSplashed = true;
		}
		
	}
	
}
