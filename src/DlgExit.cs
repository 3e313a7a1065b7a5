/*
 * Handles the exit dialog. Option 0 quits at once; option 2 saves, shows a notice and quits after
 * a one-unit wait; any other option does nothing here.
 */
using UnityEngine;

public class DlgExit : MonoBehaviour {
	public DCTab adTab;

	void OnEnable () {
		DCAnimation.Stop(gameObject);
	}

	public void ButtonActSelect (int selectNum) {
		if (selectNum == 0) {
			Application.Quit ();
		} else if (selectNum == 2) {
			//Save
			DataClass.Instance.SaveUserData ();
			
			ToasterMessage.Instance.SetSimpleMessage(Localization.Get("exitGame-desc2"), string.Empty);
			DCAnimation.AddWaitAnim(gameObject, 1, ()=>{
				Application.Quit ();
			});	
		}
	}
}
