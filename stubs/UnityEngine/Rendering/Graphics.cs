// Stand-in for the Unity engine: UnityEngine.Graphics, GL and RenderSettings. GPU drawing does nothing here.
using System;

namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    public static class GL
    {
        public static void IssuePluginEvent(IntPtr callback, int eventID)
        {
        }
    }

    public static class RenderSettings
    {
        // the stand-in's light level
        public static float ambientIntensity { get; set; } = 1f;
    }
}
