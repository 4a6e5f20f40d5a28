using System;
using System.Runtime.InteropServices;

namespace Evmera.Native.IOS
{
    /// <summary>
    /// Binding to the iOS plug-in's web view texture (linked into the app: "__Internal").
    /// </summary>
    internal class IosWebViewTexturePlugin : IIosWebViewTexture
    {
        [DllImport("__Internal", EntryPoint = "CWebViewTexturePlugin_Create")] private static extern IntPtr Create(int width, int height, int eventListenerId);
        [DllImport("__Internal", EntryPoint = "CWebViewTexturePlugin_GetTexturePointer")] private static extern IntPtr GetTexturePointer(IntPtr instance);
        [DllImport("__Internal", EntryPoint = "CWebViewTexturePlugin_UpdateTexture")] private static extern void UpdateTexture(IntPtr instance, float delay);
        [DllImport("__Internal", EntryPoint = "CWebViewTexturePlugin_LoadURL")] private static extern void LoadURL(IntPtr instance, string html);
        [DllImport("__Internal", EntryPoint = "CWebViewTexturePlugin_RunJavaScript")] private static extern void RunJavaScript(IntPtr instance, string javaScriptString);
        [DllImport("__Internal", EntryPoint = "CWebViewTexturePlugin_Destroy")] private static extern void Destroy(IntPtr instance);

        public IntPtr CWebViewTexturePlugin_Create(int width, int height, int eventListenerId) { return Create(width, height, eventListenerId); }
        public IntPtr CWebViewTexturePlugin_GetTexturePointer(IntPtr instance) { return GetTexturePointer(instance); }
        public void CWebViewTexturePlugin_UpdateTexture(IntPtr instance, float delay) { UpdateTexture(instance, delay); }
        public void CWebViewTexturePlugin_LoadURL(IntPtr instance, string html) { LoadURL(instance, html); }
        public void CWebViewTexturePlugin_RunJavaScript(IntPtr instance, string javaScriptString) { RunJavaScript(instance, javaScriptString); }
        public void CWebViewTexturePlugin_Destroy(IntPtr instance) { Destroy(instance); }
    }
}
