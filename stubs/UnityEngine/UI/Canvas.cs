// Stand-in for the Unity engine: UnityEngine.Canvas and UnityEngine.RenderMode (Unity's UI module).
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }

        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }
    }
}
