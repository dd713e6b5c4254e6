/*
 * Keeps one GameObjectPool per asset and bundle pair, under the key "assetName_abName".
 * InitGameObjectAsync loads the prefab through ResourceManagerNew, builds and registers the pool,
 * and then hands it to a callback. GetGameObject only works once that registration has happened.
 * ReleaseGameObject finds the owning pool through the PooledObject component on the instance.
 * Update drives periodic auto recycling, and the release methods, Reset and DestroyUnusedPools
 * take pools out of the dictionary and destroy them.
 */
using System;
using System.Collections.Generic;
using Core;

namespace ResourceLoader
{
    public class PoolManager : TSingleton<PoolManager>
    {
        /// <summary>
        /// The key is built as string.Format("{0}_{1}", assetName, abName), so "Hero" and "units"
        /// map to "Hero_units". Every lookup in this class rebuilds the key the same way.
        /// </summary>
        public Dictionary<string, GameObjectPool> Pools = new Dictionary<string, GameObjectPool>();

        /// <summary>
        /// 初始化对象池
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="abName"></param>
        /// <param name="maxCacheCount"></param>
        public void InitGameObjectAsync(string assetName, string abName, int maxCacheCount, bool autoRelease, float autoReleaseDuration, Action<GameObjectPool> callback)
        {
            // If either name is null or empty, this logs and returns without ever calling the
            // callback.
            if (string.IsNullOrEmpty(assetName) || string.IsNullOrEmpty(abName))
            {
                UnityEngine.Debug.LogError("资源名不能为空" + assetName + " , " + abName);
                return;
            }
            __GetOrCreateGameObjectPoolAsync(assetName, abName, maxCacheCount, autoRelease, autoReleaseDuration, callback);
        }

        /// <summary>
        /// 获取GameObject
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="abName"></param>
        /// <returns></returns>
        public UnityEngine.GameObject GetGameObject(string assetName, string abName)
        {
            GameObjectPool pool = null;
            string name = string.Format("{0}_{1}", assetName, abName);   
            // A pool whose load has not finished yet is not in the dictionary, so a call made that
            // early logs an error and returns null.
            if (!Pools.TryGetValue(name, out pool))
            {
                UnityEngine.Debug.LogError("资源未初始化-->"+assetName+","+abName);
                return null;
            }
            return pool.GetObject();
        }

        private static List<GameObjectPool> m_releasePools = new List<GameObjectPool>();
        /// <summary>
        /// 每21帧检查一次，不用每帧检查(经验值)
        /// </summary>
        internal void Update()
        {
            // 只有帧数为 21 的倍数时做检查，减少开销
            if (UnityEngine.Time.frameCount % 21 != 0)
            {
                return;
            }
            // Only pools that report CanAutoRelease are recycled. Since this loops over Pools
            // directly, those calls must not add or remove pools, because changing a Dictionary
            // during foreach throws InvalidOperationException.
            foreach (var p in Pools)
            {
                if (p.Value.CanAutoRelease())
                {
                    p.Value.AutoRecycleObject();
                }
            }
        }
        /// <summary>
        /// 对象池重置
        /// </summary>
        internal void Reset()
        {
            if (Pools.Count > 0)
            {
                // The pools are copied into an array first because ReleaseGameObjectPool removes
                // entries from Pools, and removing them while enumerating the dictionary would
                // throw.
                GameObjectPool[] temp = new GameObjectPool[Pools.Count];
                Pools.Values.CopyTo(temp, 0);
                foreach (var p in temp)
                {
                    ReleaseGameObjectPool(p.AssetName, p.AbName);
                }
            }
        }
        /// <summary>
        /// 回收资源
        /// </summary>
        /// <param name="obj"></param>
        
