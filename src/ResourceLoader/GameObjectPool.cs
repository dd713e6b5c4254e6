/*
 * Keeps reusable clones of one prefab that was loaded from an asset bundle. GetObject hands out a
 * free clone or instantiates a new one, tags it with a PooledObject component that holds this pool
 * and the hand-out time, activates it and moves it to the in-use list. RecycleObject moves a clone
 * back to the free list, deactivated and parented under a root object, or destroys it once the
 * free list has reached its cap. AutoRecycleObject recycles in-use clones whose hand-out time is
 * older than AutoRecycleDuration, and DestroyPool destroys every listed clone and asks
 * ResourceManagerNew to unload the bundle named by AbName.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池类
/// 实现对资源的复用问题，对象池类
/// </summary>
namespace ResourceLoader
{
    public class GameObjectPool
    {
        /// <summary>
        /// 对象池中的GameObject是克隆的
        /// </summary>
        private GameObject m_root;

        /// <summary>
        /// Object  Prefab
        /// </summary>
        private GameObject m_asset;

        /// <summary>
        /// 最大对象个数
        /// </summary>
        private int m_maxCacheCount;

        /// <summary>
        /// 已在使用
        /// </summary>
        private LinkedList<GameObject> m_reference;

        /// <summary>
        /// 未使用
        /// </summary>
        private LinkedList<GameObject> m_free;

        /// <summary>
        /// 资源名字
        /// </summary>
        public string AssetName { get; private set; }

        /// <summary>
        /// AB包名字
        /// </summary>
        public string AbName { get; private set; }

        /// <summary>
        /// 自动回收
        /// </summary>
        public bool AutoRecycle { get; private set; }

        /// <summary>
        /// 自动回收时长
        /// </summary>
        public float AutoRecycleDuration { get; private set; }


        /// <summary>
        /// 已经使用的克隆物体的个数
        /// </summary>
        public int ReferenceCount { get { return m_reference.Count; } }

        /// <summary>
        /// 还没使用克隆物体的个数
        /// </summary>
        public int FreeCount { get { return m_free.Count; } }

        /// <summary>
        /// 构造对象池
        /// </summary>
        /// <param name="asset">游戏物体的原始克隆对象</param>
        /// <param name="maxCacheCount">对象池中可以缓冲的克隆物体的个数</param>
        /// <param name="autoRecycle">对象池中的克隆物体是否可以自动回收</param>
        /// <param name="autoRecycleDuration">自动回收的剔除时间；过了剔除时间后，克隆物体如果没有界面引用，就会被自动回收</param>
        internal GameObjectPool(GameObject asset, string assetName, string abName, int maxCacheCount, bool autoRecycle, float autoRecycleDuration)
        {
            if (asset == null)
            {
                UnityEngine.Debug.LogError("初始化对象池失败" + assetName + "," + abName);
                return;
            }
            //新建根物体
            if (m_root == null)
            {
                // The root object parents the free clones, so an asset named "Enemy" gets a root
                // called "Enemy_Pool".
                m_root = new GameObject(asset.name + "_Pool");
            }
            m_asset = asset;
            AutoRecycle = autoRecycle;
            AutoRecycleDuration = autoRecycleDuration;
            AssetName = assetName;
            AbName = abName;
            m_maxCacheCount = maxCacheCount;
            //创建池
            m_reference = new LinkedList<GameObject>();
            m_free = new LinkedList<GameObject>();
        }

        /// <summary>
        /// 是否可自动释放
        /// </summary>
        /// <returns></returns>
        public bool CanAutoRelease()
        {
            return AutoRecycle;
        }

        /// <summary>
        /// 获取一个物体
        /// </summary>
        /// <returns></returns>
        internal GameObject GetObject()
        {
            GameObject go = null;
            // Only an empty free list creates a new clone, so the number of live clones is not
            // bounded by maxCacheCount; the cap applies only to the free list.
            if (m_free.Count == 0)
            {
                if (m_asset == null)
                {
                    UnityEngine.Debug.LogError(AssetName + ","+ AbName);
                }
                go = GameObject.Instantiate(m_asset);
            }
            else
            {
                // Recycled clones are appended at the back and taken from the front, so the clone
                // that has been free the longest is reused first.
                go = m_free.First.Value;
                m_free.RemoveFirst();
            }
            //存贮，设置状态，放到使用中
            var pb = go.GetComponent<PooledObject>();
            // The component is added only on a clone's first hand-out; later hand-outs reuse it
            // and just overwrite the pool and the time.
            if (pb == null)
            {
                pb = go.AddComponent<PooledObject>();
            }
            pb.pool = this;
            // This timestamp is what AutoRecycleObject compares against, so each hand-out restarts
            // a clone's expiry window.
            pb.usedTime = Time.time;
            go.SetActive(true);
            //添加之后马上激活，加入对象池管理，放到使用中的list
            m_reference.AddLast(go);
            // The parent is not changed here, so a reused clone stays under the pool root unless
            // the caller moves it.
            return go;
        }

        /// <summary>
        /// 回收克隆物体
        /// </summary>
        /// <param name="go"></param>
        internal void RecycleObject(GameObject go)
        {
            // Objects that are not in use, whether recycled twice or never taken from this pool,
            // are ignored, which keeps the same clone from entering the free list twice.
            if (!m_reference.Contains(go))
            {
                return;
            }

            m_reference.Remove(go);

            // With a cap of 2 and two clones already free, a third recycled clone is destroyed;
            // with a cap of 0, every recycled clone is destroyed.
            if (m_free.Count < m_maxCacheCount)
            {
                m_free.AddLast(go);
                go.SetActive(false);
                go.transform.parent = m_root.transform;
            }
            else
            {
                GameObject.Destroy(go);
            }
        }

        /// <summary>
        /// 自动回收超时克隆物体
        /// </summary>
        internal void AutoRecycleObject()
        {
            if (m_reference.Count > 0)
            {
                float time = Time.time;
                List<GameObject> list = null;
                // Expired clones are gathered first and recycled after the loop, because
                // RecycleObject removes them from m_reference and a LinkedList can't be changed
                // while it is being enumerated.
                foreach(var go in m_reference)
                {
                    var pb = go.GetComponent<PooledObject>();
                    //保存下次删除
                    if (time - pb.usedTime >= AutoRecycleDuration)
                    {
                        if (list == null)
                        {
                            list = new List<GameObject>();
                        }
                        list.Add(go);
                    }
                }
                if (list != null)
                {
                    foreach (var go in list)
                    {
                        RecycleObject(go);
                    }
                }
            }
        }

        /// <summary>
        /// 销毁池
        /// </summary>
        internal void DestroyPool()
        {
            if (m_reference.Count > 0)
            {
                foreach (var go in m_reference)
                {
                    GameObject.Destroy(go);
                }
                m_reference.Clear();
            }
            foreach (var go in m_free)
            {
                GameObject.Destroy(go);
            }
            m_free.Clear();
            // The clones are destroyed before their bundle is unloaded, and passing true also
            // unloads every object loaded from that bundle.
            ResourceManagerNew.GetInstance().UnloadAssetByAssetBundleName(AbName, true);
            //释放资源
            m_asset = null;
        }
    }

    /// <summary>
    /// 被池管理类
    /// 作为池中物体引用，管理池中物体的释放，加载等行为
    /// </summary>
    class PooledObject : MonoBehaviour
    {
        /// <summary>
        /// 管理池物体的池引用
        /// </summary>
        public GameObjectPool pool;

        /// <summary>
        /// 最后使用时间
        /// </summary>
        public float usedTime;
    }
}
