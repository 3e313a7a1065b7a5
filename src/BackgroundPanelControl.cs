/*
 * Draws the distance markers, score-multiplier sign and repeating meter panels on the background,
 * positioned at 2 units per meter of distance. OnEnable places or hides the grave, today-best and
 * all-time-best markers from saved distances, then subscribes to game and user events. OnDisable
 * removes the same handlers. Update recycles panels that scroll past the left anchor and relabels
 * them. Both enable and disable do nothing until StartFlag.isStart is set.
 */
using UnityEngine;

public class BackgroundPanelControl : MonoBehaviour {

	public float leftAnchorPos;
	public Transform[] rendersTrans;
	public TextMesh[] panelTextMesh;
	public Vector3 moveOffset;
	public Transform graveObj;
	public Transform bestTodayObj;
	public Transform bestEverObj;
	public Transform scoreMultiObj;
	public TextMesh[] scoreMultiText;
	public GameObject graveCoinObj;
	public TextMesh[] graveCoinText;
	public GameObject graveHeartObj;
	public Transform coinPackObj;
	public Transform healthPackObj;

	/// <summary>
	/// Lets Update skip its first frame, so panel recycling starts only on the second Update.
	/// </summary>
	private bool isStart = false;

	void OnEnable() {
		if(!StartFlag.isStart) {
			return;
		}
		// Pack markers start hidden and are shown only when UpdateBoost finds the matching option
		// above zero.
		coinPackObj.gameObject.SetActive(false);
		healthPackObj.gameObject.SetActive(false);

		UserData userData = DataClass.Instance.userData;
		// A stored distance of zero hides its marker; any other value places it at distance * 2,
		// so 150 m goes to local x 300.
		if(userData.lastDistance == 0) {
			graveObj.gameObject.SetActive(false);
		}
		else {
			graveObj.gameObject.SetActive(true);
			graveObj.localPosition = new Vector3(DataClass.Instance.userData.lastDistance * 2, graveObj.localPosition.y, graveObj.localPosition.z);
		}
		if(userData.bestDistanceToday == 0) {
			bestTodayObj.gameObject.SetActive(false);
		}
		else {
			bestTodayObj.gameObject.SetActive(true);
			bestTodayObj.localPosition = new Vector3(DataClass.Instance.userData.bestDistanceToday * 2, bestTodayObj.localPosition.y, bestTodayObj.localPosition.z);
		}
		if(userData.bestDistanceEver == 0) {
			bestEverObj.gameObject.SetActive(false);
		}
		else {
			bestEverObj.gameObject.SetActive(true);
			bestEverObj.localPosition = new Vector3(DataClass.Instance.userData.bestDistanceEver * 2, bestEverObj.localPosition.y, bestEverObj.localPosition.z);
		}

		DataClass.Instance.gameData.OnPlayerPassLastDistance.OnAction += PlayerPassLastDistance;
		DataClass.Instance.gameData.OnPlayerPassTodayBestDistance.OnAction += PlayerPassTodayBestDistance;
		DataClass.Instance.gameData.OnPlayerPassAlltimeBestDistance.OnAction += PlayerPassAlltimeBestDistance;
		DataClass.Instance.gameData.OnBoostChange.OnAction += UpdateBoost;
		DataClass.Instance.gameData.OnPlayerPassCoinPackDistance.OnAction += UpdateCoinPack;
		DataClass.Instance.gameData.OnPlayerPassHealthPackDistance.OnAction += UpdateHealthPack;
		DataClass.Instance.userData.OnScoreMultiplierChange.OnAction += UpdateScoreMulti;
		// Applies the current multiplier once, since the event only reports later changes.
		UpdateScoreMulti(DataClass.Instance.userData.ScoreMultiplier);
	}

	/// <summary>
	/// Unsubscribes every handler added in OnEnable, so a disabled or destroyed panel is not called
	/// by the shared data objects.
	/// </summary>
	void OnDisable() {
		if(!StartFlag.isStart) {
			return;
		}
		DataClass.Instance.gameData.OnPlayerPassLastDistance.OnAction -= PlayerPassLastDistance;
		DataClass.Instance.gameData.OnPlayerPassTodayBestDistance.OnAction -= PlayerPassTodayBestDistance;
		DataClass.Instance.gameData.OnPlayerPassAlltimeBestDistance.OnAction -= PlayerPassAlltimeBestDistance;
		DataClass.Instance.gameData.OnBoostChange.OnAction -= UpdateBoost;
		DataClass.Instance.gameData.OnPlayerPassCoinPackDistance.OnAction -= UpdateCoinPack;
		DataClass.Instance.gameData.OnPlayerPassHealthPackDistance.OnAction -= UpdateHealthPack;
		DataClass.Instance.userData.OnScoreMultiplierChange.OnAction -= UpdateScoreMulti;
	}

