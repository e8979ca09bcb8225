/*
 * Pushes a Player-tagged body inside the trigger left or right with 145 force, or upward with 20
 * while its upward speed is below 14.
 */
using UnityEngine;

public class WindZoneExtreme : MonoBehaviour {
	public enum Directions {
		Left,
		Right,
		Up,
	}
	
	public Directions direction = 0;
	
	void Start () {
		
		if(direction == Directions.Up){
			// Up zones get a random x at start; with integer arguments the result is a whole
			// number from -4 to 3.
			transform.position = new Vector3(Random.Range(-4,4), transform.position.y ,transform.position.z);	
		}
		
	}

	void Update () {
	
	}
	
	void OnTriggerStay(Collider other) {
		if(other.tag == "Player"){
			if(direction == Directions.Left){
				other.rigidbody.AddForce (new Vector3(-145,0,0));
			}
			if(direction == Directions.Right){
				other.rigidbody.AddForce (new Vector3(145,0,0));
			}
			if(direction == Directions.Up){
				if(other.rigidbody.velocity.y < 14){
					other.rigidbody.AddForce (new Vector3(0,20,0));
				}
			}
		}
		
	}
	
	
	
}
