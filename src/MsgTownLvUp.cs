/*
 * Fills a level-up toast: Init selects the name and image tabs by type and shows the level plus
 * one, so a level of 2 reads "Lv3".
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgTownLvUp : MonoBehaviour
{
    public DCTab nameTab;
    public DCTab imageTab;
    public Text levelupText;

    public void PopSound()
    {
        DCUtility.soundPopAtOrigin("levelUp", false);
    }

    public void Init(int type, int level)
    {
        nameTab.TabSelect(type);
        imageTab.TabSelect(type);
        levelupText.text = string.Format("Lv{0}", (level + 1));
    }
}
