using UnityEngine;

/// <summary>
/// Each method forwards its argument to GameInfoView unchanged. This presenter keeps no state of
/// its own.
/// </summary>
public class GameInfoViewPresenter : ViewPresenterMono<GameInfoViewPresenter, GameInfoView>
{
    public void ShowOrHideHighSpeed(bool b)
    {
        ViewComponent.ShowOrHideHighSpeed(b);
    }

    public void UpdateHighSpeed(float f)
    {
        ViewComponent.HighSpeedOnce = f;
    }
    /// <summary>
    /// 更新分数
    /// </summary>
    /// <param name="score"></param>
    public void UpdateScore(int score)
    {
        ViewComponent.Score = score;
    }
    /// <summary>
    /// 跟新当前速度
    /// </summary>
    /// <param name="speed"></param>
    public void UpdateCurrentSpeed(float speed)
    {
        ViewComponent.CurrentSpeed = speed;
    }
    /// <summary>
    /// 更新齿轮
    /// </summary>
    /// <param name="gear"></param>
    public void UpdateGear(int gear)
    {
        ViewComponent.Gear = gear;
    }
    /// <summary>
    /// 更新距离
    /// </summary>
    /// <param name="f"></param>
    public void UpdateDistance(float f)
    {
        ViewComponent.Distance = f;
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    /// <param name="t"></param>
    public void UpdateTime(int t)
    {
        ViewComponent.Time = t;
    }
    /// <summary>
    /// 显示距离或时间
    /// </summary>
    /// <param name="b"></param>
    public void ShowTimeOrDistance(bool b)
    {
        ViewComponent.ShowTimeOrDistance(b);
    }
    /// <summary>
    /// 设置时间和距离的背景颜色
    /// </summary>
    /// <param name="c"></param>
    public void SetImgColorBgColor(Color c)
    {
        ViewComponent.ImgTimeBgColor = c;
    }
}
