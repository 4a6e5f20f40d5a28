using System;
using System.Runtime.InteropServices;

namespace Evmera.Native.Android
{
    /// <summary>
    /// Binding to the Android plug-in's rendering functions.
    /// </summary>
    internal class AndroidRenderingPlugin : IAndroidRenderingPlugin
    {
        private const string LIBRARY = "renderingplugin";

        [DllImport(LIBRARY)] private static extern void SetGlIssuePluginEventMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void SetUnityRenderEventHandlerMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void IssuePluginEvent(int eventId);

        public void NativeSetGlIssuePluginEventMethod(IntPtr glIssuePluginMethod) { SetGlIssuePluginEventMethod(glIssuePluginMethod); }
        public void NativeSetUnityRenderEventHandlerMethod(IntPtr unityRenderEventHandlerMethod) { SetUnityRenderEventHandlerMethod(unityRenderEventHandlerMethod); }
        public void NativeIssuePluginEvent(int eventId) { IssuePluginEvent(eventId); }
    }
}
