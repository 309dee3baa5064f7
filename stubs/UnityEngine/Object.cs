// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour and ScriptableObject.
// Nothing is rendered and no physics runs; the object, lifecycle and destruction rules follow Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool Alive(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static implicit operator bool(Object obj)
        {
            return Alive(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj))
            {
                World.destroyQueue.Add(new KeyValuePair<Object, double>(obj, World.time + t));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // For a child object this marks its root as kept, so the whole hierarchy survives,
            // while Unity applies DontDestroyOnLoad only to root objects and warns for children.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return World.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return World.Clone(original, null, null, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return World.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return World.Clone(original, position, rotation, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Only components are searched, so asking for GameObject gives an empty array here, while
        /// Unity returns the active game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in World.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T)
                        {
                            found.Add((T)(Object)component);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keep;
        internal bool live;
        internal bool asset;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform();
            Attach(transform);
            World.Born(this);
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            World.ActiveChanged(this, was);
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            Attach(component);
            if (live && activeInHierarchy)
            {
                World.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                World.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        /// <summary>
        /// Only the getter is overridden: assigning a component's name stores it where this getter
        /// never reads it, so the GameObject keeps its name, unlike Unity, which renames the
        /// GameObject.
        /// </summary>
        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Position and rotation are plain fields kept per object, so moving or turning a parent
        /// leaves its children's values unchanged, unlike Unity, where a child's world position and
        /// rotation follow its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        internal Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            World.ActiveChanged(gameObject, was);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only direct children with exactly this name match, so a path such as "a/b" finds nothing
        /// here, while Unity's Find follows such paths.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.Find(child => child.name == childName);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour == null || !gameObject.live || !gameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    World.Wake(behaviour);
                }
                else
                {
                    World.Disable(behaviour);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enabledNow;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            World.coroutines.Add(coroutine);
            World.Resume(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in World.coroutines)
            {
                if (coroutine.owner == this)
                {
                    coroutine.done = true;
                }
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // The instance is built by Activator alone, so Awake or OnEnable declared on the type
            // are not called, while Unity calls them on creation.
            return Activator.CreateInstance<T>();
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
