/*
 * Keeps the app's asset bundles and a side-loaded code DLL in step with a resource server.
 * CheckVersion reads the PatchData shipped in StreamingAssets and the one in persistent storage,
 * and takes the newer as the local version. It then downloads the server's DeployData and moves
 * forward one version at a time. Each step downloads one package into persistentDataPath/Temp,
 * copies or unzips it into persistentDataPath/AssetBundles, reloads the PatchData that step left,
 * and asks the server again. Once the local version matches the server's folder name, it resets
 * stale modules, resumes a leftover unzip, syncs the DLL, and reports through the CheckVersion
 * callback whether a restart is needed. The chain runs through coroutines on the Main singleton
 * and callbacks from the download and zip helpers, sharing the PatchData, DeployData and progress
 * fields below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using ResourceLoader;
using Download;
using proxy;
using PatcherPackager;


namespace Core
{
    /// <summary>
    /// Singleton through TSingleton. Its fields hold the state of one update pass: each callback
    /// reads and overwrites them instead of passing results along.
    /// </summary>
    public class VersionManagerNew : TSingleton<VersionManagerNew>
    {
        /// <summary>
        /// Set by CheckVersion and called when the pass ends. It receives true when no restart is
        /// needed and false when a DLL copy raised need2Reboot; console mode calls it with true at
        /// once.
        /// </summary>
        private Action<bool> m_finishCallback;
        private Action<bool> m_copyFinishAction;

       

        /// <summary>
        /// Created once here and reused for every step; each download's finish handler stops it,
        /// and Release stops it too.
        /// </summary>
        private DownloadManager m_downloadMgr;
        /// <summary>
        /// Created fresh for each decompression, then released and set to null in that unpack's
        /// completion handler, so a non-null value means an unpack may still be running.
        /// </summary>
        private ZipController m_zipCtrl;



      
        /// <summary>
        /// 本地Path下记录的配置
        /// </summary>
        private PatchData m_localPatchDataInStreamingAsset;
        /// <summary>
        /// PatchData read from persistentDataPath/AssetBundles/PatchData when CheckVersion runs, or
        /// null when none was loaded; __CopyDll1 reads it to decide whether the DLL must be
        /// recopied.
        /// </summary>
        private PatchData m_localPatchDataInPersistant;

        /// <summary>
        /// The PatchData the update pass treats as installed. CheckVersion sets it to whichever
        /// local copy is newer, each finished unpack reloads it from persistent storage, and the
        /// copy-only path sets its three version numbers before saving it.
        /// </summary>
        private PatchData m_localPatchData;
        /// <summary>
        /// Latest DeployData from the server: null until the first download returns, and null again
        /// when that download fails.
        /// </summary>
        private DeployData m_deployData;        

        /// <summary>
        /// Number of versions to fetch, counted at the start of the pass. It is a float so the
        /// progress divisions below stay fractional.
        /// </summary>
        private float m_curDownloadVersionCount;
        /// <summary>
        /// One-based number of the version step in progress. __DownloadVersionResrouceZip
        /// increments it on every call, including the final call that finds the versions equal.
        /// </summary>
        private int m_curDownloadIndex;
        /// <summary>
        /// Guards the one-time count set-up in __DownloadVersionResrouceZip; CheckVersion clears it
        /// so each pass counts afresh.
        /// </summary>
        private bool m_initDownloadFinish = false;

        /// <summary>
        /// Raised when the DLL in the app's files directory is overwritten. CheckVersion clears it,
        /// and the final callback reports its negation.
        /// </summary>
        private bool need2Reboot;

        public bool NeedReboot
        {
            get { return need2Reboot; }
        }


        /// <summary>
        /// No zip controller is made here; each unpack creates its own.
        /// </summary>
        public VersionManagerNew()
        {
            m_downloadMgr = new DownloadManager();
        }


       

        /// <summary>
        /// Returns the field as last set: null before CheckVersion or
        /// LoadStreamingAssetPathPatchData has filled it.
        /// </summary>
        public PatchData GetlocalPatchDataConfig()
        {
            return m_localPatchData;
        }

        /// <summary>
        /// Rereads the persistent PatchData file on every call and returns it when it is at least
        /// as new as m_localPatchData; a missing file falls back to the field. A tie favours the
        /// file, matching CheckVersion's rule.
        /// </summary>
        public PatchData GetLatestPatchData()
        {
            var data = __LoadPersistantDataPathPatchData();
            if (data == null)
                return m_localPatchData;
            if (data.CompareTo(m_localPatchData) >= 0)
                return data;
            return m_localPatchData;
        }

        /// <summary>
        /// Null until a DeployData download in the update pass succeeds.
        /// </summary>
        public DeployData GetServerDeployDataConfig()
        {
            return m_deployData;
        }

        /// <summary>
        /// 检查版本
        /// </summary>
        public void CheckVersion(Action<bool> callback)
        {
            YouMengManager.SetGuideData("DownLoadUpdate");

            // Reset for the new pass: the version count is rebuilt on the first step, and the
            // reboot flag is raised only by a DLL copy later on.
            m_initDownloadFinish = false;
            need2Reboot = false;

            var tid = 130001;
            // The loading screen gets a numeric text id, with 0 as the second argument; the same
            // event is raised with other ids as the pass advances.
            EventDispatcher.TriggerEvent<int, int>(EventsType.UpdateLoadingMessage, tid, 0);
            m_finishCallback = callback;

            // In console game mode nothing is downloaded: the callback fires with true and no
            // PatchData is read.
            if (AppConst.ConsoleGameMode)
            {
                if (m_finishCallback != null)
                    m_finishCallback(true);
                return;
            }

            // Read synchronously before the coroutine starts, so the delegate below compares
            // against the persistent file as it stood when the check began.
            PatchData persistantDataPD = __LoadPersistantDataPathPatchData();
            
            // Runs once the StreamingAssets PatchData has been copied in. Everything from here on
            // is asynchronous.
            Action<PatchData> loadASPPDp = delegate (PatchData data)
            {
                //资源更新完成后，每次启动删除过期资源
                __DeletePersistantDataPathOldResource(persistantDataPD);
                Debug.Log("开始与资源服务器比对版本文件...");
                
                m_localPatchDataInStreamingAsset = data;

                // Without a persistent PatchData, the packaged data is the only version, and
                // ResourceManagerNew is told that persistent assets are not the newer set.
                if (persistantDataPD == null)
                {
                    m_localPatchData = data;
                    m_localPatchDataInPersistant = null;
                    ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew = false;
                }
                else
                {
                    m_localPatchDataInPersistant = persistantDataPD;
                    // With equal versions the persistent data wins and assets load from persistent
                    // storage. Otherwise the StreamingAssets data is used.
                    if (persistantDataPD.CompareTo(data) >= 0)
                    {
                        m_localPatchData = persistantDataPD;
                        ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew = true;
                    }
                    else
                    {
                        m_localPatchData = data;
                        ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew = false;
                    }
                }
                // Starts the server side: the big-version check, the DeployData download, then the
                // version-by-version loop.
                __DownloadRemoteFileToPersistentDataPath(m_localPatchData);
            };

            var asset = TSingletonM<Main>.GetInstance();
            asset.StartCoroutine(__LoadStreamingAssetPathPatchData(loadASPPDp));
        }

        /// <summary>
        /// Answers through action whether the packaged bundles must be unpacked into persistent
        /// storage. The answer is true when no persistent PatchData file exists or the packaged
        /// version is newer, and false when the persistent copy is at least as new. It arrives
        /// after the StreamingAssets PatchData coroutine, except in the no-file case, where action
        /// runs at once.
        /// </summary>
        public void NeedCopyToPersistentDataPath(Action<bool> action)
        {
            if (HaveVersionFileInPersistentDataPath())
            {
                Action<PatchData> callback = delegate (PatchData data)
                {
                    PatchData PDInSA = data;
                    PatchData PDInPP = __LoadPersistantDataPathPatchData();

                    // A tie counts as up to date, so nothing is copied.
                    if(PDInPP.CompareTo(PDInSA) >= 0)
                    {
                        if (action != null)
                        {
                            action(false);
                        }
                    }
                    else
                    {
                        if (action != null)
                        {
                            action(true);
                        }
                    }
                };
                var asset = TSingletonM<Main>.GetInstance();
                asset.StartCoroutine(__LoadStreamingAssetPathPatchData(callback));
            }
            else
            {
                if (action != null)
                {
                    action(true);
                }
            }
        }

        /// <summary>
        /// Tests only that the file exists, not that it parses.
        /// </summary>
        private bool HaveVersionFileInPersistentDataPath()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}/{1}/{2}", Application.persistentDataPath, "AssetBundles", "PatchData");
            if (File.Exists(sb.ToString()))
                return true;
            return false;
        }

        /// <summary>
        /// Coroutine that unpacks the AssetBundles.zip shipped in StreamingAssets into
        /// persistentDataPath/AssetBundles, then saves data as the persistent PatchData. call gets
        /// false when the read fails, otherwise the decompressor's success flag.
        /// </summary>
        public IEnumerator UnzipFileToPersistentDataPath(PatchData data, Action<bool> call)
        {
            var tid = 130007;
            EventDispatcher.TriggerEvent<int, int>(EventsType.UpdateLoadingMessage, tid, 0);

            // Releases any unpack still held before starting another.
            if (m_zipCtrl != null)
                m_zipCtrl.Release();

            //解压streamingAsset下的资源到persistantdatapath
            StringBuilder sb = new StringBuilder();
            FileCopyTask task = new FileCopyTask();
            sb.AppendFormat("{0}/{1}/{2}.zip", Application.streamingAssetsPath, "AssetBundles", "AssetBundles");

            string zipFilePath;

            zipFilePath = sb.ToString();
            // Reads through UnityWebRequest because StreamingAssets can sit inside the application
            // package on some platforms, where System.IO cannot open it.
            UnityWebRequest unityWebRequest = UnityWebRequest.Get(zipFilePath);
            yield return unityWebRequest.SendWebRequest();
            if (unityWebRequest.isHttpError || unityWebRequest.isNetworkError)
            {
                Debug.LogError(unityWebRequest.error + "URL:" + task.Url);
                unityWebRequest.Dispose();
                if (call != null)
                {
                    call(false);
                }
            }
            else
            {
                // The target directory must exist before the zip bytes are written into it.
                string datapath = string.Format("{0}/{1}", Application.persistentDataPath, "AssetBundles");
                if (!Directory.Exists(datapath))
                {
                    Directory.CreateDirectory(datapath);
                }
                string zipPath = null;
                if (unityWebRequest.isDone)
                {
                    zipPath = string.Format("{0}/{1}.zip", datapath, "AssetBundles");
                    // The download handler holds the whole zip in memory; it is written out in one
                    // call and then unpacked from disk.
                    File.WriteAllBytes(zipPath, unityWebRequest.downloadHandler.data);
                    unityWebRequest.Dispose();
                }
                else
                {
                    Debug.LogError("解压StreamingAsset失败");
                    if (call != null)
                    {
                        call(false);
                    }
                }

                if (m_zipCtrl != null)
                    m_zipCtrl.Release();
                m_zipCtrl = new ZipController();

                Action<float, float> progCallback = (v1, v2) =>
                {
                    EventDispatcher.TriggerEvent<float, float>(EventsType.UpdateUnzipPercent, v1, v2);
                };
                // ZipController does the unpack. Its completion handler releases the controller
                // and deletes the temporary zip before reporting.
                m_zipCtrl.Decompress(zipPath, datapath, progCallback, (v1, v2) =>
                {
                    Debug.LogError("解压版本完成-->" + v2);
                    EventDispatcher.TriggerEvent(EventsType.UpdateUnzipFinish);
                    m_zipCtrl.Release();
                    m_zipCtrl = null;

                    if (File.Exists(zipPath))
                    {
                        File.Delete(zipPath);
                    }
                    // PatchData is saved only on success, so a failed unpack leaves any earlier
                    // persistent PatchData in place.
                    if (v1)
                    {
                        data.SaveToPersistent();
                    }
                    if (call != null)
                    {
                        call(v1);
                    }
                });
            }
        }

        /// <summary>
        /// 读取提审临时环境持久化路径下的资源。
        /// 
        /// </summary>
        /// <param name="callback"></param>
        public void LoadStreamingAssetPathPatchData(Action callback)
        {
            // This path never contacts the server. It only decides where assets load from, and
            // ends with m_localPatchData set to the packaged data.
            Action<PatchData> call = delegate (PatchData data)
            {
                m_localPatchDataInStreamingAsset = data;
                PatchData pp = __LoadPersistantDataPathPatchData();

                //如果包内有dll，则不加载持久化路径resource和Assetbundles.manifest
                if (!__HaveDllInDataPath())
                {
                    // Without a side-loaded DLL, persistent assets are used only when their
                    // PatchData is at least as new as the packaged one; otherwise the older
                    // persistent resources are pruned.
                    if (pp != null && pp.CompareTo(data) >= 0)
                    {
                        Debug.Log("持久化路径PatchData版本比较高");
                        ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew = true;
                    }
                    else
                    {
                        Debug.Log("持久化路径没有PatchData，或者版本较低");
                        ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew = false;
                        if (pp != null)
                        {
                            __DeletePersistantDataPathOldResource(pp);
                        }
                    }
                }
                else
                {
                    // With a DLL present, an older persistent PatchData marks the DLL as out of
                    // date: it is deleted, the app restarts through Main.Restart, and callback is
                    // not invoked.
                    if (pp != null && pp.CompareTo(data) < 0)
                    {
                        Debug.LogError("dll比包内代码版本低删除重启");
                        string dllTargetPath = string.Format("/data/data/{0}/files/Assembly-CSharp.dll", Application.identifier);
                        if (File.Exists(dllTargetPath))
                        {
                            File.Delete(dllTargetPath);
                            Debug.LogError("dll删除");
                        }
                        var main = TSingletonM<Main>.GetInstance();
                        main.StartCoroutine(main.Restart());
                        return;
                    }

                    // Otherwise persistent assets are used with the DLL, whether or not a
                    // persistent PatchData exists.
                    ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew = true;
                    Debug.LogError("data路径下有DLL，先加载PersistantDataPath下资源");
                }

                // Every branch that reaches here sets the packaged data, even when persistent
                // assets were chosen.
                m_localPatchData = data;
                if (callback != null)
                    callback();
            };

            var asset = TSingletonM<Main>.GetInstance();
            asset.StartCoroutine(__LoadStreamingAssetPathPatchData(call));
        }

         
        /// <summary>
        /// Stops work in progress. The zip controller is released, but the field keeps its
        /// reference.
        /// </summary>
        public void Release()
        {
            if (m_zipCtrl != null)
                m_zipCtrl.Release();
            m_downloadMgr.StopDownload();
        }

        
        /// <summary>
        /// 读取提审临时环境streamingasset路径下的资源。
        /// </summary>
        private IEnumerator __LoadStreamingAssetPathPatchData(Action<PatchData> callback)
        {
            //拷贝文件
            yield return PatchData.Copy(Application.streamingAssetsPath + "/AssetBundles/PatchData", callback);
        }

        /// <summary>
        /// Synchronous read of persistentDataPath/AssetBundles/PatchData through
        /// PatchData.LoadAtPath; callers treat null as having no persistent version.
        /// </summary>
        private PatchData __LoadPersistantDataPathPatchData()
        {
            //读取PersistantDataPath 路径下的配置
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}/{1}/", Application.persistentDataPath, "AssetBundles");
            sb.Append("PatchData");

            string datapath = sb.ToString();
            return PatchData.LoadAtPath(datapath);
        }

        /// <summary>
        /// Builds &lt;resourceServerURL&gt;AssetBundles/&lt;Build&gt;/DeployDataConfig, so the
        /// local Build value picks the server config. It yields until DeployData.DownloadFromUrl
        /// hands its result to callback.
        /// </summary>
        private IEnumerator __DownloadDeployData(PatchData localPatchData, Action<DeployData> callback)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}{1}/", AppConst.resourceServerURL, "AssetBundles");
            sb.AppendFormat("{0}/", localPatchData.Build);
            sb.Append("DeployDataConfig");

            Debug.LogError("sb =" + sb);
            yield return DeployData.DownloadFromUrl(sb.ToString(), callback);
        }

        /// <summary>
        /// One step of the update loop, entered each time new DeployData arrives. It compares the
        /// local version string with the server's folder name, then either finishes the pass or
        /// picks the next version to download.
        /// </summary>
        private void __DownloadVersionResrouceZip(DeployData deployData, PatchData localPatchData)
        {
            // The version chain is looked up only under the maps module and the Tropic01 map.
            string module = ModuleType.Maps.ToString().ToLower();
            string map = MapType.Tropic01.ToString().ToLower();

            string versionFolder = localPatchData.GetCurrentVersion();

            // The whole chain is counted only on the first step of a pass, so later steps keep the
            // original total for progress.
            if (!m_initDownloadFinish)
            {
                m_curDownloadVersionCount = deployData.GetAllNeedToDownload(module, map, versionFolder).Count;
                m_curDownloadIndex = 0;
                m_initDownloadFinish = true;
            }
            m_curDownloadIndex ++;

            // Equal strings mean the local install has reached the server's current version.
            if (versionFolder.Equals(deployData.GetFolderName()))
            {
                __ResetAssetModule();
                Debug.Log("版本一致,更新完成");
                ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew = true;

                // __CheckNotUnzip returns false after it starts unzipping a leftover package. That
                // unzip's completion re-enters the loop, which later arrives back here.
                if (__CheckNotUnzip())
                {
                    // The final result: true unless the DLL step asked for a restart.
                    Action func = delegate {
                        Debug.LogError("是否需要重启YYY-->" + need2Reboot);
                        if (m_finishCallback != null)
                            m_finishCallback(!need2Reboot);
                    };

                    __CopyDll(func);
                }
            }
            else
            {
                // Asks DeployData for the version after the local one; a null answer ends the
                // chain here with only a log entry.
                VersionDataItem versionDataItem = deployData.GetNextChannelDataVersion(module, map, versionFolder);
                if (versionDataItem != null)
                {
                    __DownloadZip(deployData, versionDataItem);
                }
                else
                {
                    Debug.LogError("当前版本后没有其他版本:"+versionFolder);
                }
            }
        }


        /// <summary>
        /// Downloads a single version package into persistentDataPath/Temp. On completion it
        /// installs the package: non-zip files are copied straight into AssetBundles, and zips go
        /// to __UnZipDownloadFile.
        /// </summary>
        private void __DownloadZip(DeployData deployData, VersionDataItem downloadVersion)
        {
            List<DownloadTask> tasks = new List<DownloadTask>();


            VersionDataItem remoteData = downloadVersion;
            string tempDownloadUrl = string.Empty;
           
            var file = remoteData.CurrentFileData;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}{1}/", AppConst.resourceServerURL, "AssetBundles");
            // URL base: <resourceServerURL>AssetBundles/<deploy name>/<version>/<FilePath>.
            sb.AppendFormat("{0}/{1}/{2}", deployData.name, downloadVersion.CurrentVersion, file.FilePath);
            // For a name without a .zip extension, the lowercased part of FilePath after its first
            // 'assets/' is added as one more folder; for example, 'Assets/ResNew/Maps' adds
            // 'resnew/maps/'. A name with no dot, or whose only dot is its first character, skips
            // this step.
            int index = file.FileName.LastIndexOf('.');
            if (index > 0)
            {
                string extStr = file.FileName.Substring(index + 1);
                if(extStr.ToLower() != "zip")
                {
                    string tmpStr = file.FilePath.ToLower();
                    string tmpAssetsFlg = "assets/";
                    int tmpAssetsIndex = tmpStr.IndexOf(tmpAssetsFlg);
                    if (tmpAssetsIndex >= 0)
                    {
                        tmpStr = tmpStr.Substring(tmpAssetsIndex + tmpAssetsFlg.Length);
                    }
                    sb.AppendFormat("{0}/", tmpStr);//assets/resnew新包名X不能走这套下载逻辑，只作为上传没有用，CDN下载地址结构AssetBundles/platform/包名/asset

                }
            }
            sb.Append(file.FileName);
            string downloadPath = sb.ToString();

            DownloadTask task = new DownloadTask();

            task.Url = downloadPath;
            // A missing hash is logged, but the download still goes ahead with that value.
            if (file.CurrentZipHash == null || file.CurrentZipHash.Equals(string.Empty))
            {
                Debug.LogError("版本Hash不存在+"+downloadPath);
            }
            task.SHA1 = file.CurrentZipHash;
            task.fileSize = file.CurrentZipFileSize;
            StringBuilder tmpsb = new StringBuilder();
            tmpsb.AppendFormat("{0}/Temp/", Application.persistentDataPath);
            tmpsb.AppendFormat("{0}", file.FileName);
            // Backslashes become forward slashes so that the path check below and the later
            // LastIndexOf('/') see one separator.
            task.FileName = tmpsb.ToString().Replace('\\', '/');
            task.RelativePath = file.FilePath.ToLower();
            // A FileName that resolves outside Temp, such as one containing '../', ends the step
            // with only a log entry, before any download starts.
            if (!__IsPathUnder(task.FileName, string.Format("{0}/Temp/", Application.persistentDataPath)))
            {
                Debug.LogError("下载文件路径无效:" + file.FileName);
                return;
            }


            // This task is not retried on error; errorCb only logs and reports.
            task.downloadErrorNeedToRetry = false;

            tasks.Add(task);

            // Download progress fills the first part of the current package's slice. Example with
            // 4 versions at index 2 and arg1 = 50: curAll is 0.25 and packageProgress is 12.5, so
            // curPercent = 10 + 25 = 35.
            Action<int, long, long> progressCb = (arg1, arg2, arg3) =>
            {
                Debug.Log(string.Format("下载中..{0} {1}/{2}",arg1,arg2,arg3));

                float curAll = (m_curDownloadIndex-1) / m_curDownloadVersionCount;

                float packageProgress = arg1 / m_curDownloadVersionCount;

                float curPercent = (packageProgress * 0.8f) + (curAll * 100);
                float all = 100;

                EventDispatcher.TriggerEvent<float, float>(EventsType.UpdateLoadingPercent, curPercent, all);
            };

            // Runs after every task has finished downloading. It first stops the manager so the
            // next step can start a fresh download.
            Action finish = () =>
            {
                Debug.Log("下载完成" + Time.frameCount);
                m_downloadMgr.StopDownload();


                List<DownloadTask> removeTasks = new List<DownloadTask>();
                foreach (var t in tasks)
                {
                    int nameIndex = t.FileName.LastIndexOf('.');
                    if (nameIndex > 0)
                    {
                        string extStr = t.FileName.Substring(nameIndex + 1);
                        if (extStr.ToLower() != "zip")
                        {
                            StringBuilder sb1 = new StringBuilder();
                            sb1.AppendFormat("{0}/{1}/", Application.persistentDataPath, "AssetBundles");
                            sb1.AppendFormat("{0}", t.RelativePath.ToLower());
                            nameIndex = t.FileName.LastIndexOf('/');
                            if (nameIndex >= 0)
                            {
                                sb1.Append(t.FileName.Substring(nameIndex + 1).ToLower());
                            }
                            string copyPath = sb1.ToString();

                            string bundleRoot = string.Format("{0}/{1}/", Application.persistentDataPath, "AssetBundles");
                            // A copy target outside AssetBundles is dropped from the list without
                            // copying.
                            if (!__IsPathUnder(copyPath, bundleRoot))
                            {
                                Debug.LogError("拷贝路径无效--》" + copyPath);
                                removeTasks.Add(t);
                                continue;
                            }

                            Debug.LogError("拷贝--》" + copyPath);
                            // Any existing file is overwritten. Copied tasks are removed, so only
                            // zips remain for the unzip step.
                            System.IO.File.Copy(t.FileName, copyPath, true);
                            removeTasks.Add(t);
                        }
                    }

                }
                if(removeTasks.Count > 0)
                {
                    //资源大(windows平台会超过2G不能解压)，先拷贝。
                    for (int i = 0; i < removeTasks.Count; i ++)
                    {
                        tasks.Remove(removeTasks[i]);
                    }
                }
                removeTasks.Clear();

                // UnzipTemp is emptied and recreated whenever zips remain; the decompress call
                // below writes to AssetBundles, not to this directory.
                if (tasks.Count > 0)
                {
                    //创建一个临时存放解压资源的目录
                    string tempPath = string.Format("{0}/UnzipTemp/{1}", Application.persistentDataPath, "AssetBundles");
                    if (System.IO.Directory.Exists(tempPath))
                    {
                        Common.Utils.DeleteDirectory(tempPath);
                    }
                    System.IO.Directory.CreateDirectory(tempPath);
                }

                DataStatisticsManager.SetPointData("InstallUpdate", PointDataType.Guide, InterfaceType.PayInterface);
                YouMengManager.SetGuideData("InstallUpdate");
                // Unlike an unzipped package, a copied file brings no PatchData, so the version
                // just downloaded is saved here as the persistent PatchData that the unzip step
                // reloads at its end; a list left empty goes straight to that end.
                if (tasks.Count == 0)
                {
                    // CurrentVersion must be three dot-separated integers, such as '1.2.3'.
                    // int.Parse throws on a non-numeric part, and fewer than three parts throw
                    // IndexOutOfRangeException.
                    string[] nums = downloadVersion.CurrentVersion.Split('.');
                    m_localPatchData.BigVersion = int.Parse(nums[0]);
                    m_localPatchData.SmallVersion = int.Parse(nums[1]);
                    m_localPatchData.ResourceVersion = int.Parse(nums[2]);
                    m_localPatchData.SaveToPersistent();
                }
                __UnZipDownloadFile(tasks);
            };

            // Only logs and reports the failure; nothing here re-enters the update loop.
            Action errorCb = () =>
            {
                Debug.LogWarning("下载失败");

                DataStatisticsManager.SetPointData("DownloadZipFail", PointDataType.Guide, InterfaceType.PayInterface);
                YouMengManager.SetErrorData("DownloadZipFail", tempDownloadUrl);
            };
            Debug.Log("start download:" + Time.frameCount);
            DataStatisticsManager.SetPointData("DownLoadUpdate", PointDataType.Guide, InterfaceType.PayInterface);
            m_downloadMgr.StartDownload(tasks, progressCb, finish, errorCb);
        }

        /// <summary>
        /// True when path resolves inside baseDir. Both paths are made absolute with forward
        /// slashes, and the base gets exactly one trailing '/', so '/p/Temp2/x' does not count as
        /// under '/p/Temp'. StartsWith is ordinal, so case must match.
        /// </summary>
        private static bool __IsPathUnder(string path, string baseDir)
        {
            string fullBase = Path.GetFullPath(baseDir).Replace('\\', '/').TrimEnd('/') + "/";
            string fullPath = Path.GetFullPath(path).Replace('\\', '/');
            return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
        }

        /// <summary>
        /// Looks in persistentDataPath/Temp for a package that was downloaded but not unpacked.
        /// Returns true when there is nothing to unpack, or false after starting the unpack, whose
        /// completion then takes over the flow.
        /// </summary>
        private bool __CheckNotUnzip()
        {
            Debug.Log("检查未解压文件");
            List<DownloadTask> downloadTasks = new List<DownloadTask>();
            string path = string.Format("{0}/Temp/", Application.persistentDataPath);
            if (!Directory.Exists(path))
            {
                return true;
            }
            DirectoryInfo root = new DirectoryInfo(path);
            FileSystemInfo[] files = root.GetFiles();
            if (files.Length > 0)
            {

                foreach (FileSystemInfo i in files)
                {
                    if (i is DirectoryInfo)
                    {
                        continue;
                    }
                    else
                    {
                        Debug.Log("有未解压文件" + i.FullName);
                        // Only a file named exactly maps_tropic01.zip (case-sensitive) is resumed;
                        // other files stay in Temp and are logged.
                        if (i.Name != "maps_tropic01.zip")
                        {
                            Debug.Log("不需要解压" + i.Name);
                        }
                        else
                        {

                            DownloadTask task = new DownloadTask();
                            task.FileName = i.FullName.Replace('\\', '/');
                            // __UnZipDownloadFile does not read RelativePath; it uses only
                            // FileName.
                            task.RelativePath = Application.persistentDataPath;
                            downloadTasks.Add(task);
                        }
                    }
                }
                if (downloadTasks.Count > 0)
                {
                    __UnZipDownloadFile(downloadTasks);
                    return false;
                }
            }
            else
            {
                Debug.Log("没有未解压zip包");
            }
            return true;
        }

        /// <summary>
        /// Unpacks downloadTasks[0] into persistentDataPath/AssetBundles, and its completion
        /// handler recurses until the list is empty.
        /// </summary>
        private void __UnZipDownloadFile(List<DownloadTask> downloadTasks)
        {
            Debug.Log("__UnZipDownloadFile" + Time.frameCount);
            Action<float, float> progCallback = (v1, v2) =>
            {
                // Unzip progress covers the last 20% of the current package's slice. Example with
                // 4 packages at index 2: curAll × 100 is 50 and packageShare is 0.25, so the bar runs from
                // 50 − 5 = 45 up to 50 as v1/v2 goes from 0 to 1.
                float curAll = m_curDownloadIndex / m_curDownloadVersionCount;

                float packageShare = 1.0f / m_curDownloadVersionCount;

                float curPercent = (curAll * 100) - (packageShare*20) + ((v1 / v2)*20*packageShare);
                float all = 100;

                EventDispatcher.TriggerEvent<float, float>(EventsType.UpdateLoadingPercent, curPercent, all);
            };

            Action<bool,string> cb = (v1, v2) =>
            {
                Debug.Log("解压版本完成-->"+v2);
                EventDispatcher.TriggerEvent(EventsType.UpdateLoadingFinish);
                if (m_zipCtrl != null)
                    m_zipCtrl.Release();
                m_zipCtrl = null;
                DataStatisticsManager.SetPointData("FinishUpdate", PointDataType.Guide, InterfaceType.PayInterface);
                // Packages unzip one at a time. Each completion drops the head task and starts the
                // next one, so downloadTasks[0] is always the package being unpacked. Only after
                // the last package (or at once for a list that copied files left empty) does it
                // reload PatchData and call __DownloadRemoteFileToPersistentDataPath again to look
                // for the next version.
                if (downloadTasks.Count > 0)
                    downloadTasks.RemoveAt(0);
                if(downloadTasks.Count>0)
                {
                    __UnZipDownloadFile(downloadTasks);
                }
                else
                {
                    //删除temp文件夹
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("{0}/Temp/", Application.persistentDataPath);
                    string pp = sb.ToString();
                    // Removes everything left in Temp, including any files __CheckNotUnzip chose
                    // not to resume.
                    if (Directory.Exists(pp))
                    {
                        Directory.Delete(pp,true);
                    }
                    // The unzipped package writes its own PatchData into persistent storage (for a
                    // copied file the download's finish wrote it). Reloading it here moves the
                    // local version forward, so the next pass asks the server for the version
                    // after this one.
                    m_localPatchData = __LoadPersistantDataPathPatchData();
                    __DownloadRemoteFileToPersistentDataPath(m_localPatchData);
                }
            };

            // Reached when every downloaded file was copied: cb skips the RemoveAt and goes
            // straight to cleanup and the PatchData reload.
            if (downloadTasks.Count == 0)
            {
                cb(true, string.Empty);
                return;
            }
            DownloadTask task = downloadTasks[0];
            string zipPath = task.FileName;
            string datapath = string.Format("{0}/{1}", Application.persistentDataPath, "AssetBundles");
            if (!Directory.Exists(datapath))
            {
                Directory.CreateDirectory(datapath);
            }
            // The previous controller is released before a new one replaces it.
            if (m_zipCtrl != null)
                m_zipCtrl.Release();

            m_zipCtrl = new ZipController();
            m_zipCtrl.Decompress(zipPath, datapath, progCallback, cb);
            
        }

        /// <summary>
        /// Takes the server's big version from the APK download URL: the first dotted number of its
        /// second-to-last '/' segment. Example: '.../3.2.1/game.apk' gives '3.2.1', then 3. An
        /// empty URL returns 0, so no reinstall is forced. A URL with no '/' throws
        /// IndexOutOfRangeException; a non-numeric segment throws FormatException.
        /// </summary>
        private int GetServerBigVersion()
        {
            if (string.IsNullOrEmpty(AppConst.DownLoadApkUrl))
                return 0;

            var arr = AppConst.DownLoadApkUrl.Split('/');

            string bv = arr[arr.Length - 2];

            int bigV = int.Parse(bv.Split('.')[0]);
            return bigV;
        }

        /// <summary>
        /// Starts each round of the update loop. If the local big version is below the server's, it
        /// raises UpdateReinstall and stops the pass without calling m_finishCallback. Otherwise it
        /// downloads DeployData for localPatchData and passes it to __DownloadVersionResrouceZip.
        /// </summary>
        private void __DownloadRemoteFileToPersistentDataPath(PatchData localPatchData)
        {
            var serverbigVersion = GetServerBigVersion();
            Debug.Log("serverbigVersion:" + serverbigVersion);
            // Reads the field m_localPatchData; every caller shown also passes that same field as
            // the argument.
            if (m_localPatchData.BigVersion < serverbigVersion)
            {
                EventDispatcher.TriggerEvent(EventsType.UpdateReinstall);
                return;
            }
            // The try covers only starting the coroutine. Exceptions thrown later inside the
            // callback surface on the coroutine and are not caught here.
            try
            {
                Action<DeployData> callback = (data) =>
                {
                m_deployData = data;

                // A failed DeployData download shows a different message id and stops the pass.
                if (m_deployData == null)
                {
                    var tid = 130003;
                    EventDispatcher.TriggerEvent<int, int>(EventsType.UpdateLoadingMessage, tid, 0);

                    return;
                }
                var tid1 = 130002;
                EventDispatcher.TriggerEvent<int, int>(EventsType.UpdateLoadingMessage, tid1, 0);

                __DownloadVersionResrouceZip(m_deployData,localPatchData);
                };
                var asset = TSingletonM<Main>.GetInstance();
                asset.StartCoroutine(__DownloadDeployData(localPatchData, callback));
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Deletes one file under persistentDataPath/AssetBundles by its relative name; a missing
        /// file is ignored.
        /// </summary>
        private void __DeleteBundle(string name)
        {
            Debug.Log("Deleting Bundle:" + name);
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}/{1}/{2}", Application.persistentDataPath, "AssetBundles", name);
            var path = sb.ToString();
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// Reports whether a side-loaded Assembly-CSharp.dll exists in the Android app files
        /// directory /data/data/&lt;identifier&gt;/files. In the editor it always answers false.
        /// </summary>
        private bool __HaveDllInDataPath()
        {
            if (Application.isEditor)
            {
                Debug.Log("编辑器模式不需要检测DLL");
                return false;
            }

            string targetPath = string.Format("/data/data/{0}/files/Assembly-CSharp.dll", Application.identifier);
            if (File.Exists(targetPath))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes that DLL when present. Because the check returns false in the editor, this does
        /// nothing there.
        /// </summary>
        public void DeleteDll()
        {
            if (__HaveDllInDataPath())
            {
                string targetPath = string.Format("/data/data/{0}/files/Assembly-CSharp.dll", Application.identifier);

                File.Delete(targetPath);
                Debug.Log("删除__DeleteDll 成功!:" + targetPath);
            }
        }

        /// <summary>
        /// Moves /data/data/&lt;identifier&gt;/files/&lt;oldName&gt;.dll to the same path with
        /// newName substituted. cb runs only when the old file existed, and editor runs return
        /// before anything happens.
        /// </summary>
        public void RenameDll(string oldName, string newName, Action cb = null)
        {
            if (Application.isEditor)
            {
                Debug.Log("编辑器模式不需要检测DLL");
                return;
            }

            string targetPath = string.Format("/data/data/{0}/files/{1}.dll", Application.identifier, oldName);
            var newPath = targetPath.Replace(oldName, newName);
            if (File.Exists(targetPath))
            {
                Debug.Log("Rename dll文件成功!" + targetPath + "==" + newPath);
                File.Move(targetPath, newPath);
                File.Delete(targetPath);
                if (cb != null)
                    cb();
            }
            Debug.Log("rename dll:" + targetPath + "==" + newPath);
        }

        /// <summary>
        /// Brings the Assembly-CSharp.dll in the app files directory in line with one of two
        /// sources: the copy bundled in StreamingAssets, or the copy the update placed in
        /// persistent AssetBundles. callback runs once, either after the asynchronous
        /// FileCopyManager copy or directly.
        /// </summary>
        private void __CopyDll(Action callback)
        {
            /* dll不存，presis存，dll要更新 ------->done
             * dll存在 ，doll要更新----------->done
             * dll不存 ，presis不存在 ---------->ohters
             * dll存在 ，持久化path不存在------->others
             * dll存在 ，src更新 ，persis不变-->others
             * */
            bool needCopy2Target = false;
            Debug.LogError("拷贝代码文件1.0.2");
            string targetPath = string.Format("/data/data/{0}/files/Assembly-CSharp.dll", Application.identifier);
            string path = "assets/resnew/maps/tropic01/asset/copy/Assembly-CSharp";
            string persistantPath = string.Format("{0}/{1}/", Application.persistentDataPath, "AssetBundles");
            persistantPath += string.Format(path);

            // When a persistent DLL exists, the server version is compared with the packaged
            // version field by field: big, then small, then resource. Example: server 1.2.0
            // against package 1.3.0 ties on big and gives -1 on small, so the packaged DLL is
            // copied over the target.
            if (File.Exists(persistantPath))
            {
                int cv = m_deployData.bigVersion.CompareTo(m_localPatchDataInStreamingAsset.BigVersion);
                if (cv == 0)
                {
                    cv = m_deployData.smallVersion.CompareTo(m_localPatchDataInStreamingAsset.SmallVersion);
                    if (cv == 0)
                    {
                        cv = m_deployData.resourceVersion.CompareTo(m_localPatchDataInStreamingAsset.ResourceVersion);
                    }
                }


                if (cv < 0)
                {
                    Debug.LogError("服务器DLL版本比包内版本低");
                    needCopy2Target = true;
                }
            }
            else if (File.Exists(targetPath))
            {
                //通过streamassets中的patchdata中的hash比较。
                var patchbundledata = m_localPatchDataInStreamingAsset.GetBundleData(path);
                // With no persistent DLL but a target DLL, the hash recorded for this path in the
                // packaged PatchData is compared with the target file's SHA1; a mismatch restores
                // the packaged DLL.
                string patchhash = patchbundledata.Hash;

                string srcDllhash = Common.Utils.GetSHA1(targetPath);

                if (patchhash != srcDllhash)
                {
                    Debug.LogError("持久化路径下没有DLL,目标路径下有DLL, stream target sha1 no same");
                    needCopy2Target = true;
                }
            }
            else
            {
                needCopy2Target = false;
            }

            // The packaged copy goes through FileCopyManager asynchronously, and need2Reboot is
            // raised only in its completion, just before callback.
            if (needCopy2Target)
            {
                Debug.LogError("代码从StreamingAsset拷贝到目标路径");
                StringBuilder sb;

                sb = new StringBuilder();
                sb.AppendFormat("{0}/{1}/", Application.streamingAssetsPath, "AssetBundles");
                sb.Append(path);

                List<FileCopyTask> ts = new List<FileCopyTask>();
                FileCopyTask task = new FileCopyTask();
                task.Url = sb.ToString();
                task.FileName = targetPath;
                task.state = TaskState.None;
                ts.Add(task);


                Action func = () =>
                {
                    need2Reboot = true;
                    callback();
                };

                Action<int, int, string> proc = (idx, count, fileName) =>
                {

                };

                TSingleton<FileCopyManager>.GetInstance().StartCopy(ts, proc, func);
            }
            else
            {
                // When no packaged copy is needed, a persistent DLL is copied to a missing target
                // directly. Over an existing target it is copied only when the SHA1s differ, which
                // also raises need2Reboot.
                if (File.Exists(persistantPath))
                {
                    if (!File.Exists(targetPath))
                    {
                        Debug.LogError("持久化路径有DLL，目标路径下没有DLL，拷贝重启");
                        File.Copy(persistantPath, targetPath, true);
                    }
                    else
                    {
                        //都存在
                        string shallTag = Common.Utils.GetSHA1(targetPath);
                        string persTag = Common.Utils.GetSHA1(persistantPath);


                        if (persTag != shallTag)
                        {
                            Debug.LogError("持久化路径有DLL，目标路径下有DLL，SHA1不一致，拷贝重启");
                            File.Copy(persistantPath, targetPath, true);
                            need2Reboot = true;
                        }
                    }
                }
                callback();
            }
        }

        /// <summary>
        /// dll不存在，streamAsset 下的patchdata比persistant 的patchdata 高
        /// </summary>
        /// <param name="callback"></param>
        private void __CopyDll1(Action callback)
        {
            // Variant that first refreshes the persistent DLL from StreamingAssets when needed,
            // then copies persistent to target in func. needCopy2Persistant starts true. It is
            // cleared only when the packaged and persistent bundle hashes match, or when, without
            // persistent PatchData, the server is older than the package.
            Debug.LogError("拷贝代码文件");
            string targetPath = string.Format("/data/data/{0}/files/Assembly-CSharp.dll", Application.identifier);
            string path = "assets/resnew/maps/tropic01/asset/copy/Assembly-CSharp";
            string persistantPath = string.Format("{0}/{1}/", Application.persistentDataPath, "AssetBundles");
            persistantPath += string.Format(path);
            bool needCopy2Persistant = true;
            if (m_localPatchDataInPersistant != null)
            {
                //当资源服务器中的版本有更新，会重新拉取patchdata
                //此时需要重启自动更新
                int cv = m_deployData.bigVersion.CompareTo(m_localPatchDataInPersistant.BigVersion);
                if (cv == 0)
                {
                    cv = m_deployData.smallVersion.CompareTo(m_localPatchDataInPersistant.SmallVersion);
                    if (cv == 0)
                    {
                        cv = m_deployData.resourceVersion.CompareTo(m_localPatchDataInPersistant.ResourceVersion);
                    }
                }


                // A server newer than the persistent PatchData means the packaged DLL is recopied.
                if (cv > 0)
                {
                    Debug.LogError("资源服务器版本比较大,需要拷贝重启");
                    needCopy2Persistant = true;
                }
                else
                {
                    Debug.LogError("服务器版本和持久化路径版本-->"+cv);
                    //判断bundle的版本
                    var srcInSa = m_localPatchDataInStreamingAsset.GetBundleData(path);
                    var desInPP = m_localPatchDataInPersistant.GetBundleData(path);

                    // Otherwise the packaged and persistent bundle entries decide; when the
                    // packaged entry compares lower, the flag keeps its initial true.
                    int cmp = srcInSa.CompareTo(desInPP);
                    if (cmp >= 0)
                    {
                        needCopy2Persistant = true;
                        if(srcInSa.Hash == desInPP.Hash)
                        {
                        //包内的是一样的，不用拷贝
                            needCopy2Persistant = false;
                        }
                        else
                        {
                        //是最新的，拷贝
                            Debug.LogError("包内版本比持久化路径版本高，需要拷贝");
                        }
                    }
                }
            }
            else if (File.Exists(persistantPath))
            {
                int cv = m_deployData.bigVersion.CompareTo(m_localPatchDataInStreamingAsset.BigVersion);
                if (cv == 0)
                {
                    cv = m_deployData.smallVersion.CompareTo(m_localPatchDataInStreamingAsset.SmallVersion);
                    if (cv == 0)
                    {
                        cv = m_deployData.resourceVersion.CompareTo(m_localPatchDataInStreamingAsset.ResourceVersion);
                    }
                }


                if (cv < 0)
                {
                    needCopy2Persistant = false;
                }
            }


            // need2Reboot starts true. It is cleared when the target was missing and a fresh
            // packaged copy was made, or when the target and persistent SHA1s already match. In
            // the match case nothing is copied; in every other case the persistent DLL then
            // overwrites the target.
            Action func = () =>
            {
                Debug.LogError("--------------1.0.1---------------->");
                need2Reboot = true;
                if (!File.Exists(targetPath) && needCopy2Persistant)
                {
                    Debug.LogError("目标路径没有DLL streamAsset下文件最新，不需要重启");
                    need2Reboot = false;
                }
                else if (File.Exists(targetPath))
                {
                    string shallTag = Common.Utils.GetSHA1(targetPath);
                    string persTag = Common.Utils.GetSHA1(persistantPath);
                    if (persTag == shallTag)
                    {
                        Debug.LogError("持久化路径DLL和目标路径 SHA1一样");
                        need2Reboot = false;
                        callback();
                        return;
                    }
                }
                File.Copy(persistantPath, targetPath, true);

                callback();
            };

            if (needCopy2Persistant)
            {
                Debug.LogError("代码从StreamingAsset拷贝到持久化路径");

                List<FileCopyTask> ts = new List<FileCopyTask>();
                StringBuilder sb = new StringBuilder();
                FileCopyTask task = new FileCopyTask();
                sb.AppendFormat("{0}/{1}/", Application.streamingAssetsPath, "AssetBundles");
                sb.Append(path);
                task.Url = sb.ToString();
                task.FileName = persistantPath;
                task.state = TaskState.None;
                ts.Add(task);


                Action<int, int, string> proc = (idx, count, fileName) =>
                {
                };

                TSingleton<FileCopyManager>.GetInstance().StartCopy(ts, proc, func);
            }
            else
            {
                func();
            }
        }

        /// <summary>
        /// Prunes persistent bundles for which the packaged PatchData has a newer entry, then
        /// resets undownloaded modules whose persistent files are mostly gone. Returns early when
        /// either PatchData or either bundle list is missing.
        /// </summary>
        private void __DeletePersistantDataPathOldResource(PatchData persistantDataPD)
        {
            Debug.Log("__DeletePersistantDataPathOldResource 开始清除");
            if (m_localPatchDataInStreamingAsset == null)
            {
                Debug.LogError("错误--》PatchData In StreamingAsset 不存在");
                return;
            }
            if (persistantDataPD == null)
            {
                Debug.Log("PersistantDataPath没有patchData文件不需要清除旧资源");
                return;
            }
            if (persistantDataPD.Bundles == null || m_localPatchDataInStreamingAsset.Bundles == null)
            {
                return;
            }
            {
                foreach (var bundle in persistantDataPD.Bundles)
                {
                     // Matched by exact name. List.Find returns null when the package has no
                     // bundle of that name, and that null is passed to CompareTo.
                     var aBundle =  m_localPatchDataInStreamingAsset.Bundles.Find((v) => { return v.Name == bundle.Name; });

                    if(bundle.CompareTo(aBundle) < 0)
                    {
                        string bundlePath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, "AssetBundles", bundle.Name);
                        // Only bundles under these shared folders, plus the two manifest-level
                        // files, are deleted; module bundles elsewhere stay even when older.
                        if(bundlePath.Contains("assets/resnew/maps/tropic01") || bundlePath.Contains("/packages/") || bundlePath.Contains("assets/standard assets/")
                            || bundlePath.Contains("assets/textmesh pro/") || bundlePath.Contains("assets/third-plugins/") || bundle.Name == "AssetBundles" || bundle.Name == "AssetBundles.manifest")
                        {
						    //不需要控制主角服饰资源的删除，因为其他K值可用
                            if (File.Exists(bundlePath))
                            {
                                Debug.Log("删除PersistantDataPath下旧资源-->" + bundlePath);
                                File.Delete(bundlePath);
                            }
                        }
                    }
                }
            }

            Debug.LogError("开始修复旧版本清除课题、game、地图资源BUG");
            var lastPatchData = persistantDataPD;
            string mapf = ResourceLoader.ModuleType.Maps.ToString().ToLower();
            string gamef = ResourceLoader.ModuleType.Games.ToString().ToLower();
            string topicsf = ResourceLoader.ModuleType.Topics.ToString().ToLower();

            AssetModuleProxy assetModuleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
            if (assetModuleProxy == null)
                return;

            // Repair pass. For each map the proxy reports as not downloaded, it counts the
            // persistent PatchData's bundles under that map's folder and how many of their files
            // are missing. Example: 10 listed and 6 missing gives 0.6 and a reset; 5 missing gives
            // exactly 0.5 and no reset. With none listed, 0/0 is NaN and the test is false.
            foreach (ResourceLoader.MapType mt in Enum.GetValues(typeof(ResourceLoader.MapType)))
            {
                // Unknown and Tropic01 are skipped here; the Tropic01 name is checked under the
                // topics folder at the end.
                if (mt == ResourceLoader.MapType.Unknown || mt == ResourceLoader.MapType.Tropic01)
                    continue;

                string map = mt.ToString().ToLower();

                var status = assetModuleProxy.CheckModuleStatus4VersionManager(mapf, map);
                if (status == AssetModuleStatus.UnDownloaded)
                {


                    string mapResFolder = string.Format("assets/resnew/{0}/{1}", mapf, map);

                    float count = 0;
                    float cutcount = 0;
                    foreach (var bundle in lastPatchData.Bundles)
                    {
                        if (bundle.Name.Contains(mapResFolder))
                        {
                            count += 1;
                            var bundlePath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, "AssetBundles", bundle.Name);
                            if (!File.Exists(bundlePath))
                            {
                                cutcount += 1;
                            }
                        }
                    }

                    float percent = cutcount / count;

                    if (percent > 0.5)
                    {
                        assetModuleProxy.ResetMoudle(mapf, map);
                        Debug.LogError("开始修复地图资源  " + mapResFolder);
                    }
                }

            }


            // Applies the same missing-file test to every game type, with no exclusions.
            foreach (ResourceLoader.GameType gt in Enum.GetValues(typeof(ResourceLoader.GameType)))
            {
                string game = gt.ToString().ToLower();

                var status = assetModuleProxy.CheckModuleStatus4VersionManager(gamef, game);
                if (status == AssetModuleStatus.UnDownloaded)
                {
                    string gameResFolder = string.Format("assets/resnew/{0}/{1}", gamef, game);

                    float count = 0;
                    float cutcount = 0;
                    foreach (var bundle in lastPatchData.Bundles)
                    {
                        if (bundle.Name.Contains(gameResFolder))
                        {
                            count += 1;
                            var bundlePath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, "AssetBundles", bundle.Name);
                            if (!File.Exists(bundlePath))
                            {
                                cutcount += 1;
                            }
                        }
                    }

                    float percent = cutcount / count;

                    if (percent > 0.5)
                    {
                        assetModuleProxy.ResetMoudle(gamef, game);
                        Debug.LogError("开始修复计算资源  " + gamef);
                    }
                }


            }
            // for topics.
            {
                // Topics are checked for a single name, taken from MapType.Tropic01.
                string topic = ResourceLoader.MapType.Tropic01.ToString().ToLower();

                var status = assetModuleProxy.CheckModuleStatus4VersionManager(topicsf, topic);
                if (status == AssetModuleStatus.UnDownloaded)
                {
                    string topicResFolder = string.Format("assets/resnew/{0}/{1}", topicsf, topic);

                    float count = 0;
                    float cutcount = 0;
                    foreach (var bundle in lastPatchData.Bundles)
                    {
                        if (bundle.Name.Contains(topicResFolder))
                        {
                            count += 1;
                            var bundlePath = string.Format("{0}/{1}/{2}", Application.persistentDataPath, "AssetBundles", bundle.Name);
                            if (!File.Exists(bundlePath))
                            {
                                cutcount += 1;
                            }
                        }
                    }

                    float percent = cutcount / count;

                    if (percent > 0.5)
                    {
                        assetModuleProxy.ResetMoudle(topicsf, topic);
                        Debug.LogError("开始修复topic资源  " + topicsf);
                    }
                }

            }
        }

        /// <summary>
        /// Runs once the local version matches the server. Any map, game or topic module whose
        /// recorded version has no channel entry in the current DeployData is reset; modules with
        /// no recorded version are left alone.
        /// </summary>
        private void __ResetAssetModule()
        {
            string mapf = ResourceLoader.ModuleType.Maps.ToString().ToLower();
            string gamef = ResourceLoader.ModuleType.Games.ToString().ToLower();
            string topicsf = ResourceLoader.ModuleType.Topics.ToString().ToLower();

            AssetModuleProxy assetModuleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();

            foreach (ResourceLoader.MapType mt in Enum.GetValues(typeof(ResourceLoader.MapType)))
            {
                if (mt == ResourceLoader.MapType.Unknown || mt == ResourceLoader.MapType.Tropic01)
                    continue;

                string map = mt.ToString().ToLower();

                var currentVersion = assetModuleProxy.GetModuleVersion4VersionManager(mapf, map);

                if (currentVersion != null)
                {
                    var deployChannelData = m_deployData.GetCurChannelDataVersion(mapf, map, currentVersion);
                    if (deployChannelData == null)
                    {
                        assetModuleProxy.ResetMoudle(mapf, map);
                    }
                }

            }


            foreach (ResourceLoader.GameType gt in Enum.GetValues(typeof(ResourceLoader.GameType)))
            {
                string game = gt.ToString().ToLower();

                var currentVersion = assetModuleProxy.GetModuleVersion4VersionManager(gamef, game);

                if (currentVersion != null)
                {


                    var deployChannelData = m_deployData.GetCurChannelDataVersion(gamef, game, currentVersion);
                    if (deployChannelData == null)
                    {
                        assetModuleProxy.ResetMoudle(gamef, game);
                    }

                }

            }

            // for topics.
            {
                string topic = ResourceLoader.MapType.Tropic01.ToString().ToLower();

                var currentVersion = assetModuleProxy.GetModuleVersion4VersionManager(topicsf, topic);

                if (currentVersion != null)
                {
                    var deployChannelData = m_deployData.GetCurChannelDataVersion(topicsf, topic, currentVersion);
                    if (deployChannelData == null)
                    {
                        assetModuleProxy.ResetMoudle(topicsf, topic);
                    }
                }

            }
        }

        /// <summary>
        /// Reads persistentDataPath/maps_tropic01.dat, expected as '&lt;version&gt;:&lt;state&gt;'.
        /// Returns 2 only when the state is 2 and the version is at least the app's resource
        /// version; otherwise 0. Example: '1.4.0:2' with the app at 1.3.5 gives 2, and '1.3.0:2'
        /// gives 0. A missing file, an extra ':' or a state other than 2 gives 0.
        /// </summary>
        public int GetBaseDataState()
        {
            var status = 0;
            //检测数据是否存在
            var cachefilepatch = UnityEngine.Application.persistentDataPath + "/maps_tropic01.dat";
            if (!System.IO.File.Exists(cachefilepatch))
            {
                return 0;
            }
            using (var fs = new System.IO.FileStream(cachefilepatch, System.IO.FileMode.Open))
            {
                int len = (int)fs.Length;
                byte[] bytes = new byte[len];
                fs.Read(bytes, 0, len);
                string str = System.Text.Encoding.UTF8.GetString(bytes, 0, len);
                var arr = str.Split(':');
                if (arr.Length != 2)
                    return 0;
                // TryParse leaves status at 0 for a non-numeric state, which then returns 0.
                int.TryParse(arr[1], out status);
                if (status != 2)
                    return 0;
                var filever = arr[0];
                var ver = __LoadPersistantDataPathPatchData();
                // The app version comes from the persistent PatchData only when it exists and
                // ResourceManagerNew is set to load persistent assets; otherwise it comes from the
                // packaged PatchData field.
                if (ver == null || !ResourceLoader.ResourceManagerNew.persistantAssetPathIsNew)
                {
                    ver = m_localPatchDataInStreamingAsset;
                }
                var appver = ver.GetCurrentVersion();


                if (CompareVersionString(filever, appver) >= 0)
                {
                    status = 2;
                }
                else
                {
                    status = 0;
                }
            }
            return status;
        }

        /// <summary>
        /// Returns the version half of the same file, or '0.0.0' when the file is missing or ':'
        /// does not split it into exactly two parts.
        /// </summary>
        public string GetBaseDataVersion()
        {
            var version = "0.0.0";
            //检测数据是否存在
            var cachefilepatch = UnityEngine.Application.persistentDataPath + "/maps_tropic01.dat";
            if (!System.IO.File.Exists(cachefilepatch))
            {
                return version;
            }
            using (var fs = new System.IO.FileStream(cachefilepatch, System.IO.FileMode.Open))
            {
                int len = (int)fs.Length;
                byte[] bytes = new byte[len];
                fs.Read(bytes, 0, len);
                string str = System.Text.Encoding.UTF8.GetString(bytes, 0, len);
                var arr = str.Split(':');
                if (arr.Length != 2)
                    return "0.0.0";
                version = arr[0];
            }
            return version;
        }

        /// <summary>
        /// Compares two 'big.small.resource' strings numerically, field by field, returning the
        /// first non-zero CompareTo. Example: '1.10.0' against '1.9.5' ties on 1, then 10 beats 9,
        /// giving 1. An empty string, or a part count other than three, returns 0 as if equal; a
        /// non-numeric part makes int.Parse throw.
        /// </summary>
        public int CompareVersionString(string leftStr, string rightStr)
        {
            if (string.IsNullOrEmpty(leftStr) || string.IsNullOrEmpty(rightStr))
            {
                return 0;
            }
            var larr = leftStr.Split('.');
            var rarr = rightStr.Split('.');
            if (larr.Length != 3 || rarr.Length != 3)
            {
                return 0;
            }
            int lbigVer = int.Parse(larr[0]);
            int lsmallVer = int.Parse(larr[1]);
            int lresVer = int.Parse(larr[2]);

            int rbigVer = int.Parse(rarr[0]);
            int rsmallVer = int.Parse(rarr[1]);
            int rresVer = int.Parse(rarr[2]);
            int v = lbigVer.CompareTo(rbigVer);
            if (v == 0)
            {
                v = lsmallVer.CompareTo(rsmallVer);
                if (v == 0)
                {
                    return lresVer.CompareTo(rresVer);
                }
            }
            return v;
        }
    }
}
