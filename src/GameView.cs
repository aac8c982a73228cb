/*
 * Shows the in-race controls. The steering, brake, throttle and nitro buttons are hold buttons: on
 * pointer down they send their event with true, and on pointer up with false. Pause, horn and
 * camera are plain clicks. UpdateImgFull sets the nitro gauge fill.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        foreach (ViewEvent ve in new[] { ViewEvent.Left, ViewEvent.Right, ViewEvent.Brake, ViewEvent.Throttle, ViewEvent.Full })
        {
            // The button is found by the event's name, such as btnLeft for Left, so the widget
            // names must match the ViewEvent names.
            EventTrigger trigger = ButtonDict[BTN + ve].gameObject.AddComponent<EventTrigger>();
            AddEntry(trigger, EventTriggerType.PointerDown, ve, true);
            AddEntry(trigger, EventTriggerType.PointerUp, ve, false);
        }
        gameObject.AddComponent<GameViewPresenter>();
    }

    /// <summary>
    /// Hold buttons send (ve, true) on pointer down and (ve, false) on pointer up.
    /// </summary>
    void AddEntry(EventTrigger trigger, EventTriggerType type, ViewEvent ve, bool b)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        // Each entry's lambda captures its own ve and b, so one trigger holds a down and an up
        // entry for the same event. The pointer data is ignored.
        entry.callback.AddListener(data => OnSendMessage(ve, b));
        trigger.triggers.Add(entry);
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn)) return true;
        if (btn.name == "btnPause")
        {
            OnSendMessage(ViewEvent.Pause);
        }
        else if (btn.name == "btnHorn")
        {
            OnSendMessage(ViewEvent.Horn);
        }
        else if (btn.name == "btnCamera")
        {
            OnSendMessage(ViewEvent.CameraChange, true);
        }
        return false;
    }

    public void UpdateImgFull(float f)
    {
        ImgDict["imgFull"].fillAmount = f;
    }
}
