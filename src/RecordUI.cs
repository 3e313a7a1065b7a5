/*
 * Each time the object is enabled while StartFlag.isStart is set, fills three texts with the play,
 * boost and recovery counts from the user's game record.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordUI : MonoBehaviour
{
    public Text gamePlayCountText;
    public Text boostCountText;
    public Text recoveryCountText;

    void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        UpdateUI();
    }

    void UpdateUI()
    {
        GameRecord record = DataClass.Instance.userData.record;

        gamePlayCountText.text = record.gamePlayCount.ToString();
        boostCountText.text = record.boostCount.ToString();
        recoveryCountText.text = record.recoveryCount.ToString();
    }
}
