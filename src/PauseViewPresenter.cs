/*
 * Opens the pause panel and freezes scaled time. Resume hides it and shows the race controls
 * again, while Home restores time and loads the Garage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter, PauseView>
{
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PAUSE;
        // A time scale of 0 stops scaled time, and with it every WaitForSeconds and
        // deltaTime-driven step.
        Time.timeScale = 0;
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Resume:
                HidePanel();
                ViewPresenterMono<GameViewPresenter, GameView>.Instance.ShowPanel();
                break;
            case ViewEvent.Home:
                // Scaled time is restored before leaving, so the Garage does not start frozen.
                Time.timeScale = 1;
                SceneManager.LoadScene("Garage");
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
