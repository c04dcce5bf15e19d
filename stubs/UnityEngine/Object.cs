// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// written for what this project's scripts call. The work is done headless by World (World.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    [Flags]
    public enum HideFlags {
        HideInHierarchy = 1,
    }

    public class Object {
        static int made;
        string objectName = "";
        internal bool destroyed;
        internal readonly int serial = ++made;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>
        /// Here Equals compares references only, so a destroyed object is not Equal to null,
        /// whereas Unity's Equals follows the same destroyed-is-null rule as ==.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)World.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            return (T)World.Clone(original, position, rotation);
        }

        // Destroyed at the end of the frame, children with their parent.
        public static void Destroy(Object obj) { World.MarkForDestroy(obj); }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform ownTransform;
        internal bool active = true;

        public string tag = "Untagged";

        public GameObject(string name) {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            World.Register(this);
        }

        public Transform transform { get { return ownTransform; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return active && (ownTransform.parentTransform == null || ownTransform.parentTransform.owner.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (value == active)
                return;
            bool was = activeInHierarchy;
            active = value;
            World.HierarchyActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component {
            Component c = World.CreateComponent(typeof(T), this);
            World.Activate(c);
            return (T)c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    return t;
            return default(T);
        }

        /// <summary>
        /// This is private here, whereas Unity's GetComponents is public.
        /// </summary>
        T[] GetComponents<T>() {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed)
                    found.Add(t);
            return found.ToArray();
        }

        // Itself first, then its children depth first; active ones only unless asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found) {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.ownTransform.childList.ToArray())
                Collect(child.owner, includeInactive, found);
        }
    }

    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

        // Called when its GameObject becomes active in the hierarchy.
        internal virtual void Activated() {}
    }

    public class Behaviour : Component {
        /// <summary>
        /// This is a plain field here, so changing it calls no OnEnable or OnDisable, whereas
        /// Unity's enabled property calls them when the value changes.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName, object value) {
            return World.StartCoroutine(this, (IEnumerator)World.CallByName(this, methodName, value));
        }

        public void StopCoroutine(Coroutine routine) { World.StopCoroutine(routine); }

        public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time); }

        public void CancelInvoke() { World.CancelInvoke(this); }
    }

    public class YieldInstruction {}

    public sealed class Coroutine : YieldInstruction {}

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time {
        internal static double now;

        public static float deltaTime { get { return World.FrameTime; } }
        /// <summary>
        /// Here fixedDeltaTime is the same frame time as deltaTime, whereas in Unity it is a
        /// separate physics step that can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return World.FrameTime; } }
        public static int frameCount { get { return World.frame; } }
    }

    public static class Debug {
        public static void Log(object message) { World.Log(message == null ? "Null" : message.ToString()); }
        public static void LogException(Exception exception) { World.Log("Exception: " + exception); }
    }

    public static class Screen {
        /// <summary>
        /// The screen is fixed at 1920x1080 here, whereas Unity reports the actual window or
        /// display size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public struct Resolution {}

    public class AsyncOperation : YieldInstruction {}

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute {}

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute {}

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute {}

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute {}
}

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
