using System;

namespace DrataTix.AdIAP {
	/// <summary>
	/// One store item; AppData.GetInAppItemById matches either store's id.
	/// </summary>
	[Serializable]
	public class InAppItemData {
		public string GPItemID;
		public string iosItemID;

		public string GetIOSItemID {
			get { return iosItemID; }
		}
	}
}
