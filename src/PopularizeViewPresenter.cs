/// <summary>
/// Closes the panel on Back and plays the click sound for every event.
/// </summary>
public class PopularizeViewPresenter : ViewPresenterMono<PopularizeViewPresenter, PopularizeView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        if (ve == ViewEvent.Back)
        {
            HidePanel();
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
