using System;
using Evmera.Extensions;

namespace Evmera
{
    /// <summary>
    /// Event with two kinds of handlers: a Single handler runs once and is dropped,
    /// a Constant handler stays until it is removed.
    /// </summary>
    internal class Event
    {
        public event Action Single;
        public event Action Constant;

        public void SafeInvoke()
        {
            var single = Single;
            Single = null;
            single.SafeInvoke();
            Constant.SafeInvoke();
        }

        public void Clear()
        {
            Single = null;
            Constant = null;
        }
    }

    /// <summary>
    /// Event with an argument, see <see cref="Event"/>.
    /// </summary>
    internal class Event<T>
    {
        public event Action<T> Single;
        public event Action<T> Constant;

        public void SafeInvoke(T value)
        {
            var single = Single;
            Single = null;
            single.SafeInvoke(value);
            Constant.SafeInvoke(value);
        }

        public void Clear()
        {
            Single = null;
            Constant = null;
        }
    }
}
