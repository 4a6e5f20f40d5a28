// Stand-in for the Unity engine: UnityEngine.EventSystems.EventSystem. The current event system processes
// the input module on its GameObject every frame and raycasts the UI for it.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> eventSystems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return eventSystems.Count > 0 ? eventSystems[0] : null; }
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (BaseRaycaster raycaster in BaseRaycaster.Raycasters.ToArray())
            {
                if (raycaster != null && raycaster.enabled && raycaster.gameObject.activeInHierarchy)
                {
                    raycaster.Raycast(eventData, raycastResults);
                }
            }
            // as Unity: the top-most first (sorting order, then drawing depth), then the nearest
            raycastResults.Sort(CompareRaycastResults);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            eventSystems.Add(this);
        }

        protected override void OnDisable()
        {
            eventSystems.Remove(this);
            base.OnDisable();
        }

        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }
            BaseInputModule inputModule = GetComponent<BaseInputModule>();
            if (inputModule != null && inputModule.enabled)
            {
                inputModule.Process();
            }
        }

        private static int CompareRaycastResults(RaycastResult lhs, RaycastResult rhs)
        {
            if (lhs.sortingOrder != rhs.sortingOrder)
            {
                return rhs.sortingOrder.CompareTo(lhs.sortingOrder);
            }
            if (lhs.depth != rhs.depth)
            {
                return rhs.depth.CompareTo(lhs.depth);
            }
            return lhs.distance.CompareTo(rhs.distance);
        }
    }
}
