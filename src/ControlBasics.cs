using UnityEngine;

/// <summary>
/// Shared state of the game, on the object tagged gameControl in every scene: the settings that the
/// screens save, the touch flag, sound and vibration, the game state and scene loading.
/// </summary>
public class ControlBasics : MonoBehaviour {
	public const int ON = 1;
	public const int OFF = 0;
	
	public const int GAME_RUNNING = 0;
	public const int GAME_LOST = 1;
	public const int GAME_WON = 2;
	
	// controlsType: tilt and screen halves, or the pad buttons.
	public const int ACCEL = 0;
	
	// gameplayMode: 0 is the normal mode and 10 the slippery one.
	public const int SURVIVAL = 1;
	public const int CHALLENGE = 2;
	
	public static bool touchingScreen = false;
	public static int modeClassicExtreme = 0;
	public static bool isDemoVersion = true;
	public static string selectedItemName = "";
	public static int soundOnOff = ON;
	public static int musicOnOff = ON;
	public static int vibrateOnOff = ON;
	public static int controlsType = ACCEL;
	public static int gameplayMode = 0;
	public static int currentLevelNumber = 0;
	public static int orientationSwitch = 1;
	public static int fixedCounter = 0;
	
	public bool isPaused = false;
	public int gameState = GAME_RUNNING;
	public bool isLoading = false;
	public bool isMiddleFinished = false;
	public bool isTutorialShown = false;
	
	void Start () {
		// Read back what the screens saved; never saved means on.
		soundOnOff = PlayerPrefs.GetInt("Sound_on_off", ON);
		musicOnOff = PlayerPrefs.GetInt("Music_on_off", ON);
		vibrateOnOff = PlayerPrefs.GetInt("Vibrate_on_off", ON);
		selectedItemName = PlayerPrefs.GetString("selecteditem");
	}
	
	void Update () {
		// The screens wait for this flag before a release counts as a tap, and clear it themselves.
		if(Input.GetMouseButtonDown(0)){
			touchingScreen = true;
		}
	}
	
	public static void PlaySound(AudioClip clip){
		if(soundOnOff == ON){
			AudioSource.PlayClipAtPoint(clip, Vector3.zero);
		}
	}
	
	public static void VibrateDevice(){
		if(vibrateOnOff == ON){
			Handheld.Vibrate();
		}
	}
	
	public void LoadLevel(string levelName){
		isLoading = true;
		Application.LoadLevel(levelName);
	}
	
	public void LoadLevelSelect(){
		LoadLevel("levelselection");
	}
	
	public void RestartLevel(){
		LoadLevel(Application.loadedLevelName);
	}
	
	public void NextLevel(){
		currentLevelNumber++;
		LoadLevel(LevelsController.GetLevelScene(currentLevelNumber));
	}
	
	public void Resume(){
		isPaused = false;
	}
}
