using System;
using UnityEngine;

namespace Evmera.Native.Android
{
    /// <summary>
    /// Video texture of a url, played by <see cref="AndroidVideoPlayer"/>.
    /// </summary>
    internal class AndroidVideoTexture : IVideoTexture
    {
        public string Url { get; private set; }

        public AndroidVideoTexture(string url)
        {
            Url = url;
        }

        public void GetTextureAsync(Action<Texture> callback)
        {
            AndroidVideoPlayer.GetTextureAsync(Url, callback);
        }

        public void VisibilityChanged(bool isVisible)
        {
            if (isVisible)
                AndroidVideoPlayer.Visible(Url);
            else
                AndroidVideoPlayer.Invisible(Url);
        }
    }
}
