using UnityEngine;
using UnityEngine.UI;

public class LastScoreRunningUI : MonoBehaviour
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
        // The score text is optional, but distanceText must be assigned.
        if (scoreText != null)
        {
            if (string.IsNullOrEmpty(scoreFormat))
                scoreText.text = DataClass.Instance.userData.lastRunningScore.ToString();
            else
                scoreText.text = string.Format(scoreFormat, DataClass.Instance.userData.lastRunningScore);
        }

        // With a format, {0} gets the whole part and {1} gets the fraction times ten. For example,
        // 4.6 gives 4 and about 6.
        if (string.IsNullOrEmpty(distanceFormat))
            distanceText.text = DataClass.Instance.userData.lastRunningDistance.ToString();
        else
            distanceText.text = string.Format(
                distanceFormat,
                Mathf.Floor(DataClass.Instance.userData.lastRunningDistance),
                (DataClass.Instance.userData.lastRunningDistance - Mathf.Floor(DataClass.Instance.userData.lastRunningDistance)) * 10);
    }
}