	/// <summary>
	/// Reads each boost option and toggles the matching object; pack markers are placed at the
	/// option value * 2, the same meter scale as the distance markers.
	/// </summary>
	void UpdateBoost() {
		GameData gameData = DataClass.Instance.gameData;
		if(gameData.GetOptionValue(BoostOption.Option.CoinAtGrave) > 0) {
			int coinNum = (int)gameData.GetOptionValue(BoostOption.Option.CoinAtGrave);
			graveCoinObj.SetActive(true);
			for(int i = 0; i < graveCoinText.Length; i++) {
				graveCoinText[i].text = string.Format("+{0}", coinNum);
			}
		}
		else {
			graveCoinObj.SetActive(false);
		}

		if(gameData.GetOptionValue(BoostOption.Option.RecoverAtGrave) > 0) {
			graveHeartObj.SetActive(true);
		}
		else {
			graveHeartObj.SetActive(false);
		}
		if(gameData.GetOptionValue(BoostOption.Option.CoinSupplyPerDist) > 0) {
			coinPackObj.gameObject.SetActive(true);
			coinPackObj.localPosition = new Vector3(gameData.GetOptionValue(BoostOption.Option.CoinSupplyPerDist) * 2, coinPackObj.localPosition.y, coinPackObj.localPosition.z);
		}
		else {
			coinPackObj.gameObject.SetActive(false);
		}
		if(gameData.GetOptionValue(BoostOption.Option.HealthPackSupplyPerDist) > 0) {
			healthPackObj.gameObject.SetActive(true);
			healthPackObj.localPosition = new Vector3(gameData.GetOptionValue(BoostOption.Option.HealthPackSupplyPerDist) * 2, healthPackObj.localPosition.y, healthPackObj.localPosition.z);
		}
		else {
			healthPackObj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the marker only once CharPlayerable reports it is initialised, so an event fired
	/// before that leaves the marker visible.
	/// </summary>
	void PlayerPassLastDistance() {
		if(CharPlayerable.IsInited()) {
			graveObj.gameObject.SetActive(false);
		}
	}

	void PlayerPassTodayBestDistance() {
		if(CharPlayerable.IsInited()) {
			bestTodayObj.gameObject.SetActive(false);
		}
	}

	void PlayerPassAlltimeBestDistance() {
		if(CharPlayerable.IsInited()) {
			bestEverObj.gameObject.SetActive(false);
		}
	}

	void Update () {
		if(!isStart) {
			isStart = true;
			return;
		}
		for(int i = 0; i < rendersTrans.Length; i++) {
			if(rendersTrans[i].position.x < leftAnchorPos) {
				// Moves the panel right by the fewest whole steps of moveOffset that bring it back
				// to or past the anchor: with anchor -10, x -13 and moveOffset.x 20, ceil(3 / 20)
				// = 1, so x becomes 7.
				rendersTrans[i].position += (Mathf.Ceil((leftAnchorPos - rendersTrans[i].position.x) / moveOffset.x) * moveOffset);
				UpdatePanel(i);
			}
		}
	}

	void UpdatePanel(int panelNum) {
		// Converts local x back to meters at 2 units per meter, truncating to an int.
		int meter = (int)(rendersTrans[panelNum].localPosition.x / 2);
		panelTextMesh[panelNum].text = string.Format("{0}<size=64>m</size>", meter);
		// Shrinks the text by 0.015 per extra digit past two: 50 m gives floor(log10 50) = 1, so
		// size 0.10; 1000 m gives 3, so 0.10 - 2 * 0.015 = 0.07.
		float size = 0.10f - Mathf.Max(0, Mathf.FloorToInt(Mathf.Log(meter, 10f)) - 1) * 0.015f;
		panelTextMesh[panelNum].transform.localScale = Vector3.one * size;
	}

	/// <summary>
	/// Shows and positions the multiplier as num + 1: num 2 displays "X3" and sets local x to 60.
	/// </summary>
	void UpdateScoreMulti(int num) {
		scoreMultiObj.localPosition = new Vector3((num + 1) * 20, scoreMultiObj.localPosition.y, scoreMultiObj.localPosition.z);
		for(int i = 0; i < scoreMultiText.Length; i++) {
			scoreMultiText[i].text = string.Format("{0} <size=56>X</size>{1}", Localization.Get("score"), num + 1);
		}
	}

	/// <summary>
	/// Called after the player passes a coin pack, moving the marker to the next coin-pack point.
	/// </summary>
	void UpdateCoinPack() {
		coinPackObj.localPosition = new Vector3(DataClass.Instance.gameData.nextCoinPackPoint * 2, coinPackObj.localPosition.y, coinPackObj.localPosition.z);
	}

	void UpdateHealthPack() {
		healthPackObj.localPosition = new Vector3(DataClass.Instance.gameData.nextHealthPackPoint * 2, healthPackObj.localPosition.y, healthPackObj.localPosition.z);
	}
}
