/*
 * Shows the all-time best running score and distance from the user data, each through an optional
 * format string, and turns on the new-record marks when the current game's score or distance
 * reaches them. UpdateUI runs only on enable while StartFlag.isStart is set, so later changes
 * appear only after the object is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreRunningEverUI : MonoBehaviour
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
            scoreText.text = DataClass.Instance.userData.bestRunningScoreEver.ToString();
        else
            scoreText.text = string.Format(
                scoreFormat, DataClass.Instance.userData.bestRunningScoreEver);

        // With a format, {0} gets the whole part and {1} the tenths, both rounded to a tenth. For
        // example, 7.5 gives 7 and 5.
        if (string.IsNullOrEmpty(distanceFormat))
            distanceText.text = DataClass.Instance.userData.bestRunningDistanceEver.ToString();
        else
            distanceText.text = string.Format(
                distanceFormat, 
                Mathf.Floor(Mathf.Round(DataClass.Instance.userData.bestRunningDistanceEver * 10f) / 10f),
                Mathf.Round(DataClass.Instance.userData.bestRunningDistanceEver * 10f) % 10f);

        // The marks compare the gameData score and distance with the running bests. A value equal
        // to the best, say 300 against 300, still shows the mark. An unassigned mark is skipped.
        if (scoreNewMark != null)
            scoreNewMark.SetActive(DataClass.Instance.gameData.Score >= DataClass.Instance.userData.bestRunningScoreEver);

        if (distanceNewMar != null)
            distanceNewMar.SetActive(DataClass.Instance.gameData.Distance >= DataClass.Instance.userData.bestRunningDistanceEver);
    }
}
