// Stand-in for the Unity engine: UnityEngine.UI.LayoutRebuilder. The stand-in has no layout pass.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
