// Stand-in for the TapJoy ad and virtual-goods service, which cannot be had here. Nothing is
// bought through it: getPurchasedItems answers none, unpaid, unless a test sets purchases with its
// own call. Coins awarded are kept and said; the store screen is only said to be asked for.
using UnityEngine;

public class TapJoyController : MonoBehaviour {
	static string purchasedItems = "";
	public int coins = 0;
	
	/// <summary>
	/// The ids bought, separated by commas.
	/// </summary>
	public string getPurchasedItems(){
		return purchasedItems;
	}
	
	public void awardTapPoints(int points){
		coins += points;
		Debug.Log("TapJoy: awarded " + points + " coins, " + coins + " in all");
	}
	
	public void showVirtualGoods(){
		Debug.Log("TapJoy: the virtual goods store was asked for");
	}
	
	/// <summary>
	/// For tests only: what the service answers after a purchase.
	/// </summary>
	public static void SetPurchasesForTest(string itemIDs){
		purchasedItems = itemIDs;
	}
}
