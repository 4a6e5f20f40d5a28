// Stand-in for the Unity engine: UnityEngine.UI.Image (a coloured rectangle; no sprites).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
    }
}
