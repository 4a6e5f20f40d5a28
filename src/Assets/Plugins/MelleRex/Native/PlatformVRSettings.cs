using UnityEngine.XR;

namespace Evmera.Native
{
    internal class PlatformVRSettings : IPlatformVRSettings
    {
        public bool IsEnabled()
        {
            return XRSettings.enabled;
        }

        public string GetModel()
        {
            return XRDevice.model;
        }
    }
}
