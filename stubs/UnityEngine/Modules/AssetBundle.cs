// Engine stand-in: AssetBundle (placeholder files; assets come out blank), AssetBundleManifest (a text list of bundle paths) and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> s_Loaded = new Dictionary<string, AssetBundle>();
        string m_Path;

        public bool isStreamedSceneAssetBundle => false;

        public static AssetBundle LoadFromFile(string path)
        {
            var full = Path.GetFullPath(path);
            if (!File.Exists(full)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            lock (s_Loaded)
            {
                if (s_Loaded.ContainsKey(full))
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
                var b = new AssetBundle { m_Path = full, name = Path.GetFileName(full) };
                s_Loaded[full] = b;
                return b;
            }
        }
        public static AssetBundle LoadFromFile(string path, uint crc) => LoadFromFile(path);
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) => LoadFromFile(path);

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => LoadFromFileAsync(path, 0);
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc)
        {
            var req = new AssetBundleCreateRequest();
            PlayerLoop.Post(() => { req.assetBundle = LoadFromFile(path); req.Complete(); });
            return req;
        }

        public static AssetBundle[] GetAllLoadedAssetBundles() { lock (s_Loaded) return new List<AssetBundle>(s_Loaded.Values).ToArray(); }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in GetAllLoadedAssetBundles()) b.Unload(unloadAllObjects); }

        public void Unload(bool unloadAllLoadedObjects)
        {
            lock (s_Loaded) s_Loaded.Remove(m_Path);
            DestroyImmediate(this);
        }

        public bool Contains(string name) => true;
        public string[] GetAllAssetNames() => new string[0];
        public string[] GetAllScenePaths() => new string[0];

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public Object LoadAsset(string name, Type type)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            if (type == typeof(AssetBundleManifest)) return AssetBundleManifest.Read(m_Path);
            return Blank.Asset(name, type);
        }
        public AssetBundleRequest LoadAssetAsync<T>(string name) => LoadAssetAsync(name, typeof(T));
        public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var req = new AssetBundleRequest();
            PlayerLoop.Post(() => { req.asset = LoadAsset(name, type); req.Complete(); });
            return req;
        }
        public T[] LoadAllAssets<T>() where T : Object => new T[0];
        public Object[] LoadAllAssets() => new Object[0];
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class AssetBundleRequest : ResourceRequest
    {
        public Object[] allAssets => asset != null ? new[] { asset } : new Object[0];
    }

    public sealed class AssetBundleManifest : Object
    {
        string[] m_Bundles = new string[0];

        internal static AssetBundleManifest Read(string path)
        {
            var list = new List<string>();
            foreach (var line in File.ReadAllLines(path))
                if (line.Trim().Length > 0) list.Add(line.Trim());
            return new AssetBundleManifest { name = "AssetBundleManifest", m_Bundles = list.ToArray() };
        }

        public string[] GetAllAssetBundles() => (string[])m_Bundles.Clone();
        public string[] GetAllAssetBundlesWithVariant() => new string[0];
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
        public string[] GetDirectDependencies(string assetBundleName) => new string[0];
        public Hash128 GetAssetBundleHash(string assetBundleName) => new Hash128(0, 0, 0, (uint)assetBundleName.GetHashCode());
    }

    [Serializable]
    public struct Hash128
    {
        uint m_A, m_B, m_C, m_D;
        public Hash128(uint a, uint b, uint c, uint d) { m_A = a; m_B = b; m_C = c; m_D = d; }
        public bool isValid => (m_A | m_B | m_C | m_D) != 0;
        public override string ToString() => $"{m_A:x8}{m_B:x8}{m_C:x8}{m_D:x8}";
    }

    static class Blank
    {
        /// <summary>A blank stand-in for a missing asset of the given type, named after the asset.</summary>
        public static Object Asset(string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(GameObject) || type == typeof(Object)) return Prefab(name);
            if (typeof(Component).IsAssignableFrom(type)) return Prefab(name).GetComponent(type);
            if (type == typeof(Sprite)) return Sprite.Blank(name);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(4, 4) { name = name };
            if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = name };
            if (type == typeof(TextAsset)) return new TextAsset("") { name = name };
            if (type == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        public static GameObject Prefab(string name)
        {
            var g = GameObject.Blank(name, true);
            g.MakeAsset();
            return g;
        }
    }

    public static class Resources
    {
        static string Folder => Path.Combine(Application.dataPath, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                var dir = Path.GetDirectoryName(Path.Combine(Folder, path));
                if (!Directory.Exists(dir)) return null;
                foreach (var f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                    return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
                return null;
            }
            return Blank.Asset(path, type);
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var req = new ResourceRequest();
            PlayerLoop.Post(() => { req.asset = Load(path, type); req.Complete(); });
            return req;
        }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); PlayerLoop.Post(op.Complete); return op; }
    }
}
