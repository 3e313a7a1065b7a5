/*
 * Shows the selected background in a showcase and, when the selection changes, slides and fades
 * the old prefab out while a new one slides and fades in from the other side. oldBgIndex and
 * currentBGObj track what is on screen, and newBGIsActive records whether it was drawn with its
 * purchased material.
 */
using UnityEngine;

public class BackgroundShowcase : MonoBehaviour {

	public Transform targetAnchor;

	int oldBgIndex;
	GameObject currentBGObj;
	bool newBGIsActive = true;

	void OnEnable(){
		if(!StartFlag.isStart){return;}

		DataClass.Instance.userData.OnSelectedBgChange.OnAction += UpdateBG;

		// show default bg
		oldBgIndex = BackgroundStatic.IndexOf(DataClass.Instance.userData.SelectedBg);

		BackgroundStatic bgStatic = BackgroundStatic.dict[DataClass.Instance.userData.SelectedBg];

		currentBGObj = targetAnchor.FillObject(bgStatic.showcasePrefab).gameObject;
	}

	void OnDisable(){
		if(!StartFlag.isStart){return;}

		DataClass.Instance.userData.OnSelectedBgChange.OnAction -= UpdateBG;
	}

	void UpdateBG(string code){
		var newIndex = BackgroundStatic.IndexOf(code);

		// Same background: only refresh it when it has just been purchased.
		if(newIndex == oldBgIndex){
			// Plays the effect and swaps the shown prefab to its purchased material at full white.
			if(!newBGIsActive && DataClass.Instance.userData.purchasedItemList.Contains(code)){
				var effectObj = PoolManagerUtility.Spawn(string.Empty, PrefabProvider.Instance.GetPrefabObject("tadaEffect"), "UIAnchor") as RectTransform;
				effectObj.RectToFill(20f);
				currentBGObj.GetComponent<SpriteGroupRenderAnim>().SetColor(Color.white,true);
				newBGIsActive = true;
			}
			return;
		}
	
		var newBGObj = Instantiate(BackgroundStatic.dict[code].showcasePrefab);
		newBGObj.transform.SetParent(targetAnchor);

		newBGIsActive = DataClass.Instance.userData.purchasedItemList.Contains(code);

		// animate to new BG
		if(((newIndex > oldBgIndex) && !(oldBgIndex == 0 && newIndex == BackgroundStatic.list.Count-1)) 
				|| (oldBgIndex == (BackgroundStatic.list.Count-1) && newIndex == 0)
		   ){
			// Reached when moving forward or wrapping from last to first; with five backgrounds, 4
			// to 0 lands here while 0 to 4 takes the else branch.
			BGAnim(-15,currentBGObj,newBGObj, newBGIsActive);
		}else{	// new background lefter
			BGAnim(15,currentBGObj,newBGObj, newBGIsActive);
		}

		oldBgIndex = newIndex;
		currentBGObj = newBGObj;

	}

	/// <summary>
	/// The old background fades to clear and moves by startOffset with callback arg 0, so BgAction
	/// destroys it; the new one starts at -startOffset and moves by startOffset to x 0 while fading
	/// in with arg 1, which keeps it. The parameter newBGIsActive hides the field of the same name.
	/// </summary>
	void BGAnim(float startOffset,GameObject oldBG,GameObject newBG,bool newBGIsActive){
		oldBG.GetComponent<SpriteGroupRenderAnim>().StartColorAnim(new Color(1,1,1,0), 0.3f, BgAction,0);
		iTween.MoveTo(oldBG,iTween.Hash(
			"islocal", true,
			"x", oldBG.transform.localPosition.x+startOffset,
			"time", 0.3f,
			"easetype", iTween.EaseType.easeInSine
		));

		newBG.transform.localPosition = new Vector3(-startOffset,0,0);

		newBG.GetComponent<SpriteGroupRenderAnim>().SetColor(new Color(1,1,1,0),newBGIsActive);
		newBG.GetComponent<SpriteGroupRenderAnim>().StartColorAnim(new Color(1,1,1,1), 0.3f, BgAction,1);
		iTween.MoveTo(newBG,iTween.Hash(
			"islocal", true,
			"x", newBG.transform.localPosition.x+startOffset,
			"time", 0.3f,
			"easetype", iTween.EaseType.easeInSine
		));
	}

	void BgAction(GameObject bgObj,int arg){
		if(arg==0){
			Destroy(bgObj);
		}
	}

}
