/// <summary>
/// On Next, hides the menu and opens the garage, also opening the sign panel unless
/// GameMgr.isShowSign is set; every event plays the click sound.
/// </summary>
public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter, MenuView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        if (ve == ViewEvent.Next)
        {
            HidePanel();
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowPanel();
            if (!GameMgr.Instance.isShowSign)
            {
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowSign();
            }
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
