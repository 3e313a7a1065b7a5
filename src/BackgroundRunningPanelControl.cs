/*
 * Drives the running background: it places grave, best-today and best-ever markers at the player's
 * stored distances, shows the boost-driven coin and health pack markers and the score multiplier
 * sign, and recycles distance panels that scroll past the left edge. Positions along x use two
 * local units per displayed meter, and UpdatePanel reverses that when it labels a panel. Listeners
 * are attached in OnEnable and removed in OnDisable on the same DataClass events, so each enable
 * must be matched by a disable.
 */
using UnityEngine;

public class BackgroundRunningPanelControl : MonoBehaviour {

	/// <summary>
	/// World x below which a panel is shifted right by whole multiples of moveOffset.
	/// </summary>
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
	/// Set by the first Update call, so that call wraps nothing.
	/// </summary>
	bool isStart;
	void OnEnable(){
		if(!StartFlag.isStart){return;}

		// Pack markers start hidden, and only UpdateBoost shows them.
		coinPackObj.gameObject.SetActive(false);
		healthPackObj.gameObject.SetActive(false);

		// A stored distance of zero hides its marker; otherwise the marker sits at distance*2, so
		// 150 m gives local x 300.
		var userData = DataClass.Instance.userData;
		// grave
		if(userData.lastRunningDistance == 0){
			graveObj.gameObject.SetActive(false);
        }else{
            graveObj.gameObject.SetActive(true);
            graveObj.localPosition = new Vector3(DataClass.Instance.userData.lastRunningDistance*2, graveObj.localPosition.y, graveObj.localPosition.z);
        }
        // best today
		if(userData.bestRunningDistanceToday == 0){
			bestTodayObj.gameObject.SetActive(false);
		}else{
			bestTodayObj.gameObject.SetActive(true);
			bestTodayObj.localPosition = new Vector3(DataClass.Instance.userData.bestRunningDistanceToday*2, bestTodayObj.localPosition.y, bestTodayObj.localPosition.z);
		}
		// best ever
		if(userData.bestRunningDistanceEver == 0){
			bestEverObj.gameObject.SetActive(false);
		}else{
			bestEverObj.gameObject.SetActive(true);
			bestEverObj.localPosition = new Vector3(DataClass.Instance.userData.bestRunningDistanceEver*2, bestEverObj.localPosition.y, bestEverObj.localPosition.z);
		}

		// Event register
		DataClass.Instance.gameData.OnPlayerPassLastDistance.OnAction += PlayerPassLastDistance;
		DataClass.Instance.gameData.OnPlayerPassTodayBestDistance.OnAction += PlayerPassTodayBestDistance;
		DataClass.Instance.gameData.OnPlayerPassAlltimeBestDistance.OnAction += PlayerPassAlltimeBestDistance;
		DataClass.Instance.gameData.OnBoostChange.OnAction += UpdateBoost;
		DataClass.Instance.gameData.OnPlayerPassCoinPackDistance.OnAction += UpdateCoinPack;
		DataClass.Instance.gameData.OnPlayerPassHealthPackDistance.OnAction += UpdateHealthPack;

		DataClass.Instance.userData.OnScoreRunningMultiplierChange.OnAction += UpdateScoreMulti;
		// Applies the current multiplier now instead of waiting for a change event.
		UpdateScoreMulti(DataClass.Instance.userData.ScoreRunningMultiplier);
	}

	void OnDisable(){
		if(!StartFlag.isStart){return;}

		DataClass.Instance.gameData.OnPlayerPassLastDistance.OnAction -= PlayerPassLastDistance;
		DataClass.Instance.gameData.OnPlayerPassTodayBestDistance.OnAction -= PlayerPassTodayBestDistance;
		DataClass.Instance.gameData.OnPlayerPassAlltimeBestDistance.OnAction -= PlayerPassAlltimeBestDistance;
		DataClass.Instance.gameData.OnBoostChange.OnAction -= UpdateBoost;
		DataClass.Instance.gameData.OnPlayerPassCoinPackDistance.OnAction -= UpdateCoinPack;
		DataClass.Instance.gameData.OnPlayerPassHealthPackDistance.OnAction -= UpdateHealthPack;

		DataClass.Instance.userData.OnScoreRunningMultiplierChange.OnAction -= UpdateScoreMulti;
	}

