using UnityEngine;

namespace Evmera
{
    /// <summary>
    /// Loads an SDK ScriptableObject from Resources and initializes it.
    /// </summary>
    public abstract class SOFactory<T> : IFactory<T> where T : ScriptableObject, IEvmeraScriptableObject
    {
        public abstract T Create();

        protected T Load(string path)
        {
            T scriptableObject = Resources.Load<T>(path);
            scriptableObject.Initialize();
            return scriptableObject;
        }
    }
}
