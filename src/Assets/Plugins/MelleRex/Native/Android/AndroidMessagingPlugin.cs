using System;
using System.Runtime.InteropServices;

namespace Evmera.Native.Android
{
    /// <summary>
    /// Binding to the Android plug-in's messaging functions.
    /// </summary>
    internal class AndroidMessagingPlugin : IAndroidMessagingPlugin
    {
        private const string LIBRARY = "renderingplugin";

        [DllImport(LIBRARY)] private static extern void SetNativeEventHandlerMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void SetNativeCreateUnityObjectMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void SetNativeForgetUnityObjectMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void SetNativeSetIntMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void SetNativeSetFloatMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void SetNativeSetBoolMethod(IntPtr method);
        [DllImport(LIBRARY)] private static extern void SetNativeSetStringMethod(IntPtr method);

        public void NativeSetNativeEventHandlerMethod(IntPtr nativeEventsRecieverMethod) { SetNativeEventHandlerMethod(nativeEventsRecieverMethod); }
        public void NativeSetNativeCreateUnityObjectMethod(IntPtr nativeCreateUnityObjectMethod) { SetNativeCreateUnityObjectMethod(nativeCreateUnityObjectMethod); }
        public void NativeSetNativeForgetUnityObjectMethod(IntPtr nativeForgetUnityObjectMethod) { SetNativeForgetUnityObjectMethod(nativeForgetUnityObjectMethod); }
        public void NativeSetNativeSetIntMethod(IntPtr nativeSetIntMethod) { SetNativeSetIntMethod(nativeSetIntMethod); }
        public void NativeSetNativeSetFloatMethod(IntPtr nativeSetFloatMethod) { SetNativeSetFloatMethod(nativeSetFloatMethod); }
        public void NativeSetNativeSetBoolMethod(IntPtr nativeSetBoolMethod) { SetNativeSetBoolMethod(nativeSetBoolMethod); }
        public void NativeSetNativeSetStringMethod(IntPtr nativeSetStringMethod) { SetNativeSetStringMethod(nativeSetStringMethod); }
    }
}
