// Stand-in for the Unity engine: UnityEngine.Camera, a perspective camera looking along its transform's
// forward. It draws nothing; it projects points, tells which renderers it sees and runs its command buffers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        Forward = 1
    }

    public enum StereoTargetEyeMask
    {
        None = 0,
        Both = 3
    }

    public class Camera : Behaviour
    {
        private readonly List<KeyValuePair<CameraEvent, CommandBuffer>> commandBuffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();
        private float? m_Aspect;

        // the enabled camera on an active object tagged "MainCamera"
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Engine.GameObjects)
                {
                    if (gameObject.tag != "MainCamera" || !gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component component in gameObject.components)
                    {
                        var camera = component as Camera;
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        // the camera that is rendering, while it renders
        public static Camera current { get; internal set; }

        #region Settings
        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public int cullingMask { get; set; } = -1;

        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;

        public StereoTargetEyeMask stereoTargetEye { get; set; } = StereoTargetEyeMask.Both;

        public bool allowHDR { get; set; } = true;

        public bool useOcclusionCulling { get; set; } = true;

        public bool allowMSAA { get; set; } = true;

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        // pixelWidth / pixelHeight unless set
        public float aspect
        {
            get { return m_Aspect ?? (float)pixelWidth / pixelHeight; }
            set { m_Aspect = value; }
        }

        public void ResetAspect()
        {
            m_Aspect = null;
        }
        #endregion

        #region Projection
        // x and y from 0 to 1 across the view (bottom left is 0, 0), z the depth along forward in world units
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform transform = this.transform;
            Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tanHalfFov = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
            float x = view.x / (view.z * tanHalfFov * aspect);
            float y = view.y / (view.z * tanHalfFov);
            return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, view.z);
        }

        // in pixels
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
        }

        // whether a vertex of the renderer's mesh is inside the view frustum
        internal bool Sees(Renderer renderer)
        {
            var filter = renderer.GetComponent<MeshFilter>();
            Mesh mesh = filter == null ? null : filter.sharedMesh;
            if (mesh == null)
            {
                return false;
            }
            Transform transform = renderer.transform;
            foreach (Vector3 vertex in mesh.vertexArray)
            {
                Vector3 viewport = WorldToViewportPoint(transform.TransformPoint(vertex));
                if (viewport.z >= nearClipPlane && viewport.z <= farClipPlane
                    && viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Command buffers
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            commandBuffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer));
        }

        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            commandBuffers.Remove(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer));
        }

        // runs the camera's command buffers with Camera.current = this camera
        public void Render()
        {
            Camera previous = current;
            current = this;
            try
            {
                RunCommandBuffers();
            }
            finally
            {
                current = previous;
            }
        }

        // in the order of the camera events, then in the order they were added
        internal void RunCommandBuffers()
        {
            foreach (var pair in commandBuffers.OrderBy(pair => (int)pair.Key).ToArray())
            {
                pair.Value.Execute();
            }
        }
        #endregion
    }
}
