/*
 * Drives the extreme-mode episode picker. Start restores the last chosen episode index from
 * PlayerPrefs and places the background at it. In demo builds it also records purchased item IDs
 * and rechecks which caves are unlocked. Update steps between episodes with the next and previous
 * buttons, but only while the background is not sliding; ChangeEpisode stores the choice, sets a
 * target offset and hides the menu. FixedUpdate refreshes the labels and buttons, handles Play and
 * Tutorial, runs a delayed unlock refresh, and slides the background to its target before showing
 * the menu again. A press acts only while ControlBasics.touchingScreen is set, and each handled
 * press clears it.
 */
using UnityEngine;
using System;

public class LevelSelectionExtreme : MonoBehaviour {

	public AudioClip menuSwisch;
	public AudioClip menuCrush;
	
	public LevelSelectionButtonsExtreme menuButtons;
	public GUIText selectedLevelName;
	public GUIText selectedLevelScore;
	public GUITexture buttonPlay;
	public GUITexture buttonTutorial;
	public GUITexture buttonReplay;
	public GUITexture buttonRush;
	public GUITexture buttonSelector;
	public GUITexture buttonSelectorTop;
	public GUITexture buttonSelectorBottom;
	public GUITexture buttonGetMore;
	public GUITexture buttonBuyFull;
	public GUITexture buttonFreeCoins;
	public GUITexture buttonCasual;
	public GUITexture buttonMedium;
	public GUITexture buttonHard;
	public GUITexture buttonNextEpisode;
	public GUITexture buttonPrevEpisode;
	public GUITexture buttonNextEpisodeOff;
	public GUITexture buttonPrevEpisodeOff;
	
	
	public GameObject background;
	public GameObject backgroundLeft;
	public GameObject backgroundRight;
	/// <summary>
	/// Target x for the sliding background. ChangeEpisode sets it to 1 minus the cave's number, so
	/// cave number 3 gives -2.
	/// </summary>
	public float backgroundNewOffsetX = 0.5f;
	private ControlBasics gameControl;
	/// <summary>
	/// Set by ChangeEpisode and cleared when the slide lands. While set, Update ignores the episode
	/// arrows and FixedUpdate slides the background instead of updating the arrow buttons.
	/// </summary>
	private bool isMoving;
	
	/// <summary>
	/// Decremented once per FixedUpdate. Once it is below 1 and reloadEpisodes is set, the purchase
	/// and unlock refresh runs a single time and the flag clears, so a value of 50 delays it by 50
	/// physics steps.
	/// </summary>
	public int reloadEpisodesTimer;
	public bool reloadEpisodes;
	
	public ExtremeCave[] cavesList;
	
	/// <summary>
	/// Static, so the chosen cave is held outside any single instance. It is set in Start and again
	/// by each ChangeEpisode.
	/// </summary>
	public static ExtremeCave selectedCave;
	
	private int currentEpisode;
	
	void Start () {
		ControlBasics.modeClassicExtreme = 1;
		
		// With no saved value, GetInt returns 0, which selects the first cave. The stored index is
		// used directly into cavesList, so it must be within its bounds.
		currentEpisode = PlayerPrefs.GetInt("current extreme id ");
		ControlBasics.touchingScreen = false;
		
		GameObject gameControllerObject = GameObject.FindWithTag ("gameControl");
		gameControl = (ControlBasics)gameControllerObject.GetComponent(typeof (ControlBasics));
		
		selectedCave = cavesList[currentEpisode];
		// Placing the background at the target offset up front means the slide started by
		// ChangeEpisode is already inside the 0.05 window. It therefore snaps and re-shows the
		// menu on the next physics step.
		background.transform.position = new Vector3(-selectedCave.number + 1, background.transform.position.y, background.transform.position.z);
         ChangeEpisode(currentEpisode);
         PlayerPrefs.SetInt("current extreme level", selectedCave.scoreloopMode);
		
		if(ControlBasics.isDemoVersion){
			TapJoyController tapJoyController = (TapJoyController) FindObjectOfType(typeof(TapJoyController)) ;
			string itemIDs = tapJoyController.getPurchasedItems();
			// Purchased IDs come as one comma-separated string. Each ID gets a "bought-" pref set
			// to 1, and then every cave re-evaluates its unlock state.
			string[] split = itemIDs.Split(new char[] { ',' });
			
			//check every one of them and set pref with the item ID as the name to allow ShopButtonDisplay to check
			for (int i = 0; i < split.Length; i++) {
				PlayerPrefs.SetInt("bought-" + split[i], 1);
			}
			
			for(int i = 0; i < cavesList.Length; i++){
				cavesList[i].CheckUnlocked();
			}
		}
	}
	
