/*
 * Drives the in-game overlay from shared state: it reads the score statics in GameController and
 * the pause and game-state fields of the ControlBasics tagged gameControl, shows the pause or
 * game-over panel, scales the speed bar, and on a loss awards TapJoy points once. Buttons act on
 * mouse release over an enabled texture, reloading the scene, leaving to level selection or
 * toggling pause.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {
	public GUITexture pauseButton;
	public GUITexture gameOverBackground;
	public GUITexture replyButton;
	public GUITexture exitButton;
	public GUITexture resumeButton;
	public GUITexture pauseBg;
	public GUIText enemiesPoints;
	public GUIText pickupPoints;
	public GUIText floorPoints;
	public GUIText sumPoints;
	public GUIText getReadyText;
	
	public GUITexture speedBar;
	
	public GUITexture tjCoin;
	public GUIText earnedTjCoins;
	public bool awardCoinsSended = false;
	
	private ControlBasics gameControl;
	private TapJoyController tapJoy;

	void  Start (){
		GameObject obj = GameObject.FindWithTag("gameControl");
		gameControl = (ControlBasics) obj.GetComponent(typeof(ControlBasics));
		
        tapJoy = (TapJoyController) FindObjectOfType(typeof(TapJoyController));
	}
	
	void Update () {
		// The get-ready text is only ever hidden here and never shown again once isPreReady turns
		// false.
		if (!GameController.isPreReady) {
			getReadyText.enabled = false;
		}
		
		// Every panel element is hidden each frame and only re-enabled below by the current state,
		// so leaving pause or a loss clears them without extra bookkeeping.
		gameOverBackground.enabled = false;	
		replyButton.enabled = false;
		tjCoin.enabled = false;
		earnedTjCoins.enabled = false;
		exitButton.enabled = false;
		pauseBg.enabled = false;
		resumeButton.enabled = false;
		enemiesPoints.enabled = false;
		pickupPoints.enabled = false;
		floorPoints.enabled = false;
		sumPoints.enabled = false;
		
		// Bar width is the percent as a fraction, and its x shifts from -0.357 at 0 to 0 at 100;
		// at 50 it is scale 0.5 at x -0.1785.
		speedBar.transform.localScale = new Vector3(GameController.extraSpeedPercent/100f,1,1);
		speedBar.transform.localPosition = new Vector3( 0.357f*GameController.extraSpeedPercent/100 - 0.357f,0f,0f);
		
		// The pause panel needs a running game; on a loss the game-over panel below shows reply
		// and exit instead.
		if(gameControl.isPaused && gameControl.gameState == ControlBasics.GAME_RUNNING) {
			pauseBg.enabled = true;
			replyButton.enabled = true;
			exitButton.enabled = true;
			resumeButton.enabled = true;
		}
		
		// on gameover
           if (gameControl.gameState == ControlBasics.GAME_LOST){
				gameOverBackground.enabled = true;
				replyButton.enabled = true;
				enemiesPoints.enabled = true;
				pickupPoints.enabled = true;
				floorPoints.enabled = true;
				exitButton.enabled = true;
				sumPoints.enabled = true;
				
				floorPoints.text = "Floors = " + GameController.pointEarnedFloors+" pts";
				sumPoints.text = "" + (GameController.pointEarned + GameController.pointEarnedFloors) + "";
				pickupPoints.text = "Pickups = " + GameController.pointEarnedPickups+" pts";
				enemiesPoints.text = "Enemies = " + GameController.pointEarnedEnemies+" pts";
				
				tjCoin.enabled = true;
				earnedTjCoins.enabled = true;
				
				// awardCoinsSended stops repeat awards while the game stays lost over many frames;
				// the threshold is strictly greater than minPointsEarnedGlobal.
				if(!awardCoinsSended && (GameController.pointEarned + GameController.pointEarnedFloors) > GameController.minPointsEarnedGlobal) {
				 	awardCoinsSended = true;
		
					if(tapJoy != null) {
						// Integer division: 2450 points with a multiplier of 100 award 24.
						int earnedTjPoints = (GameController.pointEarned + GameController.pointEarnedFloors)/GameController.pointsEarnedMultiGlobal;
						
						earnedTjCoins.text = "earned:" + earnedTjPoints;
						tapJoy.awardTapPoints(earnedTjPoints);
					}
				}
           }
		
		// restart game
		if (replyButton.enabled && Input.GetMouseButtonUp(0) && replyButton.HitTest(Input.mousePosition)) {
			gameControl.LoadLevel(Application.loadedLevelName);
		}
		
		// back to menu
		if (exitButton.enabled && Input.GetMouseButtonUp(0) && exitButton.HitTest(Input.mousePosition)) {
			gameControl.LoadLevel("levelselectionextreme");
		}
		
		if (resumeButton.enabled && Input.GetMouseButtonUp(0) && resumeButton.HitTest(Input.mousePosition)) {
			gameControl.isPaused = false;
		}
		
		if (pauseButton.enabled && Input.GetMouseButtonUp(0) && pauseButton.HitTest(Input.mousePosition)) {
			gameControl.isPaused = true;
		}
	}
}
