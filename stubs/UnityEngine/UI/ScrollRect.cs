// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect; keeps the scroll position (1 = top, 0 = bottom)
// without moving the content.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private float m_VerticalNormalizedPosition = 1f;

        public RectTransform content { get; set; }

        public RectTransform viewport { get; set; }

        public bool horizontal { get; set; } = true;

        public bool vertical { get; set; } = true;

        public Scrollbar verticalScrollbar { get; set; }

        public float verticalScrollbarSpacing { get; set; }

        public float verticalNormalizedPosition
        {
            get { return this.m_VerticalNormalizedPosition; }
            set { this.m_VerticalNormalizedPosition = Math.Clamp(value, 0f, 1f); }
        }
    }
}
