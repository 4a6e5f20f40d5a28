// Stand-in for the Unity engine: UnityEngine.Application, RuntimePlatform and NetworkReachability.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static string persistentData;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // raised by Debug.Log and its kin
        public static event LogCallback logMessageReceived;

        // the host sets it
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

        public static string unityVersion
        {
            get { return "2018.4.36f1"; }
        }

        public static string identifier
        {
            get { return "com.evmera.host"; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // a folder under the system's temporary folder
        public static string persistentDataPath
        {
            get
            {
                if (persistentData == null)
                {
                    persistentData = Path.Combine(Path.GetTempPath(), "UnityStandIn", identifier);
                    Directory.CreateDirectory(persistentData);
                }
                return persistentData;
            }
        }

        internal static void RaiseLogMessageReceived(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived != null)
            {
                logMessageReceived(condition, stackTrace, type);
            }
        }
    }
}
