// A stand-in for Unity's engine: objects, game objects, components and scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>Marks the object; it leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        /// <summary>Clones the original's game object with its components, their field values and its children.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Clone(null);
            copy.name = source.name + "(Clone)";
            // The clone is always made active here, while Unity keeps the original's active state.
            copy.SetActive(true);
            if (original is GameObject)
                return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>A live component of that type on an active object of the scene, else null.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (type.IsInstanceOfType(component))
                            return component;
            return null;
        }

        static bool Alive(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return Alive(obj);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other is null && !Alive(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity would also call OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>The first one on this object or on one of its parents.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            // No Awake or OnEnable runs here, unlike Unity's AddComponent, which calls Awake at
            // once on an active object.
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name on every script of the object, as Unity does.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!Host.Message(this, methodName, value))
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { layer = layer, tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = transform.localPosition;
            foreach (Component component in components)
                if (!(component is Transform))
                    component.CopyTo(copy);
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            // Inactive children are collected too, while Unity's overload without includeInactive
            // skips them.
            results.Clear();
            Collect(transform, results);
        }

        static void Collect<T>(Transform t, List<T> results)
        {
            foreach (Component component in t.gameObject.components)
                if (component is T found)
                    results.Add(found);
            foreach (Transform child in t.children)
                Collect(child, results);
        }

        internal void CopyTo(GameObject target)
        {
            // MemberwiseClone copies fields shallowly, so a cloned script's references still point
            // at the original's objects; Unity remaps references that point inside the copied
            // hierarchy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            if (copy is MonoBehaviour script)
                script.started = false;
            target.components.Add(copy);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the named method as a coroutine: up to its first yield now, the rest in later frames.</summary>
        public void StartCoroutine(string methodName)
        {
            Host.StartRoutine(this, (System.Collections.IEnumerator)Host.Call(this, methodName, null));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; private set; } = Quaternion.identity;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, so Rotate never moves children; Unity
            // transforms the local position by them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent is not null)
                parent.children.Remove(this);
            parent = newParent;
            if (newParent is not null)
                newParent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        /// <summary>Turns by Euler angles in degrees about the object's own axes.</summary>
        public void Rotate(float x, float y, float z)
        {
            rotation = rotation * Quaternion.Euler(x, y, z);
        }
    }
}
