// Stand-in for the Unity engine: UnityEngine.XR. No headset here.
namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
    }

    public static class XRDevice
    {
        public static string model
        {
            get { return string.Empty; }
        }
    }
}
