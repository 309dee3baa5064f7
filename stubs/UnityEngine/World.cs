// Stand-in for the Unity engine's player loop: the live objects, the lifecycle messages, coroutines,
// delayed destruction, cloning by Unity's serialization rules and scene loading.
// Engine is what the host (the example, the tests) calls to run frames, reset the world and quit.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static void Step(float seconds)
        {
            World.Step(seconds);
        }

        public static void Reset()
        {
            World.Reset();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in World.Behaviours())
            {
                World.Call(behaviour, "OnApplicationQuit", null);
            }
            // Only OnApplicationQuit is sent, to enabled behaviours, before the prefs are saved;
            // unlike Unity, quitting here sends no OnDisable or OnDestroy.
            PlayerPrefs.Save();
        }
    }

    static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static string pendingScene;
        internal static string activeScene;
        internal static double time;
        internal static double realtime;

        static readonly List<GameObject> newborn = new List<GameObject>();
        static int building;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Born(GameObject go)
        {
            if (go.asset)
            {
                return;
            }
            objects.Add(go);
            if (building > 0)
            {
                newborn.Add(go);
            }
            else
            {
                go.live = true;
            }
        }

        static void BeginBuild()
        {
            building++;
        }

        static void EndBuild()
        {
            building--;
            if (building > 0)
            {
                return;
            }
            List<GameObject> born = new List<GameObject>(newborn);
            newborn.Clear();
            foreach (GameObject go in born)
            {
                go.live = true;
            }
            foreach (GameObject go in born)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component component in go.components.ToArray())
                    {
                        Wake(component);
                    }
                }
            }
        }

        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && !behaviour.destroyed && behaviour.enabledNow)
                    {
                        yield return behaviour;
                    }
                }
            }
        }

        internal static void Wake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour.destroyed)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
            if (behaviour.enabled && !behaviour.enabledNow && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enabledNow = true;
                Call(behaviour, "OnEnable", null);
            }
        }

        static void Sleep(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null)
            {
                return;
            }
            behaviour.StopAllCoroutines();
            Disable(behaviour);
        }

        internal static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.enabledNow)
            {
                behaviour.enabledNow = false;
                Call(behaviour, "OnDisable", null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (go.live && was != go.activeInHierarchy)
            {
                Walk(go, was ? (Action<Component>)Sleep : Wake);
            }
        }

        static void Walk(GameObject go, Action<Component> action)
        {
            foreach (Component component in go.components.ToArray())
            {
                action(component);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Walk(child.gameObject, action);
                }
            }
        }

        internal static void Call(Component target, string name, object argument)
        {
            Type type = target.GetType();
            int count = argument == null ? 0 : 1;
            string key = type.FullName + "." + name + count;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (m.Name == name && m.GetParameters().Length == count)
                        {
                            method = m;
                        }
                    }
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, argument == null ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more || coroutine.done)
            {
                coroutine.done = true;
                return;
            }
            object instruction = coroutine.routine.Current;
            if (instruction is WaitForSeconds)
            {
                double at = time + ((WaitForSeconds)instruction).seconds - 1e-6;
                coroutine.ready = () => time >= at;
            }
            else if (instruction is WaitForSecondsRealtime)
            {
                double at = realtime + ((WaitForSecondsRealtime)instruction).seconds - 1e-6;
                coroutine.ready = () => realtime >= at;
            }
            else
            {
                // Any other yielded value waits exactly one frame, including a nested coroutine or
                // IEnumerator, whereas Unity waits for a yielded coroutine to finish.
                int frame = Time.frameCount;
                coroutine.ready = () => Time.frameCount > frame;
            }
        }

        internal static void Step(float seconds)
        {
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }

            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            realtime += seconds;
            Time.frameCount++;

            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.enabledNow)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started)
                {
                    Call(behaviour, "Update", null);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.ready())
                {
                    Resume(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);

            foreach (KeyValuePair<Object, double> entry in destroyQueue.ToArray())
            {
                if (entry.Value <= time + 1e-6)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        /// <summary>
        /// Destruction here only stops coroutines, sends OnDisable and marks objects dead; no
        /// OnDestroy message is sent, unlike Unity, which calls OnDestroy on each destroyed
        /// behaviour that has been awoken.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                Sleep(component);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            if (go.live && go.activeInHierarchy)
            {
                Walk(go, Sleep);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        static void LoadNow(string scene)
        {
            Action builder = SceneManager.Builder(scene);
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            destroyQueue.RemoveAll(entry => !Object.Alive(entry.Key));
            coroutines.RemoveAll(coroutine => coroutine.done);
            activeScene = scene;
            BeginBuild();
            builder();
            EndBuild();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            newborn.Clear();
            building = 0;
            coroutines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            activeScene = null;
            time = 0;
            realtime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Resources.Forget();
            PlayerPrefs.Forget();
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            BeginBuild();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    Serialization.CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            // EndBuild wakes the copy only when the outermost build ends, so a clone made inside a
            // scene builder gets Awake and OnEnable after the builder returns; Unity's Instantiate
            // runs them before it returns.
            EndBuild();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelfFlag = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    map[component] = go.AddComponent(component.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(go.transform);
            }
            return go;
        }
    }

    static class Serialization
    {
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields;
            if (cache.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly && !field.IsNotSerialized
                        && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        fields.Add(field);
                    }
                }
            }
            cache[type] = fields;
            return fields;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
            {
                object copy;
                if (TryCopy(field.GetValue(from), map, out copy))
                {
                    field.SetValue(to, copy);
                }
            }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                if (map.TryGetValue(obj, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            Type type = value.GetType();
            if (value is UnityEvent)
            {
                copy = ((UnityEvent)value).Copy(map);
                return true;
            }
            if (value is Array)
            {
                Array array = (Array)value;
                Array result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    TryCopy(array.GetValue(i), map, out item);
                    result.SetValue(item, i);
                }
                copy = result;
                return true;
            }
            if (value is System.Collections.IList && type.IsGenericType)
            {
                System.Collections.IList result = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object element in (System.Collections.IList)value)
                {
                    object item;
                    TryCopy(element, map, out item);
                    result.Add(item);
                }
                copy = result;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }
    }
}
