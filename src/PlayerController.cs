/*
 * Drives a jumping player that bounces off platforms and walls, using fixed-step counters for
 * power-ups, slashes and a start delay. Start finds the animation and the game controller. It
 * disables the object unless characterName matches the selected item; if it matches, the camera
 * follows this object. FixedUpdate ticks the counters, then casts rays down, up and sideways to
 * handle bounces, wall jumps, block hits, the shadow marker and death in rising water. extraSpeed
 * is a shared momentum pool: kills, wall jumps and block hits add to it, it decays every step, and
 * it raises bounce height. SpawnMagnet, SpawnHammer and SpawnRocket are public entry points that
 * start power-ups.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	MeshAnimation animation3d;
	
	/// <summary>
	/// 1 while moving left, so the model turns toward 270°; 0 while moving right, so it turns
	/// toward 90°.
	/// </summary>
	int animationDirection = 0;
	

	ControlBasics controlBasics;
	
	/// <summary>
	/// Counts steps of a wall bounce: the upward kick is applied only at 0, and the bounce ends
	/// once the count passes 15.
	/// </summary>
	int bounceCounter = 0;
	
	int bounceDir= 0;
	bool isBouncing = false;
	/// <summary>
	/// Allows only one wall jump until the player lands on a platform, which clears it.
	/// </summary>
	bool hasBounced = false;
	
	public AudioClip jumpSound;
	public AudioClip slashSound;
	public AudioClip boomSound;
	public AudioClip startSound;
	public GameObject woodHammer;
	public GameObject powerHammer;
	public GameObject jumpParticle;
	public GameObject jumpParticle2;
	public Transform hammerBone;
	public GameObject magnetParticle;
	public GameObject shakeParticlePrefab;
	
	
	/// <summary>
	/// Divisor that turns extraSpeed into extra jump speed; integer division, so 300 adds 300/35 =
	/// 8 units/s.
	/// </summary>
	int speedMultiDecrease = 35;
	
	public bool hasPowerJump = false;
	
	/// <summary>
	/// Fixed steps of power jump left; hasPowerJump is re-derived from it every step.
	/// </summary>
	public int powerupJumpTimer = 0;
	
	public Rigidbody deadModelPrefab;
	
	public bool hasRocket = false;
	public int powerupRocketTimer = 0;
	public GameObject rocketPrefab;
	public Rigidbody mountedRocketDead;
	public GameObject backBone;
	public GameObject mountedRocket;
	public GameObject attakSwoosh;
	
	/// <summary>
	/// Steps left in a slash; while positive, overlapping enemies are killed and the smash
	/// animation plays.
	/// </summary>
	public int slashTimer = 0;
	
	/// <summary>
	/// Clamped to 300 each step; above 200 it decays by 2 per step, otherwise by 1.
	/// </summary>
	public int extraSpeed = 0;
	
	int magnetTimer = 0;
	
	public int hammerTimer = 0;
	
	/// <summary>
	/// Steps of floating with gravity off before play starts.
	/// </summary>
	int preReadyTimer = 120;
	
	GameObject shadowPointer;
	

	/// <summary>
	/// Matched against ControlBasics.selectedItemName in Start.
	/// </summary>
	public string characterName = "";
		

	/// <summary>
	/// Requires an object tagged gameControl that has ControlBasics, and an object named Pointer;
	/// later steps use both.
	/// </summary>
	void Start () {
		animation3d = (MeshAnimation) GetComponentInChildren(typeof(MeshAnimation));
		GameObject gameControlObject = GameObject.FindWithTag ("gameControl");
		controlBasics = (ControlBasics) gameControlObject.GetComponent(typeof(ControlBasics));
		
		shadowPointer = GameObject.Find("Pointer");
		
		attakSwoosh.active = false;

		if(ControlBasics.selectedItemName == characterName){
			Camera.mainCamera.GetComponent<SmoothFollowCamera2DExtreme>().target = gameObject.transform;
		}
		else{
		// Characters that were not selected disable themselves, so only the chosen one runs
		// FixedUpdate.
		gameObject.SetActiveRecursively(false);
		
		}
		// The power hammer starts hidden; FixedUpdate swaps it in while hammerTimer is positive.
		if(powerHammer != null){
			powerHammer.SetActiveRecursively(false);
		}

	}
	
	public void SpawnMagnet(){
		// 300 fixed steps, which is 6 seconds at the default 0.02 s fixed step.
		magnetTimer = 300;
	}
	
	public void SpawnHammer(){
		hammerTimer = 300;
	}
	
	void Die(){
		// Destroy takes effect at the end of the frame, so the code below can still use this
		// transform.
		Destroy(gameObject);
		controlBasics.gameState = ControlBasics.GAME_LOST;
		
		// Spawns a tumbling physics body where the player was.
		Rigidbody theDeadThing = (Rigidbody) Instantiate(deadModelPrefab, transform.position, transform.rotation);
		theDeadThing.transform.Rotate(new Vector3(0,180,180));
		theDeadThing.AddTorque(Vector3.up * 7);
		theDeadThing.AddForceAtPosition(-transform.forward * Random.Range(1f,2f), transform.position + transform.up * Random.Range(2,6), ForceMode.Impulse);
		theDeadThing.AddRelativeForce(new Vector3(Random.Range(-40,102), -150, 0));
		
		theDeadThing.angularVelocity = new Vector3(0,0,270);
		
		// The best score is stored per level name; a missing key reads as 0, so any positive first
		// score is saved.
		int oldScore =  PlayerPrefs.GetInt("extreme score"+Application.loadedLevelName);
		
		if(oldScore < GameController.pointEarned+GameController.pointEarnedFloors){
		PlayerPrefs.SetInt("extreme score"+Application.loadedLevelName, GameController.pointEarned+GameController.pointEarnedFloors);
		
		int thisLevel = PlayerPrefs.GetInt("current extreme level");
		OnlineScoresController.instance.ReportScore(GameController.pointEarned+GameController.pointEarnedFloors, thisLevel+"", thisLevel);

		}
		
	}
	
	public void SpawnRocket(){
		// Keeps a reference so FixedUpdate can pin the rocket to backBone, then swap it for a
		// falling copy when the 125-step counter ends.
		mountedRocket = (GameObject) Instantiate(
			rocketPrefab, transform.position, transform.rotation);
		
		powerupRocketTimer = 125;
		
	}
	
	/// <summary>
	/// Called on every physics step of overlap, so during a slash each tagged enemy touched is
	/// killed and adds 70 momentum.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(slashTimer > 0 && other.tag =="ExtremeEnemy"){
			other.GetComponent<EnemyWalking>().Die();
			extraSpeed = extraSpeed+70;
		}
		
		if(slashTimer > 0 && other.tag =="ExtremeEnemy2"){
			other.GetComponent<EnemyFlying>().Die();
			extraSpeed = extraSpeed+70;
		}
	}
	
	void OnTriggerEnter(Collider other) {
	}
	
	/// <summary>
	/// Order matters: counters tick first, then rays set the steering limits, then steering and
	/// animation use those limits.
	/// </summary>
	void FixedUpdate () {
						
		if(magnetTimer > 0){
			magnetTimer--;
			magnetParticle.active = true;
		}
		else{
			magnetParticle.active = false;
		}
		
		if(hammerTimer > 0){
			hammerTimer--;
		}
		
		// During the start delay gravity is off and the rest of the step is skipped; at zero play
		// starts with the start sound.
		if(GameController.isPreReady){
			rigidbody.useGravity = false;
			preReadyTimer--;
			
			if(preReadyTimer <= 0){
				GameController.isPreReady = false;
				rigidbody.useGravity = true;
				ControlBasics.PlaySound(startSound);
			}
			
		}
		
		if (!GameController.isPreReady) {
			// E.g. from 250 the value drops by 2 per step down to 200, then by 1 per step.
			if(extraSpeed > 0){
				extraSpeed--;
				if(extraSpeed > 200){
					extraSpeed--;
				}
			}
			
			if(extraSpeed > 300){
				extraSpeed = 300;
			}
			
			// Integer division maps 0..300 onto 0..100 percent; e.g. 200 gives 66.
			GameController.extraSpeedPercent = extraSpeed/3;
			
			if(slashTimer > 0){
				slashTimer--;
				if(!attakSwoosh.active){
					attakSwoosh.active = true;
				}
			}
			else if(attakSwoosh.active){
				attakSwoosh.active = false;
			}
			
			
			if(powerupJumpTimer > 0){
				powerupJumpTimer--;
				hasPowerJump = true;
				jumpParticle.active = true;
			}
			else{
				hasPowerJump = false;
				jumpParticle.active = false;
			}
			
			// While the rocket counter runs, vertical speed is held at 12 each step, which lifts
			// the player against gravity.
			if(powerupRocketTimer > 0){
				powerupRocketTimer--;
				hasRocket = true;
				rigidbody.velocity = new Vector3(rigidbody.velocity.y ,12, rigidbody.velocity.z );
			}
			else{
				hasRocket = false;
				
				// When the counter ends, the mounted rocket is replaced by a flung physics copy
				// and the reference is cleared, so this runs once.
				if(mountedRocket != null){
					Rigidbody theDeadThing = (Rigidbody) Instantiate(mountedRocketDead, mountedRocket.transform.position, mountedRocket.transform.rotation);
					theDeadThing.AddTorque(Vector3.up * 7);
					theDeadThing.AddForceAtPosition(-mountedRocket.transform.forward * Random.Range(1f,2f), mountedRocket.transform.position + mountedRocket.transform.up * Random.Range(2,6), ForceMode.Impulse);
					theDeadThing.AddRelativeForce(new Vector3(Random.Range(70,132), 350, 0));
					Destroy (mountedRocket);
					mountedRocket = null;
				}
				
			}
			
			if(mountedRocket != null){
				// Pinned 0.2 above backBone with its z rotation offset by -270°.
				mountedRocket.transform.position = new Vector3(backBone.transform.position.x,backBone.transform.position.y+0.2f, backBone.transform.position.z);		
				mountedRocket.transform.eulerAngles = new Vector3(backBone.transform.eulerAngles.x,backBone.transform.eulerAngles.y, backBone.transform.eulerAngles.z - 270);			
			}
			// Both hammers copy the hand bone's pose every step, whether they are shown or not.
			if(woodHammer != null){
				woodHammer.transform.position = new Vector3(hammerBone.transform.position.x, hammerBone.transform.position.y, hammerBone.transform.position.z);		
				woodHammer.transform.eulerAngles = new Vector3(hammerBone.transform.eulerAngles.x, hammerBone.transform.eulerAngles.y, hammerBone.transform.eulerAngles.z);	
			}
			
			if(powerHammer != null){
				powerHammer.transform.position = new Vector3(hammerBone.transform.position.x, hammerBone.transform.position.y, hammerBone.transform.position.z);		
				powerHammer.transform.eulerAngles = new Vector3(hammerBone.transform.eulerAngles.x, hammerBone.transform.eulerAngles.y, hammerBone.transform.eulerAngles.z);
			}
			
			// Only one hammer is shown: the power hammer while hammerTimer is positive, the wood
			// hammer otherwise; the active checks avoid toggling them again each step.
			if(hammerTimer > 0){
				
				if(powerHammer != null && !powerHammer.active){
					powerHammer.SetActiveRecursively(true);
				}
				if(woodHammer != null && woodHammer.active){
					woodHammer.SetActiveRecursively(false);
				}
				
			}
			else{
				if(powerHammer != null && powerHammer.active){
					powerHammer.SetActiveRecursively(false);
				}
				if(woodHammer != null && !woodHammer.active){
					woodHammer.SetActiveRecursively(true);
				}
			}
			
			// Both directions start allowed; the screen-edge and wall checks below clear them to
			// block steering that way.
			bool moveDirRight = true;
			bool moveDirLeft = true;
			bool touchingWall = false;
			
			// A wall bounce sets upward speed to 5 + extraSpeed/35 on its first step only and
			// lasts 16 steps.
			if(isBouncing){
				hasBounced = true;
				if(bounceCounter == 0){
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, 5+extraSpeed/speedMultiDecrease, rigidbody.velocity.z);
				}
				bounceCounter ++;
										
			}
			
			if(bounceCounter > 15){
				bounceCounter = 0;
				isBouncing = false;
			}
			

			Vector3 down = transform.TransformDirection(Vector3.down);
			Vector3 up = transform.TransformDirection(Vector3.up);
			
			RaycastHit hit;
			RaycastHit hit2;
			RaycastHit hit3;
			RaycastHit shadowHit;
			RaycastHit bonkHit;
			
			// Three 0.5-long rays (center and 0.1 to each side) detect standing on something; the
			// 5.5-long ray places the shadow marker.
			bool jumpDetect = Physics.Raycast(transform.position, down, out hit, 0.5f);
			bool jumpDetect2 = Physics.Raycast(transform.position + new Vector3(0.1f, 0 ,0), down, out hit2, 0.5f);
			bool jumpDetect3 = Physics.Raycast(transform.position - new Vector3(0.1f, 0 ,0), down, out hit3, 0.5f);
			bool shadowDetect = Physics.Raycast(transform.position - new Vector3(0.1f, 0 ,0), down, out shadowHit, 5.5f);
			if(shadowDetect){
				if(shadowHit.collider.tag == "destroBlock" || shadowHit.collider.tag == "staticPlatform"){
					shadowPointer.transform.position = shadowHit.point;
				}
				else{
					// Over anything that is not a platform, the marker is moved 100 units below
					// the hit point.
					shadowPointer.transform.position = shadowHit.point - new Vector3(0,100,0);
				}

			}
			
			// A short upward ray finds blocks the head runs into.
			bool bonkDetect = Physics.Raycast(transform.position, up, out bonkHit, 0.5f);

			
			Vector3 fwdLeft = transform.TransformDirection(Vector3.left);
			Vector3 fwdRight = transform.TransformDirection(Vector3.right);
			

			RaycastHit hitLeft;
			RaycastHit hitRight;
			
			bool wallLeftDetect = Physics.Raycast(transform.position, fwdLeft, out hitLeft, 0.5f);
			bool wallRightDetect = Physics.Raycast(transform.position, fwdRight, out hitRight, 0.5f);
			

			
			// Near the screen edges at x 3.9 and -4, steering outward is blocked.
			if(gameObject.transform.position.x >= 3.9f){
				moveDirRight = false;
			}
			
			if(gameObject.transform.position.x < -4){
				moveDirLeft = false;
			}
			
			// Touching a wall pushes the player away at 10 units/s. A click while touching it
			// starts a bounce and adds 70 momentum, but only if no wall jump has been used since
			// landing.
			if(wallLeftDetect){
				if(hitLeft.collider.tag == "wallCollider"){
					rigidbody.velocity = new Vector3(10, rigidbody.velocity.y,  rigidbody.velocity.z);
					moveDirLeft = false;
					touchingWall = true;
					if(Input.GetMouseButtonDown(0) && hasBounced == false){
						bounceDir = 0;
						isBouncing = true;
						extraSpeed= extraSpeed+70;
						rigidbody.velocity = new Vector3(10, rigidbody.velocity.y,  rigidbody.velocity.z);
						animationDirection = 0;
						ControlBasics.PlaySound(jumpSound);
						Instantiate(jumpParticle2,transform.position, transform.rotation);
					}
				}
			}
			
			if(wallRightDetect){
				if(hitRight.collider.tag == "wallCollider"){
					rigidbody.velocity = new Vector3(-10, rigidbody.velocity.y,  rigidbody.velocity.z);
					moveDirRight = false;
					touchingWall = true;
					if(Input.GetMouseButtonDown(0) && hasBounced == false){
						bounceDir = 1;
						isBouncing = true;
						extraSpeed= extraSpeed+70;
						rigidbody.velocity = new Vector3(-10, rigidbody.velocity.y,  rigidbody.velocity.z);
						animationDirection = 1;
						ControlBasics.PlaySound(jumpSound);
						Instantiate(jumpParticle2,transform.position, transform.rotation);
					}
				}
			}
			
			

			if(bonkDetect){
				if(bonkHit.collider.tag == "destroBlock"){
					// Calls the block's HitByPlayer, plays jumphit and adds 20 momentum.
					DestructableObjectExtreme DestructableObjectExtremeAction =  (DestructableObjectExtreme) bonkHit.collider.GetComponent(typeof(DestructableObjectExtreme));
					DestructableObjectExtremeAction.HitByPlayer();		
					animation3d.animation.Play("jumphit");
					extraSpeed= extraSpeed+20;
				}
			}

			if(jumpDetect || jumpDetect2 || jumpDetect3){
				
				// When several rays hit, the right ray overrides the center one and the left ray
				// overrides both, so hit3 wins.
				RaycastHit jump_hit = hit;
				
				if(jumpDetect2){
					jump_hit = hit2;
				}
				if(jumpDetect3){
					jump_hit = hit3;
				}
				
				// Bounces only while falling: platforms set upward speed to 10 (15 with power
				// jump) plus extraSpeed/35; e.g. extraSpeed 140 gives 10 + 4 = 14.
				if(rigidbody.velocity.y < 0){
					if(jump_hit.collider.tag == "destroBlock" || jump_hit.collider.tag == "staticPlatform"){
						if(hasPowerJump == true){
							rigidbody.velocity = new Vector3(rigidbody.velocity.x, 15+extraSpeed/speedMultiDecrease, rigidbody.velocity.z);
						}
						else{
							rigidbody.velocity = new Vector3(rigidbody.velocity.x, 10+extraSpeed/speedMultiDecrease, rigidbody.velocity.z);
						}
						ControlBasics.PlaySound(jumpSound);
						Instantiate(jumpParticle2,transform.position, transform.rotation);
						hasBounced = false;
					}
				}
				// Rising water is checked whether the player moves up or down.
				if(jump_hit.collider.tag == "WaterRising"){
					Die ();
				}
			}
			
			
			// A slash needs both directions free (no screen edge or wall) and no slash already
			// running; with the hammer it also spawns a shake effect 6 units in front of the
			// camera and plays a boom.
			if(moveDirLeft && moveDirRight && Input.GetMouseButtonDown(0) && slashTimer <= 0){
				slashTimer = 20;
				ControlBasics.PlaySound(slashSound);
				
				
				if(hammerTimer > 0){
					Instantiate(shakeParticlePrefab,Camera.mainCamera.transform.position+ new Vector3(0,0,6), transform.rotation);
					ControlBasics.PlaySound(boomSound);
				}
			}
			
			
			// TILT CONTROL
			float moveDir = 0;
			// The keyboard or joystick axis takes priority; otherwise device tilt on y is used,
			// inverted and tripled.
			if(Mathf.Abs(Input.GetAxis("Horizontal")) > 0.01f){
				moveDir = Input.GetAxis("Horizontal");
			}
			else if(Mathf.Abs(Input.acceleration.y) > 0.01f){
				moveDir = -Input.acceleration.y;
				moveDir *= 3;
			}
			
			
			// Drops input that would steer into a blocked side.
			if(moveDirLeft == false && moveDir < 0){
				moveDir = 0;
			}
			
			if(moveDirRight == false && moveDir > 0){
				moveDir = 0;
			}
			
			
			// Steering replaces x velocity: an input of 1 gives 10 units/s. With no input, a wall's
			// push is kept.
			if((moveDirLeft == true || moveDirRight == true) && (moveDir != 0 || !touchingWall)){
				rigidbody.velocity = new Vector3(moveDir * 10, rigidbody.velocity.y,  rigidbody.velocity.z);
			}
			
			// Facing follows the sign of x velocity; at zero the previous facing is kept.
			if(rigidbody.velocity.x < 0){
				animationDirection = 1;
			}
			
			if(rigidbody.velocity.x > 0){
				animationDirection = 0;
			}
			
			// The slash animation takes priority; otherwise jumphit is left to finish before jump
			// or edge is chosen by vertical direction.
			if(slashTimer > 0){
				animation3d.animation.Play("smash");
			}
			else if(!animation3d.animation.IsPlaying("jumphit")){
				if(rigidbody.velocity.y > 0){
					animation3d.animation.Play("jump");
				}
				else{
					animation3d.animation.Play("edge");
				}
			}
			
			
			// Turns the model at 550°/s toward 270 or 90, then clamps it to that range; at a 0.02
			// s step each turn is 11°.
			if(animation3d.transform.eulerAngles.y < 270 && animationDirection == 1){
				animation3d.transform.Rotate(new Vector3(0,550 * Time.deltaTime,0));
			}
			if(animation3d.transform.eulerAngles.y > 90 && animationDirection == 0){
				animation3d.transform.Rotate(new Vector3(0,-550 * Time.deltaTime,0));
			}
			
			
			if(animation3d.transform.eulerAngles.y < 90){
				animation3d.transform.eulerAngles = new Vector3(animation3d.transform.eulerAngles.x, 90, animation3d.transform.eulerAngles.z);
			}
			
			if(animation3d.transform.eulerAngles.y > 270){
				animation3d.transform.eulerAngles = new Vector3(animation3d.transform.eulerAngles.x, 270, animation3d.transform.eulerAngles.z);
			}
		}




	}
	
	
	
	
}
