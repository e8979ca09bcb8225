/*
 * Drives a side-on player character. Update reads keyboard, accelerometer, screen-half touches or
 * HUD buttons, turns them into CharacterMotor input, and picks one animation per frame from a
 * priority chain. FixedUpdate runs physics-step counters for wall bounces, rocket and hammer
 * powerups, climbing, slash lunges and the end-of-level walk-off. Update also advances a
 * 0.1-second tick for the slash, push-back, jump-powerup, landing and start-up timers. Other
 * components start effects through the public methods and counters, and raycast helpers feed
 * wall-slide, wall-bounce and edge state back into the shared fields.
 */
using UnityEngine;

public class ControlScript : MonoBehaviour {
	
	public AudioClip slashSound;
	public AudioClip hitSound;
	public AudioClip jumpSound;
	public AudioClip walkingSound;
	
	/// <summary>
	/// Facing: 0 means facing +x (positive angleX, the right-hand slash ray and a +500 throw
	/// force), 1 means facing -x. Other values match none of the branches.
	/// </summary>
	public int animationDirection=1;
	
	public GameObject hitParticle;
	public GameObject hitParticle2;
	public GameObject hitParticleLand;
	public GameObject jumpPowerupParticle;
	
	/// <summary>
	/// Flips between 0 and 1 on every Update frame while no slash runs, so the attack animation
	/// chosen depends on which value it held when slashTimer was reset.
	/// </summary>
	private int attackTypeAnim=0;
	
	/// <summary>
	/// Cleared on each jump and wall bounce; when set, the jumphit/landinghit animations are used
	/// instead of jump/landing.
	/// </summary>
	public bool alreadyCollided=false;
	public bool alreadyCollidedHammer=false;
	
	public CharacterMotor motor;
	
	private GameObject mountedHammer;
	private GameObject mountedRocket;
	public Rigidbody mountedRocketDead;
	
	private MeshAnimation animation3d;
	public Transform leftHandBone;
	public GameObject leftHandBone2;
	public GameObject iceObstacleHeld;
	public Transform backBone;
	public Transform hammerBone;
	public GameObject meatPrefab;
	public GameObject rocketPrefab;
	public GameObject hammerPrefab;
	private PlayerStats stats;
	/// <summary>
	/// The slash and push-back timers below count 0.1-second ticks from Update, not frames.
	/// Starting them at their durations means no slash or push-back is active at spawn.
	/// </summary>
	private float slashTimer=4.5F;
	private float slashDuration=4.5F;
	/// <summary>
	/// A slash hits only while slashTimer is strictly between 0.5 and 3.0, which is ticks 1 and 2
	/// after it starts.
	/// </summary>
	private float slashDurationHit=0.5F;
	/// <summary>
	/// For ticks 0 to 2, FixedUpdate also forces a small forward-and-up lunge velocity.
	/// </summary>
	private float slashDurationHitEnd=3.0F;
	public bool isSlashing=false;
	public bool isJumping=false;
	private float timePassed;
	private float pushBackDirection;
	/// <summary>
	/// A push-back lasts ticks 0 to 8 after PushBack zeroes the timer; tick 9 ends the immunity.
	/// </summary>
	private float pushBackDuration=9.0F;
	private float pushBackTimer = 9.0F;
	/// <summary>
	/// Sideways input strength used during push-back. Direction 0 moves toward -x, direction 1
	/// toward +x.
	/// </summary>
	private float pushBackPower = 0.3F;
	private ControlBasics gameControl;
	
	public bool hasRocket=false;
	public bool hasPowerHammer=false;
	/// <summary>
	/// Both powerup timers count FixedUpdate steps: 125 for the rocket and 500 for the hammer, as
	/// set by the Spawn methods.
	/// </summary>
	public int powerupRocketTimer=0;
	public int powerupHammerTimer=0;
	/// <summary>
	/// Counted down once per 0.1-second tick. Grabbing is allowed only while it is at least 1.
	/// </summary>
	public float grabbingCounter=0;
	public bool isGrabbing=false;
	
	/// <summary>
	/// Starting equal to the duration keeps the jump powerup off. Setting it below 50 doubles jump
	/// height until the tick count climbs back to 50.
	/// </summary>
	public float powerupJumpTimer = 50.0F;
	public float powerupJumpDuration = 50.0F;
	
	public GameObject thrownIceObstaclePrefab;
	public GameObject woodHammer;
	
	
	private bool hasLanded=false;
	/// <summary>
	/// Zeroed when a jump ends, so the landing animations show while it is below 3 ticks.
	/// </summary>
	private float hasLandedTimer = 10.0F;
	/// <summary>
	/// Input is ignored until 25 ticks have passed, then it is held at 25.
	/// </summary>
	private int prepareTime=0;
	
	
	private float jumpHeightBase;
	private float jumpHeight;
	/// <summary>
	/// Set to 2 by OnTriggerStay and decremented each tick, so climbing lasts up to about two ticks
	/// after leaving the trigger.
	/// </summary>
	public int climbingCouter=0;

	private float startGravity;
	/// <summary>
	/// Subtracted from the starting gravity while sliding down a wall. 10 during a slide, otherwise
	/// 0.
	/// </summary>
	private float slideAntigravity=0.0F;
	
	/// <summary>
	/// Local pose forced on the hand bone in LateUpdate while carrying, so it overrides the
	/// animated pose.
	/// </summary>
	public Vector3 pickupRotation = new Vector3(0,-70,-70);
	public Vector3 pickupPosition = new Vector3(0,0,0.5F);
    public bool autoRotate = true;
    public float maxRotationSpeed = 360;


    public ParticleEmitter wallParticle;

    bool isMeatInHand=false;
    GameObject meatInHand;


 
 
 	
    Vector3 directionVector;
    
	/// <summary>
	/// Local translation applied per physics step during the walk-off: 500 steps between counts 150
	/// and 650 move the character 50 units along local -z.
	/// </summary>
	public Vector3 endMoveVector=new Vector3(0f, 0.0f, -0.1f);
	
	float angleX;
	
	private bool isCarrying=false;
	
	Vector3 startHandPos;
	
	
	private bool lastAnimationIsWalking;
	private bool lastAnimationIsStanding;
	
	/// <summary>
	/// Counted in FixedUpdate steps. While above 0, Update forces a 2-unit upward velocity each
	/// frame.
	/// </summary>
	int bounceBackCounter=0;
	
	int walkingCounter=0;
	
	int walkAwayCounter=0;
	
	private bool isWallBouncing=false;
	private int wallBouncingCounter=0;
	/// <summary>
	/// Number of physics steps a wall bounce keeps its fixed diagonal velocity.
	/// </summary>
	public int wallBouncingTime=20;
	
	/// <summary>
	/// Cooldown in physics steps before another wall bounce may start: 20 after a ground jump, 65
	/// after a bounce.
	/// </summary>
	public int lastBounceTime;
	private int bounceDir;
	private bool isAtLeftEdge;
	private bool isAtRightEdge;
	/// <summary>
	/// Physics steps for which walking off a detected edge is blocked, reloaded to atEdgeDuration
	/// each time a new edge is found.
	/// </summary>
	private int atEdgeCounter;
	public int atEdgeDuration=30;
	
