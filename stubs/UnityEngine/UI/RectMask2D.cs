// Stand-in for the Unity engine: UnityEngine.UI.RectMask2D (there is no renderer here, so it clips nothing).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RectMask2D : UIBehaviour
    {
    }
}
