// Stand-in for the Unity engine: UnityEngine.EventSystems.BaseInputModule; the EventSystem on the same
// GameObject calls Process() every frame.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : UIBehaviour
    {
        protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();

        private EventSystem m_EventSystem;

        protected EventSystem eventSystem
        {
            get
            {
                if (this.m_EventSystem == null)
                {
                    this.m_EventSystem = GetComponent<EventSystem>();
                }
                return this.m_EventSystem;
            }
        }

        public abstract void Process();

        protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
        {
            foreach (RaycastResult candidate in candidates)
            {
                if (candidate.gameObject != null)
                {
                    return candidate;
                }
            }
            return new RaycastResult();
        }
    }
}