	/// <summary>
	/// Caches components and the base jump height and gravity that the powerups and slides later
	/// restore. Requires a "gameControl"-tagged object carrying ControlBasics.
	/// </summary>
	void Start () {
		wallParticle.emit=false;
		startHandPos=leftHandBone2.transform.localPosition;
		iceObstacleHeld.active=false;
		iceObstacleHeld.SetActiveRecursively(false);
		animation3d=GetComponentInChildren(typeof(MeshAnimation)) as MeshAnimation;
		motor=GetComponent(typeof(CharacterMotor)) as CharacterMotor;
		// Stored so the jump powerup can double it and later restore the exact original.
		jumpHeightBase=motor.jumping.baseHeight;
		stats=GetComponent(typeof(PlayerStats)) as PlayerStats;
		GameObject gameControlObject =GameObject.FindWithTag ("gameControl");
	  	gameControl = gameControlObject.GetComponent(typeof(ControlBasics)) as ControlBasics;
	  	// Gravity is always rebuilt as startGravity minus slideAntigravity, so this captured value
	  	// is the reference for every later reset.
	  	startGravity=motor.movement.gravity;
	  	
	  	jumpPowerupParticle.active=false;
	  	
	  	if(ControlBasics.gameplayMode==10)
	  	{
	  		motor.movement.maxGroundAcceleration=5;
	  	}
		
	}
	
	
	/// <summary>
	/// Spawns the rocket model and starts 125 physics steps of forced upward flight. FixedUpdate
	/// attaches it to the back bone and ejects it when the timer ends.
	/// </summary>
	public void SpawnRocket() {
		
		mountedRocket = (GameObject)Instantiate(rocketPrefab,transform.position,transform.rotation );
		powerupRocketTimer=125;
	}
	
	/// <summary>
	/// Spawns the powered hammer and runs it for 500 physics steps, during which FixedUpdate hides
	/// the wooden hammer and keeps the new one on the hand bone.
	/// </summary>
	public void SpawnHammer() {
		
		mountedHammer = (GameObject)Instantiate(hammerPrefab,transform.position,transform.rotation );
		powerupHammerTimer=500;
	}
    
    
    /// <summary>
    /// Runs after animation has posed the skeleton, so the hand placement here replaces the
    /// animated hand pose.
    /// </summary>
    void LateUpdate(){
    
   	
    if(isCarrying)
        {
		leftHandBone2.transform.eulerAngles=pickupRotation;
		leftHandBone2.transform.localPosition=pickupPosition;
        }
    else
    	{
		// Restores the hand's local position captured in Start. Rotation is left to the animation.
		leftHandBone2.transform.localPosition=startHandPos;
    	}
	

    }
    
    
    
