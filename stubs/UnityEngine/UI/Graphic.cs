// Stand-in for the Unity engine: UnityEngine.UI.Graphic; enabled graphics are what GraphicRaycaster hits.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        internal static readonly List<Graphic> Graphics = new List<Graphic>();

        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return this.m_Color; }
            set { this.m_Color = value; }
        }

        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        // the nearest Canvas on this object or above it
        public Canvas canvas
        {
            get
            {
                for (Transform t = this.transform; t != null; t = t.parent)
                {
                    Canvas found = t.GetComponent<Canvas>();
                    if (found != null)
                    {
                        return found;
                    }
                }
                return null;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!Graphics.Contains(this))
            {
                Graphics.Add(this);
            }
        }

        protected override void OnDisable()
        {
            Graphics.Remove(this);
            base.OnDisable();
        }
    }
}
