/*
 * Provides a row variant that shows only the player's rank with an English ordinal suffix and
 * ignores other board entries.
 */
using UnityEngine;

public class RankSingleSlotUI : RankSlotUI {

    /// <summary>
    /// Left empty, so board entries leave this slot untouched, including its visibility.
    /// </summary>
    public override void Init(GPScore score, string scoreFormat, float unitMultiflier, int rankOffset = 0)
    {
    }

    public override void InitWithPlayerScore(string playerName, int rank, long score, string scoreFormat, float unitMultiflier)
    {
        // Name and score are ignored. Rank 0 shows a dash; other ranks get a suffix, so 112 gets
        // "th" and 22 gets "nd".
        if (rank == 0)
        {
            rankText.text = "-";
        }
        else
        {
            // 11th to 13th take "th"; otherwise the last digit decides, as in 21st or 102nd.
            switch (rank % 100 >= 11 && rank % 100 <= 13 ? 0 : rank % 10)
            {
                case 1: rankText.text = string.Format("{0}<color=white><size=18>st</size></color>", rank); break;
                case 2: rankText.text = string.Format("{0}<color=white><size=18>nd</size></color>", rank); break;
                case 3: rankText.text = string.Format("{0}<color=white><size=18>rd</size></color>", rank); break;
                default: rankText.text = string.Format("{0}<color=white><size=18>th</size></color>", rank); break;
            }
        }
    }

}
