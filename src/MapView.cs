/*
 * Shows the map picker, writes the current map name and sends a Map event with the button's digit
 * or the event its name spells.
 */
using System;
using UnityEngine;

public class MapView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<MapViewPresenter>();
    }

    public string MapName { set { TextDict["txtMap"].text = value; } }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn)) return true;
        if (btn.name.StartsWith("btnMap"))
        {
            // Index 6 is the character right after "btnMap", so btnMap2 sends 2.
            OnSendMessage(ViewEvent.Map, btn.name[6] - '0');
        }
        else if (Enum.TryParse(btn.name.Substring(3), out ViewEvent ve))
        {
            OnSendMessage(ve);
        }
        return false;
    }
}
