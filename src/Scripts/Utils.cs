using System;
using System.Linq;
using System.Reflection;
using Evmera.Native;

namespace Evmera
{
    internal static class Utils
    {
        // the oldest supported build of each Unity stream; a stream not listed below 2018.3 is not supported
        private static readonly string[] SUPPORTED_VERSIONS =
        {
            "5.6.6f2", "2017.1.4f1", "2017.2.3f1", "2017.4.3f1", "2018.1.0f2", "2018.2.0b2", "2018.3.0a1"
        };

        private static INativeUtils nativeUtils;

        public static INativeUtils NativeUtils
        {
            get
            {
                if (nativeUtils == null)
                {
                    nativeUtils = new NativeUtilsFactory().Create();
                }
                return nativeUtils;
            }
        }

        public static bool IsUnityVersionSupported(string version)
        {
            var parsed = ParseVersion(version);
            var newest = ParseVersion(SUPPORTED_VERSIONS[SUPPORTED_VERSIONS.Length - 1]);
            if (Compare(parsed, newest) >= 0)
            {
                return true;
            }

            foreach (var supported in SUPPORTED_VERSIONS.Select(ParseVersion))
            {
                if (parsed[0] == supported[0] && parsed[1] == supported[1])
                {
                    return Compare(parsed, supported) >= 0;
                }
            }
            return false;
        }

        // major, minor, patch, release type (a < b < f < p), build
        private static int[] ParseVersion(string version)
        {
            var parts = version.Split('.');
            var patch = parts.Length > 2 ? parts[2] : "0f0";
            var typeIndex = patch.IndexOfAny(new[] { 'a', 'b', 'f', 'p' });
            var numbers = new int[5];
            numbers[0] = int.Parse(parts[0]);
            numbers[1] = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            numbers[2] = int.Parse(typeIndex < 0 ? patch : patch.Substring(0, typeIndex));
            numbers[3] = typeIndex < 0 ? 'f' : patch[typeIndex];
            numbers[4] = typeIndex < 0 ? 0 : int.Parse(patch.Substring(typeIndex + 1));
            return numbers;
        }

        private static int Compare(int[] a, int[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return 0;
        }

        public static T CreateTypeInstance<T>(Type type)
        {
            return (T)Activator.CreateInstance(type, true);
        }

        public static Type GetTypeByInterface<T>()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(assembly => assembly.GetTypes())
                .First(type => typeof(T).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract);
        }

        public static Type GetTypeByName(string assembly, string name)
        {
            return Assembly.Load(assembly).GetTypes().First(type => type.FullName == name || type.Name == name);
        }
    }
}
