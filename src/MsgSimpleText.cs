/*
 * Holds a text-only toast. Init sets the message and the sound name, and PopSound plays that sound
 * or, when none was given, "uiPop".
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgSimpleText : MonoBehaviour
{
    public Text msgText;

    string popSound;

    public void PopSound()
    {
        if (!string.IsNullOrEmpty(popSound))
            DCUtility.soundPopAtOrigin(popSound, false);
        else
            DCUtility.soundPopAtOrigin("uiPop", false);
    }

    public void Init(string msg, string soundName = "")
    {
        msgText.text = msg;

        popSound = soundName;
    }
}
