// Stand-in for the Unity engine: UnityEngine.Material and UnityEngine.Shader. A material keeps the
// properties set on it; a shader is a name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

        private Shader(string name)
        {
            this.name = name;
        }

        // the shader of that name (the same object for the same name)
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader(name);
                shaders.Add(name, shader);
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!propertyIds.TryGetValue(name, out id))
            {
                id = propertyIds.Count + 1;
                propertyIds.Add(name, id);
            }
            return id;
        }
    }

    public sealed class Material : Object
    {
        private readonly Dictionary<string, object> properties;

        public Material(Shader shader)
        {
            this.shader = shader;
            properties = new Dictionary<string, object>();
            renderQueue = 2000;
        }

        // a copy of the source's shader and properties
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            properties = new Dictionary<string, object>(source.properties);
            renderQueue = source.renderQueue;
        }

        public Shader shader { get; set; }

        public int renderQueue { get; set; }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        // true for any property ever set on it
        public bool HasProperty(string name)
        {
            return properties.ContainsKey(name);
        }

        public float GetFloat(string name) { return Get<float>(name); }

        public void SetFloat(string name, float value) { properties[name] = value; }

        // as Unity, an int is kept as a float
        public int GetInt(string name) { return (int)GetFloat(name); }

        public void SetInt(string name, int value) { SetFloat(name, value); }

        public Color GetColor(string name) { return Get<Color>(name); }

        public void SetColor(string name, Color value) { properties[name] = value; }

        public Vector4 GetVector(string name) { return Get<Vector4>(name); }

        public void SetVector(string name, Vector4 value) { properties[name] = value; }

        public Texture GetTexture(string name) { return Get<Texture>(name); }

        public void SetTexture(string name, Texture value) { properties[name] = value; }

        public void SetFloatArray(string name, List<float> values) { properties[name] = values.ToArray(); }

        public void SetVectorArray(string name, List<Vector4> values) { properties[name] = values.ToArray(); }

        private T Get<T>(string name)
        {
            object value;
            return properties.TryGetValue(name, out value) && value is T ? (T)value : default(T);
        }
    }
}
