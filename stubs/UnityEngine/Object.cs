// Stand-in for the Unity engine (not rebuilt here): objects, components and the hierarchy,
// with the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects, game objects and components in a transform hierarchy; each new GameObject is
    /// registered with the Driver, and activation, cloning, destruction, coroutines and invokes are
    /// handed to it.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // As in Unity, a destroyed object compares equal to null and is false.
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, and passing a component throws an invalid
            // cast; Unity instead copies the component's whole object and returns the matching
            // component.
            return (T)(Object)Driver.Clone((GameObject)(Object)original);
        }

        public static void Destroy(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            // The object is marked at once, while Unity delays destruction to the end of the
            // current frame.
            if (go != null) Driver.DestroyTree(go);
            else obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Driver.Register(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active || isAsset) return false;
                return transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (activeInHierarchy) Driver.Activate(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.order = ++Driver.created;
            components.Add(component);
            if (activeInHierarchy) Driver.Activate(this);
            return component;
        }

        /// <summary>Calls the method on every script of the object, as an animation event does.</summary>
        public void SendMessage(string methodName)
        {
            Driver.Message(this, methodName, null);
        }

        public static GameObject Find(string name)
        {
            return Driver.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal long order;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal virtual void OnCopied() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Driver.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { Driver.StopCoroutine(routine); }

        public void Invoke(string methodName, float time)
        {
            Driver.invokes.Add(new Driver.Pending { owner = this, method = methodName, due = Time.time + time });
        }

        internal override void OnCopied() { awoken = false; started = false; }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            // World position is the parents' local offsets summed; unlike Unity, no parent scale
            // or rotation is applied.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        // Keeps the world position, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
            if (gameObject.activeInHierarchy) Driver.Activate(gameObject);
        }

        public Transform FindChild(string childName)
        {
            return children.FirstOrDefault(c => c.name == childName && !c.destroyed);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
        internal string scene;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ExecuteInEditMode : Attribute { }
}
