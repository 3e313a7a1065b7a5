/*
 * Opens the leaderboard or achievement screen from buttons, and does nothing when SocialManager
 * reports no connection.
 */
using UnityEngine;

public class GooglePlayUI : MonoBehaviour {

	public void ButtonAct_Leaderboard()
    {
        if (SocialManager.Instance.CheckConnection())
        {
            SocialManager.Instance.ShowLeaderboard();
        }
    }

    public void ButtonAct_Achievement()
    {
        if (SocialManager.Instance.CheckConnection())
        {
            SocialManager.Instance.ShowAchievement();
        }
    }

}
