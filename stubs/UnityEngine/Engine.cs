// Stand-in for the Unity player loop: one scene of GameObjects, the script lifecycle (Awake, OnEnable,
// Start, FixedUpdate, Update, OnDisable), coroutines, Invoke, the tweens, visibility callbacks,
// destruction at the end of the frame, Instantiate and messages. The host drives it a fixed step of
// 1/60 s of game time at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeTime;
        internal int advancedFrame;
        internal bool done;
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
        static int loading;

        static int frameCount;
        public static bool quitRequested { get; internal set; }
        /// <summary>Exceptions thrown by scripts; like Unity, the frame goes on after each.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>Empties the scene and every plug-in stand-in, for a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
            pendingDestroy.Clear(); visible.Clear(); errors.Clear();
            frameCount = 0; quitRequested = false; loading = 0;
            Time.time = 0;
            PlayerPrefs.Reload();
            Input.Clear();
            Screen.SetResolution(1080, 1920, true);
            DG.Tweening.DOTween.Clear();
            GoogleMobileAd.Reset();
            UM_InAppPurchaseManager.Reset();
            UnityEngine.Advertisements.Advertisement.Reset();
        }

        /// <summary>While loading, objects are built and wired without Awake; EndLoad then wakes them, as a scene load does.</summary>
        public static void BeginLoad() { loading++; }

        public static void EndLoad()
        {
            loading--;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Activate(c);
        }

        public static IReadOnlyList<GameObject> AllObjects { get { return objects; } }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's GameObject.Find also accepts a path, such as a
            // parent's name, a slash and a child's name, which this stub never finds.
            return objects.FirstOrDefault(go => !go.destroyed && go.name == name && go.activeInHierarchy);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (loading == 0 && c.gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (!mb.live && mb.enabled && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.live) return;
            mb.live = false;
            Call(mb, "OnDisable");
            // Ends the script's coroutines when the script is disabled as well as when it is
            // deactivated or destroyed, unlike Unity, where disabling a script leaves its
            // coroutines running.
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)mb) co.done = true;
        }

        internal static void ActivityChanged(GameObject go, bool nowActive)
        {
            if (loading > 0) return;
            Propagate(go, nowActive, true);
        }

        static void Propagate(GameObject go, bool nowActive, bool root)
        {
            if (!root && !go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                if (nowActive != go.activeInHierarchy) return;
                if (nowActive) Activate(c); else Deactivate(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Propagate(child.gameObject, nowActive, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading > 0 || !(b is MonoBehaviour mb) || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Activate(mb); else Deactivate(mb);
        }

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invokes, tweens, visibility, destruction.</summary>
        public static void Frame()
        {
            Time.time = frameCount * FrameTime;
            frameCount++;

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !IsLive(mb)) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            }

            Physics();
            // Each callback runs exactly once per frame here, whereas Unity runs FixedUpdate on
            // its own fixed timestep, which may be zero or several times in a frame.
            foreach (string callback in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.started && IsLive(mb)) Call(mb, callback);

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.advancedFrame == frameCount) continue;
                // Only null, WaitForSeconds and WWW are awaited; any other yielded value, such as
                // another Coroutine or WaitForEndOfFrame, leaves the coroutine waiting forever
                // here, while Unity waits for that coroutine or for the end of the frame.
                bool ready = co.wait == null
                    || (co.wait is WaitForSeconds && Time.time >= co.resumeTime)
                    || (co.wait is WWW www && www.isDone);
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(co => co.done);

            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.time > Time.time) continue;
                invokes.Remove(invoke);
                if (!invoke.target.destroyed) Call(invoke.target, invoke.method);
            }

            DG.Tweening.DOTween.Step(FrameTime);
            Visibility();
            Input.EndFrame();

            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
        }

        static void Physics()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
                // Gravity is a fixed (0, -9.81, 0) applied to every non-kinematic body, and bodies
                // never collide, unlike Unity's physics.
                body.velocity += (new Vector3(0, -9.81f, 0) + body.acceleration) * FrameTime;
                body.acceleration = Vector3.zero;
                go.transform.position += body.velocity * FrameTime;
            }
        }

        /// <summary>A renderer is seen once its object is active and its scripts have started.</summary>
        static void Visibility()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer == null) continue;
                bool seen = !go.destroyed && go.activeInHierarchy
                    && go.components.All(c => !(c is MonoBehaviour mb) || mb.started || !IsLive(mb));
                if (seen == visible.Contains(renderer)) continue;
                if (seen) visible.Add(renderer); else visible.Remove(renderer);
                SendMessage(go, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.advancedFrame = frameCount;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { co.done = true; return; }
            co.wait = co.routine.Current;
            if (co.wait is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
        }

        internal static void Invoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add((target, method, Time.time + time));
        }

        internal static void Destroy(Object o)
        {
            if ((object)o != null && !pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        /// <summary>
        /// No OnDestroy message is sent to scripts here, unlike Unity, which calls OnDestroy on
        /// each script of a destroyed object.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) { Deactivate(c); c.destroyed = true; }
                go.transform.SetParentRaw(null);
                go.destroyed = true;
                objects.Remove(go);
                behaviours.RemoveAll(mb => mb.owner == (object)go);
            }
            else if (o is Component c)
            {
                Deactivate(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) behaviours.Remove(mb);
            }
            invokes.RemoveAll(i => i.target.destroyed);
        }

        internal static void SendMessage(GameObject go, string method, object value)
        {
            // A method that no script has is skipped silently, whereas Unity's SendMessage logs an
            // error by default when nothing receives it.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, method, value);
        }

        /// <summary>Sends a message to every active object, disabled scripts included (FingerGestures does so).</summary>
        public static void SendMessageToAll(string method, object value = null)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy) SendMessage(go, method, value);
        }

        /// <summary>Calls a script's method by name, at any access level, with no argument or the one given.</summary>
        static object Call(MonoBehaviour mb, string name, object value = null)
        {
            MethodInfo method = FindMethod(mb.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = found;
            return found;
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)(Object)original;
            loading++;
            GameObject clone = Clone(source, null, map, pairs);
            foreach (var pair in pairs) CopyFields(pair.from, pair.to, map);
            loading--;
            clone.name = source.name + "(Clone)";
            if (clone.activeInHierarchy) Propagate(clone, true, true);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var clone = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            clone.SetActiveRaw(source.activeSelf);
            clone.transform.SetParentRaw(parent);
            map[source] = clone;
            foreach (Component c in source.components)
            {
                Component copy = c is Transform ? clone.transform : clone.AddComponent(c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, clone.transform, map, pairs);
            return clone;
        }

        /// <summary>Copies fields as Unity's serializer would: scripts' public fields, the engine's own state, arrays and lists copied, references into the copied hierarchy pointing at their clones.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform t)
            {
                to.transform.localPosition = t.localPosition;
                to.transform.localRotation = t.localRotation;
                to.transform.localScale = t.localScale;
            }
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of scripts are skipped even when marked SerializeField, which
                    // Unity would copy.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!engineType && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType) || f.Name.Contains("k__BackingField") && type == typeof(Transform))
                        continue;
                    object value = f.GetValue(from);
                    // Fields that hold other class instances keep the values the new component was
                    // built with, whereas Unity copies Serializable classes by value.
                    if (value is Object || value is Array || value is IList || value == null || value is string || f.FieldType.IsValueType)
                        f.SetValue(to, CopyValue(value, map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
