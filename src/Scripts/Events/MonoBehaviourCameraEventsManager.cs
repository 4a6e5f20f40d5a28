using UnityEngine;

namespace Evmera
{
    /// <summary>
    /// Component that EvmeraCamera puts on the main camera.
    /// </summary>
    internal class MonoBehaviourCameraEventsManager : MonoBehaviour
    {
        private void OnPreRender()
        {
            MBCameraEventsManager.PreRenderEvent.SafeInvoke();
        }
    }
}
