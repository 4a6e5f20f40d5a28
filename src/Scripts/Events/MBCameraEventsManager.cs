namespace Evmera
{
    /// <summary>
    /// Rendering events of the main camera, fed by <see cref="MonoBehaviourCameraEventsManager"/>.
    /// </summary>
    internal static class MBCameraEventsManager
    {
        public static readonly Event PreRenderEvent = new Event();
    }
}
