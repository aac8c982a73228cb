using UnityEngine;

/// <summary>
/// Presenter of the view V on the same object; T is the presenter itself.
/// </summary>
public class ViewPresenterMono<T, V> : MonoBehaviour where T : ViewPresenterMono<T, V> where V : ViewMono
{
    public static T Instance;
    protected V ViewComponent;

    protected virtual void Awake()
    {
        Instance = (T)this;
        ViewComponent = GetComponent<V>();
        ViewComponent.OnSendMessage += Execute;
    }

    protected virtual void Execute(ViewEvent ve, object o)
    {
    }

    public virtual void ShowPanel()
    {
        ViewComponent.ShowPanel();
    }

    public virtual void HidePanel()
    {
        ViewComponent.HidePanel();
    }
}
