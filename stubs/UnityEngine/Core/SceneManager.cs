// Stand-in for the Unity engine: UnityEngine.SceneManagement. There are no scene files: loading a scene
// unloads the old one's objects (Single) and tells the sceneLoaded listeners.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }
    }

    public static class SceneManager
    {
        private static bool started;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Single destroys every root object that is not kept with HideFlags.DontSave; Additive keeps them
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!started)
            {
                started = true;
                RunBeforeSceneLoadMethods();
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject gameObject in Engine.GameObjects.ToArray())
                {
                    if (gameObject.transform.parent == null && (gameObject.hideFlags & HideFlags.DontSave) != HideFlags.DontSave)
                    {
                        Engine.DestroyNow(gameObject);
                    }
                }
            }
            if (sceneLoaded == null)
            {
                return;
            }
            foreach (UnityAction<Scene, LoadSceneMode> listener in sceneLoaded.GetInvocationList())
            {
                try
                {
                    listener(new Scene(sceneName), mode);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // as Unity loads all script assemblies: the loaded ones and every .dll beside the program that
        // references UnityEngine; their static [RuntimeInitializeOnLoadMethod(BeforeSceneLoad)] methods run
        private static void RunBeforeSceneLoadMethods()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly.GetReferencedAssemblies().Any(reference => reference.Name == "UnityEngine"))
                .ToList();
            foreach (string path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                if (!ReferencesUnityEngine(path))
                {
                    continue;
                }
                string name = AssemblyName.GetAssemblyName(path).Name;
                if (assemblies.Any(assembly => assembly.GetName().Name == name))
                {
                    continue;
                }
                try
                {
                    assemblies.Add(Assembly.LoadFrom(path));
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            foreach (Assembly assembly in assemblies)
            {
                foreach (Type type in LoadableTypes(assembly))
                {
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attribute == null || attribute.loadType != RuntimeInitializeLoadType.BeforeSceneLoad)
                        {
                            continue;
                        }
                        try
                        {
                            method.Invoke(null, null);
                        }
                        catch (TargetInvocationException e)
                        {
                            Debug.LogException(e.InnerException);
                        }
                    }
                }
            }
        }

        private static bool ReferencesUnityEngine(string path)
        {
            try
            {
                using (var stream = File.OpenRead(path))
                using (var reader = new PEReader(stream))
                {
                    if (!reader.HasMetadata)
                    {
                        return false;
                    }
                    MetadataReader metadata = reader.GetMetadataReader();
                    foreach (AssemblyReferenceHandle handle in metadata.AssemblyReferences)
                    {
                        if (metadata.GetString(metadata.GetAssemblyReference(handle).Name) == "UnityEngine")
                        {
                            return true;
                        }
                    }
                }
            }
            catch (BadImageFormatException)
            {
            }
            return false;
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(type => type != null);
            }
        }
    }
}
