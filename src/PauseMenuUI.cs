/*
 * Routes the in-game pause button to GameControl's in-game exit dialogue.
 */
using UnityEngine;

public class PauseMenuUI : MonoBehaviour {

    public void ButtonAct_PauseInGame()
    {
        GameControl.Instance.PopAppExitDialogueInGame();
    }
}
