/*
 * Mirrors the user's running score multiplier in a text. It subscribes to its change event on
 * enable, draws the current value at once and unsubscribes on disable, so updates arrive only
 * while it is shown. An empty format shows the bare number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreRunningMultiplierUI : MonoBehaviour
{
    public Text scoreMultiText;

    public string scoreMultiFormat;

    void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.OnScoreRunningMultiplierChange.OnAction += UpdateUI;

        UpdateUI(DataClass.Instance.userData.ScoreRunningMultiplier);
    }

    void OnDisable()
    {
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.OnScoreRunningMultiplierChange.OnAction -= UpdateUI;
    }

    void UpdateUI(int multiplier)
    {
        if (string.IsNullOrEmpty(scoreMultiFormat))
            scoreMultiText.text = multiplier.ToString();
        else
            scoreMultiText.text = string.Format(scoreMultiFormat, multiplier);
    }
}
