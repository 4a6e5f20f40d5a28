// Stand-in for the Unity engine: UnityEngine.EventSystems.PointerEventData (pointer position only).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
    }
}
