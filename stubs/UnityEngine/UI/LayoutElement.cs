// Stand-in for the Unity engine: UnityEngine.UI.LayoutElement.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout { get; set; }
    }
}
