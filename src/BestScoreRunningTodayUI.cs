using UnityEngine;
using UnityEngine.UI;

public class BestScoreRunningTodayUI : MonoBehaviour
{
    public Text scoreText;
    public Text distanceText;

    public string scoreFormat;
    public string distanceFormat;

    public GameObject scoreNewMark;
    public GameObject distanceNewMar;

    void OnEnable()
    {
        // Refreshes only once StartFlag.isStart is set. Enabling earlier leaves the texts
        // unchanged.
        if (!StartFlag.isStart)
            return;

        UpdateUI();
    }

    void OnDisable()
    {
        if (!StartFlag.isStart)
            return;
    }

    /// <summary>
    /// Shows today's running bests, read once each time the object is enabled.
    /// </summary>
    void UpdateUI()
    {
        if (string.IsNullOrEmpty(scoreFormat))
            scoreText.text = DataClass.Instance.userData.bestRunningScoreToday.ToString();
        else
            scoreText.text = string.Format(
                scoreFormat, DataClass.Instance.userData.bestRunningScoreToday);

        // With a format, {0} gets the whole part and {1} gets the fraction times ten. For example,
        // 3.25 gives 3 and about 2.5.
        if (string.IsNullOrEmpty(distanceFormat))
            distanceText.text = DataClass.Instance.userData.bestRunningDistanceToday.ToString();
        else
            distanceText.text = string.Format(
                distanceFormat,
                Mathf.Floor(DataClass.Instance.userData.bestRunningDistanceToday),
                (DataClass.Instance.userData.bestRunningDistanceToday - Mathf.Floor(DataClass.Instance.userData.bestRunningDistanceToday)) * 10);

        // Uses >= so matching today's best also shows the mark. Marks are optional.
        if (scoreNewMark != null)
            scoreNewMark.SetActive(DataClass.Instance.gameData.Score >= DataClass.Instance.userData.bestRunningScoreToday);

        if (distanceNewMar != null)
            distanceNewMar.SetActive(DataClass.Instance.gameData.Distance >= DataClass.Instance.userData.bestRunningDistanceToday);
    }
}
