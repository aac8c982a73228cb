/*
 * Settings panel view: a button whose name, past its first three characters, parses as a ViewEvent
 * is passed to the presenter, and Mute shows ON or OFF.
 */
using System;
using UnityEngine;

public class SetView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<SetViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn)) return true;
        if (Enum.TryParse(btn.name.Substring(3), out ViewEvent ve))
        {
            OnSendMessage(ve);
        }
        return false;
    }

    public bool Mute { set { TextDict["txtMute"].text = value ? "ON" : "OFF"; } }
}
