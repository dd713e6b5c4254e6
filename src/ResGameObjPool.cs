/*
 * Keeps reusable instances of prefabs by name for any NameRes component type. Each name maps to an
 * ObjHolder that owns every instance it created (mRes) and a stack of idle ones (mFree); holders
 * are created by the prefab overload of Preload, which also instantiates the requested number as
 * inactive objects. Get pops an idle instance or instantiates a new one, activates it and calls
 * OnUsed. Recycle hands an instance back by its mResName, calls OnRecycle and deactivates it.
 * ReleaseAll calls OnRelease on every instance, optionally destroys them, and forgets all holders.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResGameObjPool<T>  where T : NameRes
{
    /// <summary>
    /// Keyed by holder name, which is also written into each instance's mResName; Recycle relies on
    /// that match to find the holder.
    /// </summary>
    private Dictionary<string, ObjHolder> mResDic = new Dictionary<string, ObjHolder>();
     
    /// <summary>
    /// Load函数完成后 
    /// 这个key(fileName/assetName)
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public T Get(string key)
    {
        ObjHolder holder = null;
        // A known key yields an instance while its prefab is set: an idle one if any, else a new
        // one. The object is set active here before OnUsed runs.
        if (mResDic.TryGetValue(key, out holder))
        {
            T res = holder.GetFree();
            if (res == null) { return null; }
            res.gameObject.SetActive(true);
            res.OnUsed();
            return res;
        }

        // 如果获取不到，则重新加载 
        GameObject go = null;
        if (go == null)
        {
            Debug.LogError("Preload 1 prefab can not find!!! name:" + key);
            return null;
        }
         
        holder = new ObjHolder();
        holder.mPrefab = go;
        holder.mName = key;
        mResDic[key] = holder;
        Load(key, 1);

        T res1 = holder.GetFree();
        if (res1 == null) { return null; }
        res1.OnUsed();
        return res1;
    }

    /// <summary>
    /// Load函数完成后 
    /// 这个key(fileName/assetName)
    /// </summary> 
    public void Preload(string key, int num=1)
    {

        _Load(key, num, true);

    }

    public void Preload(GameObject prefab, Transform parent, int num = 1)
    {
        if (prefab == null) { return; }
        ObjHolder holder = null;
        // A name already registered is left unchanged: the new parent and count are ignored and
        // nothing is instantiated.
        if (mResDic.TryGetValue(prefab.name, out holder))
        {
            return;
        }
         
        holder = new ObjHolder();
        holder.mPrefab = prefab;
        holder.mName = prefab.name;
        holder.mInitTrans = parent;
        mResDic[prefab.name] = holder;

        holder.PreLoad(num);
    }


    public int GetFreeNum(string key)
    {
        ObjHolder holder = null;
        if (mResDic.TryGetValue(key, out holder))
        {
            return holder.GetResFreeNum();
        }

        return 0;
    }


    /// <summary>
    /// Load函数完成后 
    /// 这个key(fileName/assetName)
    /// </summary> 
    public void Load(string key, int num=1)
    { 
        _Load(key, num, false);
    }
     

    private void _Load(string key, int num, bool isPreLoad)
    {
 
        ObjHolder holder = null;
        if (!mResDic.TryGetValue(key, out holder))
        {
            // 如果没加载，就加载 
            GameObject go = null;
            if (go == null)
            {
                Debug.LogError("Preload2 prefab can not find!!! name:" + key);
                return;
            }


            holder = new ObjHolder();
            holder.mPrefab = go;
            holder.mName = key;
            mResDic[key] = holder;
        }



        if (isPreLoad)
        {
            holder.PreLoad(num);
        }
        else
        {
            holder.Load(num); 
        }  
    }

    public void Recycle(T res)
    {
        ObjHolder holder = null; 
        // An instance whose holder is gone, for example after ReleaseAll, takes the else branch
        // and is destroyed after its hooks run.
        if (mResDic.TryGetValue(res.mResName, out holder))
        {
            holder.Recycle(res);
        }
        else
        {
            Debug.LogError("ResPool.Recycle() resid can not find!!! name:" + res.mResName);
            res.OnRecycle();
            res.OnRelease();

            GameObject.Destroy(res.gameObject); 
        } 
    }


    public void ReleaseAll(bool destory=false)
    {
        foreach (KeyValuePair<string, ObjHolder> kv in mResDic)
        {
            kv.Value.ReleaseAll(destory);
        }

        // After clearing, every key is unknown, so Recycle destroys instances still in use and
        // GetFreeNum returns 0.
        mResDic.Clear();
    }

    public class ObjHolder
    {

        public GameObject mPrefab;
        public Transform mInitTrans;

        public string mName;
        /// <summary>
        /// mRes holds every instance this holder made, whether handed out or idle; mFree is the
        /// idle subset, used as a stack.
        /// </summary>
        private List<T> mRes = new List<T>();

        private List<T> mFree = new List<T>();
         
        public int GetResInsNum()
        {
            return mRes.Count;
        }

        public int GetResFreeNum()
        {
            return mFree.Count;
        }

        public T GetFree()
        {
            // Takes the last idle instance, so the most recently recycled object is reused first.
            int freeLen = mFree.Count;
            if (freeLen > 0)
            {
                freeLen -= 1;
                T res = mFree[freeLen];
                mFree.RemoveAt(freeLen);
                return res;
            }

            if (mPrefab != null)
            {
                // A new instance goes straight to the caller: it joins mRes but not mFree, and it
                // gets OnCreate before Get calls OnUsed.
                GameObject go = MonoBehaviour.Instantiate(mPrefab);

                go.name = mName;
                if (go != null)
                {
                    T tmp = go.GetComponent<T>();

                    if (tmp == null)
                    {
                        tmp = go.AddComponent<T>();
                    }

                    if (mInitTrans != null)
                    {
                        // SetParent without false keeps the world transform, so local position and
                        // scale are recomputed against mInitTrans.
                        go.transform.SetParent(mInitTrans);
                    }

                    tmp.mResName = mName;
                    mRes.Add(tmp);

                    tmp.OnCreate();
                    
                    return tmp;
                }
            }
              
            return null;
        }


        /// <summary>
        /// 预存N个 
        /// 默认是不激活的。
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public void PreLoad(int num)
        {
            _Load(num, true);
        }

        /// <summary>
        /// 预存N个 
        /// 默认激活的。
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public void Load(int num)
        {
            _Load(num, false);
        }

        void _Load(int num, bool isDeactive)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject go = MonoBehaviour.Instantiate(mPrefab);

                go.name = mName;
                if (go != null)
                {
                    T tmp = go.GetComponent<T>();

                    if (tmp == null)
                    {
                        tmp = go.AddComponent<T>();
                    }

                    if (mInitTrans != null)
                    {
                        // Passing false keeps the prefab's local position, rotation and scale
                        // under mInitTrans.
                        go.transform.SetParent(mInitTrans, false);
                    }

                    tmp.mResName = mName;
                    // OnCreate runs after the instance is registered and before it is deactivated,
                    // so it sees an active object when the prefab itself is active.
                    AddToFree(tmp);
                    tmp.OnCreate();

                    if (isDeactive)
                    {
                        tmp.gameObject.SetActive(false);
                    }
                }
            }
        }

        private void AddToFree(T res)
        {
            mRes.Add(res);
            mFree.Add(res);
        }


        public void Recycle(T res)
        {
            // The instance becomes the next one GetFree returns; OnRecycle runs while it is still
            // active, before deactivation.
            mFree.Add(res);
            res.OnRecycle();

            if (res.gameObject != null)
            {
                res.gameObject.SetActive(false);
            }
        }


        public void ReleaseAll(bool destory=false)
        {
            // mFree is cleared first and mRes at the end, which leaves the holder empty; entries
            // that compare equal to null, such as destroyed objects, are skipped without
            // OnRelease.
            mFree.Clear();
            for (int i = 0; i < mRes.Count;i++)
            {
                if (mRes[i] == null)
                {
                    continue;
                }
                mRes[i].OnRelease();

                if (destory)
                {
                    if (mRes[i].gameObject != null)
                    {
                        GameObject.Destroy(mRes[i].gameObject);
                    }
                }
            }
            mRes.Clear();
        }

    }

}
