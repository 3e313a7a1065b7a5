/*
 * Shows today's best running score and distance from the user data, each through an optional
 * format string, and turns on the new-record marks when the current game's score or distance
 * reaches them. The refresh happens only on enable while StartFlag.isStart is set, so values that
 * change while the object stays enabled are not shown.
 */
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
        if (!StartFlag.isStart)
            return;

        UpdateUI();
    }

    void OnDisable()
    {
        if (!StartFlag.isStart)
            return;
    }

    void UpdateUI()
    {
        if (string.IsNullOrEmpty(scoreFormat))
            scoreText.text = DataClass.Instance.userData.bestRunningScoreToday.ToString();
        else
            scoreText.text = string.Format(
                scoreFormat, DataClass.Instance.userData.bestRunningScoreToday);

        // With a format, {0} gets the whole part and {1} the tenths, both rounded to a tenth. For
        // example, 3.27 gives 3 and 3.
        if (string.IsNullOrEmpty(distanceFormat))
            distanceText.text = DataClass.Instance.userData.bestRunningDistanceToday.ToString();
        else
            distanceText.text = string.Format(
                distanceFormat,
                Mathf.Floor(Mathf.Round(DataClass.Instance.userData.bestRunningDistanceToday * 10f) / 10f),
                Mathf.Round(DataClass.Instance.userData.bestRunningDistanceToday * 10f) % 10f);

        // The marks compare the gameData score and distance with today's running bests. A value
        // equal to the best, such as 120 against 120, still shows the mark. An unassigned mark is
        // skipped.
        if (scoreNewMark != null)
            scoreNewMark.SetActive(DataClass.Instance.gameData.Score >= DataClass.Instance.userData.bestRunningScoreToday);

        if (distanceNewMar != null)
            distanceNewMar.SetActive(DataClass.Instance.gameData.Distance >= DataClass.Instance.userData.bestRunningDistanceToday);
    }
}
