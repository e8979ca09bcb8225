using UnityEngine;

/// <summary>
/// Marks the model child that holds the Animation.
/// </summary>
public class MeshAnimation : MonoBehaviour {
}
