/*
 * Runs the in-game HUD: every frame it reads the player's stats and the game controller's state,
 * then shows lives, points, the achievement banner, the get-ready text, the pause menu with its
 * settings toggles, and the end-of-level screens. Start must find the controller object tagged
 * gameControl and a PlayerStats instance, because both update methods read them without further
 * checks. Update turns touches and clicks into the static pad flags, advances the shared timers in
 * 0.1-second ticks and switches panels on or off. FixedUpdate reads those timers to slide the
 * banners and blink the lives icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameHud : MonoBehaviour
{

	/// <summary>
	/// Positions for the progress selector on the win screen, indexed by
	/// ControlBasics.currentLevelNumber, so the list needs an entry for every level number that can
	/// finish.
	/// </summary>
	public List<Vector3> coordsLocksList = new List<Vector3> ();
        	
	
	/// <summary>
	/// Distance the settings icons slide per frame; it is multiplied by fixedDeltaTime*50, which
	/// equals 1 at a fixed step of 0.02.
	/// </summary>
	public float 	moveSpeed						= 0.007f;
	public AudioClip 	audioClick;
	public AudioClip 	pickupSound;
	public AudioClip 	countSound; 
	public AudioClip 	crashSound; 
	
	public GUITexture	progressImage;
	public GUITexture	progressSelectorImage;
	public Vector3		positionMargin;
	
	public GUITexture	powerupJumpImage;
	public GUITexture 	achievementsImage; 
	/// <summary>
	/// Counts 0.1-second ticks in Update; the banner shows while this is below achievementDuration,
	/// so with both defaults at 40 nothing shows until something lowers this value.
	/// </summary>
	public float 		achievementTimer		= 40;
	public int 		achievementDuration	= 40;
	public string 		achivementName		= string.Empty;
	
	public GUITexture 	pausedBgImage;
	public GUITexture 	endBgImage;
	public GUITexture	pausedButtonImage;
	public GUITexture	emptyStarImage;
	public GUITexture	silverStarImage;
	public GUITexture	middleStarImage;
	public GUITexture	goldStarImage;
	public GUITexture	buttonResume;
	public GUITexture 	buttonReload;
	public GUITexture 	buttonExit;
	
	public GUITexture 	buttonPadLeft;
	public GUITexture 	buttonPadRight;
	public GUITexture 	buttonPadJump;
	public GUITexture 	buttonPadAttack;
	
	public GUITexture 	lifesImages;
	public Texture 		lifeDead;
	public Texture 		life0;
	public Texture 		life1;
	public Texture 		life2;
	public Texture 		life3;
	
	public GUITexture 	soundOnImage;
	public GUITexture 	soundOffImage;
	public GUITexture 	musicOnImage;
	public GUITexture 	musicOffImage;
	public GUITexture 	vibOnImage;
	public GUITexture 	vibOffImage;
	public GUITexture 	gearOnImage;
	public GUITexture 	gearOffImage;

	private bool	isSettingsVisible;
	public GUIText 	lifesText;
	public GUIText 	finalScoreText;
	public GUIText 	pointsText;
	public GUIText 	achievementText;
	
	public GUIText 	getReadyText;
	public GUIText 	extraScoreLivesText;
	public GUIText 	extraScoreModeText;
	
	public GUIText	scoreEnemiesText;
	public GUIText	scoreBlocksText;
	public GUIText	scorePickupsText;

	public GameObject endLevelParticlePrefab;
	public GameObject endLevelParticleIcePrefab;

	/// <summary>
	/// Ticks, at 0.1 s each, to wait after the game is lost before the game-over panel appears,
	/// about 1.5 s by default.
	/// </summary>
	private int 	gameOverCounter			= 15;
		
	private PlayerStats playerInfo;
	private ControlBasics gameControl;
	
	/// <summary>
	/// Value the win screen has counted up to so far; it climbs toward playerInfo.finalPoints a
	/// step per frame.
	/// </summary>
	private int 	finalPointsToShow 		= 0;
	private float 	timePassed				= 0;
	private int 	goldScore 				= 0;	
	private string 	currentLevelName		= string.Empty;
	private int 	getReadyTimer			= 0;
		
	private bool 	wasGoldStarParticleInstanced;
	private bool 	wasIceStarParticleInstanced;
	/// <summary>
	/// While above zero, frames left in the lives-icon blink that plays after a change in lives.
	/// </summary>
	private int 	lifeChangeCounter		= 0;
	/// <summary>
	/// Lives seen on the last fixed step; a difference from playerInfo.lives starts the blink.
	/// </summary>
	private int 	lastLifeCount			= 2;
	private int 	lifeTypeShow			= 0;
	private bool 	lifesIncrease			=false;
		
	
	/// <summary>
	/// Pad state for the current frame, cleared and set again at the start of each Update and read
	/// through these statics.
	/// </summary>
	public static bool pressedLeft = false;
	public static bool pressedRight = false;
	public static bool pressedJump	=	false;
	public static bool pressedAttack = false;
	
	//================================================================================
	void Start()
	{
		
		// FindWithTag returns null when no object carries the tag, so the GetComponent call after
		// it needs an object tagged gameControl in the scene.
		var controlerObject = GameObject.FindWithTag ("gameControl");
		gameControl = (ControlBasics)controlerObject.GetComponent(typeof(ControlBasics));

		playerInfo = (PlayerStats)FindObjectOfType(typeof(PlayerStats));
		// A missing PlayerStats is only logged here, but FixedUpdate and Update read playerInfo
		// every frame.
		if(!playerInfo)
			Debug.Log("No link to player's state manager.");

		goldScore = LevelsController.GetLevelGoldScore(Application.loadedLevelName);
		currentLevelName = LevelsController.GetLevelName(Application.loadedLevelName);
		getReadyText.text = currentLevelName + " Get ready";
		
		extraScoreLivesText.enabled = false;
		extraScoreModeText.enabled = false;
		
		progressImage.enabled = false;
		progressSelectorImage.enabled = false;
		
		// In accelerometer mode the pad buttons are hidden, and since Update tests enabled before
		// HitTest, none of the pressed flags can become true.
		if(ControlBasics.controlsType==ControlBasics.ACCEL)
		{
			buttonPadLeft.enabled = false;
			buttonPadRight.enabled = false;
			buttonPadJump.enabled = false;
			buttonPadAttack.enabled = false;
		}
	}
	

	
	//================================================================================
	void OnApplicationPause()
	{
		// This can run before Start has assigned gameControl, so the controller is looked up here
		// as well before the game is marked paused.
		if(gameControl == null)
		{
			var controlerObject = GameObject.FindWithTag ("gameControl");
			gameControl = (ControlBasics)controlerObject.GetComponent(typeof(ControlBasics));
		}
		gameControl.isPaused = true;
	}
	
	//================================================================================================
	void FixedUpdate()
	{

		// Moves the get-ready text 0.03 per fixed step until x reaches 0.5, then pins it there so
		// the last step cannot overshoot.
		if(getReadyText.transform.position.x < 0.5f)
			getReadyText.transform.Translate(new Vector3(0.03f,0,0));
		else
			getReadyText.transform.position = new Vector3(0.5f,getReadyText.transform.position.y,getReadyText.transform.position.z);
		
		// getReadyTimer counts 0.1-second ticks, so the text switches to GO! after about 2.5 s.
		if(getReadyTimer == 25)
		{
			getReadyText.text = "GO!";
			getReadyText.transform.localScale = new Vector3(0.25f,0.38f,1);
		}
		// Clamping at 45 hides the text and keeps the timer from ever matching 25 again.
		if(getReadyTimer > 45)
		{
			getReadyText.enabled = false;
			getReadyTimer = 45;
		}
		
		
		// Any change in lives restarts the blink: 80 steps, with lifeTypeShow starting at 10 and
		// losing one every 8 steps.
		if(lastLifeCount != playerInfo.lives )
		{
			lifeChangeCounter = 80;
			lifeTypeShow = 10;
			if(lastLifeCount > playerInfo.lives)
				lifesIncrease = false;
			else
				lifesIncrease = true;
		}
		if(lifeChangeCounter > 0)
		{
			lifeChangeCounter--;
			
			// Trace: the counter goes 79, 78 and so on, and at 72 lifeTypeShow falls to 9, at 64
			// to 8, and down to 0 at step 0, so each value lasts 8 steps.
			if(lifeChangeCounter%8==0)
				lifeTypeShow--;
		}
		
		
		// achievement
		if(achievementTimer < 10)
		{
			// Below 10 ticks the banner slides down 0.01 per step, and from tick 30 until the
			// duration ends it slides back up; the clamps below keep it between -5.08 and -4.91.
			if(achievementsImage.transform.localPosition.y > -5.08f)
				achievementsImage.transform.Translate(new Vector3(0,-0.01f,0));
		}		
		if(achievementTimer > 30 && achievementTimer < achievementDuration)
		{
			if(achievementsImage.transform.localPosition.y < -4.91f)
				achievementsImage.transform.Translate(new Vector3(0,0.01f,0));
		}
		
		if(achievementsImage.transform.localPosition.y > -4.91f)
			achievementsImage.transform.localPosition = new Vector3(achievementsImage.transform.localPosition.x,-4.91f,achievementsImage.transform.localPosition.z);
									
		if(achievementsImage.transform.localPosition.y < -5.08f)
			achievementsImage.transform.localPosition = new Vector3(achievementsImage.transform.localPosition.x,-5.08f,achievementsImage.transform.localPosition.z);
													
		// The text follows the same motion as the image, 0.01 lower at each limit, so it keeps its
		// offset over the image.
		if(achievementTimer < 10)
		{
			if(achievementText.transform.localPosition.y > -5.09f)
				achievementText.transform.Translate(new Vector3(0,-0.01f,0));
		}		
		if(achievementTimer > 30 && achievementTimer < achievementDuration)
		{
			if(achievementText.transform.localPosition.y < -4.92f)
				achievementText.transform.Translate(new Vector3(0,0.01f,0));
		}
		
		if(achievementText.transform.localPosition.y > -4.92f)
			achievementText.transform.localPosition = new Vector3(achievementText.transform.localPosition.x,-4.92f,achievementText.transform.localPosition.z);
									
		if(achievementText.transform.localPosition.y < -5.09f)
			achievementText.transform.localPosition = new Vector3(achievementText.transform.localPosition.x,-5.09f,achievementText.transform.localPosition.z);
		
		// Only values from -1 to 3 change the icon; any other count leaves the last texture in
		// place.
		if(playerInfo.lives == -1)
			lifesImages.texture = lifeDead;
		else if(playerInfo.lives == 0)
			lifesImages.texture = life0;
		else if(playerInfo.lives == 1)
			lifesImages.texture = life1;
		else if(playerInfo.lives == 2)
			lifesImages.texture = life2;
		else if(playerInfo.lives == 3)
			lifesImages.texture = life3;
		
		
		// On even blink phases the icon for the previous count is drawn over the current one, so
		// it alternates every 8 steps. After a loss from 2 to 1, for example, it flips between
		// life2 and life1.
		if(lifeTypeShow > 0 && lifeTypeShow%2==0)
		{
			if(lifesIncrease)
			{
				if(playerInfo.lives == 1)
					lifesImages.texture = life0;
				else if(playerInfo.lives == 2)
					lifesImages.texture = life1;
				else if(playerInfo.lives == 3)
					lifesImages.texture = life2;
			}
			else
			{
				if(playerInfo.lives == -1)
					lifesImages.texture = life0;
				else if(playerInfo.lives == 0)
					lifesImages.texture = life1;
				else if(playerInfo.lives == 1)
					lifesImages.texture = life2;
				else if(playerInfo.lives == 2)
					lifesImages.texture = life3;
			}
		}
		
		// Stored after the blink check, so a change is seen on exactly one fixed step.
		lastLifeCount = playerInfo.lives;
		
		
	}
	
	//================================================================================
	void Update()
	{

		pressedLeft 	= false;
		pressedRight 	= false;
		pressedJump		= false;
		pressedAttack	= false;
		
		
		// GAMEPAD CONTROLS ------------------------------------------------------------
		foreach (Touch touch in Input.touches) 
		{
    			// A touch only counts while ControlBasics.touchingScreen is set and the button is
    			// shown; several touches may set several flags in one frame.
    			if(ControlBasics.touchingScreen && buttonPadLeft.enabled && buttonPadLeft.HitTest(touch.position) )
              		pressedLeft = true;
    			if(ControlBasics.touchingScreen && buttonPadRight.enabled && buttonPadRight.HitTest(touch.position) )
              		pressedRight = true;		
    			if(ControlBasics.touchingScreen && buttonPadJump.enabled && buttonPadJump.HitTest(touch.position) )
              		pressedJump = true;
    			if(ControlBasics.touchingScreen && buttonPadAttack.enabled && buttonPadAttack.HitTest(touch.position) )
              		pressedAttack = true;    			
    		}

		
		// SETTINGS BUTTON ---------------------------------------------------------
		if(gameControl.isPaused && gameControl.gameState == ControlBasics.GAME_RUNNING)
		{
			// The gear works only while the game is paused and still running. Clearing
			// touchingScreen stops later checks this frame from reacting to the same release.
			if(ControlBasics.touchingScreen && gearOnImage.enabled && Input.GetMouseButtonUp(0) && gearOnImage.HitTest(Input.mousePosition) )
			{
				ControlBasics.touchingScreen = false;
				isSettingsVisible = false;
				ControlBasics.PlaySound(audioClick);
			}
			else if(ControlBasics.touchingScreen && gearOffImage.enabled && Input.GetMouseButtonUp(0) && gearOffImage.HitTest(Input.mousePosition) )			
			{
				ControlBasics.touchingScreen = false;
				isSettingsVisible = true;
				ControlBasics.PlaySound(audioClick);
			}
		
		
			if(isSettingsVisible)
			{
				// Each icon slides up to its own row (0.5117, 0.3617 or 0.2158) and is snapped to
				// the exact value once it reaches it; hiding slides all of them down to 0.07.
				if(vibOnImage.transform.position.y < 0.5117f)
					vibOnImage.transform.Translate(0,moveSpeed*Time.fixedDeltaTime*50,0);
				else
					vibOnImage.transform.position = new Vector3(vibOnImage.transform.position.x,0.5117151f,vibOnImage.transform.position.z);

				if(vibOffImage.transform.position.y < 0.5117f)
					vibOffImage.transform.Translate(0,moveSpeed*Time.fixedDeltaTime*50,0);
				else
					vibOffImage.transform.position = new Vector3(vibOffImage.transform.position.x,0.5117151f,vibOffImage.transform.position.z);

				if(musicOnImage.transform.position.y < 0.3617f)
					musicOnImage.transform.Translate(0,moveSpeed*Time.fixedDeltaTime*50,0);
				else
					musicOnImage.transform.position = new Vector3(musicOnImage.transform.position.x,0.3617151f,musicOnImage.transform.position.z);

				if(musicOffImage.transform.position.y < 0.3617f)
					musicOffImage.transform.Translate(0,moveSpeed*Time.fixedDeltaTime*50,0);
				else
					musicOffImage.transform.position = new Vector3(musicOffImage.transform.position.x,0.3617151f,musicOffImage.transform.position.z);

				if(soundOnImage.transform.position.y < 0.2158f)
					soundOnImage.transform.Translate(0,moveSpeed*Time.fixedDeltaTime*50,0);
				else
					soundOnImage.transform.position = new Vector3(soundOnImage.transform.position.x,0.2158569f,soundOnImage.transform.position.z);

				if(soundOffImage.transform.position.y < 0.2158f)
					soundOffImage.transform.Translate(0,moveSpeed*Time.fixedDeltaTime*50,0);
				else
					soundOffImage.transform.position = new Vector3(soundOffImage.transform.position.x,0.2158569f,soundOffImage.transform.position.z);
			}
			else
			{
				if(vibOnImage.transform.position.y > 0.07f)
					vibOnImage.transform.Translate(0,-moveSpeed*Time.fixedDeltaTime*50,0);
				else
					vibOnImage.transform.position = new Vector3(vibOnImage.transform.position.x,0.07f,vibOnImage.transform.position.z);

				if(vibOffImage.transform.position.y > 0.07f)
					vibOffImage.transform.Translate(0,-moveSpeed*Time.fixedDeltaTime*50,0);
				else
					vibOffImage.transform.position = new Vector3(vibOffImage.transform.position.x,0.07f,vibOffImage.transform.position.z);

				if(musicOnImage.transform.position.y > 0.07f)
					musicOnImage.transform.Translate(0,-moveSpeed*Time.fixedDeltaTime*50,0);
				else
					musicOnImage.transform.position = new Vector3(musicOnImage.transform.position.x,0.07f,musicOnImage.transform.position.z);

				if(musicOffImage.transform.position.y > 0.07f)
					musicOffImage.transform.Translate(0,-moveSpeed*Time.fixedDeltaTime*50,0);
				else
					musicOffImage.transform.position = new Vector3(musicOffImage.transform.position.x,0.07f,musicOffImage.transform.position.z);

				if(soundOnImage.transform.position.y > 0.07f)
					soundOnImage.transform.Translate(0,-moveSpeed*Time.fixedDeltaTime*50,0);
				else
					soundOnImage.transform.position = new Vector3(soundOnImage.transform.position.x,0.07f,soundOnImage.transform.position.z);

				if(soundOffImage.transform.position.y > 0.07f)
					soundOffImage.transform.Translate(0,-moveSpeed*Time.fixedDeltaTime*50,0);
				else
					soundOffImage.transform.position = new Vector3(soundOffImage.transform.position.x,0.07f,soundOffImage.transform.position.z);
				
			}
			
			// The On and Off icons of each pair share a position, and only the one matching the
			// current setting is enabled, so the hit tests below can reach only that one.
			if(ControlBasics.soundOnOff == ControlBasics.ON)
			{
				soundOnImage.enabled = true;
				soundOffImage.enabled = false;
			}
			else
			{
				soundOnImage.enabled = false;
				soundOffImage.enabled = true;
			}	
			
			if(ControlBasics.musicOnOff == ControlBasics.ON)
			{
				musicOnImage.enabled = true;
				musicOffImage.enabled = false;
			}
			else
			{
				musicOnImage.enabled = false;
				musicOffImage.enabled = true;
			}
							
			if(ControlBasics.vibrateOnOff == ControlBasics.ON)
			{
				vibOnImage.enabled = true;
				vibOffImage.enabled = false;
			}
			else
			{
				vibOnImage.enabled = false;
				vibOffImage.enabled = true;
			}	

			if(isSettingsVisible)
			{
				gearOnImage.enabled = true;
				gearOffImage.enabled = false;
			}
			else
			{
				gearOnImage.enabled = false;
				gearOffImage.enabled = true;
			}	
		}
		else
		{
			
			// Outside the paused-running state every settings icon is hidden, but
			// isSettingsVisible keeps its value, so the panel opens as it was at the next pause.
			gearOnImage.enabled = false;
			gearOffImage.enabled = false;
			
			vibOffImage.enabled = false;
			vibOnImage.enabled = false;
			musicOffImage.enabled = false;
			musicOnImage.enabled = false;
			soundOnImage.enabled = false;
			soundOffImage.enabled = false;
		}
		
		
		// Each toggle stores the new value in PlayerPrefs and in the static setting, and clears
		// touchingScreen so one release flips one option only.
		if(isSettingsVisible && gameControl.isPaused)
		{
			// --------------- MUSIC ON OFF -----------------------------------
			if(ControlBasics.touchingScreen && musicOnImage.enabled && Input.GetMouseButtonUp(0) && musicOnImage.HitTest(Input.mousePosition) )
			{
				ControlBasics.touchingScreen = false;
				// Because the icons are refreshed from the settings earlier in this Update, the
				// new value shows on the next frame.
				PlayerPrefs.SetInt("Music_on_off", ControlBasics.OFF);
				ControlBasics.musicOnOff = ControlBasics.OFF;
				ControlBasics.PlaySound(audioClick);
			}
			else if(ControlBasics.touchingScreen && musicOffImage.enabled && Input.GetMouseButtonUp(0) && musicOffImage.HitTest(Input.mousePosition) )			
			{
				ControlBasics.touchingScreen = false;
				PlayerPrefs.SetInt("Music_on_off", ControlBasics.ON);
				ControlBasics.musicOnOff = ControlBasics.ON;	
				ControlBasics.PlaySound(audioClick);

			}
			//---------------SOUND ON OFF----------------------------------------
			if(ControlBasics.touchingScreen && soundOnImage.enabled && Input.GetMouseButtonUp(0) && soundOnImage.HitTest(Input.mousePosition) )
			{
				ControlBasics.touchingScreen = false;
				PlayerPrefs.SetInt("Sound_on_off",ControlBasics.OFF);
				ControlBasics.soundOnOff = ControlBasics.OFF;
			}
			else if(ControlBasics.touchingScreen && soundOffImage.enabled && Input.GetMouseButtonUp(0) && soundOffImage.HitTest(Input.mousePosition) )			
			{
				ControlBasics.touchingScreen = false;
				PlayerPrefs.SetInt("Sound_on_off",ControlBasics.ON);
				ControlBasics.soundOnOff = ControlBasics.ON;
				ControlBasics.PlaySound(audioClick);
			}
			// ------------------- VIBRATE ON OFF ------------------------------------
			if(ControlBasics.touchingScreen && vibOnImage.enabled && Input.GetMouseButtonUp(0) && vibOnImage.HitTest(Input.mousePosition) )
			{
				ControlBasics.touchingScreen = false;
				PlayerPrefs.SetInt("Vibrate_on_off",ControlBasics.OFF);
				ControlBasics.vibrateOnOff = ControlBasics.OFF;
				ControlBasics.PlaySound(audioClick);
			}
			else if(ControlBasics.touchingScreen && vibOffImage.enabled && Input.GetMouseButtonUp(0) && vibOffImage.HitTest(Input.mousePosition) )			
			{
				ControlBasics.touchingScreen = false;
				PlayerPrefs.SetInt("Vibrate_on_off",ControlBasics.ON);
				ControlBasics.vibrateOnOff = ControlBasics.ON;
				ControlBasics.PlaySound(audioClick);
				
				// Vibrates once when vibration is turned on, as feedback.
				ControlBasics.VibrateDevice();
			}
		
		}
		
		
		
		
		// The timers advance once per 0.1 s. timePassed is reset to 0 rather than reduced, so a
		// frame longer than 0.1 s still adds only one tick.
		timePassed += Time.deltaTime;
		if(timePassed > 0.1f)
		{
			timePassed = 0;
			
			achievementTimer++;
			getReadyTimer++;
			if(gameControl.gameState == ControlBasics.GAME_LOST && gameOverCounter > 0)
				gameOverCounter--;
		}
			
		// The shown score climbs by 50 while more than 1000 remain, otherwise by 10. For 1230
		// points: 0, 50, … 250, then 260, … 1230.
		if(gameControl.gameState == ControlBasics.GAME_WON && playerInfo.finalPoints > finalPointsToShow)
		{
			
			int count = 0;
			if(playerInfo.finalPoints - finalPointsToShow > 1000 )
				count = 50;
			else
				count = 10;
			
			// Counting starts at 0 in steps of 10 or 50, so a multiple of 100 comes up every few
			// steps and plays the count sound then.
			if(playerInfo.finalPoints > finalPointsToShow && finalPointsToShow % 100 == 0)		
				ControlBasics.PlaySound(countSound);
			
			finalPointsToShow += count;
		}
		// Pulls the shown value back down when it passes the real total, or when finalPoints
		// drops.
		if(playerInfo.finalPoints < finalPointsToShow)
			finalPointsToShow = playerInfo.finalPoints;
		
		
		pointsText.text = "Points: " + playerInfo.points;
		
		// ACHIVEMENT -----------------------------------------------
		if(achievementTimer < achievementDuration)
		{
			achievementsImage.enabled = true;
			achievementText.enabled = true;
			achievementText.text = achivementName;
		}
		else
		{
			achievementsImage.enabled = false;
			achievementText.enabled = false;
		}
	
		// PAUSE SCREEN -------------------------------------------		
		if(!gameControl.isPaused && Input.GetMouseButtonDown(0) && pausedButtonImage.HitTest(Input.mousePosition) ) 
		{
			gameControl.isPaused = true;
			ControlBasics.PlaySound(audioClick);
		}
		
		// The menu buttons are turned off each frame and turned back on only by the paused or
		// end-screen branches below, so leaving those states hides them.
		buttonResume.enabled = false;
		buttonReload.enabled = false;
		buttonExit.enabled = false;
		pausedBgImage.enabled = false;
		
		if(gameControl.isPaused && gameControl.gameState == ControlBasics.GAME_RUNNING)
		{
			pausedBgImage.enabled = true;
			buttonResume.enabled = true;
			buttonReload.enabled = true;
			buttonExit.enabled = true;

			// Resume, Reload and Exit are each tested separately, so a single press on overlapping
			// buttons could fire more than one.
			if(Input.GetMouseButtonDown(0) && buttonResume.HitTest(Input.mousePosition) ) 
			{
				ControlBasics.PlaySound(audioClick);
				gameControl.Resume();
			}
		
			if(Input.GetMouseButtonDown(0) && buttonReload.HitTest(Input.mousePosition) ) 
			{
				ControlBasics.PlaySound(audioClick);
				ControlBasics.touchingScreen = false;
				gameControl.RestartLevel();
			}
		
			if(Input.GetMouseButtonDown(0) && buttonExit.HitTest(Input.mousePosition) ) 
			{
				ControlBasics.PlaySound(audioClick);
				ControlBasics.touchingScreen = false;
				gameControl.LoadLevelSelect();
			}
			
		}
		
		// GAME LOST / WON SCREEN ---------------------------------------
		goldStarImage.enabled = false;
		middleStarImage.enabled = false;
		silverStarImage.enabled = false;
		emptyStarImage.enabled = false;
		
		
		endBgImage.enabled = false;
		finalScoreText.enabled = false;

		scoreEnemiesText.enabled = false;
		scoreBlocksText.enabled = false;
		scorePickupsText.enabled = false;

		if(gameControl.gameState != ControlBasics.GAME_RUNNING)
		{
			// The game-over panel waits for gameOverCounter to reach 0, which gives the delay
			// after losing.
			if(gameControl.gameState == ControlBasics.GAME_LOST && gameOverCounter == 0)
			{
				finalScoreText.enabled = true;
				finalScoreText.text = "game over";
				emptyStarImage.enabled = true;
				buttonReload.enabled = true;
				buttonExit.enabled = true;
				endBgImage.enabled = true;
				
				if(Input.GetMouseButtonDown(0) && buttonReload.HitTest(Input.mousePosition) ) 
				{
					ControlBasics.PlaySound(audioClick);
					gameControl.RestartLevel();
				}
			
				if(Input.GetMouseButtonDown(0) && buttonExit.HitTest(Input.mousePosition) ) 
				{
					ControlBasics.PlaySound(audioClick);
					ControlBasics.touchingScreen = false;
					gameControl.LoadLevelSelect();
				}
			}
		
			if(gameControl.gameState == ControlBasics.GAME_WON)
			{
				// On the win screen the Resume button doubles as the next-level button handled
				// below.
				buttonResume.enabled = true;
				finalScoreText.enabled = true;
				progressImage.enabled = true;
				progressSelectorImage.enabled = true;
				// Moves the selector to the current level's marker plus positionMargin; this needs
				// coordsLocksList to have an entry at currentLevelNumber.
				progressSelectorImage.transform.position = coordsLocksList[ControlBasics.currentLevelNumber] + positionMargin;
				
				scoreEnemiesText.enabled = true;
				scoreBlocksText.enabled = true;
				scorePickupsText.enabled = true;
				
				scoreEnemiesText.text = "Enemies x " + playerInfo.numEnemies + " |  "  + playerInfo.scoreEnemies + "";
				scoreBlocksText.text =  "Blocks x " + playerInfo.numBlocks + "  | " + playerInfo.scoreBlocks + "";
				scorePickupsText.text =  "Pickups x " + playerInfo.numPickups + "  | " + playerInfo.scorePickups + "";
				
				finalScoreText.text = finalPointsToShow + " pts";
				buttonReload.enabled = true;
				buttonExit.enabled = true;
				endBgImage.enabled = true;

				
				if(Input.GetMouseButtonDown(0) && buttonReload.HitTest(Input.mousePosition) ) 
				{
					ControlBasics.PlaySound(audioClick);
					gameControl.RestartLevel();
				}
			
				if(Input.GetMouseButtonDown(0) && buttonExit.HitTest(Input.mousePosition) ) 
				{
					ControlBasics.PlaySound(audioClick);
					ControlBasics.touchingScreen = false;
					gameControl.LoadLevelSelect();
				}

				if(Input.GetMouseButtonDown(0) && buttonResume.HitTest(Input.mousePosition) ) 
				{
					ControlBasics.PlaySound(audioClick);
					gameControl.NextLevel();
				}
				
				// Star thresholds use the counted score, so the star can rise from silver to the
				// middle star to gold as counting goes on. With goldScore 1000, 750–999 shows the
				// middle star.
				if(finalPointsToShow >= goldScore)
				{
					// The gold star grows by 0.01 in x and 0.016 in y per frame until x reaches
					// 0.2.
					if(goldStarImage.transform.localScale.x < 0.2)
						goldStarImage.transform.localScale = new Vector3(goldStarImage.transform.localScale.x + 0.01f, goldStarImage.transform.localScale.y + 0.016f, goldStarImage.transform.localScale.z);
					silverStarImage.enabled = false;
					middleStarImage.enabled = false;
					goldStarImage.enabled = true;
					// The flag plays the sound and spawns the effect only once, 0.8 units along
					// world z from the main camera.
					if(!wasGoldStarParticleInstanced)
					{
						ControlBasics.PlaySound(pickupSound);
						Instantiate(endLevelParticlePrefab, Camera.mainCamera.transform.position + new Vector3(0,0,0.8f), Camera.mainCamera.transform.rotation);
						wasGoldStarParticleInstanced = true;
					}
				}
				else if(finalPointsToShow >= (goldScore - goldScore * 0.25f))
				{
					middleStarImage.enabled = true;
					silverStarImage.enabled = false;
					goldStarImage.enabled = false;
				}
				else if(finalPointsToShow < goldScore)
				{
					silverStarImage.enabled = true;
					goldStarImage.enabled = false;
					middleStarImage.enabled = false;
				}

				// The ice effect fires once, when counting has finished without reaching gold;
				// gold is checked first in the same frame, so a gold result blocks it.
				if(finalPointsToShow >= playerInfo.finalPoints && !wasIceStarParticleInstanced && !wasGoldStarParticleInstanced )
				{
					Instantiate(endLevelParticleIcePrefab, Camera.mainCamera.transform.position + new Vector3(0,0,0.8f), Camera.mainCamera.transform.rotation);
					wasIceStarParticleInstanced = true;
					ControlBasics.PlaySound(crashSound);
				}
				
				// DIFFICULTY MODE
				if(ControlBasics.gameplayMode==ControlBasics.SURVIVAL || ControlBasics.gameplayMode==ControlBasics.CHALLENGE)
				{
					if(!gameControl.isLoading)
					{
						extraScoreModeText.enabled = true;
						extraScoreModeText.text = "+2x points";
						
						// 1 + cos(fixedTime) runs from 0 to 2, so the text pulses between 0.18 and
						// 0.22 in x and between 0.26 and 0.36 in y.
						extraScoreModeText.transform.localScale = new Vector3((1+Mathf.Cos(Time.fixedTime))*0.02f + 0.18f,(1+Mathf.Cos(Time.fixedTime))*0.05f + 0.26f,1);

					}
				}

				extraScoreLivesText.enabled = true;
				// Shows the remaining lives times lifesLeftMulti, with the same pulse as the mode
				// text.
				extraScoreLivesText.text = "lives+" + playerInfo.GetRemainingLifes() * playerInfo.lifesLeftMulti;
				extraScoreLivesText.transform.localScale = new Vector3((1+Mathf.Cos(Time.fixedTime))*0.02f + 0.18f,(1+Mathf.Cos(Time.fixedTime))*0.05f + 0.26f,1);
			}
		}

		
		// The jump power-up icon mirrors playerInfo.isPoweruppedJump each frame.
		if(playerInfo.isPoweruppedJump)
			powerupJumpImage.enabled = true;
		else 
			powerupJumpImage.enabled = false;
		
		
	}
	
	
}
