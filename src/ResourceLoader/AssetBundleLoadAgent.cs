/*
 * Loads Unity AssetBundles from two root folders, persistent data and streaming assets, trying one
 * first and the other as a fallback depending on ResourceManagerNew.persistantAssetPathIsNew. The
 * constructor reads the AssetBundleManifest and builds m_pathMap, which maps each lowercased
 * bundle file name to its relative path. Path and dependency lookups go through that map. Cache
 * entries live in ResourceManagerNew's shared AssetBundleNameCaches dictionary and get their
 * dependency entries from the manifest when first created. LoadAssetAsync starts loads for
 * unloaded dependencies through the manager, waits until they report Loaded, then opens the bundle
 * and hands bundle and asset to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ResourceLoader
{
    public class AssetBundleLoadAgent : ILoadAgent
    {
        /// <summary>
        /// Set by the constructor from the first root that yields one, and cleared by Reset; it
        /// stays null if neither root gives a manifest.
        /// </summary>
        private AssetBundleManifest m_manifest = null;
        /// <summary>
        /// Bundle holding the manifest; each __GetManifest call replaces it, and Reset unloads it.
        /// </summary>
        private AssetBundle m_manifestAssetBundle;
        /// <summary>
        /// Maps a lowercased bundle file name (its last path segment) to its path relative to the
        /// AssetBundles folder. It is filled from the manifest, and GetAssetBundlePath adds
        /// identity entries for dependency names it doesn't know.
        /// </summary>
        private Dictionary<string, string> m_pathMap = new Dictionary<string, string>();

        /// <summary>
        /// Chooses the root order, then reads the manifest bundle at
        /// {root}/AssetBundles/AssetBundles. A persistent-data root is only tried if that file
        /// exists, while a streaming-assets root is passed straight to LoadFromFile. If no manifest
        /// came back, the second root is tried.
        /// </summary>
        public AssetBundleLoadAgent()
        {
            firstPath = String.Empty;
            secondPath = String.Empty;
            //优先按照热更加载
            if (ResourceManagerNew.persistantAssetPathIsNew)
            {
                firstPath = Application.persistentDataPath;
                secondPath = Application.streamingAssetsPath;
                UnityEngine.Debug.Log("优先加载持久化路径下资源");
            }
            else
            {
                firstPath = Application.streamingAssetsPath;
                secondPath = Application.persistentDataPath;
                UnityEngine.Debug.Log("优先加载包内路径下资源");
            }

            string path = string.Format("{0}/{1}/{2}", firstPath, "AssetBundles", "AssetBundles");
            if (firstPath == Application.persistentDataPath)
            {
                if (File.Exists(path))
                {
                    UnityEngine.Debug.Log("加载第-路径的manifest" + path);
                    m_manifest = __GetManifest(path);
                }
            }
            else
            {
                UnityEngine.Debug.Log("加载第-路径的manifest" + path);
                m_manifest = __GetManifest(path);
            }

            // Each __GetManifest call clears m_pathMap first, so the map reflects whichever
            // manifest was read last.
            if (m_manifest == null)
            {
                UnityEngine.Debug.Log("加载第二路径的manifest");
                path = string.Format("{0}/{1}/{2}", secondPath, "AssetBundles", "AssetBundles");
                m_manifest = __GetManifest(path);
            }
        }

        /// <summary>
        /// Returns the shared cache entry for this key, creating it on first request. The entry is
        /// added before its dependencies are resolved, and each one goes through this method again.
        /// </summary>
        public AssetCache GetAssetCache(string assetBundleName)
        {
            AssetCache cache = null;
            if (!ResourceManagerNew.GetInstance().AssetBundleNameCaches.TryGetValue(assetBundleName, out cache))
            {
                cache = new AssetCache
                {
                    Name = assetBundleName,
                };
                // Registering the entry before resolving dependencies means a bundle reached again
                // during the recursion through __GetDependencyCaches finds this entry instead of
                // being created a second time.
                ResourceManagerNew.GetInstance().AssetBundleNameCaches.Add(assetBundleName, cache);
                cache.Dependencies = __GetDependencyCaches(assetBundleName);
            }
            return cache;
        }


        /// <summary>
        /// Keys the cache by the last path segment, so "ui/login/panel" gives key "panel", while
        /// Name keeps the full string given. Dependencies are looked up with the lowercased short
        /// name because m_pathMap keys are lowercased; the dictionary key itself keeps the caller's
        /// case.
        /// </summary>
        public AssetCache GetAssetCache4AssetBundleName(string assetBundleName)
        {
            AssetCache cache = null;
            string abName = assetBundleName;
            int lastIndex = assetBundleName.LastIndexOf('/');
            if (lastIndex >= 0)
            {
                abName = assetBundleName.Substring(lastIndex + 1);//去除assetbundle包路径
            }
            if (!ResourceManagerNew.GetInstance().AssetBundleNameCaches.TryGetValue(abName, out cache))
            {
                cache = new AssetCache
                {
                    AssetState = AssetCache.State.NotLoad,
                    Name = assetBundleName,
                };
                ResourceManagerNew.GetInstance().AssetBundleNameCaches.Add(abName, cache);
                cache.Dependencies = __GetDependencyCaches(abName.ToLower());
            }

            return cache;
        }

        /// <summary>
        /// Coroutine that starts any dependency loads and waits on __CheckLoadDependencyFinish. It
        /// then opens this bundle from firstPath and, if that gives no bundle, from secondPath. On
        /// failure the callback gets a null asset and bundle. For dependencies, scene bundles or a
        /// null assetName it gets only the bundle. Otherwise it gets the bundle plus the asset
        /// loaded by name, which may be null.
        /// </summary>
        public IEnumerator LoadAssetAsync<T>(AssetCache cache, string assetName, Action<AssetLoadResult<T>> callback, bool isDependency = false) where T : UnityEngine.Object
        {
            __LoadDependenciesAsync(cache, isDependency);
            // __CheckLoadDependencyFinish reports true while any dependency is not yet Loaded.
            yield return new WaitYieldCustomTwo<AssetCache, bool>(__CheckLoadDependencyFinish, cache, isDependency);
            string path = GetAssetBundlePath(cache.Name, firstPath, isDependency);
            AssetBundleCreateRequest asyncReq = null;
            // A persistent-data root is only opened when the file exists there; a streaming-assets
            // root is opened without that check.
            if (firstPath == Application.persistentDataPath)
            {
                if (File.Exists(path))
                {
                    path = GetAssetBundlePath(cache.Name, firstPath, isDependency);
                    asyncReq = AssetBundle.LoadFromFileAsync(path);
                    yield return asyncReq;
                }
            }
            else
            {
                path = GetAssetBundlePath(cache.Name, firstPath, isDependency);
                asyncReq = AssetBundle.LoadFromFileAsync(path);
                yield return asyncReq;
            }

            // Reached when the persistent file was missing or the first load produced no bundle.
            // path is replaced with the secondPath location, so a failure logged below names that
            // path.
            if (asyncReq == null || asyncReq.assetBundle == null)
            {
                path = GetAssetBundlePath(cache.Name, secondPath, isDependency);
                asyncReq = AssetBundle.LoadFromFileAsync(path);
                yield return asyncReq;
            }

            if (asyncReq != null)
            {
                AssetBundle assetBundle = asyncReq.assetBundle;
                if (assetBundle == null)
                {
                    Debug.LogError("Load AssetBundle failure: " + path);
                    if (callback != null)
                    {
                        callback(new AssetLoadResult<T> { Asset = null, Bundle = null });
                    }
                    yield break;
                }

                if (isDependency)
                {
                    AssetLoadResult<T> result = new AssetLoadResult<T>
                    {
                        Asset = null,
                        Bundle = assetBundle,
                    };
                    if (callback != null)
                    {
                        callback(result);
                    }
                }
                else if (assetBundle.isStreamedSceneAssetBundle || assetName == null)
                {
                    AssetLoadResult<T> result = new AssetLoadResult<T>
                    {
                        Asset = null,
                        Bundle = assetBundle,
                    };
                    if (callback != null)
                    {
                        callback(result);
                    }
                }
                else
                {
                    T asset = assetBundle.LoadAsset<T>(assetName);
                    if (asset == null)
                    {
                        // When the name isn't found, every asset name in the bundle is logged to
                        // show what it does contain; the callback still runs with a null Asset.
                        string[] names = assetBundle.GetAllAssetNames();
                        foreach (var item in names)
                        {
                            Debug.LogError(item);
                        }
                        Debug.LogError(typeof(T) + " load Asset Error-->" + path + "," + assetName);
                    }
                    AssetLoadResult<T> result = new AssetLoadResult<T>
                    {
                        Asset = asset,
                        Bundle = assetBundle,
                    };
                    if (callback != null)
                    {
                        callback(result);
                    }
                }
            }
        }

        /// <summary>
        /// Yields a single LoadFromFileAsync request for path.
        /// </summary>
        private IEnumerator __LoadAssetBundle(string path)
        {
            yield return AssetBundle.LoadFromFileAsync(path);
        }

        /// <summary>
        /// Synchronous counterpart that needs cache.AssetBundle to be set already; it returns null
        /// if the cache or its bundle is missing. Scene bundles return only the bundle, with no
        /// asset lookup.
        /// </summary>
        public AssetLoadResult<T> LoadAsset<T>(AssetCache cache, string assetName) where T : UnityEngine.Object
        {
            if (cache == null || cache.AssetBundle == null)
            {
                Debug.LogError("未找到AssetCache-->" + (cache != null ? cache.Name : null) + "," + assetName);
                return null;
            }

            if (cache.AssetBundle.isStreamedSceneAssetBundle)
            {
                AssetLoadResult<T> result = new AssetLoadResult<T>
                {
                    Asset = null,
                    Bundle = cache.AssetBundle,
                };
                return result;
            }
            else
            {
                T asset = cache.AssetBundle.LoadAsset<T>(assetName);
                if (asset == null)
                {
                    Debug.LogError(" load Asset Error-->" + assetName);
                }
                AssetLoadResult<T> result = new AssetLoadResult<T>
                {
                    Asset = asset,
                    Bundle = cache.AssetBundle,
                };
                return result;
            }
        }

        /// <summary>
        /// Unloads the manifest bundle together with its loaded objects and empties m_pathMap.
        /// After this, non-dependency path lookups log and return null.
        /// </summary>
        public void Reset()
        {
            UnityEngine.Debug.Log("释放AB Agent");
            if (m_manifestAssetBundle != null)
            {
                m_manifestAssetBundle.Unload(true);
                m_manifestAssetBundle = null;
            }
            m_manifest = null;
            if (m_pathMap != null)
                m_pathMap.Clear();
        }

        /// <summary>
        /// Loads the manifest bundle at path and rebuilds m_pathMap from its bundle list. Each name
        /// is changed to forward slashes and lower case, then keyed by its last segment:
        /// UI\Login\Panel becomes key "panel" with value "ui/login/panel". On a duplicate short
        /// name the first path is kept and both are logged; names without a '/' are logged and left
        /// out.
        /// </summary>
        private AssetBundleManifest __GetManifest(string path)
        {
            m_manifestAssetBundle = AssetBundle.LoadFromFile(path);
            if (m_manifestAssetBundle == null)
            {
                Debug.LogError("Load AssetBundleManifest failure:" + path);
                return null;
            }
            AssetBundleManifest manifest = m_manifestAssetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            m_pathMap.Clear();
            string sep = "/";
            string[] abs = manifest.GetAllAssetBundles();
            for (int i = 0; i < abs.Length; i++)
            {
                var temp = abs[i].Replace("\\", "/").ToLower();
                string abName = null;
                int lastIndex = temp.LastIndexOf(sep);
                if (lastIndex >= 0)
                {
                    abName = temp.Substring(lastIndex + 1);//去除assetbundle包路径
                    if (!m_pathMap.ContainsKey(abName))
                    {
                        path = temp;
                        m_pathMap.Add(abName, path);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("已经存在" + abName + "," + temp);
                        UnityEngine.Debug.LogError("-->" + m_pathMap[abName]);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError(abName + "," + temp);
                }
            }
            // Logs the mapped count against the total, so a gap shows how many bundles were
            // skipped as duplicates or names without a '/'.
            Debug.Log(m_pathMap.Count + "/" + abs.Length);
            return manifest;
        }

        /// <summary>
        /// Dependency names come back lowercased as given. Otherwise the map is tried first, then a
        /// suffix match over every manifest bundle name that returns the first hit; with no match
        /// it logs and returns null.
        /// </summary>
        public string GetAssetBundlePathInManifest(string bundleName, bool isDependency)
        {
            bundleName = bundleName.ToLower();
            if (isDependency)
            {
                return bundleName;
            }

            string path;
            if (m_pathMap.TryGetValue(bundleName, out path))
            {
                return path;
            }

            string[] names = m_manifest.GetAllAssetBundles();
            foreach (var item in names)
            {
                if (item.EndsWith(bundleName))
                {
                    return item;
                }
            }

            UnityEngine.Debug.LogError("查找Manifest错误-->" + bundleName);

            return null;
        }

        /// <summary>
        /// Builds {rootPath}/AssetBundles/{relative path}; with "Panel" mapped to "ui/login/panel"
        /// and root /data it returns /data/AssetBundles/ui/login/panel. An unknown dependency name
        /// is used as its own relative path and recorded as an identity entry, so later calls give
        /// the same result. An unknown non-dependency name logs and returns null.
        /// </summary>
        public string GetAssetBundlePath(string bundleName, string rootPath, bool isDependency)
        {
            bundleName = bundleName.ToLower();
            string temp;
            if (!m_pathMap.TryGetValue(bundleName, out temp))
            {
                if (isDependency)
                {
                    temp = string.Format("{0}/{1}/{2}", rootPath, "AssetBundles", bundleName);
                    m_pathMap.Add(bundleName, bundleName);
                    return temp;
                }
                else
                {
                    Debug.LogError("获取路径失败--->" + bundleName + "," + isDependency);
                }
            }
            else
            {
                var path = string.Format("{0}/{1}/{2}", rootPath, "AssetBundles", temp);
                return path;
            }
            return temp;
        }

        /// <summary>
        /// Returns true while at least one dependency is not Loaded, and false when there are none
        /// or all are Loaded.
        /// </summary>
        private bool __CheckLoadDependencyFinish(AssetCache cache, bool isDependency)
        {
            if (cache.Dependencies == null || cache.Dependencies.Length <= 0)
            {
                return false;
            }
            List<AssetCache> list = null;
            if (list == null)
            {
                list = new List<AssetCache>();
            }
            list.AddRange(cache.Dependencies);

            var item = list.Find(v =>
            {
                return v.AssetState != AssetCache.State.Loaded;
            });
            if (item != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the dependencies before the bundle itself is opened. Entries marked Loaded but
        /// holding no bundle are reset to NotLoad and released so they load again. Entries already
        /// loading or loaded are retained, and NotLoad ones are collected and started through
        /// ResourceManagerNew.LoadAssetAsync as dependencies with an empty callback. It returns
        /// true with no dependencies, or when every dependency was started here and all already
        /// report Loaded; otherwise it returns false.
        /// </summary>
        private bool __LoadDependenciesAsync(AssetCache cache, bool isDependency)
        {
            if (cache.Dependencies == null || cache.Dependencies.Length <= 0)
            {
                return true;
            }

            List<AssetCache> list = null;
            foreach (var item in cache.Dependencies)
            {
                if (item.AssetBundle == null && item.AssetState == AssetCache.State.Loaded)
                {
                    UnityEngine.Debug.LogError("[警告严重错误请修复]，之前加载失败--》" + item.Name);
                    item.AssetState = AssetCache.State.NotLoad;
                    item.Release();
                }

                if (item.AssetState != AssetCache.State.NotLoad)
                {
                    item.Retain();
                    continue;
                }
                //如果没有加载就加载
                if (list == null)
                {
                    list = new List<AssetCache>();
                }
                list.Add(item);
                Action<UnityEngine.Object> LoadCallBack = (obj) =>
                {

                };
                ResourceManagerNew.GetInstance().LoadAssetAsync<UnityEngine.Object>(null, item.Name, LoadCallBack, isDependency: true);
            }

            if (list != null && list.Count >= cache.Dependencies.Length)
            {
                var item = list.Find(v =>
                {
                    return v.AssetState != AssetCache.State.Loaded;
                });
                if (item != null)
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves a short bundle name to its manifest path through m_pathMap and asks the
        /// manifest for all of its dependencies. Each dependency is cut to its last segment and
        /// turned into a shared cache entry by GetAssetCache, which may recurse back here for
        /// bundles not yet cached. A name with no '/' is logged and used whole.
        /// </summary>
        public AssetCache[] __GetDependencyCaches(string abName, bool isDependency = false)
        {
            string path;
            if (!m_pathMap.TryGetValue(abName, out path))
            {
                UnityEngine.Debug.LogError("找不到路径--》" + abName);
            }
            string[] dependency = m_manifest.GetAllDependencies(path);
            AssetCache[] dependCaches = new AssetCache[dependency.Length];
            for (int i = 0; i < dependency.Length; i++)
            {
                var abname1 = dependency[i];
                int lastIndex = dependency[i].LastIndexOf('/');
                if (lastIndex >= 0)
                {
                    abname1 = abname1.Substring(lastIndex + 1);
                }
                else
                {
                    UnityEngine.Debug.LogError("分割错误-->" + abname1);
                }
                dependCaches[i] = GetAssetCache(abname1);
            }
            return dependCaches;
        }

        //装载AB时查找存放的路径
        private string firstPath;
        //保底路径
        private string secondPath;
        public const string AssetPath = "Assets/ResNew";
        /// <summary>
        /// Separator that AssetDatabaseLoadAgent.__GetAssetPath uses to split bundle names into
        /// folder segments.
        /// </summary>
        public const char SplitStr = '_';
    }
}
