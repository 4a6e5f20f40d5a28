using System;
using Evmera.Native.Android;

namespace Evmera
{
    internal class VideoTextureFactory : IFactory<IVideoTexture, string>
    {
        public IVideoTexture Create(string input)
        {
            switch (UnityEngine.Application.platform)
            {
                case UnityEngine.RuntimePlatform.Android: return new AndroidVideoTexture(input);
                default: throw new NotImplementedException();
            }
        }
    }
}
