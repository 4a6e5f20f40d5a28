using UnityEngine;

namespace Evmera.Checks
{
    /// <summary>
    /// Keeps the checks camera's image off the screen.
    /// </summary>
    internal class OnRenderImageOverride : MonoBehaviour
    {
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
        }
    }
}
