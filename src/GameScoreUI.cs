/*
 * Keeps a HUD's score text, distance text and multiplier marker in step with game data. OnEnable
 * subscribes to the score and distance change events, and to the multiplier event that matches the
 * current game mode. It then pushes the current values once, so the display is right without
 * waiting for a change. OnDisable removes the same handlers, and both methods do nothing unless
 * StartFlag.isStart is set. OnDisable reads the game mode again, so it removes the handler that
 * was added only if the mode has not changed in between.
 */
using UnityEngine;


using UnityEngine.UI;

public class GameScoreUI : MonoBehaviour {
    public Text scoreText;
    public Text distanceText;

    public string scoreFormat;
    public string distanceFormat;

    public GameObject scoreMultiMarkObj;

    public bool aligneScoreLocalPos = false;
    public Vector3 noMultiScorePos;
    public Vector3 multiScorePos;

    void OnEnable(){
        if(!StartFlag.isStart){
            return;
        }
        
        DataClass.Instance.gameData.OnScoreChange.OnAction += UpdateScore;
        DataClass.Instance.gameData.OnDistanceChange.OnAction += UpdateDistance;

        UpdateScore(DataClass.Instance.gameData.Score);
        UpdateDistance(DataClass.Instance.gameData.Distance);

        // Modes other than Normal and Running subscribe to no multiplier event, so the marker and
        // score position stay as set in the scene.
        switch(DataClass.Instance.gameData.gameMode){
            case DCGameMode.Normal:
                DataClass.Instance.userData.OnScoreMultiplierChange.OnAction += UpdateScoreMultiplier;
                UpdateScoreMultiplier(DataClass.Instance.userData.ScoreMultiplier);
                break;

            case DCGameMode.Running:
                DataClass.Instance.userData.OnScoreRunningMultiplierChange.OnAction += UpdateScoreMultiplier;
                UpdateScoreMultiplier(DataClass.Instance.userData.ScoreRunningMultiplier);
                break;
        }
    }

    void OnDisable(){
        if(!StartFlag.isStart){
            return;
        }
        
        DataClass.Instance.gameData.OnScoreChange.OnAction -= UpdateScore;
        DataClass.Instance.gameData.OnDistanceChange.OnAction -= UpdateDistance;

        switch(DataClass.Instance.gameData.gameMode){
            case DCGameMode.Normal:
                DataClass.Instance.userData.OnScoreMultiplierChange.OnAction -= UpdateScoreMultiplier;
                break;

            case DCGameMode.Running:
                DataClass.Instance.userData.OnScoreRunningMultiplierChange.OnAction -= UpdateScoreMultiplier;
                break;
        }
    }

    void UpdateScore(long score){
        // With no format the score is shown as plain digits, so 1500 gives "1500"; otherwise the
        // format receives the score as {0}.
        if(string.IsNullOrEmpty(scoreFormat)){
            scoreText.text = score.ToString();
        }else{
            scoreText.text = string.Format(scoreFormat, score);
        }
    }

    void UpdateDistance(float distance){
        // A negative distance is clamped to zero, so -3 is shown as 0.
        float distInMeter = Mathf.Max(0, distance);

        if(string.IsNullOrEmpty(distanceFormat)){
            distanceText.text = distInMeter.ToString();
        }else{
            // The format gets {0} as the whole metres and {1} as the tenths, both rounded to a tenth,
            // so 12.37 gives 12 and 4, and 12.96 gives 13 and 0; a format like "{0}.{1:0}" shows one decimal.
            distanceText.text = string.Format(distanceFormat, Mathf.Floor(Mathf.Round(distInMeter * 10f) / 10f), Mathf.Round(distInMeter * 10f) % 10f);
        }
    }

    void UpdateScoreMultiplier(int mul){
        // The marker shows only above a multiplier of 1, so a multiplier of 1 or 0 hides it.
        scoreMultiMarkObj.SetActive(mul > 1);

        // When this is false, the score text keeps its position whatever the multiplier is.
        if(aligneScoreLocalPos){
            if(mul <= 1){
                scoreText.transform.localPosition = noMultiScorePos;
            }else{
                scoreText.transform.localPosition = multiScorePos;
            }
        }
    }
}
