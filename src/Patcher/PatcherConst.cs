/*
 * Defines the fixed folder and file names used to lay out asset bundle output and patch data, plus
 * a per-asset-type table saying whether bundles are built per file or per folder. AssetPathData
 * carries one module and type's source path and split flag into the bundle-naming code.
 */
using System.Collections.Generic;
using UnityEngine;
using ResourceLoader;

namespace Patcher
{
    /// <summary>
    /// Assets资源包存储文件路径
    /// </summary>
    public class AssetPathData
    {
        public string path;
        /// <summary>
        /// When false, every asset in a folder maps to one bundle named after that folder; when
        /// true, each file gets its own bundle, as done in
        /// PatcherUtility.GetAssetBundleNameForBuild.
        /// </summary>
        public bool needToSplit;
        public AssetModule assetModule;
        public AssetType assetType;
    }
    public class PatcherConst
    {
        /// <summary>
        /// Root folder under both the persistent and streaming-assets locations where bundles and
        /// client and patch data files are kept; the manifest and subdirectory names below share
        /// the same value.
        /// </summary>
        public const string ROOT_PATH = "AssetBundles";
        public const string BUILD_DATA_FILE_NAME = "BuildData";
        public const string PATCH_DATA_FILE_NAME = "PatchData";
        public const string DEPLOY_DATA_FILE_NAME = "DeployDataConfig";
        public const string CLIENT_DATA_FILE_NAME = "ClientData";
        /// <summary>
        /// Version-named subfolders for full builds sit under this folder, and those for package
        /// builds sit under the one below it.
        /// </summary>
        public const string FULL_DIRECTORY_NAME = "Full";
        public const string PACKAGE_DIRECTORY_NAME = "Package";
        public const string ASSET_BUNDLE_MANIFEST_NAME = "AssetBundles";
        public const string ASSET_BUNDLE_SUBDIRECTORY_NAME = "AssetBundles";
        public const string ASSET_ROOT_PATH = "Assets/ResNew";
        public const string AllAndroidPatchFilesPath = "AllAndroidPatchFiles";

        //比如Audio目录下的文件需要拆开单个文件打包
        public static Dictionary<AssetType, bool> AssetNeedSplitDic = new Dictionary<AssetType, bool>()
        {   
            { AssetType.Audio, true},
            { AssetType.AudioFish, false},
            { AssetType.Config, false},
            { AssetType.Effect, true},
            { AssetType.Font, true},
            { AssetType.Icon, false},
            { AssetType.Model, true},
            { AssetType.UI, true},
            { AssetType.Shader, false},
            { AssetType.Scene, true},
        };
        public static List<string> CopyFilePath = new List<string>() { "Res/Copy"};

        /// <summary>
        /// 根据assetModel和AssetType来获取AssetData，返回可能为null
        /// </summary>
        public static AssetPathData GetAssetDataPath(AssetModule assetModule, AssetType assetType)
        {
            return null;
        }
    }
}
