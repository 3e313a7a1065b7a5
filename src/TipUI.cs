/*
 * Shows the tip only the first time: the "tip01" flag is set after the check, so later enables
 * hide the object.
 */
using UnityEngine;

public class TipUI : MonoBehaviour
{
    void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        if (DataClass.Instance.userData.GetFlag("tip01") > 0)
            gameObject.SetActive( false );

        DataClass.Instance.userData.SetFlag("tip01", 1);
    }
}
