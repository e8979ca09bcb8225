using UnityEngine;

/// <summary>
/// An enemy of the classic levels. The hero's slash kills it and its points go to the hero.
/// </summary>
public class EnemyAI1 : MonoBehaviour {
	public int points = 100;
	
	public void Die(){
		PlayerStats stats = (PlayerStats) FindObjectOfType(typeof(PlayerStats));
		stats.numEnemies++;
		stats.scoreEnemies += points;
		stats.points += points;
		Destroy(gameObject);
	}
}
