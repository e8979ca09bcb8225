using UnityEngine;

/// <summary>
/// The classic hero's lives and scores. The final score is set once, when the level is won.
/// </summary>
public class PlayerStats : MonoBehaviour {
	public int lives = 2;
	public int points = 0;
	public int finalPoints = 0;
	public int numEnemies = 0;
	public int scoreEnemies = 0;
	public int numBlocks = 0;
	public int scoreBlocks = 0;
	public int numPickups = 0;
	public int scorePickups = 0;
	public int lifesLeftMulti = 100;
	public bool isPoweruppedJump = false;
	public bool isImmune = false;
	
	private ControlBasics gameControl;
	private bool finalPointsSet = false;
	
	void Start () {
		GameObject obj = GameObject.FindWithTag("gameControl");
		gameControl = (ControlBasics) obj.GetComponent(typeof(ControlBasics));
	}
	
	void Update () {
		// Each remaining life adds lifesLeftMulti; SURVIVAL and CHALLENGE double the sum.
		if(gameControl.gameState == ControlBasics.GAME_WON && !finalPointsSet){
			finalPointsSet = true;
			finalPoints = points + GetRemainingLifes() * lifesLeftMulti;
			if(ControlBasics.gameplayMode == ControlBasics.SURVIVAL || ControlBasics.gameplayMode == ControlBasics.CHALLENGE){
				finalPoints *= 2;
			}
		}
	}
	
	/// <summary>
	/// Nothing while immune; below 0 lives the game is lost.
	/// </summary>
	public void Damage(int amount){
		if(isImmune){
			return;
		}
		lives -= amount;
		if(lives < 0){
			gameControl.gameState = ControlBasics.GAME_LOST;
		}
	}
	
	public int GetRemainingLifes(){
		return lives;
	}
}
