/*
 * A scene-wide singleton that holds tables and prices set in the Inspector: locale entries, in-app
 * items, DCCost costs, coin prices for each arrow and immunity, and a background speed curve.
 * Other code reads it through the static Instance. Each lookup scans its array in order and
 * returns the first match. When nothing matches, the result is null or 0.
 */
using UnityEngine;
using DrataTix;
using DrataTix.AdIAP;
using DrataTix.Ad;

public class AppData : MonoBehaviour {
	public static AppData Instance;
	
	public LocalData[] localData;
	public InAppItemData[] inAppItemData;
	
	public DCCost arrowSupplyCost;
	public DCCost startGameCost;
	public DCCost recoverCost;
	
	public int powerArrowCoinCost;
	public int spreadArrowCoinCost;
	public int bombArrowCoinCost;
	
	public int shieldImmCoinCost;
	public int spreadImmCoinCost;
	public int bombSpreadImmCoinCost;
	
	public AnimationCurve runningBGSpeed;

	
	public LocalData GetLocalData(string localCode) {
		if(localData == null) return null;
		
		for(int i = 0 ; i < localData.Length ; i++) {
			if(localData[i].localCode == localCode) return localData[i];
		}
		
		return null;
	}
	
	/// <summary>
	/// Arrow type numbers follow CharControl's firing switch: 1 is power, 2 is spread and 3 is
	/// bomb. Type 0 and any other value return 0.
	/// </summary>
	public int GetArrowCoinCost(int arrowType) {
		switch(arrowType) {
		case 1: return Instance.powerArrowCoinCost;
		case 2: return Instance.spreadArrowCoinCost;
		case 3: return Instance.bombArrowCoinCost;
		default: return 0;
		}
	}
	
	/// <summary>
	/// An entry matches when either its GPItemID or its GetIOSItemID equals the id. This lets one
	/// call resolve ids from either store field.
	/// </summary>
	public InAppItemData GetInAppItemById(string id) {
		foreach(InAppItemData i_data in inAppItemData) {
			if(i_data.GPItemID == id || i_data.GetIOSItemID == id) return i_data;
		}
		
		return null;
	}

	
	/// <summary>
	/// The first instance to wake keeps Instance. Any later copy destroys its own GameObject.
	/// </summary>
	void Awake() {
		if(Instance != null) {
			Destroy(gameObject);
		}
		else Instance = this;
	}
}
