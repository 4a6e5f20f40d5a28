using System;
using System.Runtime.InteropServices;

namespace Evmera.Native.IOS
{
    /// <summary>
    /// Binding to the iOS plug-in's web view (linked into the app: "__Internal").
    /// </summary>
    internal class IosWebViewPlugin : IIosWebView
    {
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_Open")] private static extern IntPtr Open(int id, string url, string closeButtonPath, string backButtonPath, string forwardButtonPath);
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_Close")] private static extern void Close(IntPtr instance);
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_SetVisibility")] private static extern void SetVisibility(IntPtr instance, bool visibility);
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_LoadURL")] private static extern void LoadURL(IntPtr instance, string url);
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_Mute")] private static extern void Mute(IntPtr instance);
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_SetScrollEnabled")] private static extern void SetScrollEnabled(IntPtr instance, bool isScrollEnabled);
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_SetZoomEnabled")] private static extern void SetZoomEnabled(IntPtr instance, bool isZoomEnabled);
        [DllImport("__Internal", EntryPoint = "CWebViewPlugin_SetPageNavigationEnabled")] private static extern void SetPageNavigationEnabled(IntPtr instance, bool isNavigationEnabled);

        public IntPtr CWebViewPlugin_Open(int id, string url, string closeButtonPath, string backButtonPath, string forwardButtonPath) { return Open(id, url, closeButtonPath, backButtonPath, forwardButtonPath); }
        public void CWebViewPlugin_Close(IntPtr instance) { Close(instance); }
        public void CWebViewPlugin_SetVisibility(IntPtr instance, bool visibility) { SetVisibility(instance, visibility); }
        public void CWebViewPlugin_LoadURL(IntPtr instance, string url) { LoadURL(instance, url); }
        public void CWebViewPlugin_Mute(IntPtr instance) { Mute(instance); }
        public void CWebViewPlugin_SetScrollEnabled(IntPtr instance, bool isScrollEnabled) { SetScrollEnabled(instance, isScrollEnabled); }
        public void CWebViewPlugin_SetZoomEnabled(IntPtr instance, bool isZoomEnabled) { SetZoomEnabled(instance, isZoomEnabled); }
        public void CWebViewPlugin_SetPageNavigationEnabled(IntPtr instance, bool isNavigationEnabled) { SetPageNavigationEnabled(instance, isNavigationEnabled); }
    }
}
