using System;
using System.Collections;

namespace ResourceLoader
{
    /// <summary>
    /// What ResourceManagerNew needs from a loader: the shared cache of a bundle name and the loads
    /// from it.
    /// </summary>
    public interface ILoadAgent
    {
        AssetCache GetAssetCache(string assetBundleName);
        IEnumerator LoadAssetAsync<T>(AssetCache cache, string assetName, Action<AssetLoadResult<T>> callback, bool isDependency = false) where T : UnityEngine.Object;
        AssetLoadResult<T> LoadAsset<T>(AssetCache cache, string assetName) where T : UnityEngine.Object;
        void Reset();
    }
}
