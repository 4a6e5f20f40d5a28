// Stand-in for the Unity engine: UnityEngine.ScriptableObject.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            return CreateInstance(type, null);
        }

        // fill sets the fields (as Unity's deserialisation does) before Awake and OnEnable
        internal static ScriptableObject CreateInstance(Type type, Action<ScriptableObject> fill)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            if (fill != null)
            {
                fill(instance);
            }
            Engine.Send(instance, "Awake");
            Engine.Send(instance, "OnEnable");
            return instance;
        }
    }
}
