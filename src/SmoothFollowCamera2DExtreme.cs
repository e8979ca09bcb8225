/*
 * Follows the target upward only: lastY keeps the highest height reached, and the camera moves
 * only on steps when the target climbs above it.
 */
using UnityEngine;

public class SmoothFollowCamera2DExtreme : MonoBehaviour {
	public Transform target;
	public float smoothTime = 0.3f;
	
	float lastY = -1000;
	
	private Transform thisTransform;
	private Vector2 velocity;
	
	
	void Start(){
		thisTransform = transform;
	}
	
	void FixedUpdate () {
		

		if(target != null){
			if(lastY < target.position.y){
				
				lastY = target.position.y;
				
			float newZ = 0;
			
			if(Mathf.Abs(target.gameObject.rigidbody.velocity.y) > 10){
				// Fast vertical motion pulls the camera back; e.g. at 20 units/s, z aims at -20 -
				// 10 = -30. velocity.x holds the z damping state.
				newZ = Mathf.SmoothDamp(thisTransform.position.z, -20f - target.gameObject.rigidbody.velocity.y/2, ref velocity.x, 1f);
			}
			else{
				 newZ = Mathf.SmoothDamp(thisTransform.position.z, -16f , ref velocity.x, 1f);
			}
			
			
			
			Vector3 targetPos = target.position + new Vector3(0,2,0);
				
			float newY = Mathf.SmoothDamp(thisTransform.position.y, targetPos.y, ref velocity.y, smoothTime);
			thisTransform.position = new Vector3(transform.position.x, newY, newZ);
			
			}
			
		}
		
		
		
	}
}
