// Stand-in for the Unity engine: UnityEngine.Object and UnityEngine.HideFlags. As in Unity, a destroyed
// object compares equal to null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }

    public class Object
    {
        private static int lastInstanceId;

        private int instanceId;
        private string m_Name = string.Empty;

        internal bool destroyed;

        public Object()
        {
            instanceId = ++lastInstanceId;
        }

        public string name
        {
            get
            {
                var component = this as Component;
                return component != null ? component.gameObject.name : m_Name;
            }
            set
            {
                var component = this as Component;
                if (component != null)
                {
                    component.gameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID()
        {
            return instanceId;
        }

        #region Equality as in Unity
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null;
            bool yNull = (object)y == null;
            if (xNull && yNull)
            {
                return true;
            }
            if (yNull)
            {
                return x.destroyed;
            }
            if (xNull)
            {
                return y.destroyed;
            }
            return x.instanceId == y.instanceId;
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public override bool Equals(object other)
        {
            var otherObject = other as Object;
            if (other != null && otherObject == null)
            {
                return false;
            }
            return this == otherObject;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }
        #endregion

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        #region Destruction
        // destroyed at the end of the frame
        public static void Destroy(Object obj)
        {
            Engine.DestroyLater(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }
        #endregion

        #region Finding and copying
        // the live objects of the type on active game objects
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in Engine.GameObjects.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                var asT = (Object)gameObject as T;
                if (asT != null)
                {
                    found.Add(asT);
                }
                foreach (Component component in gameObject.components)
                {
                    asT = component as T;
                    if (asT != null)
                    {
                        found.Add(asT);
                    }
                }
            }
            return found.ToArray();
        }

        // a copy of the game object of the original (a GameObject or a Component) with its components and
        // children, put under the parent; references between the copied objects point into the copy
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var originalComponent = original as Component;
            GameObject originalObject = originalComponent != null ? originalComponent.gameObject : original as GameObject;
            if (originalObject == null)
            {
                throw new ArgumentException("Instantiate copies a GameObject or a Component only (stand-in)");
            }

            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(originalObject, copies);
            copy.name = originalObject.name + "(Clone)";
            copy.transform.Attach(parent);
            foreach (Object copied in copies.Values)
            {
                PointIntoCopy(copied, copies);
            }
            Engine.RefreshActivation(copy);
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, false);
            copy.tag = original.tag;
            copy.hideFlags = original.hideFlags;
            copy.SetActiveSelfOnly(original.activeSelf);
            copies[original] = copy;
            foreach (Component component in original.components)
            {
                var componentCopy = (Component)component.MemberwiseClone();
                componentCopy.instanceId = ++lastInstanceId;
                componentCopy.gameObject = copy;
                componentCopy.ResetCopy();
                copy.components.Add(componentCopy);
                copies[component] = componentCopy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.Attach(copy.transform);
            }
            return copy;
        }

        private static void PointIntoCopy(Object copied, Dictionary<Object, Object> copies)
        {
            if (!(copied is MonoBehaviour))
            {
                return;
            }
            for (Type type = copied.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object target;
                    var value = field.FieldType.IsValueType ? null : field.GetValue(copied) as Object;
                    if ((object)value != null && copies.TryGetValue(value, out target))
                    {
                        field.SetValue(copied, target);
                    }
                }
            }
        }
        #endregion
    }
}
