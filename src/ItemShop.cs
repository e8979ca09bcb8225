/*
 * Runs the item shop screen: it copies TapJoy's comma-separated purchase list into PlayerPrefs
 * keys "bought-<name>" and asks every listed item to recheck its unlock flag, once in Start and
 * again after a requested reload in the demo version. Exit and get-coins buttons switch scenes on
 * mouse release.
 */
using UnityEngine;

public class ItemShop : MonoBehaviour {
	public GUITexture exitButton;
	public GUITexture freeCoinsButton;
	public GUITexture getCoinsButton;
	public ItemShopItem[] itemShopItems;
	private ControlBasics gameControl;

	// reload episodes
	public int reloadEpisodesTimer = 0;
	public bool reloadEpisodes = false;
	
	void  Start (){
		GameObject obj = GameObject.FindWithTag("gameControl");
		gameControl = (ControlBasics) obj.GetComponent(typeof(ControlBasics));
		
		// to get info about purchased items
        TapJoyController tapJoy = (TapJoyController) FindObjectOfType(typeof(TapJoyController));
		string purchasedItems = tapJoy.getPurchasedItems();
		
		string[] purchasedItemArray = purchasedItems.Split(new char[] {','} );
		
		for(int i=0; i < purchasedItemArray.Length; i++){
			PlayerPrefs.SetInt("bought-" + purchasedItemArray[i], 1);
		}
		
		// items should update
		for(int i=0; i < itemShopItems.Length; i++){
			// Rechecking here lets items see the new keys even if their own Start ran before these
			// were written.
			itemShopItems[i].CheckUnlocked();
		}
	}

    void FixedUpdate()
    {
		// The timer drops one per physics step; once it is below 1 with reloadEpisodes set, one
		// reload runs and the flag clears, so each request is served once.
		if(reloadEpisodesTimer > 0) {
			reloadEpisodesTimer -= 1;
		}
		
		if(reloadEpisodesTimer < 1 && reloadEpisodes) {
			if(ControlBasics.isDemoVersion) {	
				TapJoyController tapJoy = (TapJoyController) FindObjectOfType(typeof(TapJoyController));
				string purchasedItems = tapJoy.getPurchasedItems();
				
				string[] purchasedItemArray = purchasedItems.Split(new char[] {','} );
				
				for(int i=0; i < purchasedItemArray.Length; i++){
					PlayerPrefs.SetInt("bought-" + purchasedItemArray[i], 1);
				}
				
				
				// item just bought. should update
				for(int i=0; i < itemShopItems.Length; i++){
					itemShopItems[i].CheckUnlocked();
				}
			}
			reloadEpisodes = false;
		}
	}
	
    void Update()
    {
		if (exitButton.enabled && Input.GetMouseButtonUp(0) && exitButton.HitTest(Input.mousePosition)) {
			gameControl.LoadLevel("mode_select");
		}
		if (getCoinsButton.enabled && Input.GetMouseButtonUp(0) && getCoinsButton.HitTest(Input.mousePosition)) {
			gameControl.LoadLevel("in_app_purchase");
		}
    }
}