        public void ReleaseGameObject(UnityEngine.GameObject obj)
        {
            // Unity's == also treats a destroyed object as null, so releasing an already destroyed
            // object returns here without doing anything.
            if (obj == null)
            {
                return;
            }
            PooledObject po = obj.GetComponent<PooledObject>();
            if (po == null)
            {
                UnityEngine.Debug.LogWarning("Release Object failure: can't find PooledObject component");
                return;
            }
            // The pool is read first and the marker is removed at once, so the object can be handed
            // out again in the same frame. Once the component is gone, a later release of the same
            // object only logs a warning.
            GameObjectPool pool = po.pool;
            UnityEngine.Object.DestroyImmediate(po);
            pool.RecycleObject(obj);
        }
        /// <summary>
        /// 释放对象池
        /// </summary>
        /// <param name="assetName"></param>
        /// <param name="abName"></param>
        public void ReleaseGameObjectPool(string assetName, string abName)
        {
            GameObjectPool pool = null;
            string name = string.Format("{0}_{1}", assetName, abName);
            if (Pools.TryGetValue(name, out pool))
            {
                // The entry is removed before DestroyPool runs, so the key is already gone from
                // Pools when the pool is torn down.
                Pools.Remove(name);
                pool.DestroyPool();
            }
            else {
                UnityEngine.Debug.LogError("释放资源不存在" + assetName + "," + abName);
            }
        }
        /// <summary>
        /// 释放对象池
        /// </summary>
        /// <param name="pool"></param>
        public void ReleaseGameObjectPool(GameObjectPool pool)
        {
            // ContainsValue scans every pool. The key is then rebuilt from the pool's own
            // AssetName and AbName instead of being searched for.
            if (Pools.ContainsValue(pool))
            {
                string name = string.Format("{0}_{1}", pool.AssetName, pool.AbName);
                Pools.Remove(name);
                pool.DestroyPool();
            }
            else
            {
                UnityEngine.Debug.LogError("释放资源不存在" + pool.AssetName + "," + pool.AbName);
            }
        }
        /// <summary>
        /// 释放所有未使用的对象池
        /// </summary>
        public void DestroyUnusedPools()
        {
            List<string> needRemove = null;
            foreach (var pool in Pools)
            {
                // Only pools with a ReferenceCount of zero are destroyed here; any pool still in
                // use is skipped.
                if (pool.Value.ReferenceCount != 0)
                    continue;
                pool.Value.DestroyPool();
                // The list is created only when the first unused pool is found. Keys are removed
                // after the loop, because removing them during the foreach would throw.
                needRemove = needRemove ?? new List<string>();
                needRemove.Add(pool.Key);
            }

            if (needRemove != null)
            {
                foreach (var name in needRemove)
                {
                    Pools.Remove(name);
                }
                needRemove.Clear();
            }
        }

        private void __GetOrCreateGameObjectPoolAsync(string assetName, string abName, int maxCacheCount, bool autoRelease, float autoReleaseDuration, Action<GameObjectPool> callback)
        {
            GameObjectPool pool = null;
            string name = string.Format("{0}_{1}", assetName, abName);
            // A pool that is already registered is passed to the callback synchronously. Otherwise
            // the callback runs later, from the asynchronous load.
            if (!Pools.TryGetValue(name, out pool))
            {
                ResourceManagerNew.GetInstance().LoadAssetAsync<UnityEngine.GameObject>(assetName, abName, (obj) => {
                    if (obj != null)
                    {
                        pool = new GameObjectPool(obj, assetName, abName, maxCacheCount, autoRelease, autoReleaseDuration);
                        // If two requests for the same key start before either load finishes, each
                        // one builds its own pool. This check keeps only the first pool in Pools,
                        // but each callback still receives the pool that its own request built.
                        if (!Pools.ContainsKey(name)) Pools.Add(name, pool);
                        if (callback != null) callback(pool);
                    }
                    else {
                        // If the load returns null, only an error is logged: no pool is registered
                        // and the callback is never invoked.
                        UnityEngine.Debug.LogError("初始化对象池失败"+ assetName+","+ abName);
                    }
                });
            }
            else {
                if (callback != null) callback(pool);
            }
        }
    }
}
