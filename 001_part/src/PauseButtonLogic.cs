using UnityEngine;

public class PauseButtonLogic : MonoBehaviour
{
    public GameObject   menuWindow;

    bool    pause;

    void OnClick()
    {
        // Pausing is blocked during the ready, signal and reset states, and always in battle mode.
        if (RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.SIGNAL || RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.READY ||
            RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.RESET)
        {
            return;
        }
        
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            return;

        // The flag, not Time.timeScale, sets the direction, so each accepted click alternates
        // between pause and resume.
        pause = !pause;

        // Pausing sets timeScale to 0, which stops time-scaled tweens and timers while the menu
        // shows.
        if (pause)
        {
            Time.timeScale = 0f;
            menuWindow.SetActive(true);
        }
        else
        {
            Time.timeScale = 1f;
            menuWindow.SetActive(false);
        }
    }
}
