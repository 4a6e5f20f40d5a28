// Stand-in for the Unity engine: UnityEngine.EventSystems.RaycastResult.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public float distance;
        public int depth;
        public int sortingOrder;

        public GameObject gameObject { get; set; }
    }
}
