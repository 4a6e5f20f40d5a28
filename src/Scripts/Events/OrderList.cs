using System.Collections;
using System.Collections.Generic;

namespace Evmera
{
    /// <summary>
    /// List whose items keep the id that Add gave them until they are removed.
    /// </summary>
    internal class OrderList<T> : IEnumerable<KeyValuePair<int, T>>
    {
        private readonly Dictionary<int, T> items = new Dictionary<int, T>();
        private int nextId;

        public int Count { get { return items.Count; } }

        public T this[int id]
        {
            get
            {
                T item;
                items.TryGetValue(id, out item);
                return item;
            }
        }

        public int Add(T item)
        {
            items.Add(nextId, item);
            return nextId++;
        }

        public void RemoveAt(int id)
        {
            items.Remove(id);
        }

        public bool Contains(int id)
        {
            return items.ContainsKey(id);
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<KeyValuePair<int, T>> GetEnumerator()
        {
            return new List<KeyValuePair<int, T>>(items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