    void FixedUpdate () {
        
    	
    	if(atEdgeCounter>0)
    	{
    	atEdgeCounter--;
    	}
	// Runs every step so that Update sees fresh edge flags and an edge counter before it applies
	// movement.
	DetectEdges();
    	if(lastBounceTime>0)
    	{
    	lastBounceTime--;
    	}
    	// Wall bounce: for wallBouncingCounter steps, velocity is overwritten each step. bounceDir
    	// 1 gives (-4, 4), bounceDir 0 gives (4, 4), and facing follows the push.
    	if(wallBouncingCounter>0)
    	{
    	wallBouncingCounter--;
    	isWallBouncing=true;
    	
		if(bounceDir==1){
		motor.movement.velocity=new Vector3(-4.0f,0,0);
		animationDirection=1;
		}
		if(bounceDir==0){
		motor.movement.velocity=new Vector3(4.0f,0,0);
		animationDirection=0;
		}
	
	motor.movement.velocity+=new Vector3(0,4.0f,0);
	
    	}else{
    	isWallBouncing=false;
    	}
    	
    	// The walk-off clock advances only on a won level without the sitting sequence; the
    	// thresholds later in this method and in Update read it.
    	if(gameControl.gameState==ControlBasics.GAME_WON && !gameControl.isMiddleFinished)walkAwayCounter++;
    	
    	// Keeps the held ice block's visibility in step with isCarrying, toggling only on a
    	// change.
    	if(isCarrying&& !iceObstacleHeld.active)
    	{
		iceObstacleHeld.active=true;
		iceObstacleHeld.SetActiveRecursively(true);
    	}
    	if(!isCarrying&& iceObstacleHeld.active)
    	{
		iceObstacleHeld.active=false;
		iceObstacleHeld.SetActiveRecursively(false);
    	}
    	
    	// Footstep sound: the counter must exceed 14, so one sound plays every 15 physics steps of
    	// grounded horizontal input.
    	if(angleX!=0.0F && motor.grounded)
    	{
    	walkingCounter++;
	    	if(walkingCounter>14)
	    	{
	    	ControlBasics.PlaySound(walkingSound);
	    	walkingCounter=0;
	    	}
    	}
    	
    	if(bounceBackCounter>0)
    	{
    	bounceBackCounter--;
    	}
    	
    	// The wooden hammer follows the hammer bone every step, visible or not.
    	woodHammer.transform.position=new Vector3(hammerBone.transform.position.x,hammerBone.transform.position.y,hammerBone.transform.position.z);
		woodHammer.transform.eulerAngles=new Vector3(hammerBone.transform.eulerAngles.x,hammerBone.transform.eulerAngles.y,hammerBone.transform.eulerAngles.z);

    	if(powerupHammerTimer>0)
    	{	powerupHammerTimer--;
    		hasPowerHammer=true;
    		if(woodHammer.active)
    		{
    		woodHammer.SetActiveRecursively(false);
    		}
    		// In the last 80 steps the powered hammer blinks: integer division by 4 flips parity
    		// every 4 steps. For example, timers 72 to 75 give 18 (shrunk) and 76 to 79 give 19
    		// (full size).
    		if(powerupHammerTimer<80)
    		{
			if(powerupHammerTimer/4 %2==0)
			{
			mountedHammer.transform.localScale=new Vector3(0.01F,0.01F,0.01F);
			}else{
			mountedHammer.transform.localScale=new Vector3(1.0F,1.0F,1.0F);
			}
    		}

    	}else{
    		// Once the timer is 0, the powered hammer is destroyed and the wooden one is shown
    		// again.
    		hasPowerHammer=false;
    		if(mountedHammer!=null){
			Destroy(mountedHammer) ;
			}
    		if(!woodHammer.active)
    		{
    		woodHammer.SetActiveRecursively(true);
    		}
    	}
    	
    	if(mountedHammer!=null)
    	{
		mountedHammer.transform.position=new Vector3(hammerBone.transform.position.x,hammerBone.transform.position.y,hammerBone.transform.position.z);
		mountedHammer.transform.eulerAngles=new Vector3(hammerBone.transform.eulerAngles.x,hammerBone.transform.eulerAngles.y,hammerBone.transform.eulerAngles.z);
    	}
    	
    	// Rocket flight ignores gravity and grounding. Vertical speed is fixed at 5 and horizontal
    	// speed is twice the current input; for example, angleX 0.8 gives 1.6.
    	if(powerupRocketTimer>0)
    	{	
    		powerupRocketTimer--;
    		hasRocket=true;
    		motor.grounded=false;
    		motor.movement.velocity=new Vector3(angleX*2.0f,5.0f,0);
    		motor.movement.gravity=0.0f;
    		
    	}else{
    	    	hasRocket=false;
    		// When the flight ends, a loose physics copy replaces the mounted rocket, spinning
    		// about y and pushed with random impulses. The int overloads of Random.Range exclude
    		// their upper bound.
    		motor.movement.gravity=startGravity-slideAntigravity;
    		if(mountedRocket!=null)
    		{
    		Rigidbody deadRocket=(Rigidbody)Instantiate(mountedRocketDead,mountedRocket.transform.position,mountedRocket.transform.rotation);
    		deadRocket.AddTorque(Vector3.up*7.0F);
    		deadRocket.AddForceAtPosition(-mountedRocket.transform.forward*Random.Range(1.0F,2.0F),mountedRocket.transform.position+mountedRocket.transform.up*Random.Range(2,6),ForceMode.Impulse);
    		deadRocket.AddRelativeForce(new Vector3(Random.Range(70,132),350.0F,0));
    		Destroy(mountedRocket);
    		}
    	}
    	
    	if(mountedRocket!=null)
    	{
		mountedRocket.transform.position=new Vector3(backBone.transform.position.x,backBone.transform.position.y+0.2F,backBone.transform.position.z);
		// The z offset nets to -270 degrees from the back bone's roll.
		mountedRocket.transform.eulerAngles=new Vector3(backBone.transform.eulerAngles.x,backBone.transform.eulerAngles.y,backBone.transform.eulerAngles.z-540.0F+270);
    	}
    	
    	// Climbing cancels gravity and jumping, faces the model to yaw 0 and sets vertical speed
    	// from input: +2 for the right screen half or jump, -2 for the left half or attack, 0
    	// otherwise. Horizontal velocity is kept.
    	if(climbingCouter>0)
    	{
    	motor.movement.gravity=0;
    	motor.grounded=false;
    	float climbingSpeed=0;
    	motor.jumping.jumping=false;
    	animation3d.transform.eulerAngles=new Vector3(0.0F,0.0F,0.0F);

	    	if(Input.GetMouseButton(0) )
			{    
			if(ControlBasics.controlsType==ControlBasics.ACCEL){
				
			    	if (Input.mousePosition.x > Screen.width / 2)
			    	{
			    	climbingSpeed=2;
			    	}
			    	if (Input.mousePosition.x < Screen.width / 2)
			    	{
			    	climbingSpeed=-2;
			    	}
		    	}else{
		    		
		    		if(GameHud.pressedJump)
		    		{
			    	climbingSpeed=2;
		    		}
		    		if(GameHud.pressedAttack)
		    		{
			    	climbingSpeed=-2;
		    		}
		    	}
    		}
    	
    	motor.movement.velocity=new Vector3(motor.movement.velocity.x,climbingSpeed,0);
    	
    	}else if(!hasRocket){
    	motor.movement.gravity=startGravity-slideAntigravity;
    	}
    	
    	

    	
    	// After 120 steps of walk-off, the character stops colliding with the ground, KeepZ is
    	// disabled and the model turns 10 degrees per step until its yaw reaches 340.
    	if(walkAwayCounter>120)
    	{
    	// Zeroing startGravity makes the later gravity resets keep the character weightless for
    	// the rest of the level.
    	startGravity=0.0F;
    	motor.grounded=false;
    	KeepZ positionControl = GetComponent(typeof(KeepZ)) as KeepZ;
    	positionControl.enabled=false;
    		if(animation3d.transform.eulerAngles.y<340)
    		{
    		animation3d.transform.Rotate(0.0F, 10.0F,  0.0F);
    		}
    	
    	}
    	if(walkAwayCounter>650)
    	{
    	transform.localScale=new Vector3(0.0F, 0.0F,0.0F);
    	}
    	
    	if(walkAwayCounter>150 && walkAwayCounter<650)
	    {	
	   	transform.Translate( endMoveVector );
	}
    	
    	// Slash lunge for ticks 0 to 2: facing +x gives (1, 1), facing -x gives (-1, 1),
    	// overriding any other velocity this step.
    	if(slashTimer<slashDurationHitEnd)
		{
				if(animationDirection==0)
				{
					motor.movement.velocity=new Vector3(1.0f,1.0f,0);
				}
				if(animationDirection==1)
				{
					motor.movement.velocity=new Vector3(-1.0f,1.0f,0);
				}
		}
	
    }
    
    
	/// <summary>
	/// Everything is skipped while paused or while the tutorial shows, so the tick clock and all
	/// timers freeze too.
	/// </summary>
	void Update () {
	
	if(!gameControl.isPaused && !gameControl.isTutorialShown)
	{
	// controlHero collects every reason to ignore player input this frame; each check below can
	// only clear it.
	bool controlHero=true;
	isJumping=motor.jumping.jumping;
	isSlashing=false;
	
		
	    	// The 0.1-second tick zeroes the leftover instead of subtracting it, so each tick
	    	// lasts slightly more than 0.1 seconds of frame time.
	    	timePassed+=Time.deltaTime;
	    	if(timePassed>0.1f)
	    		{
	    			timePassed=0;
	    			slashTimer++;
	    			pushBackTimer++;
	    			powerupJumpTimer++;
	    			prepareTime++;
	    			hasLandedTimer++;
	    			
	    			if(climbingCouter>0)
	    			{
	    			climbingCouter--;
	    			}
	    			if(grabbingCounter>0.0F)grabbingCounter--;
	    		}
	    		// Input is locked for the first 25 ticks, about 2.5 seconds.
	    		if(prepareTime<25)controlHero=false;else prepareTime=25;
	    		
	    		if(hasRocket)controlHero=false;
	    		if(isWallBouncing)controlHero=false;
	    		
	    		if(slashTimer<slashDuration)
	    		{
	    			// During a slash, input is locked while slashTimer is below 3.5 (ticks 0 to
	    			// 3). Tick 4 is still a slash but accepts input.
	    			if(slashTimer<slashDuration-1.0F)controlHero=false;
	    			isSlashing=true;
	    		}
	    	
	    		if(slashTimer>=slashDuration && attackTypeAnim==1)
	    		{
	    		attackTypeAnim=0;
	    		}else if(slashTimer>=slashDuration && attackTypeAnim==0)
	    		{
	    		attackTypeAnim=1;
	    		}
	    	
	    	
	    		if(pushBackTimer<pushBackDuration)
	    		{	
	    		controlHero=false;
	    		stats.isImmune=true;

	    		}
	    		// Exact float comparison works because the timer moves in whole steps of 1 from 0.
	    		// It holds for every frame of tick 9.
	    		if(pushBackTimer==pushBackDuration)
	    		{
	    		stats.isImmune=false;
	    		}
	    		
	    		if(powerupJumpTimer< powerupJumpDuration)
	    		{
	    			stats.isPoweruppedJump=true;
	    			motor.jumping.baseHeight=jumpHeightBase*2;
	    			if(!jumpPowerupParticle.active)
	    			{
	    			jumpPowerupParticle.active=true;
	    			}
	    		}
	    		// During ticks 31 to 49 of the jump powerup, the flag is turned off on even ticks
	    		// after the earlier check turned it on, so it alternates tick by tick before
	    		// ending at 50.
	    		if(powerupJumpTimer> powerupJumpDuration-20.0F && powerupJumpTimer%2==0)
	    		{
	    		stats.isPoweruppedJump=false;
	    		}
	    		
	    		if(powerupJumpTimer== powerupJumpDuration)
	    		{
	    			stats.isPoweruppedJump=false;
	    			if(jumpPowerupParticle.active)
	    			{
	    			jumpPowerupParticle.active=false;
	    			}
	    			motor.jumping.baseHeight=jumpHeightBase;
	    		}
	    	
	    	if(gameControl.gameState==ControlBasics.GAME_LOST || gameControl.gameState==ControlBasics.GAME_WON)
	    	{
	    	controlHero=false;
	    	}
	     	// Horizontal input: the keyboard axis wins when above 0.01. Otherwise the
	     	// accelerometer y is negated, multiplied by 6, zeroed inside plus or minus 0.2 and
	     	// then clamped to plus or minus 0.8. For example, y = -0.1 gives 0.6 and y = -0.02
	     	// gives 0.12, which becomes 0.
	     	angleX = 0.0F;
		if(controlHero || hasRocket)
		{
		    	if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.01F)
		    	{
		    	angleX=Input.GetAxis("Horizontal");
		    	}
		    	else if (Mathf.Abs(Input.acceleration.y) > 0.01F)
			    	{
			    	
			         angleX =-Input.acceleration.y;
			         angleX*=6;
			         
			         if(angleX<0.2f && angleX> -0.2f)
			         	{
			         	angleX=0;
			         	}
			    	}
	    	
	    	if(angleX>0.8F)
	    		{
	    		angleX=0.8F;
	    		}
	    	if(angleX<-0.8F)
	    		{
	    		angleX=-0.8F;
	    		}
	    	
	    	// orientationSwitch scales the result, flipping its sign when negative.
	    	angleX*=ControlBasics.orientationSwitch;
	    	
		    if(ControlBasics.controlsType==ControlBasics.ACCEL)
		    {
			directionVector=new Vector3(angleX,0, 0);
		     }else{
		     	// Outside accelerometer mode, the analog value is discarded and HUD left/right
		     	// give fixed -0.8 and 0.8, with right winning if both are held.
		     	angleX=0;
		     	if(GameHud.pressedLeft){
		     		angleX=-0.8F;
		     	}
		     	if(GameHud.pressedRight){
		     		angleX=0.8F;
		     	}
		     
			directionVector=new Vector3(angleX,0, 0);
		     	}
		     }
		     
		     if(controlHero)
		     {
		     
			     // Squares the input length, capped at 1, for a softer response near the centre. A
			     // length of 0.8 becomes 0.64, while 1 and above stay 1.
			     if (directionVector.sqrMagnitude > 0.01F)
		        {
		            float directionLength = directionVector.magnitude;
		            directionVector = directionVector / directionLength;
		            directionLength = Mathf.Min(1, directionLength);
		            directionLength = directionLength * directionLength;
		            directionVector = directionVector * directionLength;
		        }
		        
			    // Turns the screen-space input into world space by the camera rotation, then
			    // realigns it from the camera's backward axis onto the character's up axis.
			    directionVector =  Camera.main.transform.rotation * directionVector;
			    
        	    Quaternion refRotation =   Quaternion.FromToRotation(-Camera.main.transform.forward, transform.up);
         	    directionVector = refRotation * directionVector;
		    		// Near a detected edge, movement toward the edge side is cancelled and angleX
		    		// zeroed so the walk animation and footsteps stop. Moving the other way clears
		    		// the edge counter and lets normal movement resume next frame.
		    		if(atEdgeCounter>0 && motor.grounded)
		    		{
			    		if(isAtRightEdge && angleX >0)
			    		{
		      	    	motor.inputMoveDirection=new Vector3(0.0f, 0,0);
		         	    angleX=0;
			    		}else if(isAtLeftEdge && angleX <0)
			    		{
		      	    	motor.inputMoveDirection=new Vector3(0.0f, 0,0);
		         	    angleX=0;
			    		}else{
			    		atEdgeCounter=0;
			    		}
			    	}else{
			        motor.inputMoveDirection = directionVector;
			    	}
		        motor.inputJump=false;
		        
		        // Touch layout in accelerometer mode: the left screen half grabs, slashes or
		        // throws and the right half jumps. In HUD mode the attack and jump buttons take
		        // those roles, still gated on a mouse/touch press.
		        if(ControlBasics.controlsType==ControlBasics.ACCEL)
		        {
		        if (Input.GetMouseButton(0) && motor.grounded)
		        		{
		        		if (Input.mousePosition.x < Screen.width / 2)
			        		{
			        			if(grabbingCounter>0.0F)
			        			{
			        			isGrabbing=true;
			        			}else{
			        			isGrabbing=false;
			        			}
			        		}else{
			        			isGrabbing=false;
			        		}
		        		}else{
		        			isGrabbing=false;
		        		}
		     	   }else{
		     	   	if (Input.GetMouseButton(0) && motor.grounded && GameHud.pressedAttack)
		        			{
			        			if(grabbingCounter>0.0F)
			        			{
			        			isGrabbing=true;
			        			}else{
			        			isGrabbing=false;
			        			}
			        		}else{
		        			isGrabbing=false;
		        		}
		     	   }
		        
		        // Grabbing also ends as soon as grabbingCounter drops below 1, whatever the input.
		        if(grabbingCounter<1)
		        {
		        isGrabbing=false;
		        }
		        
        		if (Input.GetMouseButton(0) && motor.grounded && !isGrabbing)
        		{
        		if(ControlBasics.controlsType==ControlBasics.ACCEL)
			{
				if (Input.mousePosition.x > Screen.width / 2)
			    		{
			    			// A jump spawns a dust effect below the feet, clears the hit flags and
			    			// starts the 20-step wall-bounce cooldown before setting inputJump.
			    			Instantiate(hitParticleLand, new Vector3(transform.position.x,transform.position.y-0.55F,transform.position.z-0.3F),transform.rotation) ;
			    			alreadyCollidedHammer=false;
			    			alreadyCollided=false;
			    			lastBounceTime=20;
			    		    motor.inputJump=true;
			        		ControlBasics.PlaySound(jumpSound);
			    		}
			    		if (Input.mousePosition.x < Screen.width / 2 && !isCarrying)
			    		{
			    		   // The sound plays only when slashTimer is above 0, so a held press that
			    		   // resets the timer every frame plays it at most once per tick.
			    		   if(slashTimer>0){ControlBasics.PlaySound(slashSound);};
			    		    slashTimer=0;
			    		}
			}else{
				if (GameHud.pressedJump)
				{
					Instantiate(hitParticleLand, new Vector3(transform.position.x,transform.position.y-0.55F,transform.position.z-0.3F),transform.rotation) ;
					alreadyCollidedHammer=false;
					alreadyCollided=false;
					lastBounceTime=20;
					motor.inputJump=true;
					ControlBasics.PlaySound(jumpSound);
				}
				if (GameHud.pressedAttack && !isCarrying)
				{
					if(slashTimer>0){ControlBasics.PlaySound(slashSound);};
			    		    slashTimer=0;
				}
				
			}
		 		
			       
			}
		        
	        	// While carrying, an attack press throws instead of slashing. slashTimer above 0
	        	// keeps a throw from happening in the same tick as the slash that picked the
	        	// object up.
	        	if (Input.GetMouseButton(0) && motor.grounded && isCarrying)
	        		{
      		if(ControlBasics.controlsType==ControlBasics.ACCEL)
		{
			

		        		if (Input.mousePosition.x < Screen.width / 2 && slashTimer>0)
			    		{
			        	 		isCarrying=false;
			    			iceObstacleHeld.SetActiveRecursively(false);
			    			ThrowObject();
			    		}
			    }else{
				 if (GameHud.pressedAttack && slashTimer>0)
				 {
				 	isCarrying=false;
				 	iceObstacleHeld.SetActiveRecursively(false);
		    			ThrowObject();
				 }
		    	}
	        		     
	        		}
	        		
	
			
         	// An airborne jump press only tries a wall bounce; WallBounceStart decides whether one
         	// happens.
         	if (Input.GetMouseButton(0) && !motor.grounded )

        		{
        		if(ControlBasics.controlsType==ControlBasics.ACCEL)
		{
					if (Input.mousePosition.x > Screen.width / 2)
			    		{
                				WallBounceStart();
			    		}
		}else{
			if(GameHud.pressedJump)
			{
			WallBounceStart();
			}
		}
		         

        		}
        		
		    }else{
 
		        motor.inputMoveDirection = Vector3.zero;
		    
		    }
		    
		    // BounceBack's upward kick runs here each frame, keeping the current horizontal input
		    // as x velocity.
		    if(bounceBackCounter>0)
    		   {
	    		motor.movement.velocity=new Vector3( motor.inputMoveDirection.x    , 2.0f,0);

    		   }
	    	
	    	
	    	
	
			
	    // Hit detection runs every frame of the slash hit window, not just once per slash.
	    if(slashTimer>slashDurationHit && slashTimer<slashDurationHitEnd)
			{
				PerformSlashCollisionDetection();
			}
			
	    	
	    	// Push-back overrides the movement input just chosen, so the player cannot steer while
	    	// it lasts.
	    	if(pushBackTimer<pushBackDuration)
    		{
			if(pushBackDirection==0)
			{
			    motor.inputMoveDirection = new Vector3(-pushBackPower,0,0);
			    
			}
			if(pushBackDirection==1)
			{
			    motor.inputMoveDirection = new Vector3(pushBackPower,0,0);
			    
			}
		};
		
       // hasLanded is set while jumping, so the first frame with jumping cleared zeroes the
       // landing timer.
       if(!motor.jumping.jumping && hasLanded)
       {
       hasLanded=false;
       hasLandedTimer=0;
       }
       
    
		// End-of-level sequence once the level is won. The timing here is driven by
		// walkAwayCounter, which FixedUpdate advances.
		if(gameControl.gameState==ControlBasics.GAME_WON)
		{
			  
			// Sitting sequence: sit plays until eat takes over, and a meat object, if present, is
			// kept 0.4 units along the hand's local -x axis with the hand's rotation.
			if(gameControl.isMiddleFinished)
			{
				if(!animation3d.animation.IsPlaying("eat"))
				{
				animation3d.animation.Play("sit");
				}
				animation3d.animation.PlayQueued("eat");
					if (meatInHand){
						//distance to place the object in front of the hand
						float distance = 0.4F;
						//create temporary matrix to grab hand rotation
						Matrix4x4 m = Matrix4x4.TRS(Vector3.zero,leftHandBone.transform.rotation, new Vector3(1,1,1));
						//start from the hand position
						Vector3 p1 = leftHandBone.transform.position;
						//offset in the direction the hand is facing
						Vector3 dir = m.MultiplyVector(new Vector3(-1.0F,0,0)*distance);
						//update new object position
						Vector3 newObjectPosition = p1+dir;
							//rotate the object in the same direction as the hand
							meatInHand.transform.eulerAngles 
							= new Vector3(leftHandBone.transform.eulerAngles.x,
							leftHandBone.transform.eulerAngles.y,
							leftHandBone.transform.eulerAngles.z);
							//move the object to the new position		
							meatInHand.transform.position 
							= new Vector3(newObjectPosition.x,  
							newObjectPosition.y,
							newObjectPosition.z);
								
							
						
					}
		
				animation3d.transform.eulerAngles=new Vector3(0.0F,180.0F,0.0F);
			}else{
				// Walk-off sequence in step with FixedUpdate's counter: the model faces yaw 180
				// below 50 steps, plays success then stand below 150, and then plays slowwalk with
				// the wooden hammer hidden.
				if(walkAwayCounter<50)
				{
				animation3d.transform.eulerAngles=new Vector3(0.0F,180.0F,0.0F);
				}
				if(walkAwayCounter<150)
				{
				if(!animation3d.animation.IsPlaying("stand"))
					{
					animation3d.animation.Play("success");
					}
				animation3d.animation.PlayQueued("stand");
				}else
				{
				animation3d.animation.Play("slowwalk");
				woodHammer.SetActiveRecursively(false);
				}
				
			}
			// Horizontal motion is stopped every frame after winning; only vertical velocity is
			// kept.
			motor.movement.velocity=new Vector3(0,motor.movement.velocity.y,0);
		}else if(hasRocket){
		    animation3d.animation.Play("afterjumphit");

		}else if(isGrabbing){
			if(!animation3d.animation.IsPlaying("pushing"))
					{
					animation3d.animation.Play("pushstart");
					}
				animation3d.animation.PlayQueued("pushing");
			if(animationDirection==0)
			{
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,90.0F,animation3d.transform.eulerAngles.z);
			}
			if(animationDirection==1)
			{
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,270.0F,animation3d.transform.eulerAngles.z);
			}
		}else if(climbingCouter>0)
		{
			// Comparing against a zero vector's square magnitude amounts to checking for any
			// movement at all.
			if(motor.movement.velocity.sqrMagnitude>new Vector3(0, 0, 0).sqrMagnitude)
			{
			animation3d.animation.Play("climbing");
			}else{
			animation3d.animation.Play("climbstand");
			}
		}else if(slashTimer<slashDuration){
				
				if(attackTypeAnim==0)
				{
					
					
						
				    		animation3d.animation.Play("smash");

			    		
				}
				if(attackTypeAnim==1)
				{
					
					
						
				    	animation3d.animation.Play("attack2");

			    		
				}
			
			if(animationDirection==0)
			{
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,90.0F,animation3d.transform.eulerAngles.z);
			}
			if(animationDirection==1)
			{
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,270.0F,animation3d.transform.eulerAngles.z);
			}
		
		}else if(pushBackTimer<pushBackDuration){
		animation3d.animation.Play("hit");
		}else if(hasLandedTimer<3 && !alreadyCollided)
		{
		animation3d.animation.Play("landing");
		if(angleX>0)
		{
		animationDirection=0;
		}
		if(angleX<0)
		{
		animationDirection=1;
		}
			if(animation3d.transform.eulerAngles.y<270 && animationDirection==1){
			animation3d.transform.Rotate( new Vector3( 0.0F, 850.0F*Time.deltaTime, 0.0F )) ;
			}
			if(animation3d.transform.eulerAngles.y>90 && animationDirection==0){
			animation3d.transform.Rotate( new Vector3( 0.0F, -850.0F*Time.deltaTime, 0.0F ))  ;
			}
			if(animation3d.transform.eulerAngles.y<90){
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,90.0F,animation3d.transform.eulerAngles.z);
			}
			
			if(animation3d.transform.eulerAngles.y>270){
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,270.0F,animation3d.transform.eulerAngles.z);
			}
		}else{
			if(hasLandedTimer<3  && (alreadyCollided || alreadyCollidedHammer))
			{
			animation3d.animation.Play("landinghit");
			if(angleX>0)
			{
			animationDirection=0;
			}
			if(angleX<0)
			{
			animationDirection=1;
			}
			if(animation3d.transform.eulerAngles.y<270 && animationDirection==1){
			animation3d.transform.Rotate( new Vector3( 0.0F, 850.0F*Time.deltaTime, 0.0F )) ;
			}
			if(animation3d.transform.eulerAngles.y>90 && animationDirection==0){
			animation3d.transform.Rotate( new Vector3( 0.0F, -850.0F*Time.deltaTime, 0.0F )) ;
			}
			if(animation3d.transform.eulerAngles.y<90){
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,90.0F,animation3d.transform.eulerAngles.z);
			}
			if(animation3d.transform.eulerAngles.y>270){
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,270.0F,animation3d.transform.eulerAngles.z);
			}
			
			}else{
				
		
			
			
			ChangeYToScale(1.0F);
			
			// Facing updates only on nonzero input, so it is kept when the stick is released.
			if(angleX>0)
			{
			animationDirection=0;
			}
			if(angleX<0)
			{
			animationDirection=1;
			}
			
				if(motor.grounded)
				{
					if(angleX==0.0F && !motor.jumping.jumping)
					{
						if(isAtLeftEdge || isAtRightEdge)
						{
						animation3d.animation.Play("edge");
						}else if(lastAnimationIsWalking){
						animation3d.animation.CrossFade("stand");
						}else{
						animation3d.animation.Play("stand");
						}
					}
					else if(angleX!=0.0F && !motor.jumping.jumping)
					{
						if(lastAnimationIsStanding){
						animation3d.animation.CrossFade("walking");
						}else{
						animation3d.animation.Play("walking");
						}
					}
				}
				else
				{
				// Airborne and not jumping, such as after walking off a ledge, shows the edge
				// animation.
				if(!motor.jumping.jumping){
				animation3d.animation.Play("edge");
				}
				}
			
			if(animation3d.transform.eulerAngles.y<270 && animationDirection==1){
			animation3d.transform.Rotate( new Vector3( 0.0F, 850.0F*Time.deltaTime, 0.0F )) ;
			}
			if(animation3d.transform.eulerAngles.y>90 && animationDirection==0){
			animation3d.transform.Rotate( new Vector3( 0.0F, -850.0F*Time.deltaTime, 0.0F )) ;
			}
			if(animation3d.transform.eulerAngles.y<90){
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,90.0F,animation3d.transform.eulerAngles.z);
			}
			
			if(animation3d.transform.eulerAngles.y>270){
			animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,270.0F,animation3d.transform.eulerAngles.z);
			}
		}
		}
		
		
		// During a jump, a wall slide takes over. Otherwise the slide state is cleared and jump or
		// jumphit plays.
		if(motor.jumping.jumping)
		{
		hasLanded=true;
			if(WallBounceSlide())
			{
			
			}else{
				slideAntigravity=0.0F;
				wallParticle.emit=false;
				if(alreadyCollided || alreadyCollidedHammer)
				{	
					if(!animation3d.animation.IsPlaying("afterjumphit"))
					{
					animation3d.animation.Play("jumphit");
					}
					animation3d.animation.PlayQueued("afterjumphit");
					
					ChangeYToScale(0.6F);
				}else{
					animation3d.animation.Play("jump");
					ChangeYToScale(1.4F);
				}
			}
		}else{
				slideAntigravity=0.0F;
				wallParticle.emit=false;
		}
		
		// An active wall bounce forces the jump animation over whatever was chosen above.
		if(isWallBouncing)
		{
		animation3d.animation.Play("jump");
		}
	    
	    // Recorded for the next frame's choice between cross-fading and cutting to stand or
	    // walking.
	    if(animation3d.animation.IsPlaying("walking")){
	    lastAnimationIsWalking=true;
	    }else{
	    lastAnimationIsWalking=false;
	    }
	     if(animation3d.animation.IsPlaying("stand")){
	    lastAnimationIsStanding=true;
	    }else{
	    lastAnimationIsStanding=false;
	    }
	    
	    
	}
	}
	
	/// <summary>
	/// Spawns the thrown copy at the held block's pose and pushes it 500 units of force along the
	/// facing direction; other facing values add no force.
	/// </summary>
	public void ThrowObject()
	{
	GameObject newObject=(GameObject)Instantiate(thrownIceObstaclePrefab,new Vector3(  iceObstacleHeld.transform.position.x
					 ,iceObstacleHeld.transform.position.y, iceObstacleHeld.transform.position.z )
					 , iceObstacleHeld.transform.rotation );
					 
	    	if(animationDirection==0)
		{
		newObject.rigidbody.AddForce(new Vector3(500,0,0));
		}
	    	if(animationDirection==1)
		{
		newObject.rigidbody.AddForce(new Vector3(-500,0,0));
		}
	    	
	}
	
	/// <summary>
	/// Cancels all motor velocity and any running wall bounce, leaving the character airborne.
	/// </summary>
	public void StopJump()
	{
		motor.grounded=false;
		motor.movement.velocity=Vector3.zero;
		motor.movement.frameVelocity=Vector3.zero;
		wallBouncingCounter=0;
	 }
	
	/// <summary>
	/// Casts 1.1 units to each side from the character's centre but acts only on the ray matching
	/// the facing. Each recognised tag calls its component's elimination method.
	/// </summary>
	void PerformSlashCollisionDetection()
	{
		
		Vector3 forward = transform.TransformDirection(Vector3.right);
		Vector3 backward = transform.TransformDirection(Vector3.left);
		
		
		RaycastHit hitLeft;
		RaycastHit hitRight;
		bool hitRightBool=Physics.Raycast(transform.position , forward, out hitRight, 1.1f);
		bool hitLeftBool=Physics.Raycast(transform.position , backward, out hitLeft, 1.1f);
		if(animationDirection==0 && hitRightBool)
		{
	            	//check if hit AI object, and eliminate accordingly
	            	if(hitRight.collider.tag == "enemy")
        		        {                                 		        
				EnemyAI1 enemy = hitRight.collider.GetComponent(typeof(EnemyAI1)) as EnemyAI1;
	                  	enemy.Die();
				}
				if(hitRight.collider.tag == "enemy2")
	        		        {                                 		        
				EnemyAI2 enemy = hitRight.collider.GetComponent(typeof(EnemyAI2)) as EnemyAI2;
	                  	enemy.Die();
				}
				if(hitRight.collider.tag == "enemy3")
	        		        {                                 		        
				EnemyAI3 enemy = hitRight.collider.GetComponent(typeof(EnemyAI3)) as EnemyAI3;
	                  	enemy.Die();
				}
				
				if(hitRight.collider.tag == "enemy4")
	        		        {                                 		        
				EnemyAI4 enemy = hitRight.collider.GetComponent(typeof(EnemyAI4)) as EnemyAI4;
	                  	enemy.Die();
				}
				
				// Breaking a destroObstacle also makes the character carry it, which switches the
				// next attack press to a throw.
				if(hitRight.collider.tag == "destroObstacle")
	        		        {                                 		        
				DestroObstacle obstacle = hitRight.collider.GetComponent(typeof(DestroObstacle)) as DestroObstacle;
	                  	obstacle.Eliminate();
	                  	isCarrying=true;
				}
				
				//chest tests
				if(hitRight.collider.tag == "chestObject")
	        		        {                                 		        
				ChestObject chest = hitRight.collider.GetComponent(typeof(ChestObject)) as ChestObject;
	                  	chest.Die();
				}
		}
		
		
			if(animationDirection==1 && hitLeftBool)
		{
	            	//check if hit AI object, and eliminate accordingly
	            	if(hitLeft.collider.tag == "enemy")
        		        {                                 		        
				EnemyAI1 enemy = hitLeft.collider.GetComponent(typeof(EnemyAI1)) as EnemyAI1;
	                  	enemy.Die();
				}
				if(hitLeft.collider.tag == "enemy2")
	        		        {                                 		        
				EnemyAI2 enemy = hitLeft.collider.GetComponent(typeof(EnemyAI2)) as EnemyAI2;
	                  	enemy.Die();
				}
				if(hitLeft.collider.tag == "enemy3")
	        		        {                                 		        
				EnemyAI3 enemy = hitLeft.collider.GetComponent(typeof(EnemyAI3)) as EnemyAI3;
	                  	enemy.Die();
				}
				
				if(hitLeft.collider.tag == "enemy4")
	        		        {                                 		        
				EnemyAI4 enemy = hitLeft.collider.GetComponent(typeof(EnemyAI4)) as EnemyAI4;
	                  	enemy.Die();
				}
				if(hitLeft.collider.tag == "destroObstacle")
	        		        {                                 		        
				DestroObstacle obstacle = hitLeft.collider.GetComponent(typeof(DestroObstacle)) as DestroObstacle;
	                  	obstacle.Eliminate();
	                  	isCarrying=true;
				}
				//chest test
				if(hitLeft.collider.tag == "chestObject")
	        		        {                                 		        
				ChestObject chest = hitLeft.collider.GetComponent(typeof(ChestObject)) as ChestObject;
	                  	chest.Die();
				}
		}
		
	}
	
	/// <summary>
	/// Knock-back: effects and the hit sound play only when not immune, but the timer restarts and
	/// any carried object is dropped either way. In the air, the push follows the current facing
	/// instead of the given direction.
	/// </summary>
	public void PushBack(int directionToPush)
	{
	if(!stats.isImmune)
		{
		ControlBasics.PlaySound(hitSound);
		Instantiate(hitParticle, transform.position,transform.rotation) ;
		Instantiate(hitParticle2, transform.position,transform.rotation) ;
		// fixedCounter is a static on ControlBasics, zeroed on every non-immune hit.
		ControlBasics.fixedCounter=0;
		}
	pushBackTimer=0;
	isCarrying=false;
	pushBackDirection=directionToPush;
	if(!motor.grounded)
		{
			if(animationDirection==0)
			{
			pushBackDirection=0 ;
			}
			if(animationDirection==1)
			{
			pushBackDirection=1 ;
			}
		}
	}
	
	/// <summary>
	/// Starts 10 physics steps of upward kick handled in Update.
	/// </summary>
	public void BounceBack()
	{
	bounceBackCounter=10;
	}
	
	
	
	
	
		/// <summary>
		/// Wall-slide check: requires no climbing, no grounding, vertical speed below 0.2 and
		/// nothing within 1.5 units below. It succeeds only against a wallCollider within 0.5 units
		/// on the facing side.
		/// </summary>
		public bool WallBounceSlide() {
		
		
		Vector3 forward = transform.TransformDirection(Vector3.right);
		Vector3 backward = transform.TransformDirection(Vector3.left);
		Vector3 down = transform.TransformDirection(Vector3.down);
		
		
		
			
		RaycastHit hitLeft;
		RaycastHit hitRight;
		bool hitRightBool=Physics.Raycast(transform.position , forward, out hitRight, 0.5f);
		bool hitLeftBool=Physics.Raycast   (transform.position , backward, out hitLeft, 0.5f);
		bool hitDownBool=Physics.Raycast   (transform.position , down,  1.5f);
		
		
		
		if(climbingCouter <= 0 && !motor.grounded && motor.movement.velocity.y<0.2f && !hitDownBool)
		{
			if(
			(hitLeftBool && animationDirection==1 && hitLeft.transform && hitLeft.transform.tag=="wallCollider") ||
			(hitRightBool && animationDirection==0 && hitRight.transform && hitRight.transform.tag=="wallCollider")
			){
  			animation3d.animation.Play("slide");

      			// Velocity is zeroed only on the first slide frame, when the reduction was still
      			// 0; later frames keep the slower fall.
      			if(slideAntigravity==0.0F)
      			{
			motor.movement.velocity=Vector3.zero;
			}
			// FixedUpdate subtracts this from startGravity, so the slide falls more slowly than
			// normal.
			slideAntigravity=10.0F;
			wallParticle.emit=true;
			

          		return true;
			
		}
	}
	else
	{
	
		slideAntigravity=0.0F;
		wallParticle.emit=false;
         return false;
         
	}
	
		slideAntigravity=0.0F;
		wallParticle.emit=false;
         return false;
         
		}
	
		/// <summary>
		/// Edge detection runs only in gameplayMode 0. Two diagonal down-and-forward rays start 0.5
		/// below the centre; a grounded character whose facing-side ray finds nothing is at an
		/// edge.
		/// </summary>
		public void DetectEdges()
		{
		
		if(ControlBasics.gameplayMode==0){
		
		Vector3 forward = transform.TransformDirection(Vector3.right+Vector3.down);
		Vector3 backward = transform.TransformDirection(Vector3.left+Vector3.down);
		
		
		
			
		RaycastHit hitLeft;
		RaycastHit hitRight;
		Vector3 player=transform.position-new Vector3(0,0.5F,0);
		bool hitRightBool=Physics.Raycast(player , forward, out hitRight, 1);
		bool hitLeftBool=Physics.Raycast   (player , backward, out hitLeft, 1);
		
		Debug.DrawRay(player, Vector3.down+Vector3.left);

		if(motor.grounded && !hitLeftBool && animationDirection==1)
		{
			// The block timer reloads only when the edge is first detected, so it runs out even if
			// the character keeps standing there.
			if(!isAtLeftEdge)
			{
			atEdgeCounter=atEdgeDuration;
			}
			isAtLeftEdge=true;
			
		}else{
			isAtLeftEdge=false;
		}
		
		if(motor.grounded && !hitRightBool && animationDirection==0)
		{
			if(!isAtRightEdge)
			{
			atEdgeCounter=atEdgeDuration;
			}
			isAtRightEdge=true;
		}else{
			isAtRightEdge=false;
		}
		
		}
		
		}
	
	
	
		/// <summary>
		/// Starts a wall bounce from a wallCollider within 0.5 units on the facing side. It
		/// requires an expired cooldown, no climbing, no grounding, nothing within 1.0 below, no
		/// bounce in progress and vertical speed below 0.2.
		/// </summary>
		public void WallBounceStart()
		{
		
		
		
		Vector3 forward = transform.TransformDirection(Vector3.right);
		Vector3 backward = transform.TransformDirection(Vector3.left);
		Vector3 down = transform.TransformDirection(Vector3.down);
		
		
		
			
		RaycastHit hitLeft;
		RaycastHit hitRight;
		bool hitRightBool=Physics.Raycast(transform.position , forward, out hitRight, 0.5f);
		bool hitLeftBool=Physics.Raycast   (transform.position , backward, out hitLeft, 0.5f);
		bool hitDownBool=Physics.Raycast   (transform.position , down,  1.0f);
		
		
		if(lastBounceTime <=0 && climbingCouter <= 0 && !motor.grounded && !hitDownBool && wallBouncingCounter == 0)
		{
			
		
			
			if(motor.movement.velocity.y<0.2f && hitLeftBool && animationDirection==1
			&& hitLeft.transform && hitLeft.transform.tag=="wallCollider" )
			{
				// The bounce flips facing and bounceDir away from the wall, sets a 65-step
				// cooldown and snaps the model's yaw so FixedUpdate can push it off diagonally.
				alreadyCollided=false;
				lastBounceTime=65;
				wallBouncingCounter=wallBouncingTime;
				animationDirection=0;
				bounceDir=0;
				
				
				Instantiate(hitParticleLand, new Vector3(transform.position.x,transform.position.y-0.55F,transform.position.z-0.3F),transform.rotation) ;
				
				animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,90.0F,animation3d.transform.eulerAngles.z);
			}
			if(motor.movement.velocity.y<0.2f && hitRightBool && animationDirection==0
			&& hitRight.transform && hitRight.transform.tag=="wallCollider"
			)	
			{
				alreadyCollided=false;
				lastBounceTime=65;
				wallBouncingCounter=wallBouncingTime;
				bounceDir=1;
				animationDirection=1;
				
				Instantiate(hitParticleLand, new Vector3(transform.position.x,transform.position.y-0.55F,transform.position.z-0.3F),transform.rotation) ;
				
				animation3d.transform.eulerAngles=new Vector3(animation3d.transform.eulerAngles.x,270.0F,animation3d.transform.eulerAngles.z);
			}
		}

      		
	
	
	
		}
		
		
		
		
		/// <summary>
		/// Wind push: directions 0 and 1 move the position 0.04 units toward -x or +x unless a
		/// collider lies within 0.5 on that side. Direction 2 lifts 0.04 upward with gravity, fall
		/// speed and ground acceleration zeroed.
		/// </summary>
		public void PushBackWind(int directionToPush)
		{
		
		
		Vector3 forward = transform.TransformDirection(Vector3.right);
		Vector3 backward = transform.TransformDirection(Vector3.left);
		Vector3 up = transform.TransformDirection(Vector3.up);
		RaycastHit hitUp;
		bool hitUpBool=Physics.Raycast(transform.position , up, out hitUp, 0.5f);
		bool hitRightBool=Physics.Raycast(transform.position , forward, 0.5f);
		bool hitLeftBool=Physics.Raycast   (transform.position , backward, 0.5f);

		if(directionToPush==0 && !hitLeftBool)
		{
		transform.position+=new Vector3(-0.04F,0,0);
		}
		if(directionToPush==1 && !hitRightBool)
		{
		transform.position+=new Vector3(0.04F,0,0);
		}
		
		if(directionToPush==2)
		{
			motor.movement.gravity=0;
			alreadyCollided=true;
			transform.position+=new Vector3(0,0.04F,0);
			motor.jumping.jumping=true;
			motor.jumping.baseHeight=0.0F;
			motor.jumping.enabled =true;
			motor.grounded = false;
			motor.sliding.enabled = false;
			motor.movement.maxFallSpeed=0;
			motor.movement.maxGroundAcceleration=0;
		}
		
		//damage when touching a platform above
		if(hitUpBool && hitUp.collider.CompareTag("platform"))
		{
		PushBack( animationDirection);
		stats.Damage(1);
		}
		
		}
		
		/// <summary>
		/// Sets horizontal speed to 3 toward -x (direction 0) or +x (direction 1) unless blocked
		/// within 0.5 units on that side. Vertical speed is kept.
		/// </summary>
		public void PushBackPlatform(int directionToPush)
		{
		
		
		Vector3 forward = transform.TransformDirection(Vector3.right);
		Vector3 backward = transform.TransformDirection(Vector3.left);
		bool hitRightBool=Physics.Raycast(transform.position , forward, 0.5f);
		bool hitLeftBool=Physics.Raycast   (transform.position , backward, 0.5f);

		if(directionToPush==0 && !hitLeftBool)
		{
			motor.movement.velocity= new Vector3(-3.0F,motor.movement.velocity.y,0);
		}
		if(directionToPush==1 && !hitRightBool)
		{
			motor.movement.velocity= new Vector3(3.0F,motor.movement.velocity.y,0);
		}

		}
		
		private void ChangeYToScale(float scaleY)
		{
		}
		
		/// <summary>
		/// Refreshes the climbing counter every physics step inside a climbable trigger, so the
		/// per-tick decrement in Update never lets it lapse there.
		/// </summary>
		void OnTriggerStay(Collider other) {
		if(other.CompareTag("climbable"))
		{
			climbingCouter=2;
		}
    		}
}
