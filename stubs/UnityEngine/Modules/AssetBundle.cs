// Engine stand-in: AssetBundle (placeholder files; assets come out blank, prefabs from their layouts), AssetBundleManifest (a text list of bundle paths) and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> s_Loaded = new Dictionary<string, AssetBundle>();
        string m_Path;

        /// <summary>
        /// Always false here, even for scene bundles, unlike Unity.
        /// </summary>
        public bool isStreamedSceneAssetBundle => false;

        public static AssetBundle LoadFromFile(string path)
        {
            var full = string.IsNullOrEmpty(path) ? null : Path.GetFullPath(path);
            if (full == null || !File.Exists(full)) { Debug.LogError("Unable to open archive file: " + path); return null; }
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
        /// <summary>
        /// The crc and offset are ignored, whereas Unity checks the crc and reads from the offset.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc) => LoadFromFile(path);
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset) => LoadFromFile(path);

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => LoadFromFileAsync(path, 0);
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc)
        {
            var req = new AssetBundleCreateRequest();
            PlayerLoop.Post(() => { req.assetBundle = LoadFromFile(path); req.Complete(); });
            return req;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            lock (s_Loaded) s_Loaded.Remove(m_Path);
            DestroyImmediate(this);
        }

        /// <summary>
        /// Always true, and no names are listed, unlike Unity, which reports the bundle's real
        /// contents.
        /// </summary>
        public bool Contains(string name) => true;
        public string[] GetAllAssetNames() => new string[0];

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public Object LoadAsset(string name, Type type)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            if (type == typeof(AssetBundleManifest)) return AssetBundleManifest.Read(m_Path);
            // Any name yields a blank asset of the type instead of null for a missing one, as
            // Unity gives.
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
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class AssetBundleRequest : ResourceRequest { }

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
        /// <summary>
        /// Always empty here, unlike Unity, which lists the bundle's dependencies.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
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
            var g = PrefabLayout.Build(name);
            if (g != null) return g;
            g = GameObject.Blank(name, true);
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
        /// <summary>
        /// Does nothing here, whereas Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); PlayerLoop.Post(op.Complete); return op; }
    }
}
