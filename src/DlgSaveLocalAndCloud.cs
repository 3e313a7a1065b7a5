/*
 * Offers local or cloud saving. A local save writes at once, shows a notice and closes. A cloud
 * save first checks the connection, then closes this panel and leaves a confirm dialog whose yes
 * answer starts the save request.
 */
using UnityEngine;

public class DlgSaveLocalAndCloud : DCAnimateClose {
	public void ButtonAct_LocalSave() {
		DataClass.Instance.SaveUserData ();
		
		ToasterMessage.Instance.SetSimpleMessage(Localization.Get ("saveComplete"), 0.2f);
		GameObjectProvider.Instance.QuitObject (gameObject);
	}
	
	public void ButtonAct_CloudSave() {
		if (!SocialManager.Instance.CheckConnection ()) {
			return;
		}
		
		Dialogue dlg = PrefabProvider.Instance.InstancePrefab ("dlg").GetComponent<Dialogue> ();
		dlg.Init(
				Localization.Get("cloudSave"),
				SpriteProvider.Instance.GetSprite("googleplayicon"),
				Localization.Get("cloudSaveSave"),
				Localization.Get("save"),
				Localization.Get("cancel"),
				(selectOption)=>{
					if (selectOption == 0) {
						SaveGameManager.Instance.ActionNewGameSaveRequest(dlg.gameObject);
					}
				});
		GameObjectProvider.Instance.QuitObject (gameObject);
	}
}
