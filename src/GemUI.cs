/*
 * Keeps a counting display in step with the user's gem total, listening for gem changes only while
 * enabled and only once StartFlag.isStart is set.
 */
using UnityEngine;

public class GemUI : MonoBehaviour {

    public DCNumberCounting gemCounting;

    void OnEnable()
    {
        if (!StartFlag.isStart) return;

        DataClass.Instance.userData.OnGemNumChange.OnAction += UpdateUI;		
		UpdateUI(DataClass.Instance.userData.GemNum);
	}
	
	void OnDisable() {
        if (!StartFlag.isStart) return;

        DataClass.Instance.userData.OnGemNumChange.OnAction -= UpdateUI;		
	}
	
	private void UpdateUI(int count)
    {
        gemCounting.Val = count;
	}

}
