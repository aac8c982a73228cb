/*
 * Shows a message on the tip panel, then a coroutine hides the panel two seconds later.
 */
using System.Collections;
using UnityEngine;

public class TipViewPresenter : ViewPresenterMono<TipViewPresenter, TipView>
{
    public void UpdateTipMessage(string msg)
    {
        ShowPanel();
        ViewComponent.UpdateTipMess(msg);
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(2);
        HidePanel();
    }
}
