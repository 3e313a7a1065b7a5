/*
 * Closes a rank panel on a vertical drag or a button press, then starts rankFoldin or rankFoldout
 * depending on fold.
 */
using UnityEngine;

public class RankFoldControl : MonoBehaviour {

	public GameObject parentObj;
	public bool fold;

	Vector2 dragStart = Vector2.zero;

	public void OnBeginDrag(){
		if(Application.isEditor)
			dragStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		else if(Input.touchCount>0)
			dragStart = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
	}

	public void OnEndDrag(){
		// On a device with no touch, dragEnd stays zero.
		Vector2 dragEnd = Vector2.zero;
		if(Application.isEditor)
			dragEnd = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		else if(Input.touchCount>0)
			dragEnd = Camera.main.ScreenToWorldPoint(Input.touches[0].position);

		// Start minus end in world units, so a negative y means the drag went up. A folded panel
		// closes on an upward drag of more than 1 unit, an unfolded one on a downward drag of more
		// than 1.
		Vector2 moveOffset = dragStart - dragEnd;

		if(fold){
			if(moveOffset.y < -1){
				ButtonAct_Close();
			}
		}else{
			if(moveOffset.y > 1){
				ButtonAct_Close();
			}
		}

	}

	public void ButtonAct_Close(){
		DCUtility.soundPopAtOrigin("click");
		GameObjectProvider.Instance.QuitObject(parentObj);
		if(fold){
			GameObjectProvider.Instance.StartupObject("rankFoldin");
		}else{
			GameObjectProvider.Instance.StartupObject("rankFoldout");
		}
	}

}
