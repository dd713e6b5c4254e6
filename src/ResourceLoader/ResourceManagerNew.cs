/*
 * Front end for loading assets asynchronously from asset bundles and unloading them again. A load
 * request lowercases the bundle name, gets an AssetCache from the load agent and calls Retain on
 * it. For a bundle that is not yet loaded it starts the agent's load coroutine; otherwise it
 * starts a coroutine that waits while the cache is Loading and then loads the asset from the
 * bundle already in place. Both coroutines run on the Main singleton and end in __LoadFinish and
 * the caller's callback. Unloading calls Release, and once IsUnused reports true it unloads the
 * bundle, drops its entry and unloads each dependency by name in the same way.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace ResourceLoader
{
    /// <summary>
    /// 资源管理类
    /// 最外层提供给上层使用的类，负责发起执行资源异步加载，资源卸载等明确的职责
    /// </summary>
    public class ResourceManagerNew : Core.TSingleton<ResourceManagerNew>
    {
        //静态就是那个开关
        public static bool persistantAssetPathIsNew = true;

        //已加载资源缓存AssetBundle名字为key值
        public Dictionary<string, AssetCache> AssetBundleNameCaches;

        //加载代理对象,负责资源加载的真正异步执行
        private ILoadAgent m_loadAgent = null;

        public ResourceManagerNew()
        {
            AssetBundleNameCaches = new Dictionary<string, AssetCache>();
            // The agent is created once here; LoadAssetAsync calls m_loadAgent directly, so after
            // Reset sets it to null, CreateAgent has to be called again before loading.
            CreateAgent();
        }
        #region API
        public void __CheckUnuseResource()
        {
            List<string> list = null;
            // Matching keys are collected first and removed after the loop, since a Dictionary
            // can't be changed while it is being enumerated.
            foreach (var kv in AssetBundleNameCaches)
            {
                if (kv.Key == null)
                {
                    UnloadAsset(kv.Value);
                    if (list == null)
                    {
                        list = new List<string>();
                    }
                    list.Add(kv.Key);
                }
            }
            if (list != null)
            {
                foreach (var str in list)
                {
                    AssetBundleNameCaches.Remove(str);
                }
            }
        }

        /// <summary>
        /// 异步加载场景,解析场景名后，交给加载接口
        /// 加载后值执行Call，不负责场景初始化
        /// </summary>
        /// <param name="sceneName">场景名</param>
        /// <param name="callback">加载成功回调</param>
        public void LoadSceneAsync(string sceneName, UnityEngine.SceneManagement.LoadSceneMode mode, string abName, System.Action<Object> callback)
        {
            LoadAssetAsync<UnityEngine.Object>(sceneName, abName, callback);
        }

        /// <summary>
        /// 异步加载预设体
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="assetType"></param>
        /// <param name="callback"></param>
        public void LoadGameObjectAsync(string assetName, AssetType assetType, AssetModule assetModule, System.Action<GameObject> callback)
        {
            LoadGameObjectAsync(assetName, null, assetType, assetModule, callback);
        }

        /// <summary>
        /// 异步加载预设体
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="abName"></param>
        /// <param name="callback"></param>
        public void LoadGameObjectAsync(string assetName, string abName, AssetType assetType, AssetModule assetModule, System.Action<GameObject> callback)
        {
            //实例化预设体
            System.Action<GameObject> action = delegate (GameObject prefab)
            {
                // Each successful load hands the callback a new instance of the prefab, never the
                // prefab itself; when the prefab is missing, only an error is logged and the
                // callback is not called.
                GameObject go = null;
                if (prefab != null)
                {
                    go = Object.Instantiate(prefab);
                    if (callback != null)
                    {
                        callback(go);
                    }
                }
                else
                {
                    Debug.LogError("资源未找到-->" + assetName + "," + assetType + "," + assetModule);
                }
            };
            LoadAssetAsync(assetName, abName, action);
        }
        /// <summary>
        /// 异步加载预设体
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="abName"></param>
        /// <param name="callback"></param>
        public void LoadGameObjectAsync(string assetName, string abName, System.Action<GameObject> callback)
        {
            //实例化预设体
            System.Action<GameObject> action = delegate (GameObject prefab)
            {
                GameObject go = null;
                if (prefab != null)
                {
                    // Same flow as the overload above, except that it returns early on a missing
                    // prefab, so the callback only ever receives an instance.
                    go = Object.Instantiate(prefab);
                }
                else
                {
                    Debug.LogError("资源未找到-->" + assetName);
                    return;
                }
                if (callback != null)
                {
                    callback(go);
                }
            };
            LoadAssetAsync(assetName, abName, action);
        }

        public void LoadAssetAsync<T>(string assetName, string abName, System.Action<T> callback)
            where T : Object
        {
            // Regular requests pass false for isDependency; the flag is forwarded to the agent
            // only when a new load starts.
            LoadAssetAsync(assetName, abName, callback, false);
        }

        /// <summary>
        /// 异步加载资源的真正执行函数
        /// 从缓存拿，没有加载后创建缓存
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="abName"></param>
        /// <param name="callback"></param>
        /// <param name="isDependency"></param>
        public void LoadAssetAsync<T>(string assetName, string abName, System.Action<T> callback, bool isDependency)
            where T : Object
        {
            // A null or empty abName is rejected here.
            if (string.IsNullOrEmpty(abName))
            {
                Debug.LogError("AB包名不能为空--> " + assetName);
                if (callback != null)
                {
                    // The caller is still notified with null, so code waiting on the callback
                    // doesn't hang.
                    callback(null);
                }
                return;
            }
            // Bundle names are lowercased here and in UnloadAssetByAssetBundleName, so "UI/Main"
            // and "ui/main" refer to the same cache.
            abName = abName.ToLower();
            var assetCache = m_loadAgent.GetAssetCache(abName);
            if (assetCache == null)
            {
                Debug.LogError("找不到AssetCache-->" + assetName);
                if (callback != null)
                {
                    callback(null);
                }
                // This return happens before Retain, so a failed lookup leaves no count to
                // release.
                return;
            }
            //引用计数+1
            assetCache.Retain();
            //根据当前AssetBundle状态判断执行流程
            switch (assetCache.AssetState)
            {
                case AssetCache.State.NotLoad://还没开始加载
                    // Only the first request for a bundle starts a real load; __LoadNewAssetAsync
                    // marks the cache Loading, so later requests go to the waiting branch.
                    __LoadNewAssetAsync(assetCache, assetName, callback, isDependency);
                    break;
                case AssetCache.State.Loading://已经正在加载
                // For an already loaded bundle the waiting coroutine skips its loop and loads the
                // asset from the bundle without waiting.
                case AssetCache.State.Loaded://加载完成
                    Core.TSingletonM<Main>.GetInstance().StartCoroutine(__WaitForLoading(assetCache, assetName, callback));
                    break;
            }
        }

        /// <summary>
        /// 重置资源缓存
        /// </summary>
        public void Reset()
        {
            // Every loaded bundle is unloaded together with its loaded objects, whatever its
            // Retain count is.
            foreach (var kv in AssetBundleNameCaches)
            {
                var info = kv.Value;
                //检查资源是否已经加载过
                if (info.AssetBundle != null)
                {
                    info.AssetBundle.Unload(true);
                    info.AssetBundle = null;
                }
            }
            AssetBundleNameCaches.Clear();
            m_loadAgent.Reset();
            m_loadAgent = null;
        }


        /// <summary>
        /// 卸载场景
        /// </summary>
        /// <param name="abName">AssetBundle名字</param>
        public void UnloadScene(string abName)
        {
            if (m_loadAgent is AssetDatabaseLoadAgent)
            {
                return;
            }
            //卸载场景，不卸载引用
            UnloadAssetByAssetBundleName(abName, false);
        }

        /// <summary>
        /// 通过AB名卸载资源
        /// </summary>
        /// <param name="assetBundleName">AssetBundle名字</param>
        public void UnloadAssetByAssetBundleName(string assetBundleName, bool unloadAllLoadedObjects = true)
        {
            if (assetBundleName == null)
            {
                return;
            }
            //转成小写
            assetBundleName = assetBundleName.ToLower();
            //如果是编辑器加载AB，直接返回
            if (m_loadAgent is AssetDatabaseLoadAgent)
            {
                return;
            }

            //查找缓存
            AssetCache cache = null;
            // A name with no cache entry is a no-op.
            if (AssetBundleNameCaches.TryGetValue(assetBundleName, out cache))
            {
                UnloadAsset(cache, unloadAllLoadedObjects);
            }
        }

        /// <summary>
        /// 卸载资源
        /// </summary>
        /// <param name="asset">资源</param>
        public void UnloadAssetByAsset(Object asset, bool unloadAllLoadedObjects = true)
        {
            //资源为空，直接返回
            if (asset == null)
            {
                return;
            }
        }

        internal void UnloadAsset(AssetCache cache, bool unloadAllLoadedObjects = true, bool isDependence = false)
        {
            if (cache == null)
            {
                return;
            }
            //如果是编辑器加载AB，直接返回
            if (m_loadAgent is AssetDatabaseLoadAgent)
            {
                return;
            }
            // Release runs for every call, but the bundle is unloaded only when IsUnused reports
            // true afterwards.
            cache.Release();

            if (cache.IsUnused())
            {
                if (cache.AssetBundle != null)
                {
                    cache.AssetBundle.Unload(unloadAllLoadedObjects);
                    cache.AssetBundle = null;
                    // Setting the state back to NotLoad means that if this cache is handed out
                    // again, a request starts a new load instead of waiting on a bundle that is
                    // gone.
                    cache.AssetState = AssetCache.State.NotLoad;
                }
                if (AssetBundleNameCaches.ContainsKey(cache.Name))
                {
                    AssetBundleNameCaches.Remove(cache.Name);
                }
                // Each dependency goes back through UnloadAssetByAssetBundleName, which releases
                // that dependency's cache once and unloads it in turn only if it becomes unused,
                // so shared dependencies stay loaded while other holders remain.
                foreach (var info in cache.Dependencies)
                {
                    UnloadAssetByAssetBundleName(info.Name, unloadAllLoadedObjects);
                }
            }
        }
        #endregion
        #region 资源加载
        /// <summary>
        /// 异步加载一个新的资源
        /// </summary>
        /// <param name="name"></param>
        private void __LoadNewAssetAsync<T>(AssetCache assetCache, string assetName, System.Action<T> callback, bool isDependency)
            where T : Object
        {
            // The state is set before the coroutine starts, so requests arriving while the load
            // runs go to __WaitForLoading rather than starting a second load.
            assetCache.AssetState = AssetCache.State.Loading;
            System.Action<AssetLoadResult<T>> ac2 = delegate (AssetLoadResult<T> result)
            {
                // The bundle and the Loaded state are stored before the callback runs; waiting
                // coroutines see Loaded on their next frame check and continue.
                assetCache.AssetBundle = result.Bundle;
                assetCache.AssetState = AssetCache.State.Loaded;
                T t = __LoadFinish(assetCache, result);
                if (callback != null)
                {
                    callback(t);
                }
            };
            Core.TSingletonM<Main>.GetInstance().StartCoroutine(m_loadAgent.LoadAssetAsync(assetCache, assetName, ac2, isDependency));
        }

        /// <summary>
        /// 等待资源引用计数缓存加载
        /// </summary>
        /// <param name="assetCache"></param>
        /// <param name="assetName"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        private IEnumerator __WaitForLoading<T>(AssetCache assetCache, string assetName, System.Action<T> callback)
            where T : Object
        {
            while (assetCache.AssetState == AssetCache.State.Loading)
            {
                // Yielding 0 resumes the coroutine on the next frame, so the state is polled once
                // per frame.
                yield return 0;
            }

            AssetLoadResult<T> result = null;
            //其他代码已经加载了，此处暂时不需要加载，只需要根据需要加载依赖
            if (assetName != null)
            {
                // This is a direct call into the agent with the bundle already in place; a null
                // assetName leaves result null, and the callback gets null.
                result = m_loadAgent.LoadAsset<T>(assetCache, assetName);
            }
            T t = __LoadFinish(assetCache, result);
            if (callback != null)
            {
                callback(t);
            }
        }

        /// <summary>
        /// 异步处理回调
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="obj"></param>
        private T __LoadFinish<T>(AssetCache assetCache, AssetLoadResult<T> result)
            where T : Object
        {
            // A null result, such as when assetName was null, turns into a null asset for the
            // callback.
            if (result == null)
            {
                return null;
            }
            return result.Asset;
        }
        #endregion
        #region Other

        /// <summary>
        /// 创建一个加载代理
        /// </summary>
        /// <returns></returns>
        public ILoadAgent CreateAgent()
        {
            // Repeated calls return the same agent; a new one is created only when none exists,
            // such as after Reset.
            if (m_loadAgent == null)
            {
                m_loadAgent = new AssetBundleLoadAgent();
            }
            return m_loadAgent;
        }
        #endregion
    }
}
