using UnityEngine;

/// <summary>
/// Keeps the object's z where it started.
/// </summary>
public class KeepZ : MonoBehaviour {
	private float startZ;
	
	void Start () {
		startZ = transform.position.z;
	}
	
	void LateUpdate () {
		transform.position = new Vector3(transform.position.x, transform.position.y, startZ);
	}
}
