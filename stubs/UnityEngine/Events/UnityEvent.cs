// Stand-in for the Unity engine: UnityEngine.Events.UnityEvent (runtime listeners only).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            this.listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            // as Unity: removes every registration of that target and method
            this.listeners.RemoveAll(listener => listener.Equals(call));
        }

        public void RemoveAllListeners()
        {
            this.listeners.Clear();
        }

        public void Invoke()
        {
            // listeners may add or remove listeners while the event runs
            foreach (UnityAction listener in this.listeners.ToArray())
            {
                listener();
            }
        }
    }
}