	void UpdateBoost(){
		var gameData = DataClass.Instance.gameData;

		// The option value is cast to int for the label, so 5 shows as "+5".
		if(gameData.GetOptionValue(BoostOption.Option.CoinAtGrave) >0){
			var coinNum = (int)gameData.GetOptionValue(BoostOption.Option.CoinAtGrave);
			graveCoinObj.SetActive(true);
			for(int i=0;i<graveCoinText.Length;i++){
				// grave text
				graveCoinText[i].text = string.Format("+{0}",coinNum);
            }
		}else{
			graveCoinObj.SetActive(false);
		}

		// grave
		if(gameData.GetOptionValue(BoostOption.Option.RecoverAtGrave) >0){
			graveHeartObj.SetActive(true);
		}else{
			graveHeartObj.SetActive(false);
		}

		// coin pack
		if(gameData.GetOptionValue(BoostOption.Option.CoinSupplyPerDist) >0){
			coinPackObj.gameObject.SetActive(true);
			coinPackObj.localPosition = new Vector3(gameData.GetOptionValue(BoostOption.Option.CoinSupplyPerDist)*2, coinPackObj.localPosition.y, coinPackObj.localPosition.z);
		}else{
			coinPackObj.gameObject.SetActive(false);
		}

		// health pack
		if(gameData.GetOptionValue(BoostOption.Option.HealthPackSupplyPerDist) >0){
			healthPackObj.gameObject.SetActive(true);
			healthPackObj.localPosition = new Vector3(gameData.GetOptionValue(BoostOption.Option.HealthPackSupplyPerDist)*2, healthPackObj.localPosition.y, healthPackObj.localPosition.z);
		}else{
			healthPackObj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the grave marker after the player passes it, but only when CharPlayerable.IsInited()
	/// is true; the two methods below follow the same rule.
	/// </summary>
	void PlayerPassLastDistance(){
		// grave
		if(CharPlayerable.IsInited()){
			graveObj.gameObject.SetActive(false);
		}
	}
	void PlayerPassTodayBestDistance(){
		// best today
		if(CharPlayerable.IsInited()){
			bestTodayObj.gameObject.SetActive(false);
		}
	}
	void PlayerPassAlltimeBestDistance(){
		// best ever
		if(CharPlayerable.IsInited()){
			bestEverObj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Labels a recycled panel with its x divided by two as whole meters and shrinks the font for
	/// long numbers: scale is 0.1 minus 0.015 per digit beyond two, so 50 keeps 0.1 and 1234 gets
	/// 0.07.
	/// </summary>
	void UpdatePanel(int panelNum){
		var showDist = (int)(rendersTrans[panelNum].localPosition.x/2);
		panelTextMesh[panelNum].text = string.Format("{0}<size=64>m</size>",showDist);
		// change font
		float fontScale = 0.1f - Mathf.Max(0,Mathf.FloorToInt(Mathf.Log(showDist,10))-1)*0.015f;
		panelTextMesh[panelNum].transform.localScale = Vector3.one * fontScale;
	}

	void UpdateScoreMulti(int num){
		// The sign sits 20 units per multiplier step and shows num+1, so num 0 gives x 20 and
		// "X1".
		scoreMultiObj.localPosition = new Vector3((num+1)*(20),scoreMultiObj.localPosition.y,scoreMultiObj.localPosition.z);
		for(int i=0;i<scoreMultiText.Length;i++){
			scoreMultiText[i].text = string.Format("{0} <size=56>X</size>{1}",Localization.Get("score"),num+1);
		}
	}

	void UpdateCoinPack(){
		// Moves the marker to the next coin pack point on the same two-units-per-meter scale.
		coinPackObj.localPosition = new Vector3(DataClass.Instance.gameData.nextCoinPackPoint*2, coinPackObj.localPosition.y, coinPackObj.localPosition.z);
	}
	void UpdateHealthPack(){
		healthPackObj.localPosition = new Vector3(DataClass.Instance.gameData.nextHealthPackPoint*2, healthPackObj.localPosition.y, healthPackObj.localPosition.z);
	}
	void Update () {
		if(!isStart){isStart = true;return;}
		for(int i=0; i<rendersTrans.Length; i++){
			if(rendersTrans[i].position.x < leftAnchorPos){
				// Shifts by the fewest whole moveOffset steps that bring the panel back to the
				// anchor or beyond: with anchor -10, x -25 and step 10, ceil(1.5)=2 steps move it
				// to -5.
				rendersTrans[i].position += Mathf.Ceil((leftAnchorPos-rendersTrans[i].position.x)/moveOffset.x) * moveOffset;
				UpdatePanel(i);
			}
		}
	}
}
