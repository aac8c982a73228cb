/*
 * Displays a tip message in the Text child named txtMessage and attaches its presenter on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipView : ViewMono
{
    public const string txtMessage = "txtMessage";

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<TipViewPresenter>();
    }

    public void UpdateTipMess(string message)
    {
        TextDict[txtMessage].text = message;
    }
}
