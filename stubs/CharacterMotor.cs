// Stand-in for the engine's standard character motor, which is not part of this project: a small
// replacement with the members that ControlScript touches. Each step it moves the horizontal speed
// toward the input, falls with gravity while in the air, jumps from the ground to baseHeight,
// stops at walls and finds the ground with short rays down.
using System;
using UnityEngine;

public class CharacterMotorMovement {
	public float maxForwardSpeed = 6;
	public float maxGroundAcceleration = 30;
	public float gravity = 10;
	public float maxFallSpeed = 20;
	public Vector3 velocity;
	public Vector3 frameVelocity;
}

public class CharacterMotorJumping {
	public bool enabled = true;
	public float baseHeight = 1;
	public bool jumping = false;
}

public class CharacterMotorSliding {
	public bool enabled = true;
}

public class CharacterMotor : MonoBehaviour {
	public bool grounded = false;
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump = false;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	public CharacterMotorSliding sliding = new CharacterMotorSliding();
	
	// From the centre to the feet, and to the sides where the ground rays start.
	public float feet = 0.5f;
	public float halfWidth = 0.25f;
	
	void FixedUpdate () {
		float dt = Time.deltaTime;
		Vector3 v = movement.velocity;
		float wanted = inputMoveDirection.x * movement.maxForwardSpeed;
		float step = movement.maxGroundAcceleration * dt;
		v.x = wanted > v.x ? Math.Min(wanted, v.x + step) : Math.Max(wanted, v.x - step);
		
		if(grounded && inputJump && jumping.enabled){
			v.y = (float)Math.Sqrt(2 * movement.gravity * jumping.baseHeight);
			jumping.jumping = true;
			grounded = false;
		}
		if(!grounded){
			v.y = Math.Max(v.y - movement.gravity * dt, -movement.maxFallSpeed);
		}
		
		Vector3 move = (v + movement.frameVelocity) * dt;
		RaycastHit wall;
		if(move.x != 0 && Physics.Raycast(transform.position, new Vector3(Math.Sign(move.x), 0, 0), out wall, Math.Abs(move.x) + halfWidth) && !wall.collider.isTrigger){
			move.x = 0;
			v.x = 0;
		}
		transform.position += move;
		
		grounded = false;
		RaycastHit ground;
		for(int side = -1; side <= 1 && v.y <= 0; side += 2){
			if(Physics.Raycast(transform.position + new Vector3(side * halfWidth, 0, 0), Vector3.down, out ground, feet + 0.1f) && !ground.collider.isTrigger){
				grounded = true;
				jumping.jumping = false;
				v.y = 0;
				transform.position = new Vector3(transform.position.x, ground.point.y + feet + 0.02f, transform.position.z);
			}
		}
		movement.velocity = v;
	}
}
