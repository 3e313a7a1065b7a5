/*
 * Keeps a static registry of boost definitions, each on its own scene object, and picks one at
 * random by weight for a game mode. Each instance adds itself to dict by id in Awake. MakeList
 * then builds list, normalList and runningList from dict, and IndexOf and ChooseRandomBoost read
 * those lists, so MakeList must run after the objects have woken. ChooseRandomBoost keeps drawing
 * until the pick suits the player's recorded distances.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BoostStatic : MonoBehaviour {
	public static Dictionary<string, BoostStatic> dict;
	public static List<BoostStatic> list;	
	public static List<BoostStatic> normalList;	
	public static List<BoostStatic> runningList;	

	public string id;
	public string boostName;
	public string boostDesc;
	public float selectWeight = 100;
	
	public BoostOption option;

	public GameObject uiShowcasePrefab;
	public GameObject uiBadgePrefab;

	public DCCost buyCost;
	public bool isNormal;
	public bool isRunning;
	
	/// <summary>
	/// The first object with a given id wins. A later object with the same id replaces it only when
	/// the stored entry has been destroyed, because Unity's == reports a destroyed object as null.
	/// </summary>
	void Awake() {
		if (dict == null) {
			dict = new Dictionary<string, BoostStatic> ();
		}
		if (list == null) {
			list = new List<BoostStatic> ();
		}
		if (normalList == null) {
			normalList = new List<BoostStatic> ();	
		}
		if (runningList == null) {
			runningList = new List<BoostStatic> ();	
		}
		if (!dict.ContainsKey (id)) {
			dict.Add (id, this);
		} else {
			if (dict[id] == null){
				dict[id] = this;
			}
		}
	}
	
	/// <summary>
	/// The object hides itself as soon as it is enabled, after Awake has registered it, so it
	/// serves only as data.
	/// </summary>
	void OnEnable () {
		this.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// All three lists are ordered by id with the default string ordering, so a boost's index in
	/// list stays the same while the set of ids is unchanged.
	/// </summary>
	public static void MakeList () {
		list = dict.OrderBy(kp => kp.Key).Select(kp => kp.Value).ToList();        
		normalList = dict.OrderBy(kp => kp.Key).Where (pair=>pair.Value.isNormal==true).Select(pair => pair.Value).ToList();        
		runningList = dict.OrderBy(kp => kp.Key).Where (pair=>pair.Value.isRunning==true).Select(pair => pair.Value).ToList();        
	}
	
	/// <summary>
	/// Searches list, not dict, so an id returns -1 until MakeList has included it.
	/// </summary>
	public static int IndexOf (string id) {
		for (int i = 0; i < list.Count; i++) {
			if (list[i].id == id) {
				return i;
			}
		}
		return -1;
	}
	
	public static BoostStatic ChooseRandomBoost(DCGameMode gameMode) {
		float totalWeight = 0;
		List<BoostStatic> modeList;
		switch (gameMode){
		case DCGameMode.Normal:
			modeList = normalList;
			break;
		case DCGameMode.Running:
			modeList = runningList;
			break;
		default:
			modeList = new List<BoostStatic>();
			break;
		}
		for(int i=0; i<modeList.Count; i++) {
			totalWeight += modeList[i].selectWeight;
		}

		float addedWeight = 0;
		float roll = 0;
		
		BoostStatic choose = null;
		
        UserData userData = DataClass.Instance==null? null : DataClass.Instance.userData;
        GameData gameData = DataClass.Instance==null? null : DataClass.Instance.gameData;
        
        // Cumulative weights pick the entry. With weights 100, 50 and 50 the total is 200; a roll
        // of 120 passes 100 but not 150, so the second boost is chosen.
        do{
			addedWeight = 0;
			roll = Random.Range(0, totalWeight);
			for(int i=0; i<modeList.Count; i++) {
				addedWeight += modeList[i].selectWeight;
				if (roll <= addedWeight) {
		        	choose = modeList[i];
					break;
				}
			}
			
			// Filtering follows the mode stored in gameData, or the gameMode argument while there
			// is no data yet.
			switch(gameData == null ? gameMode : gameData.gameMode)
			{
			// Grave boosts are dropped while the last distance is 0, and each restart boost is
			// dropped while its matching best distance is 0. A dropped pick leaves choose null, so
			// the loop draws again.
			case DCGameMode.Normal:
                if (userData != null && userData.lastDistance == 0 && choose != null)
                {
					switch(choose.option.option)
					{
					case BoostOption.Option.CoinAtGrave:
					case BoostOption.Option.RecoverAtGrave:
					case BoostOption.Option.RestartAtGrave:
						choose = null;
						break;
					}
				}
				
				if (userData != null && userData.bestDistanceToday == 0 && choose != null)
                {
					switch(choose.option.option)
					{
					case BoostOption.Option.RestartAtTodayBest:
						choose = null;
					break;
					}
				}
				
				if (userData != null && userData.bestDistanceEver == 0 && choose != null)
                {
					switch(choose.option.option)
					{
					case BoostOption.Option.RestartAtAlltimeBest:
						choose = null;
						break;
					}
				}
				break;
				
			case DCGameMode.Running:
                if (userData != null && userData.lastRunningDistance == 0 && choose != null)
                {
					switch(choose.option.option)
					{
					case BoostOption.Option.CoinAtGrave:
					case BoostOption.Option.RecoverAtGrave:
					case BoostOption.Option.RestartAtGrave:
						choose = null;
						break;
					}
				}
				
				if (userData != null && userData.bestRunningDistanceToday == 0 && choose != null)
                {
					switch(choose.option.option)
					{
					case BoostOption.Option.RestartAtTodayBest:
						choose = null;
						break;
					}
				}
				
				if (userData != null && userData.bestRunningDistanceEver == 0 && choose != null)
                {
					switch(choose.option.option)
					{
					case BoostOption.Option.RestartAtAlltimeBest:
						choose = null;
						break;
					}
				}
				break;
			}
		}while(choose == null);
		
        return choose;
    }
}
