using UnityEngine;

/// <summary>
/// A block of the extreme caves that breaks when the player hits it from below.
/// </summary>
public class DestructableObjectExtreme : MonoBehaviour {
	public void HitByPlayer(){
		Destroy(gameObject);
	}
}
