using UnityEngine;

/// <summary>
/// An ice obstacle of the classic levels. The hero's slash breaks it and its points go to the hero,
/// who then carries a block of it.
/// </summary>
public class DestroObstacle : MonoBehaviour {
	public int points = 50;
	
	public void Eliminate(){
		PlayerStats stats = (PlayerStats) FindObjectOfType(typeof(PlayerStats));
		stats.numBlocks++;
		stats.scoreBlocks += points;
		stats.points += points;
		Destroy(gameObject);
	}
}
