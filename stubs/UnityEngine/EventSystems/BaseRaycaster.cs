// Stand-in for the Unity engine: UnityEngine.EventSystems.BaseRaycaster; enabled raycasters are what
// EventSystem.RaycastAll asks.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> Raycasters = new List<BaseRaycaster>();

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!Raycasters.Contains(this))
            {
                Raycasters.Add(this);
            }
        }

        protected override void OnDisable()
        {
            Raycasters.Remove(this);
            base.OnDisable();
        }
    }
}
