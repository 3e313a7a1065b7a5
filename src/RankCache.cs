/// <summary>
/// What the rank lists have loaded.
/// </summary>
public class RankCache {
	/// <summary>
	/// Forgets the loaded boards, so every rank list loads its board again when next shown.
	/// </summary>
	public void ClearAllRankData() {
		if (RankListUI.alreadyLoaded != null) System.Array.Clear(RankListUI.alreadyLoaded, 0, RankListUI.alreadyLoaded.Length);
	}
}
