/*
 * Shows the start menu and turns btnStart into a Next event for its presenter.
 */
using UnityEngine;

public class MenuView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<MenuViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn)) return true;
        if (btn.name == "btnStart")
        {
            OnSendMessage(ViewEvent.Next);
        }
        return false;
    }
}
