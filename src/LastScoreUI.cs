/*
 * Shows the last score and distance stored in the user data, each through an optional format
 * string. The texts refresh only when the object is enabled while StartFlag.isStart is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class LastScoreUI : MonoBehaviour
{
    public Text scoreText;
    public Text distanceText;

    public string scoreFormat;
    public string distanceFormat;

    void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        UpdateUI();
    }

    void UpdateUI()
    {
        // The score text is optional and is skipped when unassigned; the distance text below is
        // written without a check.
        if (scoreText != null)
        {
            if (string.IsNullOrEmpty(scoreFormat))
                scoreText.text = DataClass.Instance.userData.lastScore.ToString();
            else
                scoreText.text = string.Format(scoreFormat, DataClass.Instance.userData.lastScore);
        }

        // With a format, {0} gets the whole part and {1} the tenths, both rounded to a tenth. For
        // example, 9.1 gives 9 and 1.
        if (string.IsNullOrEmpty(distanceFormat))
            distanceText.text = DataClass.Instance.userData.lastDistance.ToString();
        else
            distanceText.text = string.Format(
                distanceFormat, 
                Mathf.Floor(Mathf.Round(DataClass.Instance.userData.lastDistance * 10f) / 10f),
                Mathf.Round(DataClass.Instance.userData.lastDistance * 10f) % 10f);
    }
}
