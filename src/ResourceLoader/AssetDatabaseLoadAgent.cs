/*
 * Editor-side load agent that keeps cache entries in ResourceManagerNew's shared dictionary
 * without dependencies. Its path methods, its three-argument cache lookup and its load methods
 * return null or log an error without loading anything. __GetAssetPath finds an asset's file on
 * disk under the ResNew data folder. It does this by splitting the bundle name on
 * AssetBundleLoadAgent.SplitStr, searching folders recursively and returning the path cut from
 * "assets/res" onward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace ResourceLoader
{
    public class AssetDatabaseLoadAgent : ILoadAgent
    {
        public AssetDatabaseLoadAgent()
        {
        }

        /// <summary>
        /// Same shared-dictionary lookup as the bundle agent, but new entries get no dependencies.
        /// A key that is present with a null value is logged and null is returned.
        /// </summary>
        public AssetCache GetAssetCache(string abName)
        {
            AssetCache cache = null;
            if (!ResourceManagerNew.GetInstance().AssetBundleNameCaches.TryGetValue(abName, out cache))
            {
                cache = new AssetCache
                {
                    Name = abName,
                    Dependencies = null,
                };
                ResourceManagerNew.GetInstance().AssetBundleNameCaches.Add(abName, cache);
            }
            else if (cache == null)
            {
                UnityEngine.Debug.LogError("cache == null  AssetBundleNameCaches存在对象" + abName);
            }
            return cache;
        }

        public AssetCache GetAssetCache(string assetName, AssetModule assetModule, AssetType assetType)
        {
            return null;
        }

        /// <summary>
        /// Forwards to the three-argument overload, which returns null.
        /// </summary>
        public AssetCache GetAssetCache4AssetBundleName(string assetBundleName)
        {
            return GetAssetCache(assetBundleName, AssetModule.Unknown, AssetType.Unknown);
        }

        public string GetAssetBundlePath(string assetName, string rootPath, bool isDependency)
        {
            return null;
        }

        public string GetAssetBundlePath(string assetName, AssetModule assetModule, AssetType type)
        {
            return null;
        }

        /// <summary>
        /// Needs a bundle name with at least four '_'-separated parts; otherwise it logs and
        /// returns null. For "a_b_c_d" it searches below ResNew in a/b/res/c, and the fourth part
        /// isn't used. The match comes back lowercased from __FindFileByName, gets forward slashes
        /// and is cut to start at "assets/res".
        /// </summary>
        public string __GetAssetPath(string assetName, string abName)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}/ResNew/", Application.dataPath);
            string[] fn = abName.Split(AssetBundleLoadAgent.SplitStr);
            if (fn.Length < 4)
            {
                Debug.LogError("分割错误-->" + assetName + "," + abName);
                return null;
            }
            string path = string.Format("{0}/{1}/{2}/res/{3}", sb, fn[0], fn[1], fn[2]);
            var temp = __FindFileByName(path, assetName);
            if (temp == null)
            {
                Debug.LogError("获取资源路径失败：Path：" + path + ";assetName:" + assetName);
            }
            if (temp != null)
            {
                temp = temp.Replace("\\", "/");
                int index = temp.IndexOf("Assets/Res".ToLower());
                temp = temp.Substring(index);
            }
            return temp;
        }

        public IEnumerator LoadAssetAsync<T>(AssetCache cache, string assetName, Action<AssetLoadResult<T>> callback, bool isDependency = false) where T : UnityEngine.Object
        {
            Debug.LogError("load asset failure: Can't use EdtiorMode to load asset in non-editor environment");
            yield return null;
        }

        public AssetLoadResult<T> LoadAsset<T>(AssetCache cache, string assetName) where T : UnityEngine.Object
        {
            Debug.LogError("load asset failure: Can't use EdtiorMode to load asset in non-editor environment");
            return null;
        }

        public void Reset()
        {
        }

        //遍历文件夹下的所有资源目录
        private string __FindFileByName(string path, string name)
        {
            // Searches depth-first, checking files in this folder before any subfolder, and the
            // first match wins. Names are compared case-insensitively, skipping any containing
            // ".meta". The full path is returned lowercased, and a missing folder logs and returns
            // null.
            name = name.ToLower();
            string t = null;
            path = path.Replace('\\', '/');
            var directory = new DirectoryInfo(path);
            if (!directory.Exists)
            {
                Debug.LogError("路径不存在" + path);
                return null;
            }
            var files = directory.GetFiles();
            foreach (var item in files)
            {
                if (item.Name.Contains(".meta"))
                {
                    continue;
                }
                if (item.Name.ToLower() == name)
                {
                    return item.FullName.ToLower();
                }
            }
            var directories = directory.GetDirectories();
            foreach (var item in directories)
            {
                t = __FindFileByName(item.FullName, name);
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }
    }
}
