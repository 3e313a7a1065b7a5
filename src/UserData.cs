/*
 * Serializable save data for the player: achievement progress, currencies, scores, owned items,
 * arrow supply times and flags. Numeric values are kept in obscured types from the
 * CodeStage.AntiCheat namespace and exposed through properties that clamp them and raise change
 * events. DataInit prepares a loaded or new record for play: it fills defaults, resets last-run
 * results and feeds the two collection achievements, and it needs DCAchievementManager.Instance
 * with those entries in place. The cost methods check, pay and grant DCCost values against gems
 * and arrows.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class UserData {
	/// <summary>
    /// データバージョン
	/// </summary>
    [HideInNormalInspector]
    public int version;

    /// <summary>
    /// 実績データ
    /// </summary>
    public List<DCAchievementEntity> achieveList;

    /// <summary>
    /// インストールした日時
    /// </summary>
    [HideInNormalInspector]
    public double firstPlayTime;

    /// <summary>
    /// 最後のログイン日時
    /// </summary>
    [HideInNormalInspector]
    public double lastAttendanceDate;
    /// <summary>
    /// 最後のログイン日時(ポトラック)
    /// </summary>
    [HideInNormalInspector]
    public double lastAttendanceDatePDT;

    /// <summary>
    /// Event fields are marked NonSerialized, so they are left out of the saved data.
    /// </summary>
    [System.NonSerialized]
	public DCAction<int> OnScoreMultiplierChange;
    [System.NonSerialized]
    public DCAction<int> OnScoreRunningMultiplierChange;
    public int ScoreMultiplier
    {
        // Values below 1, including a stored 0, read as 1, and the setter stores at least 1 before
        // raising the event.
        get { return Mathf.Max(scoreMultiplier, 1); }
        set { scoreMultiplier = Mathf.Max(value, 1); OnScoreMultiplierChange.doAction(scoreMultiplier); }
    }

    [SerializeField]
    private ObscuredInt scoreMultiplier = 1;

    public int ScoreRunningMultiplier
    {
        get { return Mathf.Max(scoreRunningMultiplier, 1); }
        set { scoreRunningMultiplier = Mathf.Max(value, 1); OnScoreRunningMultiplierChange.doAction(scoreRunningMultiplier); }
    }

    [SerializeField]
    private ObscuredInt scoreRunningMultiplier = 1;

	/// <summary>
    /// ジェム所持数
	/// </summary>
    [SerializeField]
    private ObscuredInt gemNum;

    [System.NonSerialized]
    public DCAction<int> OnGemNumChange;
    /// <summary>
    /// Gems never go below 0; a larger deduction leaves 0.
    /// </summary>
    public int GemNum { get { return gemNum; } set { gemNum = Mathf.Max(value, 0); OnGemNumChange.doAction(gemNum); } }

	/// <summary>
    /// 矢所持数
	/// </summary>
    [SerializeField]
    private ObscuredInt arrowNum;

    [System.NonSerialized]
    public DCAction<int> OnArrowNumChange;
	/// <summary>
	/// Arrows are clamped to 0..5, so anything above 5 is dropped; for example, 4 + 3 stores 5.
	/// </summary>
	public int ArrowNum { get { return arrowNum; } set { arrowNum = Mathf.Clamp(value, 0, 5); OnArrowNumChange.doAction(arrowNum); } }

	/// <summary>
    /// 購入したアイテム
	/// </summary>
    public List<string> purchasedItemList;//ひとまずstringの配列で所有アイテムを表現する。

    /// <summary>
    /// 最高得点
    /// </summary>
    public ObscuredLong bestScoreEver;

    /// <summary>
    /// 今日の最高得点
    /// </summary>
    public ObscuredLong bestScoreToday;

    /// <summary>
    /// 冒険モード最高飛距離
    /// </summary>
    public ObscuredFloat bestDistanceEver;

    /// <summary>
    /// 冒険モード今日の最高飛距離
    /// </summary>
    public ObscuredFloat bestDistanceToday;

    /// <summary>
    /// 今回の得点
    /// </summary>
    public ObscuredInt lastCoin;

    /// <summary>
    /// 飛距離
    /// </summary>
    public ObscuredFloat lastDistance;

    /// <summary>
    /// 最後のスコア
    /// </summary>
    public ObscuredLong lastScore;



    /// <summary>
    /// 最高得点
    /// </summary>
    public ObscuredLong bestRunningScoreEver;

    /// <summary>
    /// 今日の最高得点
    /// </summary>
    public ObscuredLong bestRunningScoreToday;

    /// <summary>
    /// ランニングモード最高飛距離
    /// </summary>
    public ObscuredFloat bestRunningDistanceEver;

    /// <summary>
    /// ランニングモード今日の最高飛距離
    /// </summary>
    public ObscuredFloat bestRunningDistanceToday;

    /// <summary>
    /// 今回の得点
    /// </summary>
    public ObscuredInt lastRunningCoin;

    /// <summary>
    /// 飛距離
    /// </summary>
    public ObscuredFloat lastRunningDistance;
    /// <summary>
    /// 最後のスコア
    /// </summary>
    public ObscuredLong lastRunningScore;

    /// <summary>
    /// ゲームの記録データ
    /// </summary>
    public GameRecord record;

    /// <summary>
    /// 選択したキャラクターid
    /// </summary>
    [SerializeField]
    private string selectedChar;

    [System.NonSerialized]
    public DCAction<string> OnSelectedCharChange;
    /// <summary>
    /// An empty or null id reads and stores as ch01, which DataInit adds to the owned list.
    /// </summary>
    public string SelectedChar { get { if (string.IsNullOrEmpty(selectedChar)) return "ch01"; return selectedChar; } set { selectedChar = string.IsNullOrEmpty(value) ? "ch01" : value; OnSelectedCharChange.doAction(selectedChar); } }

    /// <summary>
    /// 選択した背景id
    /// </summary>
    [SerializeField]
    private string selectedBg;

    [System.NonSerialized]
    public DCAction<string> OnSelectedBgChange;
    public string SelectedBg { get { if (string.IsNullOrEmpty(selectedBg)) return "bg01"; return selectedBg; } set { selectedBg = string.IsNullOrEmpty(value) ? "bg01" : value; OnSelectedBgChange.doAction(SelectedBg); } }

    /// <summary>
    /// 最後の矢回復時刻
    /// </summary>
    public ObscuredDouble lastArrowSupplyTime;

    /// <summary>
    /// 次の矢回復時刻
    /// </summary>
    public ObscuredDouble nextArrowSupplyTime;

    /// <summary>
    /// ゲーム中に使われるフラグ
    /// </summary>
    public Dictionary<string, ObscuredInt> flag;

    /// <summary>
    /// ランキングタイプをキーにして最終スコアを取得
    /// </summary>
    /// <param name="rankType"></param>
    /// <returns></returns>
    public long GetLastScoreForLeaderboard(int rankType)
    {
        switch (rankType)
        {
            //adventure
            case 0:
                return lastScore;
            case 1:
                // Distances are reported in hundredths and truncated, so 3.5 becomes 350; unknown
                // rank types give 0.
                return (long)(lastDistance * 100f);
            case 2:
                return lastRunningScore;
            case 3:
                return (long)(lastRunningDistance * 100f);

        }
        return 0;
    }

    /// <summary>
    /// ランキングタイプをキーにして今日のベストスコアを取得
    /// </summary>
    /// <param name="rankType"></param>
    /// <returns></returns>
    public long GetBestTodayScoreForLeaderboard(int rankType)
    {
        // Same mapping of rank types as GetLastScoreForLeaderboard, applied to today's best
        // values.
        switch (rankType)
        {                //adventure
            case 0:
                return bestScoreToday;
            case 1:
                return (long)(bestDistanceToday * 100f);
            case 2:
                return bestRunningScoreToday;
            case 3:
                return (long)(bestRunningDistanceToday * 100f);

        }
        return 0;
    }

    /// <summary>
    /// データ初期化
    /// </summary>
    public void DataInit()
    {
        // Zero means unset, so the install day is written only while it is unset, as today's OLE
        // Automation day number.
        if (firstPlayTime == 0d)
            firstPlayTime = System.DateTime.Today.ToOADate();

        lastCoin = 0;
        lastScore = 0;
        lastDistance = 0;

        lastRunningCoin = 0;
        lastRunningScore = 0;
        lastRunningDistance = 0;


        if (purchasedItemList == null)
            purchasedItemList = new List<string>();

        // The default character and background are always added, so the fallback selections below
        // point at owned items.
        if (!purchasedItemList.Contains("ch01"))
            purchasedItemList.Add("ch01");

        if (!purchasedItemList.Contains("bg01"))
            purchasedItemList.Add("bg01");

        // A selection that is not owned falls back to the default, which raises the change event.
        if (!purchasedItemList.Contains(SelectedChar))
            SelectedChar = "ch01";

        if (!purchasedItemList.Contains(SelectedBg))
            SelectedBg = "bg01";

        if (record == null)
            record = new GameRecord();

        bool isAllChars = true;
        // An empty CharStatic.list leaves isAllChars true, so the achievement still receives its
        // increase.
        for (int i = 0; i < CharStatic.list.Count; i++)
        {
            if (!purchasedItemList.Contains(CharStatic.list[i].id))
            {
                isAllChars = false;
            }
        }
        // Both lookups assume DCAchievementManager.Instance exists and has an entry named
        // collectAllChar; otherwise a NullReferenceException is thrown.
        if (isAllChars && !DCAchievementManager.Instance.GetAchieveEntityByName("collectAllChar").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("collectAllChar").Increase(1);
        }

        bool isAllBgs = true;
        for (int i = 0; i < BackgroundStatic.list.Count; i++)
        {
            if (!purchasedItemList.Contains(BackgroundStatic.list[i].id))
            {
                isAllBgs = false;
            }
        }
        if (isAllBgs && !DCAchievementManager.Instance.GetAchieveEntityByName("collectAllBg").isComplete)
        {
            DCAchievementManager.Instance.GetAchieveEntityByName("collectAllBg").Increase(1);
        }
    }

    /// <summary>
    /// 最後のログインから日が変わっているか
    /// </summary>
    /// <returns></returns>
    public bool CheckLatAttendanceDate()
    {
        System.DateTime lastDate = System.DateTime.FromOADate(lastAttendanceDate);
        // Both dates are whole days when lastAttendanceDate was written by
        // UpdateLastAttendanceDate, so any later calendar day gives true; an unset value of 0 maps
        // to the OLE Automation epoch and also gives true.
        System.TimeSpan diff = System.DateTime.Today - lastDate;
        if (diff.Days >= 1)
            return true;
        return false;
    }

    /// <summary>
    /// 最後のログイン日を今日にする
    /// </summary>
    public void UpdateLastAttendanceDate()
    {
        lastAttendanceDate = System.DateTime.Today.ToOADate();
    }


    /// <summary>
    /// 矢を得る
    /// </summary>
    public void GetArrow()
    {
        // Grants at least one arrow, even if the supply time has not passed. It then grants one
        // more for each further 10 minutes that the current time lies past nextArrowSupplyTime, up
        // to 5. Example: 1 arrow with nextArrowSupplyTime 25 minutes ago loops three times and
        // ends at 4 arrows.
        if (ArrowNum < 5)
        {
            System.DateTime rtcNow = System.DateTime.Now;
            System.DateTime arrowSupplyNextTime = System.DateTime.FromOADate(nextArrowSupplyTime);
            do
            {
                ArrowNum++;
                rtcNow = rtcNow.AddMinutes(-10);
            } while (rtcNow > arrowSupplyNextTime && ArrowNum < 5);
            // Either way a new 10 minute supply period starts now; without an ArrowSupplyTimer the
            // times are written directly.
            if (ArrowSupplyTimer.Instance != null)
            {
                ArrowSupplyTimer.Instance.StartTimer(10);
            }
            else
            {
                lastArrowSupplyTime = System.DateTime.Now.ToOADate();
                nextArrowSupplyTime = System.DateTime.Now.AddMinutes(10).ToOADate();
            }
        }
    }
    /// <summary>
    /// 矢を消費
    /// </summary>
    public void ConsumeArrow()
    {
        if (ArrowNum > 0)
        {
            ArrowNum--;
            if (ArrowSupplyTimer.Instance != null)
            {
                ArrowSupplyTimer.Instance.StartTimer(10);
            }
            else
            {
                // The fallback writes through DataClass.Instance.userData rather than through this
                // object.
                UserData data = DataClass.Instance.userData;
                data.lastArrowSupplyTime = System.DateTime.Now.ToOADate();
                data.nextArrowSupplyTime = System.DateTime.Now.AddMinutes(10).ToOADate();
            }
        }
    }

    public int GetFlag(string id)
    {
        if (flag == null)
        {
            flag = new Dictionary<string, ObscuredInt>();
        }
        // Keys are stored in their EncryptDecrypt form, so GetFlag and SetFlag both pass the id
        // through it; -1 means the flag was never set.
        if (flag.ContainsKey(ObscuredString.EncryptDecrypt(id)))
        {
            return flag[ObscuredString.EncryptDecrypt(id)];
        }
        else
        {
            return -1;
        }
    }

    public void SetFlag(string id, int num = 1)
    {
        if (flag == null)
        {
            flag = new Dictionary<string, ObscuredInt>();
        }
        // Overwrites any existing value; the default num sets the flag to 1.
        flag[ObscuredString.EncryptDecrypt(id)] = num;
    }

    public bool IsExistCost(DCCost cost)
    {
        // notAvailable is never affordable and free always is; gem and arrow costs compare amount
        // with the current count, and any other type returns false.
        switch (cost.type)
        {
            case DCCostType.notAvailable:
                return false;
            case DCCostType.free:
                return true;
            case DCCostType.gem:
                if (cost.amount <= GemNum)
                {
                    return true;
                }
                break;
            case DCCostType.arrow:
                if (cost.amount <= ArrowNum)
                {
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Pays the cost only when it is affordable and returns whether it was paid; the checks match
    /// IsExistCost.
    /// </summary>
    public bool ConsumeCost(DCCost cost)
    {
        switch (cost.type)
        {
            case DCCostType.notAvailable:
                return false;
            case DCCostType.free:
                return true;
            case DCCostType.arrow:
                if (cost.amount <= ArrowNum)
                {
                    ArrowNum -= cost.amount;
                    return true;
                }
                break;
            case DCCostType.gem:
                if (cost.amount <= GemNum)
                {
                    GemNum -= cost.amount;
                    return true;
                }
                break;
        }
        return false;
    }

    public void AddCost(DCCost cost)
    {
        if (cost == null)
            return;

        // notAvailable and free grant nothing; arrow grants are clamped by the ArrowNum setter, so
        // anything above 5 is lost.
        switch (cost.type)
        {
            case DCCostType.notAvailable:
            case DCCostType.free:
                break;
            case DCCostType.arrow:
                {
                    ArrowNum += cost.amount;
                }
                break;
            case DCCostType.gem:
                {
                    GemNum += cost.amount;
                }
                break;
        }
    }
}
