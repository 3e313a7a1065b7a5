/*
 * Saved progress record for one achievement, linked by achieveName to its definition in
 * DCAchievementOriginalData.dict. Increase adds progress and, once currentStep reaches the
 * definition's current goal, asks DCAchievementManager to complete it. Completion, hiding and
 * reporting to Google Play are done by the manager, which writes back into these fields.
 */
using UnityEngine;

/// <summary>
/// 実績クラス
/// </summary>
[System.Serializable]
public class DCAchievementEntity
{
	/// <summary>
	/// 実績名、オリジナルデータの名前と同じにする必要がある。
	/// </summary>
	public string achieveName;
	/// <summary>
	/// 達成しているか
	/// </summary>
	public bool isComplete;
	/// <summary>
	/// かくれているか（未知のアイコンなどにしてごまかしたい細かい設定はオリジナルデータにした方がいい？）
	/// これはGoogle Play Game側で再実装しなきゃ多分動的に表示は消せないと思うので、ローカルの実現度でしか考慮しない。
	/// </summary>
	public bool isHidden;
	/// <summary>
	/// 現在の実現度
	/// </summary>
	public double currentStep;
	/// <summary>
	/// 達成エントリ毎の最終達成日
	/// </summary>
	public double lastCompleteDay;

	/// <summary>
	/// 達成回数
	/// </summary>
	public int completeCount;

    [System.NonSerialized]
	public DCAction OnAchieveStepChange;

	/// <summary>
	/// オリジナルデータを返す処理
	/// </summary>
	/// <returns></returns>
	public DCAchievementOriginalData GetOriginal()
	{
		// Throws KeyNotFoundException when achieveName has no registered definition, so every
		// entity needs a matching definition.
		return DCAchievementOriginalData.dict[achieveName];
	}

	/// <summary>
	/// 実現度をリセットする処理
	/// </summary>
	public void ResetStep()
	{
		currentStep = 0f;
		OnAchieveStepChange.doAction();
	}
    /// <summary>
    /// Clears progress and flags without raising OnAchieveStepChange; completeCount and
    /// lastCompleteDay are kept, so growing goals stay enlarged after this reset.
    /// </summary>
    public void CompleteReset() {
        currentStep = 0f;
        isHidden = false;
        isComplete = false;
    }
    public bool IsNewlyComplete() {
        if (this.currentStep >= this.GetOriginal().GetGoalStep() && !isComplete && !isHidden) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 実現度を上昇させる関数
    /// </summary>
    /// <param name="num">上昇させたい値</param>
    public void Increase(double num = 1)
	{
		if(!DCAchievementManager.Instance.isStart)
		{
			return;
		}
		if (!GetOriginal().isLocalAchieve && GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
			return;

        DataClass.Instance.CheckDayPass();
		// Hidden or completed entries keep their step. When the goal is reached, FireAchievement
		// runs before the change event, so listeners see any step reset the manager made.
		if (!isHidden && !isComplete)
		{
			currentStep += num;
			if (currentStep >= GetOriginal().GetGoalStep())
			{
                this.FireAchievement();
			}
			OnAchieveStepChange.doAction();
		}
	}

	/// <summary>
	/// 実現する処理
	/// </summary>
	public void FireAchievement()
	{
		if (GetOriginal().isLocalAchieve)
		{
			if (this.IsNewlyComplete())
			{
				DCAchievementManager.Instance.FireAchievement(achieveName);
			}
		}
		else
		{
			if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
			{
				return;
			}
			if (this.IsNewlyComplete())
			{
                DCAchievementManager.Instance.FireAchievement(achieveName);
			}
		}
	}

	/// <summary>
	/// 実績を隠し実績にする処理
	/// </summary>
	public void HideAchievement()
	{
		if (GetOriginal().isLocalAchieve)
		{
			DCAchievementManager.Instance.HideLocalAchievement(achieveName);
		}
	}
}
