// Stand-in for the Unity engine (not Unity's code): objects, components and the hierarchy, as the
// game's scripts use them. Host.cs runs their messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Clone(original, parent, null);
        /// <summary>
        /// The rotation is dropped here, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Clone(original, null, position);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Host.Clone(original, parent, position);

        // The object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; destroying a component does nothing in this stub,
            // unlike Unity, which removes that component.
            if (obj is GameObject go && !go.destroyed) Host.doomed.Add(go);
        }

        // Keeps the object's root when a scene is loaded.
        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was) Host.Awaken(this);
        }

        public T GetComponent<T>()
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it: " + name);
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Attach(new T());
            Host.Awaken(this);
            return c;
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Host.objects.Find(o => !o.destroyed && o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awake, started;

        public GameObject gameObject => go;
        public override string name { get => go.name; set => go.name = value; }
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parents add only their position; Unity also applies each parent's rotation and
            // scale, so localScale has no effect on position here.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        // As in Unity, the world position stays when the parent changes.
        public Transform parent
        {
            get => parentT;
            set
            {
                var p = position;
                Link(value);
                position = p;
            }
        }

        internal void Link(Transform value)
        {
            parentT?.children.Remove(this);
            parentT = value;
            value?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float time;
        internal Coroutine waitFor;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// Min and max are dropped, unlike Unity, whose RangeAttribute keeps them in public fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
