/// <summary>
/// The classic levels in order: scene name, name shown and gold score.
/// </summary>
public class LevelsController {
	static string[] sceneNames = { "level1", "level2" };
	static string[] levelNames = { "Level 1", "Level 2" };
	static int[] goldScores = { 500, 800 };
	
	public static string GetLevelName(string sceneName){
		int i = System.Array.IndexOf(sceneNames, sceneName);
		return i < 0 ? "" : levelNames[i];
	}
	
	public static int GetLevelGoldScore(string sceneName){
		int i = System.Array.IndexOf(sceneNames, sceneName);
		return i < 0 ? 0 : goldScores[i];
	}
	
	/// <summary>
	/// After the last level comes the level selection.
	/// </summary>
	public static string GetLevelScene(int levelNumber){
		return levelNumber < sceneNames.Length ? sceneNames[levelNumber] : "levelselection";
	}
}
