/*
 * Lets the player pick a ranking display type, which is stored in SettingData, and then refreshes
 * the RankListUI found in the scene. The panel closes by button or by a drag; closing saves the
 * settings and hands the object back to GameObjectProvider. The editor reads the mouse, and a
 * device reads the first touch.
 */
using UnityEngine;

public class SelectRankTypeUI : MonoBehaviour
{
    Vector2 dragStart = Vector2.zero;

    public void ButtonAct_Select(int rankType)
    {
        SettingData.Instance.rankDisplayType = rankType;
        FindObjectOfType<RankListUI>().Refresh();
    }

    public void OnBeginDrag()
    {
        if (Application.isEditor)
        {
            dragStart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {
            if (Input.touchCount > 0)
                dragStart = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
        }
    }

    public void OnEndDrag()
    {
        Vector2 dragEnd = Vector2.zero;
        if (Application.isEditor)
        {
            dragEnd = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else
        {
            if( Input.touchCount > 0 )
                dragEnd = Camera.main.ScreenToWorldPoint(Input.touches[0].position);
        }

        // Start minus end below -1 means the end point is over one world unit above the start.
        // With no touch, the end stays at zero.
        if ((dragStart - dragEnd).y < -1f)
        {
            ButtonAct_Close();
        }
    }

    public void ButtonAct_Close()
    {
        SettingData.Instance.SaveSetting();
        GameObjectProvider.Instance.QuitObject(gameObject);
    }
}
