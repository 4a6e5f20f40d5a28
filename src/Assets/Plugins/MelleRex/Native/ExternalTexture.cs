using System;

namespace Evmera.Native
{
    /// <summary>
    /// Texture drawn by a native plug-in.
    /// </summary>
    internal abstract class ExternalTexture
    {
        public int Id { get; protected set; }

        public IntPtr TextureIntPtr { get; protected set; }
    }
}
