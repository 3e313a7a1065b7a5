/*
 * Singleton that owns the list of achievement entities, keeps it bound to the saved user data, and
 * completes, hides or resets entries. Entities are found by achieveName or by either platform
 * identifier through linear scans. FireAchievement passes local achievements to
 * FireLocalAchievement, which marks them complete, counts the completion and shows a toast.
 * Non-local ones go to Google Play at once, or, when fireImmediatly is off, later through the
 * batch overload with ignoreImmediatlyFlag set.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// サーバから返ってきたときの挙動を拡張できるように、上から指定できるようにハンドラを定義
/// </summary>
public class DCAchievementManager : MonoBehaviour
{
    /// <summary>
    /// ローカルから一度だけ読んだか。
    /// </summary>
    bool isReaded;
    /// <summary>
    /// Awake sets this on the instance that becomes the singleton; FireAchievement(name) and
    /// DCAchievementEntity.Increase return early while it is false.
    /// </summary>
    public bool isStart = false;
	/// <summary>
	/// 実績データのリスト、ローカルからの読み込みはStartでやるしかない。
	/// </summary>
	public List<DCAchievementEntity> achieveEntity;
	public static DCAchievementManager Instance;
    public DCAction<string> OnAchieveComplete;
    public DCAction<string> OnAchieveHide;


    /// <summary>
    /// シングルトンの初期化
    /// </summary>
    void Awake()
    {
        // Without StartFlag.isStart set, the component neither becomes the instance nor starts; a
        // later duplicate destroys its own GameObject.
        if (!StartFlag.isStart)
            return;
        if (Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        isStart = true;
        Instance = this;
    }

	void OnEnable()
    {
		// Runs on every enable, rebinding achieveEntity to the saved list and adding entries for
		// new definitions.
		GetAchiveListData();
	}

    /// <summary>
    /// ローカルでやるだけ実績リセット
    /// </summary>
    public void ResetLocalAchievement()
    {
        for (int i = 0; i < achieveEntity.Count; i++)
        {
            if (achieveEntity[i].GetOriginal().isLocalAchieve)
            {
                achieveEntity[i].CompleteReset();
            }
        }
    }

    public void OnSocialIsLoginOK(bool isLogin)
    {
        if (isLogin)
        {
            SocialManager.Instance.LoadLeaderboard();
        }
    }



	public List<DCAchievementEntity> GetAchiveListData()
	{
        // achieveEntity becomes the same list object as userData.achieveList, so changes to
        // entities are changes to the saved data; a missing list is created and stored back.
        List<DCAchievementEntity> ents = DataClass.Instance.userData.achieveList;
        if (ents == null)
        {
            achieveEntity = new List<DCAchievementEntity>();
            DataClass.Instance.userData.achieveList =achieveEntity;
        }
        else {
            achieveEntity = DataClass.Instance.userData.achieveList;
        }

		// Each registered definition without an entity gets a fresh one, so
		// DCAchievementOriginalData.dict must already exist; saved entries are matched by name and
		// not added twice.
		foreach(KeyValuePair<string, DCAchievementOriginalData> kvp in DCAchievementOriginalData.dict)
		{
			if (GetAchieveEntityByName(kvp.Key) == null)
			{
				DCAchievementEntity entity = new DCAchievementEntity();
				entity.achieveName = kvp.Key;
				achieveEntity.Add(entity);
			}
		}
		return achieveEntity;
	}


	/// <summary>
	/// 完了している処理
	/// </summary>
	/// <param name="id"></param>
	void UnlockAchievement(string id)
	{
		foreach (DCAchievementEntity achieve in achieveEntity)
		{
			// Every entry whose identifierGC or identifierGPG matches is marked, not just the
			// first.
			if (achieve.GetOriginal().identifierGC == id || achieve.GetOriginal().identifierGPG == id)
			{
				achieve.isComplete = true;
			}
		}
	}

	/// <summary>
	/// 隠し実績を隠さなくする処理
	/// </summary>
	/// <param name="id"></param>
	void RevealAchievement(string id)
	{
		foreach (DCAchievementEntity achieve in achieveEntity)
		{
			if (achieve.GetOriginal().identifierGC == id || achieve.GetOriginal().identifierGPG == id)
			{
				achieve.isHidden = false;
			}
		}
	}

	/// <summary>
	/// 実績の実現度を0にする処理
	/// </summary>
	/// <param name="id"></param>
	public void ResetAchieveStep(string id)
	{
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
			if (achieve.GetOriginal().identifierGC == id || achieve.GetOriginal().identifierGPG == id)
			{
				achieve.ResetStep();
			}
		}
	}

	/// <summary>
	/// 全実績を0にする処理
	/// </summary>
	public void InitAchieveStep()
	{
		foreach (DCAchievementEntity achieve in achieveEntity)
		{
			achieve.ResetStep();
		}
	}

    /// <summary>
    /// 登録した実績名を渡して、登録されているものが無くてNULLを返す
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public DCAchievementEntity GetAchieveEntityByName(string name) {
        // Linear scan returning the first entry with exactly that name; callers get null for
        // unknown names.
        foreach (DCAchievementEntity achieve in achieveEntity)
        {
            if (achieve.achieveName == name) 
            {
                return achieve;
            }
        }
        return null;
    }

	/// <summary>
	/// Googlepalgameで登録した実績のIDを渡して、それのローカルデータを得る。それで一致したモノがなければNULLを返す
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public DCAchievementEntity GetAchieveEntity(string id)
	{
		foreach(DCAchievementEntity achieve in achieveEntity)
		{
			if (achieve.GetOriginal().identifierGC == id || achieve.GetOriginal().identifierGPG == id) 
			{
				return achieve;
			}
		}
		return null;
	}

	/// <summary>
	/// まだ即時実行されていない実績をまとめて実行して、実績解除を速める処理
	/// </summary>
	public void FireAchievement(bool ignoreImmediatlyFlag = false)
	{
		foreach(DCAchievementEntity achieve in achieveEntity)
		{
            // With ignoreImmediatlyFlag true, non-local achievements that reached their goal but
            // were held back because fireImmediatly is off are sent now.
            this.FireAchievement(achieve.achieveName, ignoreImmediatlyFlag);
		}
	}

    /// <summary>
    /// 実績がクリアしたかを判定して実現を試みる処理、一度クリアしたらクリアしないでおく
    /// </summary>
    /// <param name="name"></param>
    public void FireAchievement(string name, bool ignoreImmediatlyFlag = false) {
        if (!isStart) {
            return;
        }
        DCAchievementEntity achieveEnt = GetAchieveEntityByName(name);
        if (achieveEnt == null) {
            return;
        }
        // Local achievements return here, so the editor check and the fireImmediatly setting below
        // apply only to Google Play achievements.
        if (achieveEnt.GetOriginal().isLocalAchieve) {
            this.FireLocalAchievement(name);
            return;
        }
        if (Application.isEditor) {
            return;
        }
        if (achieveEnt.IsNewlyComplete()) {
            if (ignoreImmediatlyFlag || achieveEnt.GetOriginal().fireImmediatly)
            {
                // Step type: local progress is cleared and Google Play gets one increment, so each
                // time currentStep reaches the goal counts as one step there. isComplete stays
                // false and OnAchieveComplete is not raised. Example: with a goal of 5, five
                // Increase(1) calls send one increment.
                if (achieveEnt.GetOriginal().isStepType)
                {
                    achieveEnt.ResetStep();
                    SA_Singleton<GooglePlayManager>.Instance.IncrementAchievementById(achieveEnt.GetOriginal().identifierGPG, 1);
                }
                else {
                    Debug.Log("------------------------- " + achieveEnt.GetOriginal().identifierGPG);
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(achieveEnt.GetOriginal().identifierGPG);
                    // Marked complete right after the unlock request, so IsNewlyComplete keeps
                    // this entry from being sent again.
                    achieveEnt.isComplete = true;
                    OnAchieveComplete.doAction(name);
                }
            }
        }
    }
    /// <summary>
    /// 実績がクリアしたかを判定してローカルだけで実現を試みる処理、一度クリアしたらクリアしないでおく
    /// </summary>
    /// <param name="name"></param>
    public void FireLocalAchievement(string name) {
        DCAchievementEntity achieveEnt = GetAchieveEntityByName(name);
        if (achieveEnt == null) {
            return;
        }
        if (achieveEnt.IsNewlyComplete()) {
            achieveEnt.isComplete = true;
            // The count feeds the growing goals of AchieveMultyOriginalData and
            // AchievePowOriginalData; the date is today's OLE Automation day number.
            achieveEnt.completeCount++;
            achieveEnt.lastCompleteDay = System.DateTime.Today.ToOADate();
            ToasterMessage.Instance.SetImageMessage(achieveEnt.GetOriginal().achieveSprite, Localization.Get(achieveEnt.achieveName),"complete");
            OnAchieveComplete.doAction(name);
        }
    }
	/// <summary>
	/// 実績を隠す処理
	/// </summary>
	/// <param name="name"></param>
	public void HideLocalAchievement(string name)
	{
		DCAchievementEntity achieveEnt = GetAchieveEntityByName(name);
		if (achieveEnt == null)
		{
			return;
		}
		// Hides any entry found by name; afterwards IsNewlyComplete returns false and Increase
		// stops adding progress.
		achieveEnt.isHidden = true;
		OnAchieveHide.doAction(name);
	}
}
