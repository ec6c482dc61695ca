// Stand-in for the Unity engine's player loop. The host (the example or a test) drives it: it
// registers what each scene holds, loads a scene and steps frames. Each frame runs Start, Update,
// Invoke timers, coroutines, trigger and pointer messages, end-of-frame coroutines and deferred
// destroys, with a fixed Time.deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal bool endOfFrame, done;
        internal object waitFor;
    }

    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static int loading;
        static GameObject pressed, hovered;

        /// <summary>Log lines of what the engine and the stand-ins were told, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool Echo;
        public static void Record(string line)
        {
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        /// <summary>Runs an action on the next frame, as the SDKs deliver their callbacks.</summary>
        public static void NextFrame(Action action) { nextFrame.Add(action); }

        /// <summary>
        /// Builds objects the way a scene file does: their Awake and OnEnable run after the whole
        /// composition has been made and its fields set.
        /// </summary>
        public static void Compose(Action build)
        {
            int before = objects.Count;
            loading++;
            try { build(); }
            finally { loading--; }
            if (loading == 0) AwakeAll(objects.Skip(before).ToList());
        }

        static void AwakeAll(List<GameObject> made)
        {
            foreach (GameObject go in made)
                if (!go.destroyed && go.activeInHierarchy) Wake(go);
        }

        static void Wake(GameObject go)
        {
            go.awoken = true;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed || mb.awoken) continue;
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.enabled && go.activeInHierarchy) Call(mb, "OnEnable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (loading > 0 || !c.gameObject.activeInHierarchy) return;
            if (c is MonoBehaviour mb) { mb.awoken = true; Call(mb, "Awake"); if (mb.enabled) Call(mb, "OnEnable"); }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (loading > 0) return;
            var tree = new List<GameObject>();
            Collect(go.transform, tree);
            foreach (GameObject g in tree)
            {
                if (nowActive && !g.activeInHierarchy) continue;
                if (!nowActive && !g.active) continue;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (nowActive)
                    {
                        if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                        if (mb.enabled) Call(mb, "OnEnable");
                    }
                    else if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                }
                if (!nowActive) foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject == g)) c.done = true;
            }
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            foreach (Transform c in t.children.ToList()) Collect(c, into);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a message by name, as the engine finds Awake, Update and the rest.</summary>
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] pass = ps.Length == 0 ? null : ps.Select((p, i) => i < args.Length ? args[i] : (p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
            try
            {
                object result = m.Invoke(mb, pass);
                if (result is IEnumerator e && name == "Start") StartCoroutine(mb, e);
                return result;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Call(mb, name, value);
        }

        /// <summary>Sends a message to every live script, as OnApplicationPause reaches them all.</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (GameObject go in AllObjects().Where(g => g.activeInHierarchy))
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && mb.enabled) Call(mb, name, args);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner)) c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return false; }
            // A frame lasts until a download it waits on is done, so runs repeat.
            if (c.waitFor is WWW w) return w.Finish() != null || w.isDone;
            if (c.waitFor is Coroutine inner) return inner.done;
            return Time.time >= c.resumeAt - 1e-5f;
        }

        static void Advance(Coroutine c)
        {
            c.endOfFrame = false; c.waitFor = null; c.resumeAt = float.MaxValue;
            while (c.stack.Count > 0)
            {
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
                else if (y is WaitForEndOfFrame) { c.endOfFrame = true; c.resumeAt = 0; }
                else if (y is WWW || y is Coroutine) { c.waitFor = y; c.resumeAt = 0; }
                else c.resumeAt = Time.time + Time.deltaTime / 2;
                return;
            }
            c.done = true;
        }

        internal static void Invoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == target && i.method == method);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyScene(GameObject go) { DestroyNow(go); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Collect(go.transform, tree);
                foreach (GameObject g in tree)
                {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (mb.awoken && mb.enabled && g.activeInHierarchy) Call(mb, "OnDisable");
                        if (mb.awoken) Call(mb, "OnDestroy");
                    }
                }
                foreach (GameObject g in tree) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
            invokes.RemoveAll(i => i.target.destroyed);
        }

        /// <summary>Copies an object with its children and components, as Instantiate does.</summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component is returned itself unless
            // it is a Texture2D, unlike Unity, which makes a new copy of any object, such as a
            // ScriptableObject.
            if (source == null) return original is Texture2D t ? t.Copy() : original;
            var map = new Dictionary<object, object>();
            loading++;
            GameObject copy;
            try { copy = CloneTree(source, map); }
            finally { loading--; }
            foreach (var pair in map.ToList())
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (loading == 0)
            {
                var tree = new List<GameObject>();
                Collect(copy.transform, tree);
                AwakeAll(tree);
            }
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            Transform st = source.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform r) { r.sizeDelta = sr.sizeDelta; r.pivot = sr.pivot; }
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // The copy is shallow: every field, private and unserialized ones too, keeps its
                // value, and a list or other reference field is shared with the original, unlike
                // Unity, which copies only serialized fields and gives the clone its own lists.
                var copy = (Component)c.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                copy.attach(go);
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                (copy as Component).destroyed = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children)
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // Only fields that point straight at a copied object, and Object arrays, are
                    // redirected to the copies; references inside lists still point into the
                    // original, unlike Unity, which remaps them too.
                    if (v != null && map.TryGetValue(v, out object m)) f.SetValue(c, m);
                    else if (v is Object[] arr && arr.Any(a => a != null && map.ContainsKey(a)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] is object o && map.TryGetValue(o, out object mm)) copy[i] = (Object)mm;
                        f.SetValue(c, copy);
                    }
                }
        }

        /// <summary>Destroys every object, clears the timers and resets the clock and the input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); nextFrame.Clear(); touching.Clear(); Log.Clear();
            pressed = hovered = null;
            Time.time = 0; Time.frameCount = 0;
            Input.Reset();
            SceneManager.Clear();
        }

        /// <summary>Runs frames for the given number of seconds of game time.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-5f && !Application.quit) Step();
        }

        /// <summary>One frame.</summary>
        public static void Step()
        {
            SceneManager.LoadPending();
            Time.time += Time.deltaTime;
            Time.frameCount++;
            var actions = nextFrame.ToList(); nextFrame.Clear();
            foreach (Action a in actions) a();
            Physics();
            Pointer();
            var live = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && !mb.started && mb.awoken && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time + 1e-5f).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (!i.target.destroyed) Call(i.target, i.method);
            }
            foreach (Coroutine c in coroutines.ToList()) if (!c.endOfFrame && Ready(c)) Advance(c);
            foreach (Coroutine c in coroutines.ToList()) if (c.endOfFrame && Ready(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var d in destroys.Where(d => d.Value <= Time.time + 1e-5f).ToList()) { destroys.Remove(d); DestroyNow(d.Key); }
            Input.EndFrame();
        }

        /// <summary>
        /// Trigger messages come from overlapping screen rectangles of every enabled collider on a
        /// RectTransform object, with no check for a Rigidbody or trigger flag, unlike Unity, which
        /// needs a Rigidbody on one of the pair and a trigger collider, and tests the colliders'
        /// shapes.
        /// </summary>
        static void Physics()
        {
            var colliders = AllObjects().Where(g => g.activeInHierarchy && g.transform is RectTransform)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rect a = ((RectTransform)colliders[i].transform).screenRect, b = ((RectTransform)colliders[j].transform).screenRect;
                    if (a.Overlaps(b)) now.Add(Tuple.Create(colliders[i], colliders[j]));
                }
            foreach (var pair in now)
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                if (!pair.Item1.destroyed && !pair.Item2.destroyed) Touch(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Touch(Tuple<Collider, Collider> pair, string message)
        {
            SendMessage(pair.Item1.gameObject, message, pair.Item2);
            SendMessage(pair.Item2.gameObject, message, pair.Item1);
        }

        /// <summary>The topmost active object under the pointer: the last one drawn.</summary>
        public static GameObject Under(Vector2 point)
        {
            GameObject top = null;
            foreach (GameObject go in AllObjects().Where(g => g.transform.parent == null))
                Walk(go.transform, point, ref top);
            return top;
        }

        static void Walk(Transform t, Vector2 point, ref GameObject top)
        {
            if (!t.gameObject.active) return;
            // The hit is the last matching object in hierarchy order, with no canvas sort order or
            // CanvasGroup taken into account, unlike Unity's graphic raycaster.
            if (t is RectTransform rt && rt.screenRect.Contains(point) && Hit(t.gameObject)) top = t.gameObject;
            foreach (Transform c in t.children.ToList()) Walk(c, point, ref top);
        }

        static bool Hit(GameObject go)
        {
            return go.components.Any(c => c is UI.Graphic g && g.raycastTarget && g.enabled || c is Collider col && col.enabled
                || c is IPointerDownHandler || c is IPointerUpHandler || c is IPointerExitHandler
                || c is MonoBehaviour mb && FindMethod(mb.GetType(), "OnMouseDown") != null);
        }

        static void Pointer()
        {
            GameObject under = Under(Input.mousePosition);
            var data = new PointerEventData { position = Input.mousePosition };
            // No OnPointerEnter is sent when the pointer reaches a new object, unlike Unity's
            // EventSystem; only the exit is sent.
            if (hovered != null && hovered != under)
                foreach (IPointerExitHandler h in hovered.components.OfType<IPointerExitHandler>().ToList()) h.OnPointerExit(data);
            hovered = under;
            if (Input.GetMouseButtonDown(0) && under != null)
            {
                pressed = under;
                // Pointer handlers run only on the hit object itself, unlike Unity's EventSystem,
                // which passes the event up to the nearest parent that handles it.
                foreach (IPointerDownHandler h in under.components.OfType<IPointerDownHandler>().ToList()) h.OnPointerDown(data);
                SendMessage(under, "OnMouseDown", null);
            }
            else if (Input.GetMouseButton(0) && pressed != null && !pressed.destroyed) SendMessage(pressed, "OnMouseDrag", null);
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                if (!pressed.destroyed)
                {
                    // No OnPointerClick follows the release, unlike Unity, which sends it when the
                    // pointer is released over the object it was pressed on.
                    foreach (IPointerUpHandler h in pressed.components.OfType<IPointerUpHandler>().ToList()) h.OnPointerUp(data);
                    SendMessage(pressed, "OnMouseUp", null);
                }
                pressed = null;
            }
        }
    }
}
