/*
 * Loads and pools the ocean visual effects and hands out instances by bundle and asset name.
 * InitOceanEffect is a coroutine that asks PoolManager for seven pools asynchronously and collects
 * each one as its load completes. It then marks initialization finished and calls the callback.
 * GetEffect refuses requests until then, and after that takes an object from the matching pool.
 * RecycleEffect hands an object back to PoolManager, and ReleaseEffect frees every pool and
 * empties the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;
using ResourceLoader;

public class OceanEffectManager : TSingleton<OceanEffectManager>
{
    public Dictionary<string, OceanEffectElement> m_effectDic = new Dictionary<string, OceanEffectElement>();

    /// <summary>
    /// Maps each short effect name to its asset bundle name, and OceanBubbleEffectManager reads it
    /// through EffectAbDic to set up its bubbles.
    /// </summary>
    private Dictionary<string, string> m_effectAbDic = new Dictionary<string, string>
{
 {"camera_paopao_01","maps_tropic01_effect_camera_paopao_01"},
 {"camera_paopao_02","maps_tropic01_effect_camera_paopao_02"},

 {"pingzhang_feedback","maps_tropic01_effect_pingzhang_feedback"},
 {"bianshen","maps_tropic01_effect_bianshen"},
 {"bianshen_01","maps_tropic01_effect_bianshen_01"},
 {"play_touch_prompt","maps_tropic01_effect_play_touch_prompt"},
 {"qianting_bianshen","maps_tropic01_effect_qianting_bianshen"}
};

    /// <summary>
    /// Filled only by the load callbacks in InitOceanEffect and emptied by ReleaseEffect.
    /// </summary>
    List<GameObjectPool>  pools = new List<GameObjectPool>();

    private bool isInitFinish;

    public Dictionary<string, string> EffectAbDic
    {
        get
        {
            return m_effectAbDic;
        }
    }

    public void Destroy()
    {
        ReleaseEffect();
    }

    public IEnumerator InitOceanEffect(System.Action callback)
    {
        // Yielding once first defers the loading until the next time the coroutine resumes.
        yield return 0;
        var pm = TSingleton<PoolManager>.GetInstance();
        // Counting from the current size lets the wait below work even if pools already holds
        // entries, e.g. 2 existing entries make it wait for 9.
        int startCount = pools.Count;

        var assetName = Common.Utils.GetAssetName("camera_paopao_01", AssetSuffixEnum.prefab);
        var abName = "maps_tropic01_effect_camera_paopao_01";
        // Pools are added only when each async load completes, so the method waits below until
        // all of them are in the list.
        pm.InitGameObjectAsync(assetName, abName, 3, true, 5, (pp01) =>
        {
            pools.Add(pp01);
        });

        assetName = Common.Utils.GetAssetName("camera_paopao_02", AssetSuffixEnum.prefab);
        abName = "maps_tropic01_effect_camera_paopao_02";
        pm.InitGameObjectAsync(assetName, abName, 3, true, 5, (pp02) =>
        {
            pools.Add(pp02);
        });

        assetName = Common.Utils.GetAssetName("pingzhang_feedback", AssetSuffixEnum.prefab);
        abName = "maps_tropic01_effect_pingzhang_feedback";
        pm.InitGameObjectAsync(assetName, abName, 1, false, 0, (pz) =>
        {
            pools.Add(pz);
        });

        assetName = Common.Utils.GetAssetName("bianshen", AssetSuffixEnum.prefab);
        abName = "maps_tropic01_effect_bianshen";
        pm.InitGameObjectAsync(assetName, abName, 3, false, 0, (bs) =>
        {
            pools.Add(bs);
        });

        assetName = Common.Utils.GetAssetName("bianshen_01", AssetSuffixEnum.prefab);
        abName = "maps_tropic01_effect_bianshen_01";
        pm.InitGameObjectAsync(assetName, abName, 3, false, 0, (bs01) =>
        {
            pools.Add(bs01);
        });

        assetName = Common.Utils.GetAssetName("qianting_bianshen", AssetSuffixEnum.prefab);
        abName = "maps_tropic01_effect_qianting_bianshen";
        pm.InitGameObjectAsync(assetName, abName, 3, false, 0, (drivebs) =>
        {
            pools.Add(drivebs);
        });


        assetName = Common.Utils.GetAssetName("play_touch_prompt", AssetSuffixEnum.prefab);
        abName = "maps_tropic01_effect_play_touch_prompt";
        pm.InitGameObjectAsync(assetName, abName, 3, false,0, (ld) =>
        {
            pools.Add(ld);
        });


        // Waits until all seven requested pools have been created.
        while (pools.Count < startCount + 7)
        {
            yield return null;
        }

        // Set before the callback, so GetEffect calls made from inside the callback succeed.
        isInitFinish = true;

        if (callback != null)
        {
            callback();
        }
    }

    public GameObject GetEffect(string abName, string assetName)
    {
        if (!isInitFinish)
        {
            Debug.LogError("未初始化完成" + abName+","+assetName);
            return null;
        }
        // Callers pass the bare name, and the prefab suffix is added here so it matches the pool's
        // stored AssetName.
        assetName = Common.Utils.GetAssetName(assetName, AssetSuffixEnum.prefab);
        // This is a linear search, and the first pool whose bundle and asset names both match
        // serves the request.
        foreach (var item in pools)
        {
            if (item.AbName== abName&& item.AssetName== assetName)
            {
                return item.GetObject();
            }
        }
        // A miss logs an error and returns null, so callers must check the result.
        Debug.LogError("未找到资源"+assetName+","+abName);
        return null;
    }

    public void RecycleEffect(GameObject go)
    {
        var pm = TSingleton<PoolManager>.GetInstance();
        pm.ReleaseGameObject(go);
    }

    public void ReleaseEffect()
    {
        // Each pool is handed to PoolManager for release, then the list is cleared so that a later
        // InitOceanEffect counts from zero.
        var pm = TSingleton<PoolManager>.GetInstance();
        foreach (var item in pools)
        {
            pm.ReleaseGameObjectPool(item);
        }
        pools.Clear();
    }
}
