using UnityEngine;

/// <summary>
/// A chest of the classic levels. The hero's slash opens it and its points go to the hero.
/// </summary>
public class ChestObject : MonoBehaviour {
	public int points = 200;
	
	public void Die(){
		PlayerStats stats = (PlayerStats) FindObjectOfType(typeof(PlayerStats));
		stats.numPickups++;
		stats.scorePickups += points;
		stats.points += points;
		Destroy(gameObject);
	}
}
