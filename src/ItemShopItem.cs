/*
 * Shows one shop item as locked, selectable or selected: a stored "bought-" key for its tjItemName
 * unlocks it, selecting saves itemName as the shared and persisted choice, and a locked item opens
 * TapJoy's virtual goods view.
 */
using UnityEngine;

public class ItemShopItem : MonoBehaviour {
	public GUITexture selectButton;
	public GUITexture selectedButton;
	public GUITexture unlockButton;
	public GUIText price;
	
	public string itemName = "";
	public string tjItemName = "";
	
	public bool unlocked = false;
	
	private ControlBasics gameControl;
	public TapJoyController tapJoy;
	
	void  Start (){
		GameObject obj = GameObject.FindWithTag("gameControl");
		gameControl = (ControlBasics) obj.GetComponent(typeof(ControlBasics));
		
		CheckUnlocked();
	}
	
	public void CheckUnlocked() {
		// A missing key reads as 0, so only a stored 1 unlocks; nothing here locks the item again.
		if(PlayerPrefs.GetInt("bought-" + tjItemName) == 1) {
			unlocked = true;
		}
	}
	
	void Update () {
		if(unlocked) {
			unlockButton.enabled = false;
			if(price != null)
				price.enabled = false;
				
			// item bought
			if(ControlBasics.selectedItemName == itemName){
				selectButton.enabled = false;
				selectedButton.enabled = true;	
			} else {
				selectButton.enabled = true;
				selectedButton.enabled = false;
			}
			
			if (selectButton.enabled && Input.GetMouseButtonUp(0) && selectButton.HitTest(Input.mousePosition)) {
				ControlBasics.selectedItemName = itemName;
				PlayerPrefs.SetString("selecteditem", itemName);
			}
		} else {
			selectButton.enabled = false;
			selectedButton.enabled = false;
			unlockButton.enabled = true;
			
			if (unlockButton.enabled && Input.GetMouseButtonUp(0) && unlockButton.HitTest(Input.mousePosition)) {
				tapJoy.showVirtualGoods();
			}
		}
	}
}
