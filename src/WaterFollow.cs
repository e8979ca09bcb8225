/*
 * Eases its height toward 8 below the target, floored after a 0.5 offset; e.g. target y 12.3 gives
 * floor(11.8) - 8 = 3.
 */
using UnityEngine;

public class WaterFollow : MonoBehaviour {
	// The target we are following
	public Transform target;
	
	private Transform thisTransform;
	private Vector2 velocity;
	
	public float smoothTime = 0.1f;
	
	void Start(){
		thisTransform = transform;
	}
	
	void FixedUpdate () {
		
		if(target != null){
			float newY = Mathf.SmoothDamp(thisTransform.position.y, Mathf.Floor(target.position.y-0.5f)-8, ref velocity.y, smoothTime);
			thisTransform.position = new Vector3(transform.position.x, newY, transform.position.z);
		}
		
	}
}
