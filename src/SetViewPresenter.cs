/// <summary>
/// Settings presenter: showing the panel reads the stored mute flag into the view, a Mute event
/// inverts the flag and applies it through SetManager, Back hides the panel, and every event plays
/// a click.
/// </summary>
public class SetViewPresenter : ViewPresenterMono<SetViewPresenter, SetView>
{
    public void ShowSetting()
    {
        ShowPanel();
        ViewComponent.Mute = PreviewLabs.PlayerPrefs.GetBool("Mute");
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Mute:
                bool mute = !PreviewLabs.PlayerPrefs.GetBool("Mute");
                SetManager.Instance.SetMute(mute);
                ViewComponent.Mute = mute;
                break;
            case ViewEvent.Back:
                HidePanel();
                break;
        }
        SoundManager.Instance.PlayAudio("click");
    }
}
