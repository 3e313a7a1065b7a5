/*
 * Starts a game when the player's arrow count reaches the start cost. It calls ConsumeArrow, sends
 * STARTGAME and ignores further presses until the object is enabled again; otherwise it opens the
 * not-enough-credit dialog.
 */
using UnityEngine;

public class StartGameUI : MonoBehaviour
{
    bool isStarted;

    void OnEnable()
    {
        isStarted = false;
        StopAllCoroutines();
    }

    public void ButtonAct_StartGame()
    {
        if (isStarted)
            return;

        UserData user = DataClass.Instance.userData;

        if (user.ArrowNum >= AppData.Instance.startGameCost.amount)
        {
            user.ConsumeArrow();
            isStarted = true;

            GameControl.Instance.fsm.SendEvent("STARTGAME");
        }
        else
        {
            NotEnoughCredit.PopNotEnoughDlg(AppData.Instance.startGameCost);
        }
    }
}
