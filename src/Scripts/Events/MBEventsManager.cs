using System.Collections;
using UnityEngine;

namespace Evmera
{
    /// <summary>
    /// Frame events and coroutines of the SDK, fed by the <see cref="MonoBehaviorEventsManager"/> component.
    /// </summary>
    internal static class MBEventsManager
    {
        public static readonly Event UpdateEvent = new Event();
        public static readonly Event LateUpdateEvent = new Event();

        /// <summary>
        /// Handlers for the next frame's update.
        /// </summary>
        public static readonly Event NextFrameUpdate = new Event();

        public static MonoBehaviorEventsManager Behaviour { get; set; }

        public static Coroutine StartCoroutine(IEnumerator routine)
        {
            return Behaviour.StartCoroutine(routine);
        }
    }
}
