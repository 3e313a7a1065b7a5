/*
 * Runs a timed offer to continue the game. A gauge shrinks over duration after startDelay, and
 * when it empties the game state machine gets GAMEOVER. Paying the recover cost, or a finished
 * reward video, sends RECOVER instead. A recovery adds a retry and a recovery count and runs the
 * achievement check. isDone lets only one outcome fire per enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecoverPlayerUI : MonoBehaviour
{
    public float duration;
    public float startDelay;
    public Transform gaugeImage;
    public DCCostControl recoverCost;
    public Button adBtn;

    private float startTime;
    private bool isDone;

    void OnEnable()
    {
        isDone = false;
        startTime = Time.time;

        recoverCost.Cost = AppData.Instance.recoverCost;
        adBtn.interactable = RewardVideoControl.IsReady();
    }

    void Update()
    {
        if (isDone)
            return;

        // The gauge stays full for startDelay and then falls linearly. With a duration of 5 and a
        // delay of 1, at 3.5 seconds it is (5 + 1 - 3.5) / 5 = 0.5, and it reaches 0 at 6 seconds.
        float ratio = Mathf.Clamp01((duration + startDelay - (Time.time - startTime))/ duration);
        gaugeImage.localScale = new Vector3(ratio, 1f, 1f);

        if (ratio <= 0)
        {
            isDone = true;

            GameControl.Instance.fsm.SendEvent("GAMEOVER");
        }
    }

    public void ButtonAct_RecoverCost()
    {
        if( isDone )
            return;

        UserData user = DataClass.Instance.userData;
        if (user.ConsumeCost(AppData.Instance.recoverCost))
        {
            DataClass.Instance.gameData.retryNum ++;
            isDone = true;

            user.record.recoveryCount ++;
            DataClass.Instance.Achievement();

            GameControl.Instance.fsm.SendEvent("RECOVER");
        }
        else
        {
            NotEnoughCredit.PopNotEnoughDlg(AppData.Instance.recoverCost);
        }
    }

    public void ButtonAct_RecoverAD()
    {
        if (isDone)
            return;

        // Removing the handler before adding it keeps repeated presses from stacking handlers.
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;
        RewardVideoControl.OnADFinished.OnAction += ADFinished;
        RewardVideoControl.ShowVideo();
    }

    void ADFinished(bool result)
    {
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;

        // A false result changes nothing and leaves the offer and countdown running; once the
        // offer is over, a finished video changes nothing either.
        if (result && !isDone)
        {
            DataClass.Instance.gameData.retryNum ++;
            isDone = true;
            DataClass.Instance.userData.record.recoveryCount ++;
            DataClass.Instance.Achievement();

            GameControl.Instance.fsm.SendEvent("RECOVER");
        }
    }
}
