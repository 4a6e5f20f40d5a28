using System.Runtime.InteropServices;

namespace Evmera.Native
{
    /// <summary>
    /// Binding to the macOS plug-in's utilities.
    /// </summary>
    internal class OsxNativeUtilsPlugin : IOsxNativeUtils
    {
        [DllImport("EvmeraNativeUtils", EntryPoint = "GetSystemLocale")] private static extern string SystemLocale();

        public string GetSystemLocale() { return SystemLocale(); }
    }
}
