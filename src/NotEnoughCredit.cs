using UnityEngine;

public static class NotEnoughCredit {
	/// <summary>
	/// Tells the player what is missing: the title, message and icon follow the cost type, e.g.
	/// "notEnough-gem", "notEnough-gem-desc" and the sprite "gem".
	/// </summary>
	public static void PopNotEnoughDlg (DCCost cost) {
		string kind = cost.type.ToString();
		Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg").GetComponent<Dialogue>();
		dlg.Init(
				Localization.Get("notEnough-" + kind),
				SpriteProvider.Instance.GetSprite(kind),
				Localization.Get("notEnough-" + kind + "-desc"),
				Localization.Get("ok"),
				"",
				null);
	}
}
