// Stand-in for Unity's UI, event and scene modules (UnityEngine.UI, .EventSystems, .Events,
// .SceneManagement). Widgets hold their state; a button's click is the host calling the method
// the scene wires to it. Scenes are what the host registers for each name.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Widgets only hold state; Button.onClick and EventTrigger entries run their listeners only
    /// when the host invokes them, and SceneManager keeps a requested scene pending until
    /// LoadPending destroys the root objects not marked keep and builds the composition registered
    /// for that name.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Scrollbar : Behaviour
    {
        public float value { get; set; }
    }

    public class ScrollRect : Behaviour
    {
        public bool horizontal { get; set; } = true;
        public RectTransform content { get; set; }
    }

    public class LayoutElement : Behaviour
    {
        public float preferredWidth { get; set; } = -1;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
    }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public enum EventTriggerType { PointerDown, PointerUp }

    /// <summary>A scene's pointer trigger: its entries run when the pointer goes down on the object and up again.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(PointerEventData eventData) { Run(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(PointerEventData eventData) { Run(EventTriggerType.PointerUp, eventData); }
        void Run(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers.ToList()) if (e.eventID == id) e.callback.Invoke(data); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> compositions = new Dictionary<string, Action>();
        static string active = string.Empty, pending;

        /// <summary>Host: what a scene holds, made when it loads (a scene with none loads empty).</summary>
        public static void Register(string sceneName, Action compose) { compositions[sceneName] = compose; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>The load happens at the start of the next frame, as in the engine.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject go in Engine.AllObjects().Where(g => g.transform.parent == null && !g.keep))
                Engine.DestroyScene(go);
            active = name;
            Engine.Record("Scene loaded: " + name);
            // Unity logs an error for a scene missing from the build instead of loading an empty
            // one.
            Engine.Compose(compositions.TryGetValue(name, out Action compose) ? compose : () => { });
        }

        internal static void Clear() { active = string.Empty; pending = null; }
    }
}
