/*
 * Fills targetAnchor with the selected background's playable prefab, falling back to "bg01" when
 * the selected id is not in the purchased list.
 */
using UnityEngine;

public class BackgroundPlayable : MonoBehaviour {

	public Transform targetAnchor;

	void Awake () {
		if(!StartFlag.isStart) {
			return;
		}
		BackgroundStatic bs = BackgroundStatic.dict[DataClass.Instance.userData.SelectedBg];
		if(DataClass.Instance.userData.purchasedItemList.Contains(bs.id)) {
			targetAnchor.FillObject(bs.playablePrefab, false);
		} else {
			targetAnchor.FillObject(BackgroundStatic.dict["bg01"].playablePrefab, false);
		}
	}
	
}
