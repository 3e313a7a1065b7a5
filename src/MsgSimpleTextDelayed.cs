/*
 * Waits out a delay, counted in scaled game time or in real time, then hands its text and sound to
 * ToasterMessage as a simple message and removes its own object through GameObjectProvider.
 */
using UnityEngine;

public class MsgSimpleTextDelayed : MonoBehaviour
{
    public float destroyTime;

    public string msg;
    public string sound;

    float startTime;
    bool isCompleted;
    bool isRealTime;

    public void Quit ()
    {
				GameObjectProvider.Instance.KillObject (gameObject);
    }

    public void Init(float _destroyTime, string _msg, string _sound, bool _isRealTime = false)
    {
        destroyTime = _destroyTime;
        msg = _msg;
        sound = _sound;
        isRealTime = _isRealTime;

        isCompleted = false;
        if (isRealTime)
            startTime = Time.realtimeSinceStartup;
        else
            startTime = Time.time;
    }

    /// <summary>
    /// The clock restarts on every enable, so a reused object waits the full delay again, using the
    /// time base from its last Init.
    /// </summary>
    void OnEnable()
    {
        isCompleted = false;
        if (isRealTime)
            startTime = Time.realtimeSinceStartup;
        else
            startTime = Time.time;
    }

    void Update()
    {
        if (isCompleted)
            return;

        if ((isRealTime && (Time.realtimeSinceStartup - startTime) > destroyTime) ||
            (!isRealTime && (Time.time - startTime) > destroyTime))
        {
            isCompleted = true;

            ToasterMessage.Instance.SetSimpleMessage(msg, sound);
            Quit();
        }
    }
}
