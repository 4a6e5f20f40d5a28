// Stand-in for the Unity engine: UnityEngine.Rendering.CommandBuffer and what names its targets. Of the
// recorded commands only DispatchCompute does work when the buffer runs; the drawing ones draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    // Unity's values: the buffers of a camera run in this order
    public enum CameraEvent
    {
        BeforeForwardOpaque = 10,
        BeforeForwardAlpha = 16,
        AfterForwardAlpha = 17,
        AfterEverything = 20
    }

    public enum BuiltinRenderTextureType
    {
        None = 0,
        CameraTarget = 2
    }

    // converts from what can name a render target; the stand-in has no targets to tell apart
    public struct RenderTargetIdentifier
    {
        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type)
        {
            return new RenderTargetIdentifier();
        }

        public static implicit operator RenderTargetIdentifier(int nameID)
        {
            return new RenderTargetIdentifier();
        }

        public static implicit operator RenderTargetIdentifier(Texture texture)
        {
            return new RenderTargetIdentifier();
        }
    }

    public class CommandBuffer
    {
        private readonly List<Action> commands = new List<Action>();

        public void SetGlobalFloat(string name, float value)
        {
        }

        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer)
        {
        }

        public void ReleaseTemporaryRT(int nameID)
        {
        }

        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest)
        {
        }

        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest, Material mat)
        {
        }

        public void SetComputeTextureParam(ComputeShader computeShader, int kernelIndex, string name, RenderTargetIdentifier rt)
        {
        }

        public void DispatchCompute(ComputeShader computeShader, int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
        {
            commands.Add(() => computeShader.Dispatch(kernelIndex, threadGroupsX, threadGroupsY, threadGroupsZ));
        }

        public void Release()
        {
            commands.Clear();
        }

        internal void Execute()
        {
            foreach (Action command in commands)
            {
                command();
            }
        }
    }
}
