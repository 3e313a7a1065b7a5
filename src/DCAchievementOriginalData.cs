using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登録する実績一つ一つのオリジナルデータ 
/// </summary>
[System.Serializable]
public class DCAchievementOriginalData : MonoBehaviour
{
	public static Dictionary<string, DCAchievementOriginalData> dict;
	public static List<DCAchievementOriginalData> list;
	/// <summary>
	/// インスペクター上のメモ（実装には影響しない）
	/// </summary>
	public string noteText;
	/// <summary>
	/// 実績名、識別に使う
	/// </summary>
	public string achieveName;

    public string achieveDesc;

    /// <summary>
    /// ローカルの実績か否か
    /// </summary>
    public bool isLocalAchieve;

	/// <summary>
	/// 実績に使うスプライト
	/// 自前の場合のみ使う
	/// </summary>
	public Sprite achieveSprite;

	/// <summary>
	/// 報酬、達成報酬としてDCCostを受けているので買い物と同じ要領でアイテムを消費したり、お金を増やしたりできる
	/// </summary>
	public DCCost reward;

	public string identifierGC;
	/// <summary>
	/// GooglePlayGame
	/// </summary>
	public string identifierGPG;

	/// <summary>
	/// 視覚的に数えやすい方にするか、実績を順番に表示できる様に実績を直列処理できるようにするかとか思ったけどGoogle Console上でやることにする。とはいえ、不具合あればやらなきゃいけないが
	/// </summary>
	public string chainedAcheveGC;
	public string chainedAcheveGPG;
	/// <summary>
	/// StepのMax度合い
	/// </summary>
	public double goalStep;
	/// <summary>
	/// クリアされたら即時実行するか、実績が完了してもしばらく動作しない様にして、動作予定の実績をまとめて実現出来る用にしておく奴。
	/// </summary>
	public bool fireImmediatly;
	/// <summary>
	/// 実績の扱いがStepであるか。
	/// </summary>
	public bool isStepType;

	void Awake()
	{
		if (!StartFlag.isStart)
			return;
		if (dict == null)
			dict = new Dictionary<string, DCAchievementOriginalData>();
		if(list == null)
			list = new List<DCAchievementOriginalData>();

		// Duplicate names keep the first registered instance.
		if (!dict.ContainsKey(achieveName))
		{
			dict.Add(achieveName,this);
		}
		if (!list.Contains(this))
		{
			list.Add(this);
		}
	}
	void OnEnable()
    {
		// Disables itself as soon as it is enabled; the data stays readable through dict.
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// ゴールを取得する関数
	/// </summary>
	/// <returns></returns>
    public virtual double GetGoalStep()
	{
		return this.goalStep;
	}

	/// <summary>
	/// ゴールを返しながら、現在のゴールを表示する文字を返す関数
	/// </summary>
	/// <returns></returns>
	public virtual string GetAchieveDesc()
	{
		return string.Format(Localization.Get(this.achieveDesc), DoubleExtension.SizedString(this.goalStep,3));
	}
}
