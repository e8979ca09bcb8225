/*
 * Sends the player back to the mode_select scene when the exit button is released under the
 * pointer, through the ControlBasics tagged gameControl.
 */
using UnityEngine;

public class InAppShopGUI : MonoBehaviour {
	public GUITexture exitButton;
	
	private ControlBasics gameControl;

	void  Start (){
		GameObject obj = GameObject.FindWithTag("gameControl");
		gameControl = (ControlBasics) obj.GetComponent(typeof(ControlBasics));
	}
	
	void Update () {
		if (exitButton.enabled && Input.GetMouseButtonUp(0) && exitButton.HitTest(Input.mousePosition)) {
			gameControl.LoadLevel("mode_select");
		}
	}
}
