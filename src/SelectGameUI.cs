/*
 * Starts a game from a button press: if the user holds at least the start cost in arrows, it
 * spends arrows, sets the game mode, counts the play, advances the play-count achievements and
 * sends the button's name to the game state machine; otherwise it shows the not-enough dialog. A
 * flag stops a second start until the object is enabled again.
 */
using UnityEngine;

public class SelectGameUI : MonoBehaviour
{
    bool isStarted = false;
    
	void OnEnable()
    {
        // Re-arms the button each time this screen is shown.
        isStarted = false;
        StopAllCoroutines();
    }

    public void ButtonAct_StartGame(string gameName)    //ゲームスタートの時に
    {
        if (isStarted) return;

        UserData userData = DataClass.Instance.userData;
        if (userData.ArrowNum >= AppData.Instance.startGameCost.amount)
        {
            //アロー減少
            userData.ConsumeArrow();
            isStarted = true;

            //プレイするモードを設定
            switch (gameName)
            {
                case "GAME_NORMAL":
                    DataClass.Instance.gameData.gameMode = DCGameMode.Normal;
                    // Normal mode keeps the rank display type in 0–1, so a stored 3 becomes 0.
                    if (SettingData.Instance.rankDisplayType > 1) SettingData.Instance.rankDisplayType = 0; 
                    break;
                case "GAME_RUNNING":
                    DataClass.Instance.gameData.gameMode = DCGameMode.Running;
                    // Running mode needs at least 2, so a stored 1 becomes 2.
                    if (SettingData.Instance.rankDisplayType < 2) SettingData.Instance.rankDisplayType = 2; 
                    break;
            }

            //プレイ回数記録
            userData.record.gamePlayCount++;
            DataClass.Instance.gameData.gameCount++;
            // From the tenth play on, each start adds 1 until the achievement completes.
            if (userData.record.gamePlayCount >= 10 && !DCAchievementManager.Instance.GetAchieveEntityByName("gamePlay10times").isComplete)
            {
                DCAchievementManager.Instance.GetAchieveEntityByName("gamePlay10times").Increase(1);
            }
            if (userData.record.gamePlayCount >= 100 && !DCAchievementManager.Instance.GetAchieveEntityByName("gamePlay100times").isComplete)
            {
                DCAchievementManager.Instance.GetAchieveEntityByName("gamePlay100times").Increase(1);
            }

            // The name is sent even when no case matched, leaving the previous mode in place.
            GameControl.Instance.fsm.SendEvent(gameName);
        }
        else
        {
            NotEnoughCredit.PopNotEnoughDlg(AppData.Instance.startGameCost);
        }
    }
}
