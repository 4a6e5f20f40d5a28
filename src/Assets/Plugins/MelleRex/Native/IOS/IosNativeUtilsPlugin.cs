using System.Runtime.InteropServices;

namespace Evmera.Native.IOS
{
    /// <summary>
    /// Binding to the iOS plug-in's utilities (linked into the app: "__Internal").
    /// </summary>
    internal class IosNativeUtilsPlugin : IIosNativeUtils
    {
        [DllImport("__Internal", EntryPoint = "GetSystemLocale")] private static extern string SystemLocale();
        [DllImport("__Internal", EntryPoint = "SetUnityReceiverGameObjectName")] private static extern void SetReceiverName(string name);

        public string GetSystemLocale() { return SystemLocale(); }
        public void SetUnityReceiverGameObjectName(string name) { SetReceiverName(name); }
    }
}
