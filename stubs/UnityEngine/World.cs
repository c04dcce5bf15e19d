// Stand-in for the Unity engine loop (UnityEngine), headless: the objects of the scene, the frame with a fixed
// step, the messages found by reflection (Awake, Start, Update, OnMouse..., OnTriggerEnter2D), coroutines,
// Invoke, Instantiate and Destroy. Host is the stand-in's own small API for the program that plays a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    // Not Unity's: what example/ and tests/ use to run a scene.
    public static class Host {
        public static float FrameTime { get { return World.FrameTime; } }

        // Every Debug.Log line. Cleared by Reset.
        public static event Action<string> Logged {
            add { World.logged += value; }
            remove { World.logged -= value; }
        }

        // Empties the world: every object gone, time 0, input released, Random seeded.
        public static void Reset(int seed = 0) { World.Reset(seed); }

        // Builds a scene as Unity loads one: every object is made first, then the active ones wake (Awake) in order.
        public static void Load(Action buildScene) {
            World.loading = new List<Component>();
            buildScene();
            List<Component> made = World.loading;
            World.loading = null;
            foreach (Component c in made)
                World.Activate(c);
        }

        public static void Step() { World.Step(); }

        public static void Run(float seconds) {
            int frames = (int)Math.Ceiling(seconds / World.FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
                World.Step();
        }

        // Whether a screen point (pixels) is on the screen: only there can the mouse press.
        public static bool OnScreen(Vector3 screenPoint) {
            return screenPoint.x >= 0 && screenPoint.x <= Screen.width && screenPoint.y >= 0 && screenPoint.y <= Screen.height;
        }

        public static void PressMouse(Vector3 screenPoint) {
            Input.mousePosition = screenPoint;
            Input.Press(0);
        }

        public static void ReleaseMouse() { Input.Release(0); }

        // Press, a frame, release, a frame.
        public static void Click(Vector3 screenPoint) {
            PressMouse(screenPoint);
            Step();
            ReleaseMouse();
            Step();
        }

        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        public static void ReleaseKey(KeyCode key) { Input.ReleaseKey(key); }

        // The live GameObjects without a parent, in the order they were made.
        public static GameObject[] Roots() {
            return World.objects.FindAll(go => go.transform.parent == null).ToArray();
        }
    }

    internal static class World {
        /// <summary>
        /// Each Step advances time by exactly this amount, whatever the real time is; in Unity the
        /// length of a frame follows the actual frame rate and Time.deltaTime varies.
        /// </summary>
        internal const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frame;
        internal static Action<string> logged;
        internal static List<Component> loading;

        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Collider2D pressed;

        class Routine {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal Coroutine handle;
            internal double wakeTime;
            internal int wakeFrame;
        }

        class Invocation {
            internal MonoBehaviour owner;
            internal string method;
            internal double time;
        }

        internal static void Log(string line) {
            Action<string> handler = logged;
            if (handler != null)
                handler(line);
        }

        internal static void Reset(int seed) {
            foreach (GameObject go in objects)
                foreach (Component c in go.components) {
                    c.destroyed = true;
                }
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            invocations.Clear();
            overlaps.Clear();
            pressed = null;
            logged = null;
            loading = null;
            frame = 0;
            Time.now = 0;
            Input.Reset();
            Random.InitState(seed);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        // ---- the frame ----

        internal static void Step() {
            // A frame here sends only Start and Update, never FixedUpdate or LateUpdate, and
            // physics is stepped once per frame, whereas Unity sends LateUpdate after every Update
            // and runs FixedUpdate and physics on their own fixed step, zero or more times per
            // frame.
            frame++;
            Time.now = frame * (double)FrameTime;
            RunStarts();
            Physics.Step(overlaps);
            Mouse();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && !b.destroyed && b.owner.activeInHierarchy)
                    Send(b, "Update");
            RunRoutines();
            RunInvocations();
            DestroyQueued();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours() {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b)
                            all.Add(b);
            return all;
        }

        static void RunStarts() {
            bool any = true;
            while (any) {
                any = false;
                foreach (MonoBehaviour b in Behaviours())
                    if (!b.started && b.awoken && b.enabled && !b.destroyed && b.owner.activeInHierarchy) {
                        b.started = true;
                        any = true;
                        Send(b, "Start");
                    }
            }
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name) {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found))
                return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) {
                        found = m;
                        break;
                    }
                if (found != null)
                    break;
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static bool Handles(Component c, string message) { return Find(c.GetType(), message) != null; }

        // Calls a message if the component's class has it; an exception is logged, as Unity does, and the game goes on.
        internal static object Send(Component target, string message, object arg = null) {
            MethodInfo m = Find(target.GetType(), message);
            if (m == null)
                return null;
            try {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void SendToObject(GameObject go, string message, object arg = null) {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.enabled && !b.destroyed)
                    Send(b, message, arg);
        }

        internal static object CallByName(MonoBehaviour target, string method, object arg) {
            MethodInfo m = Find(target.GetType(), method);
            if (m == null)
                throw new MissingMethodException(target.GetType().Name, method);
            return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        // ---- activation ----

        internal static Component CreateComponent(Type type, GameObject owner) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = owner;
            owner.components.Add(c);
            return c;
        }

        internal static void Activate(Component c) {
            if (!c.owner.activeInHierarchy || c.destroyed)
                return;
            if (loading != null) {
                if (!loading.Contains(c))
                    loading.Add(c);
                return;
            }
            if (c is Behaviour b && !b.awoken) {
                b.awoken = true;
                Send(b, "Awake");
            }
            c.Activated();
        }

        // After activeSelf or the parent of go changed: wakes what became active, stops what became inactive.
        internal static void HierarchyActiveChanged(GameObject go, bool was) {
            bool now = go.activeInHierarchy;
            if (now == was)
                return;
            List<GameObject> affected = new List<GameObject>();
            Affected(go, affected);
            foreach (GameObject g in affected)
                foreach (Component c in g.components.ToArray()) {
                    // Deactivation here only stops coroutines; Unity also sends OnDisable to each
                    // enabled behaviour that becomes inactive.
                    if (now)
                        Activate(c);
                    else if (c is MonoBehaviour mb)
                        StopCoroutines(mb);
                }
        }

        static void Affected(GameObject go, List<GameObject> list) {
            list.Add(go);
            foreach (Transform child in go.transform.childList.ToArray())
                if (child.owner.activeSelf)
                    Affected(child.owner, list);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
            Routine r = new Routine { owner = owner, body = body, handle = new Coroutine() };
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Advance(Routine r) {
            bool more;
            try {
                more = r.body.MoveNext();
            } catch (Exception e) {
                Debug.LogException(e);
                more = false;
            }
            if (!more) {
                routines.Remove(r);
                return;
            }
            r.wakeFrame = frame + 1;
            // Any yield other than WaitForSeconds only resumes the routine on the next frame,
            // including a nested coroutine, a WaitUntil or a WaitForEndOfFrame; Unity waits until
            // a yielded coroutine finishes and until a WaitUntil predicate holds.
            r.wakeTime = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        static void RunRoutines() {
            foreach (Routine r in routines.ToArray()) {
                if (!routines.Contains(r) || frame < r.wakeFrame || Time.now < r.wakeTime - 1e-6)
                    continue;
                Advance(r);
            }
        }

        internal static void StopCoroutine(Coroutine handle) {
            routines.RemoveAll(r => r.handle == handle);
        }

        internal static void StopCoroutines(MonoBehaviour owner) {
            routines.RemoveAll(r => r.owner == owner);
        }

        // Invoked methods run even while their object is inactive, as in Unity; they stop when it is destroyed.
        internal static void Invoke(MonoBehaviour owner, string method, float delay) {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.now + Math.Max(delay, FrameTime / 2) });
        }

        internal static void CancelInvoke(MonoBehaviour owner) {
            invocations.RemoveAll(i => i.owner == owner);
        }

        static void RunInvocations() {
            foreach (Invocation i in invocations.ToArray()) {
                if (Time.now < i.time - 1e-6 || !invocations.Contains(i))
                    continue;
                invocations.Remove(i);
                try {
                    CallByName(i.owner, i.method, null);
                } catch (TargetInvocationException e) {
                    Debug.LogException(e.InnerException);
                }
            }
        }

        // ---- the mouse ----

        // The collider under a screen point, none off the screen.
        internal static Collider2D Pick(Vector3 screenPoint) {
            Camera cam = Camera.main;
            if (cam == null || !Host.OnScreen(screenPoint))
                return null;
            Vector3 p = cam.ScreenToWorldPoint(screenPoint);
            Collider2D best = null;
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabled && col.OverlapPoint(p)
                            && (best == null || go.transform.position.z <= best.transform.position.z))
                            best = col;
            return best;
        }

        // Only a press or a release looks for the collider under the pointer.
        static void Mouse() {
            // Mouse messages come only from a press or a release of the left button, so
            // OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseDrag are never sent here, unlike
            // Unity, which sends them while the pointer moves over a collider or the button is
            // held.
            if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0))
                return;
            Collider2D hit = Pick(Input.mousePosition);
            if (Input.GetMouseButtonDown(0) && hit != null) {
                pressed = hit;
                SendToObject(hit.gameObject, "OnMouseDown");
            }
            if (Input.GetMouseButtonUp(0) && pressed != null) {
                Collider2D was = pressed;
                pressed = null;
                SendToObject(was.gameObject, "OnMouseUp");
                if (hit == was)
                    SendToObject(was.gameObject, "OnMouseUpAsButton");
            }
        }

        // ---- Destroy ----

        internal static void MarkForDestroy(Object obj) {
            if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj))
                destroyQueue.Add(obj);
        }

        static void DestroyQueued() {
            foreach (Object obj in destroyQueue.ToArray()) {
                if (obj.destroyed)
                    continue;
                if (obj is GameObject go) {
                    if (go.transform.parentTransform != null)
                        go.transform.parentTransform.childList.Remove(go.transform);
                    DestroyTree(go);
                } else if (obj is Component c) {
                    DestroyComponent(c);
                    c.owner.components.Remove(c);
                } else {
                    obj.destroyed = true;
                }
            }
            destroyQueue.Clear();
        }

        static void DestroyTree(GameObject go) {
            foreach (Transform child in go.transform.childList.ToArray())
                DestroyTree(child.owner);
            foreach (Component c in go.components)
                DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c) {
            if (c is MonoBehaviour mb) {
                StopCoroutines(mb);
                CancelInvoke(mb);
            }
            // Destroying here marks the component and drops its coroutines and pending Invokes,
            // but sends no OnDisable or OnDestroy; Unity calls OnDestroy on a destroyed behaviour
            // whose Awake had run.
            c.destroyed = true;
        }

        // ---- Instantiate ----

        // Clones the whole hierarchy of the original, copies the public and [SerializeField] fields (arrays, lists and
        // [Serializable] classes deep) and points references into the original's hierarchy at the clone's counterparts.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            HierarchyActiveChanged(copy, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            copy.tag = source.tag;
            copy.hideFlags = source.hideFlags;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) {
                copy.transform.parentTransform = parent;
                parent.childList.Add(copy.transform);
            }
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                    map[c] = CreateComponent(c.GetType(), copy);
            foreach (Transform child in source.transform.childList)
                CloneTree(child.owner, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map) {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))
                        continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t) {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.Namespace == "System" || (t.Namespace ?? "").StartsWith("System."))
                return false;
            return t.Assembly == typeof(Object).Assembly ? t.IsValueType : t.IsSerializable;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map) {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
                return value;
            if (value is Object o) {
                Object counterpart;
                return map.TryGetValue(o, out counterpart) ? counterpart : o;
            }
            if (value is Array array) {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list) {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            Type type = value.GetType();
            if (type.Assembly == typeof(Object).Assembly)
                return value;
            object deep = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, deep, type, map);
            return deep;
        }
    }
}
