/*
 * Counts down to the next midnight on a clock shifted back by DataClass.timeDiffToPDT, shown as
 * text and as a gauge that grows over the day. Updates run at most once per updateInterval of real
 * time. The target midnight is worked out again whenever the remaining time falls outside the 0 to
 * 24 h range.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftTimeToPDTUI : MonoBehaviour
{

    public Text leftTimeText;
    public Transform leftTimeGauge;

    public float updateInterval;
    float nextUpdateTime;

    System.DateTime zeroTime;
    System.DateTime pdtTime;
    float fullTimeOf24 = 24 * 3600;

    void OnEnable()
    {
		if(DataClass.Instance == null) return;
        // Scheduling the first update for now makes Update refresh the text on the next frame
        // instead of showing "-" for a full interval.
        nextUpdateTime = Time.realtimeSinceStartup;
        leftTimeText.text = "-";
        if (leftTimeGauge != null) leftTimeGauge.localScale = Vector3.one;

        pdtTime = System.DateTime.Now - DataClass.Instance.timeDiffToPDT;
        zeroTime = new System.DateTime(pdtTime.Year, pdtTime.Month, pdtTime.Day).AddDays(1);
	}

    void OnDisable()
    {
    }

    void Update()
    {
        if (DataClass.Instance == null) return;
        if (Time.realtimeSinceStartup >= nextUpdateTime)
        {
            nextUpdateTime = Time.realtimeSinceStartup + updateInterval;

            pdtTime = System.DateTime.Now - DataClass.Instance.timeDiffToPDT;

            float leftTime = (float)(zeroTime - pdtTime).TotalSeconds;

            // A negative value means midnight has passed, and 24 h or more means the clock moved
            // back; both cases pick the following midnight again.
            if (leftTime < 0f || leftTime >= fullTimeOf24)
            {
                zeroTime = new System.DateTime(pdtTime.Year, pdtTime.Month, pdtTime.Day).AddDays(1);
                leftTime = (float)(zeroTime - pdtTime).TotalSeconds;
            }

            if (leftTime > 3600f)
            {
                // Example: 5000 s gives "1:23:20". Seconds are whole, as minutes and hours are.
                leftTimeText.text = string.Format("{0}:{1:00}:{2:00}", Mathf.FloorToInt(leftTime / 3600f), Mathf.FloorToInt(leftTime / 60f) % 60, Mathf.FloorToInt(leftTime) % 60);
            }
            else
            {
                // Under an hour, only minutes and seconds are shown: 754 s gives "12:34".
                leftTimeText.text = string.Format("{0:00}:{1:00}", Mathf.FloorToInt(leftTime / 60f) % 60, Mathf.FloorToInt(leftTime) % 60);
            }

            // The width is the elapsed share of the day: 21600 s left gives 0.75.
            if (leftTimeGauge != null) leftTimeGauge.localScale = new Vector3((fullTimeOf24 - leftTime) / fullTimeOf24, 1f, 1f);
        }
    }
}
