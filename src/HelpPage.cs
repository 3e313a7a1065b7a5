/*
 * Pages through help tabs with next and previous buttons that wrap around at both ends, keeping a
 * "current/total" label and replaying a pop animation on each turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPage : MonoBehaviour {

    public Animator pageAnim;
    public DCTab pageTab;
    public Text pageText;
    private int currentPage;

	// Use this for initialization
	void OnEnable () {
        currentPage = 0;
        pageText.text = string.Format("<color=yellow>{0}</color><size=26>/{1}</size>", currentPage + 1, pageTab.tabLength);
        pageTab.TabSelect(0);
	}

    public void ButtonAct_Next()
    {
        currentPage++;
        // With 3 pages, Next from index 2 wraps to 0, so the label reads "1/3".
        if (currentPage >= pageTab.tabLength) currentPage = 0;

        pageTab.TabSelect(currentPage);
        pageText.text = string.Format("<color=yellow>{0}</color><size=26>/{1}</size>", currentPage + 1, pageTab.tabLength);

        // Restarts the pop state from its beginning even if it is already playing.
        pageAnim.Play("pop", -1, 0);
    }

    public void ButtonAct_Prev()
	{
        currentPage--;
        if (currentPage < 0) currentPage = pageTab.tabLength-1;

        pageTab.TabSelect(currentPage);
        pageText.text = string.Format("<color=yellow>{0}</color><size=26>/{1}</size>", currentPage + 1, pageTab.tabLength);

        pageAnim.Play("pop", -1, 0);
	}

}
