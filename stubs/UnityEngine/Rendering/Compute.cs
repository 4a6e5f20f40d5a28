// Stand-in for the Unity engine: UnityEngine.ComputeBuffer and ComputeShader. Buffers keep their data; the
// one kernel the SDK has, VisibilityCheckCS's kernel 0, runs on the CPU.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ComputeBuffer
    {
        private readonly int count;
        internal Array data;

        public ComputeBuffer(int count, int stride)
        {
            this.count = count;
        }

        // copies the data into the buffer (count elements of the data's type)
        public void SetData(Array data)
        {
            if (this.data == null || this.data.GetType().GetElementType() != data.GetType().GetElementType())
            {
                this.data = Array.CreateInstance(data.GetType().GetElementType(), count);
            }
            Array.Copy(data, this.data, Math.Min(data.Length, count));
        }

        public void GetData(Array data)
        {
            if (this.data != null)
            {
                Array.Copy(this.data, data, Math.Min(data.Length, this.data.Length));
            }
        }

        public void Release()
        {
            data = null;
        }
    }

    public sealed class ComputeShader : Object
    {
        private const string VISIBILITY_KERNEL_SHADER = "VisibilityCheckCS";

        private readonly Dictionary<string, ComputeBuffer> buffers = new Dictionary<string, ComputeBuffer>();

        internal ComputeShader(string name)
        {
            this.name = name;
        }

        public void SetBuffer(int kernelIndex, string name, ComputeBuffer buffer)
        {
            buffers[kernelIndex + ":" + name] = buffer;
        }

        public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
        {
            if (name == VISIBILITY_KERNEL_SHADER && kernelIndex == 0)
            {
                RunVisibilityKernel();
            }
        }

        // bufferIn = { outLength, pointsPerItem }, bufferWorld = screen points (pointsPerItem a unit, (-1, -1)
        // when off screen), bufferOut = 4 floats a unit: visible points, blocking opacity points, blocking
        // opacity sum, grayscale difference sum. Here every point on screen is visible and unblocked, and its
        // light difference is the ambient intensity.
        private void RunVisibilityKernel()
        {
            var input = (float[])buffers["0:bufferIn"].data;
            var world = (Vector2[])buffers["0:bufferWorld"].data;
            var output = (float[])buffers["0:bufferOut"].data;
            int units = (int)input[0] / 4;
            int pointsPerItem = (int)input[1];
            for (int j = 0; j < units; j++)
            {
                for (int k = 0; k < pointsPerItem && j * pointsPerItem + k < world.Length; k++)
                {
                    Vector2 point = world[j * pointsPerItem + k];
                    if (point.x >= 0f && point.y >= 0f)
                    {
                        output[4 * j] += 1f;
                        output[4 * j + 3] += RenderSettings.ambientIntensity;
                    }
                }
            }
        }
    }
}
