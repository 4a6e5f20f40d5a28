using System;
using UnityEngine;
using Evmera.Extensions;

namespace Evmera
{
    /// <summary>
    /// Component of the SDK's game object that raises Unity's frame and application events
    /// and runs the SDK's coroutines.
    /// </summary>
    internal class MonoBehaviorEventsManager : MonoBehaviour
    {
        public static event Action StaticUpdateEvent;
        public static event Action<bool> StaticApplicationPauseEvent;
        public static event Action<bool> StaticApplicationFocusEvent;

        public event Action ApplicationQuitEvent;

        private void Awake()
        {
            MBEventsManager.Behaviour = this;
        }

        private void Update()
        {
            MBEventsManager.NextFrameUpdate.SafeInvoke();
            MBEventsManager.UpdateEvent.SafeInvoke();
            StaticUpdateEvent.SafeInvoke();
        }

        private void LateUpdate()
        {
            MBEventsManager.LateUpdateEvent.SafeInvoke();
        }

        private void OnApplicationPause(bool pause)
        {
            StaticApplicationPauseEvent.SafeInvoke(pause);
        }

        private void OnApplicationFocus(bool focus)
        {
            StaticApplicationFocusEvent.SafeInvoke(focus);
        }

        private void OnApplicationQuit()
        {
            ApplicationQuitEvent.SafeInvoke();
        }
    }
}