	void Update () {
		if(!isMoving){
			// A step needs the button visible, the cursor over it on the release frame, and the
			// pending press flag. The index check keeps currentEpisode inside cavesList.
			if(buttonNextEpisode.enabled && buttonNextEpisode.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0) && ControlBasics.touchingScreen && currentEpisode < cavesList.Length - 1){
	             currentEpisode++;
	             ChangeEpisode(currentEpisode);
	             ControlBasics.touchingScreen = false;
			} 

			if(buttonPrevEpisode.enabled && buttonPrevEpisode.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0) && ControlBasics.touchingScreen && currentEpisode > 0){
	             currentEpisode--;
	             ChangeEpisode(currentEpisode);
	             ControlBasics.touchingScreen = false;
			}
		}
	}
	
	void SwitchActiveEpisode(int epNumber){
	}
	
	/// <summary>
	/// Every action button is hidden first and then re-shown from selectedCave.unlocked, so the
	/// visible set always follows the selected cave.
	/// </summary>
	void FixedUpdate () {
		
		
		selectedLevelName.text = selectedCave.caveName;
		selectedLevelScore.text = selectedCave.score + " PTS";
		
		buttonPlay.enabled            = false;
		buttonReplay.enabled = false;
		buttonRush.enabled = false;
		buttonGetMore.enabled            = false;
		buttonBuyFull.enabled = false;
		buttonFreeCoins.enabled = false;
		buttonCasual.enabled = false;
		buttonMedium.enabled = false;
		buttonHard.enabled = false;
		
		buttonTutorial.enabled = false;
		if(selectedCave.unlocked){
			buttonPlay.enabled            = true;
			buttonTutorial.enabled            = true;
		} 
		else {
			buttonGetMore.enabled            = true;
			buttonFreeCoins.enabled            = true;
			buttonBuyFull.enabled = true;
		
			buttonPlay.enabled            = false;
		}
		
		// Play and Tutorial respond only while menuButtons' gearOffImage, arrowOffImage and
		// achievementsButtonImageOff are all enabled.
		if(menuButtons.gearOffImage.enabled && menuButtons.arrowOffImage.enabled && menuButtons.achievementsButtonImageOff.enabled && buttonPlay.enabled && buttonPlay.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0) && ControlBasics.touchingScreen){
			ControlBasics.PlaySound(menuCrush);
			ControlBasics.touchingScreen = false;
			gameControl.LoadLevel(selectedCave.sceneName);
		}
		
		if(menuButtons.gearOffImage.enabled && menuButtons.arrowOffImage.enabled && menuButtons.achievementsButtonImageOff.enabled && buttonTutorial.enabled && buttonTutorial.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0) && ControlBasics.touchingScreen){
			ControlBasics.PlaySound(menuCrush);
			ControlBasics.touchingScreen = false;
			gameControl.LoadLevel("help");
		}
		
		if(reloadEpisodesTimer > 0){
			reloadEpisodesTimer--;
		}
		
		if(reloadEpisodesTimer < 1 && reloadEpisodes){
			// This is the same refresh Start does, run again once the timer has run out.
			if(ControlBasics.isDemoVersion){
				TapJoyController tapJoyController = (TapJoyController) FindObjectOfType(typeof(TapJoyController)) ;
				string itemIDs = tapJoyController.getPurchasedItems();
				string[] split = itemIDs.Split(new char[] { ',' });
				
				//check every one of them and set pref with the item ID as the name to allow ShopButtonDisplay to check
				for (int i = 0; i < split.Length; i++) {
					PlayerPrefs.SetInt("bought-" + split[i], 1);
				}
				
				for(int i = 0; i < cavesList.Length; i++){
					cavesList[i].CheckUnlocked();
				}
			}
			
			reloadEpisodes = false;
		}
		
		if(isMoving){
             // The 0.1-wide window is larger than the 0.03 step, so the slide cannot jump past it.
             // Going from 0 to -2 takes about 65 steps. Snapping also resets y and z to 0.
             if(background.transform.position.x > backgroundNewOffsetX - 0.05f && background.transform.position.x < backgroundNewOffsetX + 0.05f){
                 background.transform.position = new Vector3(backgroundNewOffsetX, 0, 0);
	             isMoving = false;
	             
	             // Brings back the objects that ChangeEpisode deactivated.
	             if(!menuButtons.gameObject.active){
					gameObject.SetActiveRecursively(true);
	                 menuButtons.gameObject.SetActiveRecursively(true);
				 }
             }else if(background.transform.position.x < backgroundNewOffsetX){
				background.transform.Translate(new Vector3(0.03f, 0, 0));
             } else if(background.transform.position.x > backgroundNewOffsetX){
				background.transform.Translate(new Vector3(-0.03f, 0, 0));
             }
		} else {
			// The arrows are only updated while the background is at rest, and they hide at either
			// end of cavesList.
			if(currentEpisode == 0){
				buttonPrevEpisode.enabled = false;
			} else {
				buttonPrevEpisode.enabled = true;
			}
			
			if(currentEpisode == cavesList.Length - 1){
				buttonNextEpisode.enabled = false;
			} else {
				buttonNextEpisode.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Saves the episode under the same key Start reads, points the slide at the new cave, and
	/// starts it.
	/// </summary>
	private void ChangeEpisode(int episode){
		selectedCave = cavesList[episode];
		PlayerPrefs.SetInt("current extreme id ", episode);
		
		backgroundNewOffsetX = -selectedCave.number + 1;
		
		PlayerPrefs.SetInt("current extreme level", selectedCave.scoreloopMode);
		
		ControlBasics.PlaySound(menuSwisch);
		isMoving = true;
		gameObject.SetActiveRecursively(false);
		// Only this object is turned back on, not its children, so FixedUpdate keeps running the
		// slide while the menu stays hidden.
		gameObject.active = true;
		menuButtons.gameObject.SetActiveRecursively(false);
	}
}
