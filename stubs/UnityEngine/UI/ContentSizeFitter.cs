// Stand-in for the Unity engine: UnityEngine.UI.ContentSizeFitter (holds its settings; resizes nothing).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }

        public FitMode verticalFit { get; set; }
    }
}
