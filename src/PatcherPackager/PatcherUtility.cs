/*
 * Builds lowercase asset bundle names from asset paths and composes the string paths used by the
 * patch pipeline, all from the names in PatcherConst. Bundle names group assets either by folder
 * or by file, depending on AssetPathData.needToSplit, and add a module and type prefix. Build
 * output paths nest a big-version folder and a big.small.resource folder under a Full or Package
 * directory. Runtime paths put client and patch data under the AssetBundles folder of either
 * Application.persistentDataPath or Application.streamingAssetsPath.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Patcher;
using UnityEngine;
using Debug = UnityEngine.Debug;
using ResourceLoader;

namespace PatcherPackager
{
    public static class PatcherUtility
    {
        static readonly string exclude = "Assets/GameAssets/Modules/Textures/";

        ///根据assets路径来获取bundle的名字，资源按文件夹打包
        public static string GetAssetBundleNameForBuild(AssetModule assetModule, AssetType assetType, AssetPathData data, string assetPath)
        {
            // Backslashes are turned into forward slashes first, so the '/' searches below also
            // work on Windows-style paths.
            var path = assetPath;
            path = path.Replace("\\","/");
            // Folder grouping, for example with module M and type UI:
            // "Assets/ResNew/UI/Main/btn.png" loses its file name to become
            // "Assets/ResNew/UI/Main", the folder name "Main" is taken, and the result is
            // "assets/resnew/ui/main/m_ui_main". Every file in that folder gets the same name.
            if (!data.needToSplit)
            {
                var splitIndex = path.LastIndexOf('/');
                if (splitIndex != -1)
                    path = path.Remove(splitIndex);
                var folderName = string.Empty;
                var splitIndex2 = path.LastIndexOf('/');
                if (splitIndex2 != -1)
                    folderName = path.Substring(splitIndex2 + 1);
                var stringBuilder = new StringBuilder();
                stringBuilder.Append(path);
                stringBuilder.AppendFormat("/{0}_{1}_{2}", assetModule, assetType, folderName);
                path = stringBuilder.ToString();
            }
            else
            {
                // Per-file naming, for example with module M and type Audio:
                // "Assets/ResNew/Audio/bgm.mp3" becomes "Assets/ResNew/Audio/M_Audio_bgm.mp3", and
                // then "assets/resnew/audio/m_audio_bgm" once the extension is removed below.
                var fileName = string.Empty;
                var splitIndex2 = path.LastIndexOf('/');
                if (splitIndex2 != -1)
                {
                    fileName = path.Substring(splitIndex2 + 1);
                    path = path.Remove(splitIndex2);
                }
                var stringBuilder = new StringBuilder();
                stringBuilder.Append(path);
                stringBuilder.AppendFormat("/{0}_{1}_{2}", assetModule, assetType, fileName);
                path = stringBuilder.ToString();
            }

            // This cuts at the last '.' anywhere in the built string, not only in the final
            // segment. So in folder grouping, a dot in the folder name cuts the name at that dot.
            var splitIndex3 = path.LastIndexOf('.');
            if (splitIndex3 >= 0)
                path = path.Remove(splitIndex3);

            // Bundle names are lowercased, so paths that differ only in letter case give the same
            // bundle name.
            return path.ToLower();
        }

        /// <summary>
        /// For dependencies, the name is just the asset path with its last extension removed and
        /// then lowercased, with no module or type prefix. For example,
        /// "Assets/ResNew/Shader/a.shader" becomes "assets/resnew/shader/a". Unlike the method
        /// above, backslashes are not changed.
        /// </summary>
        public static string GetAssetBundleNameForBuild4Dependency(string assetPath)
        {
            var path = assetPath;
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(path);
            path = stringBuilder.ToString();
            var splitIndex3 = path.LastIndexOf('.');
            if (splitIndex3 >= 0)
                path = path.Remove(splitIndex3);
            return path.ToLower();
        }

        public static string GetBuildDataPath(string outputPath)
        {
            return string.Format("{0}/{1}", outputPath, PatcherConst.BUILD_DATA_FILE_NAME);
        }

        public static string GetDeployDataPath(string outputPath)
        {
            return string.Format("{0}/{1}", outputPath, PatcherConst.DEPLOY_DATA_FILE_NAME);
        }

        /// <summary>
        /// The big version appears twice, once as a parent folder and once as the first part of the
        /// version folder. For example, ("Out/Android", 2, 3, 15) gives
        /// "Out/Android/Full/2/2.3.15".
        /// </summary>
        public static string GetOutputFullPath(string outputPlatformPath, int bigVersion, int smallVersion, int resourceVersion)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/{1}/", outputPlatformPath, PatcherConst.FULL_DIRECTORY_NAME);
            stringBuilder.AppendFormat("{0}/{1}.{2}.{3}", bigVersion, bigVersion, smallVersion, resourceVersion);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Appends "/PatchData" to the full-build folder, for example
        /// "Out/Android/Full/2/2.3.15/PatchData".
        /// </summary>
        public static string GetFullPatchDataFilePath(string outputPlatformPath, int bigVersion, int smallVersion, int resourceVersion)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(GetOutputFullPath(outputPlatformPath, bigVersion, smallVersion, resourceVersion));
            stringBuilder.AppendFormat("/{0}", PatcherConst.PATCH_DATA_FILE_NAME);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Each module has its own patch data under "assets/res/&lt;module&gt;/" inside the
        /// full-build folder. The module name is used as formatted and is not lowercased, unlike
        /// bundle names.
        /// </summary>
        public static string GetFullPatchDataFilePathByAssetModule(AssetModule assetModule, string outputPlatformPath, int bigVersion, int smallVersion, int resourceVersion)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/assets/res/{1}/", GetOutputFullPath(outputPlatformPath, bigVersion, smallVersion, resourceVersion), assetModule.ToString());
            stringBuilder.Append(PatcherConst.PATCH_DATA_FILE_NAME);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Same layout as GetOutputFullPath, but under the Package directory, for example
        /// "Out/Android/Package/2/2.3.15".
        /// </summary>
        public static string GetOutputPackagePath(string outputPlatformPath, int bigVersion, int smallVersion, int resourceVersion)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/{1}/", outputPlatformPath, PatcherConst.PACKAGE_DIRECTORY_NAME);
            stringBuilder.AppendFormat("{0}/{1}.{2}.{3}", bigVersion, bigVersion, smallVersion, resourceVersion);
            return stringBuilder.ToString();
        }

        public static string GetPackagePatchDataFilePath(string outputPlatformPath, int bigVersion, int smallVersion, int resourceVersion)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(GetOutputPackagePath(outputPlatformPath, bigVersion, smallVersion, resourceVersion));
            stringBuilder.AppendFormat("/{0}", PatcherConst.PATCH_DATA_FILE_NAME);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Downloaded bundles are addressed as persistentDataPath/AssetBundles/&lt;bundleName&gt;.
        /// The bundle name is appended as is, so it may contain subfolders.
        /// </summary>
        public static string GetPersistentBundlePath(string bundleName)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/{1}/", Application.persistentDataPath, PatcherConst.ROOT_PATH);
            stringBuilder.Append(bundleName);
            return stringBuilder.ToString();
        }

        public static string GetPersistentClientDataPath()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/{1}/", Application.persistentDataPath, PatcherConst.ROOT_PATH);
            stringBuilder.Append(PatcherConst.CLIENT_DATA_FILE_NAME);
            return stringBuilder.ToString();
        }

        public static string GetStreamingAssetsClientDataPath()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/{1}/", Application.streamingAssetsPath, PatcherConst.ROOT_PATH);
            stringBuilder.Append(PatcherConst.CLIENT_DATA_FILE_NAME);
            return stringBuilder.ToString();
        }

        public static string GetPersistentPatchDataPath()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/{1}/", Application.persistentDataPath, PatcherConst.ROOT_PATH);
            stringBuilder.Append(PatcherConst.PATCH_DATA_FILE_NAME);
            return stringBuilder.ToString();
        }

        public static string GetStreamingAssetsPatchDataPath()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("{0}/{1}/", Application.streamingAssetsPath, PatcherConst.ROOT_PATH);
            stringBuilder.Append(PatcherConst.PATCH_DATA_FILE_NAME);
            return stringBuilder.ToString();
        }
    }
}
