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
        // Refreshes only once StartFlag.isStart is set.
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
                scoreText.text = DataClass.Instance.userData.lastScore.ToString();
            else
                scoreText.text = string.Format(scoreFormat, DataClass.Instance.userData.lastScore);
        }

        // With a format, {0} gets the whole part and {1} gets the fraction times ten. For example,
        // 9.1 gives 9 and about 1.
        if (string.IsNullOrEmpty(distanceFormat))
            distanceText.text = DataClass.Instance.userData.lastDistance.ToString();
        else
            distanceText.text = string.Format(
                distanceFormat, 
                Mathf.Floor(DataClass.Instance.userData.lastDistance),
                (DataClass.Instance.userData.lastDistance - Mathf.Floor(DataClass.Instance.userData.lastDistance))*10);
    }
}
