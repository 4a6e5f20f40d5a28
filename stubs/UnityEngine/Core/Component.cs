// Stand-in for the Unity engine: UnityEngine.Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(System.Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        // a copy made by Object.Instantiate forgets the engine's state of its original
        internal virtual void ResetCopy()
        {
            destroyed = false;
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        // the engine's state: Awake given, OnEnable given (and no OnDisable since), Start given
        internal bool awoken;
        internal bool enableGiven;
        internal bool started;

        // OnEnable or OnDisable when it changes on an active object
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (gameObject != null && gameObject.activated && awoken)
                {
                    if (value)
                    {
                        Engine.Activate(this);
                    }
                    else
                    {
                        Engine.Deactivate(this);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            awoken = false;
            enableGiven = false;
            started = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // runs the routine up to its first yield now, then on in the frames to come
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }
}
