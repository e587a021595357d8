// Stand-in for Unity: UnityEvent, UnityEvent<T0> and the UnityAction delegates.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        /// <summary>
        /// Only listeners added from code are kept and invoked, whereas Unity's UnityEvent also
        /// invokes persistent listeners set up in the Inspector.
        /// </summary>
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners.RemoveAll(l => l == call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            UnityAction[] snapshot = listeners.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                snapshot[i]();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.RemoveAll(l => l == call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            UnityAction<T0>[] snapshot = listeners.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                snapshot[i](arg0);
            }
        }
    }
}
