// Stand-in for the Unity engine: UnityEngine.Resources. Assets are files under the program's Resources
// folder: "<path>.mesh" (one vertex "x y z" a line), ".mat" (first line: the shader's name), ".shader"
// (named by its first `Shader "Name"`), ".compute", ".png"/".jpg" (size from the header) and ".asset"
// (JSON of a ScriptableObject's fields, through Load<T> only). The same file gives the same object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] Extensions = { ".mesh", ".mat", ".shader", ".compute", ".png", ".jpg", ".asset" };

        private static readonly JsonSerializerOptions AssetJson = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> builtin = new Dictionary<string, Object>();

        private static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Unity's built-in assets: a font of any name
        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            Object resource;
            if (!builtin.TryGetValue(path, out resource))
            {
                resource = typeof(T) == typeof(Font) ? new Font(path) : null;
                builtin[path] = resource;
            }
            return resource as T;
        }

        // the first file of the path whose kind of asset is a type
        private static Object Load(string path, Type type)
        {
            foreach (string extension in Extensions)
            {
                string file = Path.Combine(Folder, path + extension);
                if (!File.Exists(file) || !Gives(extension, type))
                {
                    continue;
                }
                Object asset;
                if (!loaded.TryGetValue(file, out asset) || asset == null)
                {
                    asset = Read(file, extension, type);
                    if (!(asset is Shader))
                    {
                        asset.name = Path.GetFileNameWithoutExtension(file);
                    }
                    loaded[file] = asset;
                }
                return asset;
            }
            return null;
        }

        private static bool Gives(string extension, Type type)
        {
            switch (extension)
            {
                case ".mesh": return type.IsAssignableFrom(typeof(Mesh));
                case ".mat": return type.IsAssignableFrom(typeof(Material));
                case ".shader": return type.IsAssignableFrom(typeof(Shader));
                case ".compute": return type.IsAssignableFrom(typeof(ComputeShader));
                case ".asset": return typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract;
                default: return type.IsAssignableFrom(typeof(Texture2D));
            }
        }

        private static Object Read(string file, string extension, Type type)
        {
            switch (extension)
            {
                case ".mesh": return ReadMesh(file);
                case ".mat": return new Material(Shader.Find(File.ReadAllLines(file)[0].Trim()));
                case ".shader": return ReadShader(file);
                case ".compute": return new ComputeShader(Path.GetFileNameWithoutExtension(file));
                case ".asset": return ReadAsset(file, type);
                default: return Texture2D.FromImage(File.ReadAllBytes(file));
            }
        }

        private static Mesh ReadMesh(string file)
        {
            var vertices = new List<Vector3>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] xyz = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (xyz.Length == 0)
                {
                    continue;
                }
                vertices.Add(new Vector3(
                    float.Parse(xyz[0], CultureInfo.InvariantCulture),
                    float.Parse(xyz[1], CultureInfo.InvariantCulture),
                    float.Parse(xyz[2], CultureInfo.InvariantCulture)));
            }
            return new Mesh { vertices = vertices.ToArray() };
        }

        // a placeholder file without a Shader "Name" gives a shader named after the file
        private static Shader ReadShader(string file)
        {
            Match match = Regex.Match(File.ReadAllText(file), "Shader\\s+\"([^\"]*)\"");
            return Shader.Find(match.Success ? match.Groups[1].Value : Path.GetFileNameWithoutExtension(file));
        }

        // the JSON's keys are the names of the type's public or [SerializeField] fields
        private static ScriptableObject ReadAsset(string file, Type type)
        {
            return ScriptableObject.CreateInstance(type, instance =>
            {
                using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty property in json.RootElement.EnumerateObject())
                    {
                        FieldInfo field = SerializedField(type, property.Name);
                        if (field != null)
                        {
                            field.SetValue(instance, property.Value.Deserialize(field.FieldType, AssetJson));
                        }
                    }
                }
            });
        }

        private static FieldInfo SerializedField(Type type, string name)
        {
            for (; type != null && type != typeof(ScriptableObject); type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                {
                    return field;
                }
            }
            return null;
        }
    }
}
