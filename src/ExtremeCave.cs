using UnityEngine;

/// <summary>
/// One cave of the extreme mode as LevelSelectionExtreme lists it. A locked cave is sold as the
/// item tjItemName.
/// </summary>
public class ExtremeCave : MonoBehaviour {
	public int number = 1;
	public string caveName = "";
	public string sceneName = "";
	public int scoreloopMode = 0;
	public bool unlocked = false;
	public string tjItemName = "";
	
	/// <summary>
	/// The best score, saved by PlayerController.Die under the cave's scene name.
	/// </summary>
	public int score {
		get { return PlayerPrefs.GetInt("extreme score" + sceneName); }
	}
	
	public void CheckUnlocked() {
		if(PlayerPrefs.GetInt("bought-" + tjItemName) == 1) {
			unlocked = true;
		}
	}
}
