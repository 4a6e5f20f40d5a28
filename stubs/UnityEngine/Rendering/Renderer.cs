// Stand-in for the Unity engine: UnityEngine.Renderer, MeshRenderer, MeshFilter and Mesh. Nothing is drawn;
// the main camera's render sets isVisible.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_SharedMaterial;
        private bool ownsMaterial;

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        // whether the main camera saw it in its last render
        public bool isVisible { get; internal set; }

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set
            {
                m_SharedMaterial = value;
                ownsMaterial = false;
            }
        }

        // as Unity: the first read makes this renderer's own copy of the shared material
        public Material material
        {
            get
            {
                if (m_SharedMaterial != null && !ownsMaterial)
                {
                    m_SharedMaterial = new Material(m_SharedMaterial);
                    m_SharedMaterial.name += " (Instance)";
                    ownsMaterial = true;
                }
                return m_SharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get { return m_SharedMaterial == null ? new Material[0] : new[] { material }; }
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            ownsMaterial = false;
            isVisible = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_SharedMesh;
        private bool ownsMesh;

        public Mesh sharedMesh
        {
            get { return m_SharedMesh; }
            set
            {
                m_SharedMesh = value;
                ownsMesh = false;
            }
        }

        // as Unity: the first read makes this filter's own copy of the shared mesh
        public Mesh mesh
        {
            get
            {
                if (m_SharedMesh != null && !ownsMesh)
                {
                    m_SharedMesh = new Mesh { name = m_SharedMesh.name + " Instance", vertices = m_SharedMesh.vertexArray };
                    ownsMesh = true;
                }
                return m_SharedMesh;
            }
            set { sharedMesh = value; }
        }

        internal override void ResetCopy()
        {
            base.ResetCopy();
            ownsMesh = false;
        }
    }

    public sealed class Mesh : Object
    {
        internal Vector3[] vertexArray = new Vector3[0];

        // a copy, as in Unity
        public Vector3[] vertices
        {
            get { return (Vector3[])vertexArray.Clone(); }
            set { vertexArray = (Vector3[])value.Clone(); }
        }

        public int vertexCount
        {
            get { return vertexArray.Length; }
        }
    }
}
