using UnityEngine;

namespace Evmera
{
    /// <summary>
    /// Finds the game's main camera.
    /// </summary>
    internal class CameraDetector
    {
        public bool IsMainCameraDetected
        {
            get { return Camera.main != null; }
        }

        public Camera GetCamera()
        {
            return Camera.main;
        }
    }
}
