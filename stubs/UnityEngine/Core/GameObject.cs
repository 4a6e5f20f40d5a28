// Stand-in for the Unity engine: UnityEngine.GameObject. Every live game object is in the engine's scene list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        private bool m_ActiveSelf = true;

        // whether Awake/OnEnable (true) or OnDisable (false) was last given to the components
        internal bool activated;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        // adding a RectTransform replaces the Transform
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
            {
                var transform = new Transform();
                transform.gameObject = this;
                components.Add(transform);
                activated = true;
            }
            Engine.GameObjects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !m_ActiveSelf)
                {
                    return false;
                }
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        // Awake and OnEnable, or OnDisable, on the components of the objects whose activeInHierarchy changes
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            Engine.RefreshActivation(this);
        }

        internal void SetActiveSelfOnly(bool value)
        {
            m_ActiveSelf = value;
        }

        #region Components
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // adds the components named by [RequireComponent] first; refuses a second [DisallowMultipleComponent] one
        public Component AddComponent(Type componentType)
        {
            Type disallowing = DisallowMultipleComponent.DisallowingType(componentType);
            if (disallowing != null && GetComponent(disallowing) != null)
            {
                Debug.LogError(string.Format("Can't add component '{0}' to {1} because such a component is already added to the game object!", componentType.Name, name));
                return null;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in require.Types)
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }

            var component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            if (component is Transform)
            {
                transform.ReplaceBy((Transform)component);
                components[0] = component;
                return component;
            }
            components.Add(component);

            var behaviour = component as Behaviour;
            if (behaviour != null && activated)
            {
                Engine.Activate(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (!component.destroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        // depth first, on active objects only unless includeInactive
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (includeInactive || activeInHierarchy)
            {
                var component = GetComponent(typeof(T));
                if (component != null)
                {
                    return (T)(object)component;
                }
            }
            foreach (Transform child in transform.children)
            {
                var component = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }
        #endregion

        // calls the named method of the object's MonoBehaviours with the value, as Unity does for a native
        // plug-in's UnitySendMessage
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.destroyed)
                {
                    received |= Engine.Send(behaviour, methodName, value);
                }
            }
            if (!received)
            {
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
            }
        }
    }
}
