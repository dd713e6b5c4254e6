/*
 * Keeps reusable instances of prefabs, grouped by prefab path, so callers can take and return game
 * objects instead of creating and destroying them each time. A pool is made the first time a path
 * is cached or spawned. It loads its prefab asynchronously through the nested loader, which caches
 * each loaded prefab under path plus bundle name. The pool then moves instances between an idle
 * list and an in-use list. Returned objects are deactivated and may be parented under this
 * singleton's own game object, which serves as the shared cache root. Delayed returns are queued
 * with a due time and carried out by Update, and Init must run before any static member touches
 * the pool table.
 */
namespace Common.SecurityUtil.Pool
{
    using System;
    using System.Collections.Generic;
    using Core;
    using ResourceLoader;
    using UnityEngine;
    using Object = UnityEngine.Object;

    public class GameObjPool : TSingletonM<GameObjPool>
    {
        /// <summary>
        /// One queued delayed return; DestroyT holds an absolute Time.time value, not a duration.
        /// </summary>
        public struct SDelayDestroy
        {
            public string Path;
            public GameObject Obj;
            public float DestroyT;
            public Action CallBack;
            public bool IsRecycle;
        }

        /// <summary>
        /// Pools keyed by the path string the caller passes; null until Init runs.
        /// </summary>
        private static Dictionary<string, Pool> _poolDic;
        private static List<SDelayDestroy> _delayInfos = new List<SDelayDestroy>();

        /// <summary>
        /// Parent for hidden pool instances; Clear destroys every child of it.
        /// </summary>
        private static GameObject _cacheRoot;

        public GameObjPool()
        {

        }




        private void Awake()
        {
            // Keeps the cache root and the hidden instances under it alive across scene loads.
            DontDestroyOnLoad(this);
        }

        public void Init()
        {
            _poolDic = new Dictionary<string, Pool>();
            // The singleton's own object becomes the cache root, so pooled objects share its
            // lifetime.
            _cacheRoot = gameObject;
        }

