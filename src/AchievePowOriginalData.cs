/*
 * Achievement definition whose goal grows geometrically: goalStep times powValue raised to the
 * completion count, with the product rounded up. The exponent is capped at maxCompleteCount. The
 * count comes from the manager's entity of the same name, and the description text shows the same
 * goal; without a manager or entity goalStep is used as is.
 */
using UnityEngine;

/// <summary>
/// 実績の進捗が多いほどゴールが離れるオリジナルデータ
/// 指定の回数で制限できる
/// 1度の実現回数が多いほどゴールが離れる
/// </summary>
public class AchievePowOriginalData : DCAchievementOriginalData
{
    /// <summary>
    /// 累乗のための数値
    /// </summary>
    public double powValue;
    /// <summary>
    /// Upper limit on the exponent, so the goal stops growing after this many completions.
    /// </summary>
    public int maxCompleteCount = 100;
    /// <summary>
    /// ゴールを取得する関数
    /// </summary>
    /// <returns></returns>
    public override double GetGoalStep()
    {
        if (DCAchievementManager.Instance != null)
        {
            DCAchievementEntity ent = DCAchievementManager.Instance.GetAchieveEntityByName(achieveName);
            if (ent != null)
            {
                // Example: goalStep 10, powValue 1.5 and completeCount 2 give 10 × 2.25 = 22.5,
                // rounded up to 23; with 150 completions the exponent stays at 100.
                return System.Math.Ceiling(this.goalStep * System.Math.Pow(this.powValue, System.Math.Min(maxCompleteCount, ent.completeCount)));
            }
        }
        return this.goalStep;
    }

    /// <summary>
    /// ゴールを返しながら、現在のゴールを表示する文字を返す関数
    /// </summary>
    /// <returns></returns>
    public override string GetAchieveDesc()
    {
        if (DCAchievementManager.Instance != null)
        {
            double goal = this.goalStep;
            DCAchievementEntity ent = DCAchievementManager.Instance.GetAchieveEntityByName(achieveName);
            if (ent != null)
            {
                goal = System.Math.Ceiling(this.goalStep * System.Math.Pow(this.powValue, System.Math.Min(maxCompleteCount, ent.completeCount)));
            }
            return string.Format(Localization.Get(this.achieveDesc), DoubleExtension.SizedString(goal, 3));
        }
        return string.Format(Localization.Get(this.achieveDesc), DoubleExtension.SizedString(this.goalStep, 3));
    }

}
