/*
 * Achievement definition whose goal grows linearly with the number of recorded completions:
 * goalStep plus multiValue per completion, rounded up. The description text formats that same
 * goal. The completion count comes from the manager's entity with the same achieveName, and
 * without a manager or entity goalStep is used unrounded.
 */
using UnityEngine;

/// <summary>
/// 実績の進捗が多いほどゴールが離れるオリジナルデータ
/// 1度の実現回数が多いほどゴールが離れる
/// </summary>
public class AchieveMultyOriginalData : DCAchievementOriginalData
{
    /// <summary>
    /// 掛け算のための数値
    /// </summary>
    public double multiValue;


    /// <summary>
    /// ゴールを取得する関数
    /// </summary>
    /// <returns></returns>
    public override double GetGoalStep()
    {
        if (DCAchievementManager.Instance != null) {
            DCAchievementEntity ent = DCAchievementManager.Instance.GetAchieveEntityByName(achieveName);
            if (ent != null)
            {
                // Example: goalStep 10, multiValue 2.5 and completeCount 3 give 10 + 7.5 = 17.5,
                // rounded up to 18.
                return System.Math.Ceiling(this.goalStep + (this.multiValue * ent.completeCount));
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
        // If the entity is missing, the text shows goalStep.
        if (DCAchievementManager.Instance != null) {
            double goal = this.goalStep;
            DCAchievementEntity ent = DCAchievementManager.Instance.GetAchieveEntityByName(achieveName);
            if (ent != null)
            {
                // Same formula as GetGoalStep, so the shown number matches the goal that
                // DCAchievementEntity.IsNewlyComplete compares against.
                goal = System.Math.Ceiling(this.goalStep + (this.multiValue * ent.completeCount));
            }
            return string.Format(Localization.Get(this.achieveDesc), DoubleExtension.SizedString(goal, 3));
        }
        return string.Format(Localization.Get(this.achieveDesc), DoubleExtension.SizedString(this.goalStep, 3));
    }
}
