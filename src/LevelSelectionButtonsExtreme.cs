using UnityEngine;

/// <summary>
/// The menu overlays of the cave selection; Play and Tutorial answer only while all three show
/// their off image.
/// </summary>
public class LevelSelectionButtonsExtreme : MonoBehaviour {
	public GUITexture gearOffImage;
	public GUITexture arrowOffImage;
	public GUITexture achievementsButtonImageOff;
}
