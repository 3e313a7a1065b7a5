using System;

namespace DrataTix {
	/// <summary>
	/// Settings of one locale, found by AppData.GetLocalData(localCode).
	/// </summary>
	[Serializable]
	public class LocalData {
		public string localCode;
	}
}
