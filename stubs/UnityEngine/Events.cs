// Stand-in for UnityEngine.Events: listeners added in code, and the persistent ones a scene sets up,
// which survive RemoveAllListeners and follow their target into a copy made by Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        readonly List<KeyValuePair<Delegate, object[]>> persistent = new List<KeyValuePair<Delegate, object[]>>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void AddPersistentListener(UnityAction call)
        {
            persistent.Add(new KeyValuePair<Delegate, object[]>(call, new object[0]));
        }

        public void AddPersistentListener<T>(UnityAction<T> call, T argument)
        {
            persistent.Add(new KeyValuePair<Delegate, object[]>(call, new object[] { argument }));
        }

        public void Invoke()
        {
            foreach (KeyValuePair<Delegate, object[]> call in persistent.ToArray())
            {
                call.Key.DynamicInvoke(call.Value);
            }
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }

        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (KeyValuePair<Delegate, object[]> call in persistent)
            {
                Delegate target = call.Key;
                Object mapped;
                if (target.Target is Object && map.TryGetValue((Object)target.Target, out mapped))
                {
                    target = Delegate.CreateDelegate(target.GetType(), mapped, target.Method);
                }
                copy.persistent.Add(new KeyValuePair<Delegate, object[]>(target, call.Value));
            }
            return copy;
        }
    }
}
