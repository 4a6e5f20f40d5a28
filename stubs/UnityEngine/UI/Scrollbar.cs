// Stand-in for the Unity engine: UnityEngine.UI.Scrollbar.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        public RectTransform handleRect { get; set; }

        public Direction direction { get; set; }
    }
}
