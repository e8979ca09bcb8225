using UnityEngine;

/// <summary>
/// An enemy of the extreme caves. The player's slash kills it for its points.
/// </summary>
public class EnemyWalking : MonoBehaviour {
	public int points = 50;
	
	public void Die(){
		GameController.pointEarnedEnemies += points;
		GameController.pointEarned += points;
		Destroy(gameObject);
	}
}
