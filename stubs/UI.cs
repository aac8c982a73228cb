// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems) and SceneManager: the widgets keep
// their state; clicks and pointer events come from the host. Also the empty DG.Tweening namespace.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action a) { listeners += a; }
            public void Invoke() { listeners?.Invoke(); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown, PointerUp }

    public class BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers = new List<Entry>();

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public class TriggerEvent
        {
            Action<BaseEventData> listeners;
            public void AddListener(Action<BaseEventData> a) { listeners += a; }
            public void Invoke(BaseEventData data) { listeners?.Invoke(data); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        /// <summary>Raised when a scene is loaded: the host builds it here.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then loads the scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (var g in GameObject.all.ToArray())
                if (!g.transform.parent && !g.keep) Object.Destroy(g);
            active.name = name;
            sceneLoaded?.Invoke(active);
        }
    }
}

namespace DG.Tweening
{
}