        /// <summary>
        /// 缓存对象池
        /// </summary>
        public static void Cache(string path, string abName, int size)
        {
            // Empty paths and sizes of zero or less are ignored. An existing pool for the path is
            // left as it is, so a second call with a larger size adds no instances.
            if (!string.IsNullOrEmpty(path) && size > 0)
            {
                if (!_poolDic.ContainsKey(path))
                {
                    _poolDic[path] = new Pool();
                    // Prewarms the pool: size instances are created hidden once the prefab has
                    // loaded.
                    _poolDic[path].Init(path, abName, size, true);
                }
            }
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static void Spawn(string path, string abName, Action<GameObject> callback)
        {
            // The first request for a path builds a pool of one instance, not hidden, and hands it
            // out only after the load finishes. Later requests go straight to GetGo.
            if (!_poolDic.ContainsKey(path))
            {
                _poolDic[path] = new Pool();
                // The table entry is assigned before Init, so the lambda finds the pool even when
                // the prefab is already cached and the load completes at once.
                _poolDic[path].Init(path, abName, 1, false, () => { _poolDic[path].GetGo(callback); });
            }
            else
            {
                _poolDic[path].GetGo(callback);
            }
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        public static void Destroy(string path, GameObject obj, bool isRecycle = true)
        {
            if (string.IsNullOrEmpty(path) || obj == null)
            {
                return;
            }

            // Objects whose path has no pool are destroyed outright through
            // UnityEngine.Object.Destroy instead of being kept.
            if (!_poolDic.ContainsKey(path))
            {
                Destroy(obj);
                return;
            }

            _poolDic[path].DestroyGo(obj, isRecycle);
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        public static void Destroy(string path, GameObject obj, Action action, bool isRecycle = true)
        {
            if (string.IsNullOrEmpty(path) || obj == null)
            {
                return;
            }

            if (!_poolDic.ContainsKey(path))
            {
                Destroy(obj);
                return;
            }

            _poolDic[path].DestroyGo(obj, isRecycle);
            // The action runs only when a pool exists for the path; without one the method returns
            // before reaching it.
            if (action != null)
                action();
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        public static void Destroy(string path, GameObject obj, float destroyTime, bool isRecycle = true)
        {
            if (string.IsNullOrEmpty(path) || obj == null)
            {
                return;
            }
            // Only the null and empty checks happen now; the pool lookup is made in Update once
            // the entry is due.
            DelayDestroy(path, obj, destroyTime, null, isRecycle);
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        public static void Destroy(string path, GameObject obj, float destroyTime, Action action, bool isRecycle = true)
        {
            if (string.IsNullOrEmpty(path) || obj == null)
            {
                return;
            }
            DelayDestroy(path, obj, destroyTime, action, isRecycle);
        }

        private static void DelayDestroy(string path, GameObject go, float delayTime, Action callBack, bool recycle = true)
        {
            SDelayDestroy info = new SDelayDestroy();
            info.Path = path;
            info.Obj = go;
            // Example: a delay of 2 requested at Time.time 10 gives DestroyT 12, so Update returns
            // the object on the first frame where Time.time is at least 12.
            info.DestroyT = delayTime + Time.time;
            info.IsRecycle = recycle;
            info.CallBack = callBack;
            _delayInfos.Add(info);

        }

        public static void Clear()
        {
            // Replaces the prefab cache and drops every pool. Objects handed out before this are
            // no longer tracked, so returning one later destroys it instead of pooling it.
            GOLoader._gos = new Dictionary<string, GameObject>();
            _poolDic.Clear();

            // Object.Destroy takes effect at the end of the frame, so the children stay in place
            // while this loop walks them.
            for (var trans = _cacheRoot.transform.GetEnumerator(); trans.MoveNext();)
            {
                Destroy(((Transform)trans.Current).gameObject);
            }
        }

        public static void Update()
        {
            var t = Time.time;
            // Walks backwards so that RemoveAt on a due entry does not shift the entries still to
            // be checked.
            for (int i = _delayInfos.Count - 1; i >= 0; i--)
            {
                SDelayDestroy info = _delayInfos[i];
                if (t < info.DestroyT)
                    continue;
                // Goes through the action overload, which accepts a null CallBack.
                Destroy(info.Path, info.Obj, info.CallBack, info.IsRecycle);
                _delayInfos.RemoveAt(i);
            }
        }

        /// <summary>
        /// 内部类
        /// </summary>
        public class GOLoader
        {
            /// <summary>
            /// Loaded prefabs keyed by path concatenated with bundle name. A failed load stores
            /// null, and later requests get that null back without reloading.
            /// </summary>
            public static Dictionary<string, GameObject> _gos = new Dictionary<string, GameObject>();

            private GOLoader()
            {
                _gos = new Dictionary<string, GameObject>();
            }

            public static void LoadGo(string path, string abName, Action<GameObject> callback)
            {
                var prefabId = path + abName;
                // The key is absent until the first load finishes, so requests made meanwhile each
                // start their own load.
                if (!_gos.ContainsKey(prefabId))
                {
                    var resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
                    // The prefab suffix is added here, so callers pass the bare path.
                    var prefabPath = Utils.GetAssetName(path, AssetSuffixEnum.prefab);
                    resourceMgr.LoadAssetAsync<GameObject>(prefabPath, abName, delegate (GameObject gameObject)
                    {
                        _gos[prefabId] = gameObject;
                        callback(_gos[prefabId]);
                    });
                }
                else
                {
                    callback(_gos[prefabId]);
                }
            }

            /// <summary>
            /// Indexes the cache directly, so a key that has not been loaded yet throws
            /// KeyNotFoundException.
            /// </summary>
            public static GameObject LoadCallBack(string name)
            {
                return _gos[name];
            }
            public static void UnLoadGo(string path, string abName)
            {
                var prefabId = path + abName;
                if (_gos.ContainsKey(prefabId))
                {
                    var resourceMgr = TSingleton<ResourceManagerNew>.GetInstance();
                    var prefabPath = Utils.GetAssetName(path, AssetSuffixEnum.prefab);
                    // The unload is made per bundle name, but only this key is removed from the
                    // cache.
                    resourceMgr.UnloadAssetByAssetBundleName(abName, true);
                    _gos[prefabId] = null;
                    _gos.Remove(prefabId);
                }
            }
        }

        /// <summary>
        /// Holds one prefab's instances: _pools for idle ones and _usedGos for ones handed out. An
        /// object is recycled only while it is listed in _usedGos.
        /// </summary>
        private class Pool
        {
            private string _path = null;

            private List<GameObject> _usedGos = null;
            private List<GameObject> _pools = null;
            private string _abName;

            public Pool()
            {

            }

            /// <summary>
            /// Loads the prefab and creates num instances; hide parents them under the cache root
            /// and deactivates them. callBack runs after the loop even when the prefab failed to
            /// load and nothing was created.
            /// </summary>
            public void Init(string path, string abName, int num, bool hide = false, Action callBack = null)
            {
                _path = path;
                _abName = abName;
                _pools = new List<GameObject>();
                _usedGos = new List<GameObject>();
                GOLoader.LoadGo(path, abName, delegate (GameObject gameObject)
                {
                    for (int i = 0; i < num; i++)
                    {
                        GameObject go = null;
                        if (gameObject != null)
                        {
                            go = Instantiate(gameObject);
                        }

                        if (go != null)
                        {
                            if (hide)
                            {
                                go.transform.SetParent(_cacheRoot.transform);
                                go.SetActive(false);
                            }
                            // Strips the suffix that Instantiate appends, so the instance keeps
                            // the prefab's name.
                            go.name = go.name.Replace("(Clone)", string.Empty);
                            _pools.Add(go);
                        }
                    }

                    if (callBack != null)
                        callBack();
                });
            }

            public void PoolObj(string path)
            {
                _path = path;
                _pools = new List<GameObject>();
                _usedGos = new List<GameObject>();
            }

            /// <summary>1、没有可用的，则创建；2、从池中取一个</summary>
            public void GetGo(System.Action<GameObject> callback)
            {
                // Unity objects destroyed elsewhere compare equal to null, so dead entries at the
                // front are dropped before one is handed out. Only the front of the list is
                // checked.
                while (_pools.Count > 0 && _pools[0].Equals(null))
                {
                    _pools.RemoveAt(0);
                }
                if (_pools.Count > 0)
                {
                    // A taken object keeps the parent and active state it had when returned;
                    // callers activate it.
                    var go = _pools[0];
                    _usedGos.Add(go);
                    _pools.Remove(go);

                    callback(go);
                    return;
                }

                // With no idle instance, a new one is made from the cached or freshly loaded
                // prefab and counted as in use so it can be recycled later. A missing prefab
                // yields a null callback.
                GOLoader.LoadGo(_path, _abName, delegate (GameObject gameObject)
                {
                    if (gameObject == null)
                    {
                        callback(null);
                    }
                    else
                    {
                        var o = GameObject.Instantiate(gameObject);
                        if (o)
                        {
                            o.name = o.name.Replace("(Clone)", string.Empty);
                            _usedGos.Add(o);
                            callback(o);
                        }
                    }
                });
            }

            /// <summary>
            /// 回收go
            /// </summary>
            public void DestroyGo(GameObject go, bool recycle = true)
            {
                // Only objects this pool handed out are recycled; anything else is destroyed.
                if (_usedGos.Contains(go))
                {
                    _usedGos.Remove(go);
                    _pools.Add(go);

                    // recycle controls only the reparenting; the object is deactivated and kept
                    // either way.
                    if (recycle)
                        go.transform.SetParent(_cacheRoot.transform);
                    go.SetActive(false);
                }
                else
                {
                    Destroy(go);
                }
            }

            /// <summary>
            /// 销毁对象池内对象
            /// </summary>
            public void DestroyPool()
            {
                // Destroys the idle instances only; handed-out ones are not touched.
                if (_pools.Count > 0)
                {
                    for (int i = 0; i < _pools.Count; i++)
                    {
                        Destroy(_pools[i]);
                    }
                }
            }

            /// <summary>
            /// 克隆加入对象池
            /// </summary>
            private void CloneToPool(Object original)
            {
                if (!original)
                {
                    return;
                }

                Debug.Log("Instantiate !!!!");
                GameObject o = GameObject.Instantiate(original as GameObject);
                if (o)
                {
                    o.name = o.name.Replace("(Clone)", string.Empty);
                    o.transform.SetParent(_cacheRoot.transform);
                    o.SetActive(false);
                    _pools.Add(o);
                }
            }
        }
    }
}
