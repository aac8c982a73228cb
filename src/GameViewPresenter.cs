/*
 * Turns in-race button events from the GameView into driving input, pause, horn, camera and Full
 * actions, and resets game state when the race panel is shown. Steering, brake and throttle write
 * straight into the InputSystem.inputSystem instance, while the Full button goes through GameMgr.
 */
using UnityEngine;

public class GameViewPresenter : ViewPresenterMono<GameViewPresenter, GameView>
{
    /// <summary>
    /// Held-button events carry their pressed state as a payload whose text bool.Parse must read as
    /// True or False, case-insensitively; a null payload or other text throws. CameraChange instead
    /// unboxes o as a bool directly.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Left:
                UseLeftController(bool.Parse(o.ToString()));
                break;
            case ViewEvent.Right:
                UseRightController(bool.Parse(o.ToString()));
                break;
            case ViewEvent.Brake:
                SetBrakeState(bool.Parse(o.ToString()));
                break;
            case ViewEvent.Throttle:
                SetThrottle(bool.Parse(o.ToString()));
                break;
            case ViewEvent.Pause:
                HidePanel();
                ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.ShowPanel();
                SoundManager.Instance.PlayAudio("click");
                break;
            case ViewEvent.Full:
                UseFull(bool.Parse(o.ToString()));
                break;
            case ViewEvent.Horn:
                SoundManager.Instance.PlayAudio("Car_Horn2");
                break;
            case ViewEvent.CameraChange:
                // Only a true payload moves the camera; the click sound plays either way.
                if ((bool)o)
                {
                    GameMgr.Instance.SetCameraParent();
                }
                SoundManager.Instance.PlayAudio("click");
                break;
            default:
                break;
        }
    }
/// <summary>
/// 使用Full按钮效果
/// </summary>
/// <param name="flag"></param>
    void UseFull(bool flag)
    {
        GameMgr.Instance.useFull = flag;
        GameMgr.Instance.CarFull(flag);
    }
/// <summary>
/// 使用右转向
/// </summary>
/// <param name="flag"></param>
    void UseRightController(bool flag)
    {
        InputSystem.inputSystem.right = flag;
    }
/// <summary>
/// 使用左转向
/// </summary>
/// <param name="flag"></param>
    void UseLeftController(bool flag)
    {
        InputSystem.inputSystem.left = flag;
    }
    /// <summary>
    /// 使用刹车效果
    /// </summary>
    /// <param name="flag"></param>
    public void SetBrakeState(bool flag)
    {
        InputSystem.inputSystem.Brake(flag);
    }
/// <summary>
/// 使用油门
/// </summary>
/// <param name="flag"></param>
    public void SetThrottle(bool flag)
    {
        InputSystem.inputSystem.Accel(flag);
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PLAY;
        // timeScale 1 restores normal time flow whenever the race panel is shown again.
        Time.timeScale = 1;
    }

    public void UpdateFull(float f)
    {
        ViewComponent.UpdateImgFull(f);
    }
}
