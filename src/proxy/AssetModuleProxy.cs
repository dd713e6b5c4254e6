/*
 * Tracks which downloadable resource modules are installed and downloads and unpacks their
 * versions one after another. Each module is keyed "type_name" in m_dataDic, mapping to the
 * PatchData of its installed version, loaded and saved as JSON through the base class.
 * DownloadAssetModule stores the target and callbacks in fields, then __DownloadZip and
 * __UnZipDownloadFile call each other: fetch one version's file into Temp, copy or unzip it into
 * AssetBundles, record the version, fetch the next until the deploy data has none. The status
 * methods compare the recorded version with server deploy data and running download tasks.
 */
using Download;
using PatcherPackager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace proxy
{
    public class AssetModuleProxy : ProxyBase
    {
        public const string OnDownloadFinish = "OnDownloadFinish";

        private string LocalDataConfigFileName = "AssetModuleConfig.json";
        /// <summary>
        /// One manager serves every module download; Destory stops it, and each successful download
        /// stops it before unpacking.
        /// </summary>
        DownloadManager m_downloadMgr = new DownloadManager();

        /// <summary>
        /// A module has an entry only after its first version has been fully unpacked; the value is
        /// the version now on disk. Being public, it is part of the JSON that SaveData writes.
        /// </summary>
        public Dictionary<string, PatchData> m_dataDic = new Dictionary<string, PatchData>();

        public override void Init()
        {
            base.Init();
            // Starts with no unzip in progress; __UnZipDownloadFile sets this flag and clears it
            // when it fails or finishes.
            m_bUnZiping = false;

            // LoadData deserializes a whole AssetModuleProxy from the saved JSON and only its
            // dictionary is kept; with no file or an empty file the dictionary stays as
            // initialized.
            object objData = LoadData<AssetModuleProxy>(LocalDataConfigFileName);
            if (objData != null)
            {
                AssetModuleProxy data = (AssetModuleProxy)objData;
                m_dataDic = data.m_dataDic;
            }
        }

        public override void Destory()
        {
            m_downloadMgr.StopDownload();

            // Persists the versions recorded so far; a version whose unpacking had not finished is
            // not in the dictionary and is fetched again later.
            SaveData(LocalDataConfigFileName);

            base.Destory();
        }

        public DownloadManager GetDownloadManager()
        {
            return m_downloadMgr;
        }
        //通过获取资源模块Module
        public AssetModuleStatus GetAssetModuleStatus(string type, string name)
        {
            // For example, type "games" and name "racing01" give the key "games_racing01".
            string module = string.Format("{0}_{1}", type, name);
            PatchData patchData =null;
            if (m_dataDic.TryGetValue(module,out patchData))
            {
                // In console game mode a recorded module counts as finished without consulting the
                // server data.
                if (AppConst.ConsoleGameMode)
                {
                    return AssetModuleStatus.Finish;
                }
                DeployData serverDeployData = Core.TSingleton<Core.VersionManagerNew>.GetInstance().GetServerDeployDataConfig();
                // Server versions newer than the installed one; any entry means the module needs
                // an update.
                List<VersionDataItem> needToDownLoadList = serverDeployData.GetAllNeedToDownload( type ,name ,patchData.GetCurrentVersion());
           
                if (needToDownLoadList.Count <= 0) return AssetModuleStatus.Finish;
                return AssetModuleStatus.Update;
            }
            else if (IsDownLoad(type, name))
            {
                // Reached only for modules with no recorded version whose download URL has a
                // running task.
                return AssetModuleStatus.DownLoading;
            }
            return AssetModuleStatus.Undownload;
        }

        //在资源版本管理，获取模块中资源版本
        public string GetModuleVersion4VersionManager(string type, string name)
        {
            string module = string.Format("{0}_{1}", type, name);
            PatchData patchData = null;
            if (m_dataDic.TryGetValue(module, out patchData))
            {
                // Null from this method means the module was never installed.
                return patchData.GetCurrentVersion();
            }
            return null;
        }

        //在资源版本管理，获取模块资源状态
        public AssetModuleStatus CheckModuleStatus4VersionManager(string type, string name)
        {
            string module = string.Format("{0}_{1}", type, name);
            PatchData patchData = null;
            if (m_dataDic.TryGetValue(module, out patchData))
            {
                // Checks only that a version is recorded, without comparing it to the server as
                // GetAssetModuleStatus does.
                return AssetModuleStatus.Finish;
            }
            return AssetModuleStatus.Undownload;
        }

        //修复模块资源，当资源模块与全局版本文件出现资源不匹配时强制重新下载资源
        public void ResetMoudle(string type, string name)
        {
            string module = string.Format("{0}_{1}", type, name);
            Debug.LogError("修复模块资源下载->" + module);
            PatchData patchData = null;
            if (m_dataDic.TryGetValue(module, out patchData))
            {
                // Removing the record makes the module count as never installed, so the next
                // DownloadAssetModule starts from the channel's original version instead of the
                // next one.
                m_dataDic.Remove(module);
            }
        }
        public bool IsDownLoad(string type, string name)
        {
            //根据服务器判断当前该版本应该有多少文件
            DeployData serverDeployData = Core.TSingleton<Core.VersionManagerNew>.GetInstance().GetServerDeployDataConfig();
            // Without deploy data no URL can be built, so nothing counts as downloading.
            if (serverDeployData == null)
            {
                Debug.LogError("AssetModuleProxy.IsDownLoad.deployData == null");
                return false;
            }
            List<VersionDataItem> list = null;
            string module = string.Format("{0}_{1}", type, name);
            PatchData patchData = null;
            if (m_dataDic.TryGetValue(module, out patchData))
            {
                // Installed modules check only the versions still needed; others check every
                // version of the channel.
                list = serverDeployData.GetAllNeedToDownload(type, name, patchData.GetCurrentVersion());
            }
            else
            {
                list = serverDeployData.GetChannelDataVersions(type, name);
            }
                if (list == null)
            {
                return false;
            }
            for (int i = 0; i < list.Count; i++)
            {
                VersionDataItem vdItem = list[i];
                StringBuilder urlBuilder = new StringBuilder();
                // Example: deploy name "d", version "1.0.2", type "games", name "racing01" give
                // <resourceServerURL>AssetBundles/d/1.0.2/games/racing01/games_racing01.zip.
                urlBuilder.AppendFormat("{0}{1}/", AppConst.resourceServerURL, "AssetBundles");
                urlBuilder.AppendFormat("{0}/{1}/{2}/{3}/", serverDeployData.name, vdItem.CurrentVersion, type, name);
                urlBuilder.AppendFormat("{0}.zip", module.ToString().ToLower());
                string downloadUrl = urlBuilder.ToString();
                // True only when a task registered under exactly this URL is in the Running state;
                // tasks in any other state are ignored.
                if (m_downloadMgr.GetTask(downloadUrl) != null &&
                    m_downloadMgr.GetTask(downloadUrl).state == TaskState.Running)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Target module and callbacks of the chain in progress; the download and unzip lambdas
        /// read these fields when they fire, so changing them mid-chain affects the remaining
        /// steps.
        /// </summary>
        private string m_curDownloadType = null;
        private string m_curDownloadName = null;
        private Action<bool> m_downloadFinishCallback = null;
        private Action<int, long, long> m_downloadProcessCallback = null;
        public string CurDownloadType
        {
            get
            {
                return m_curDownloadType;
            }
            set
            {
                m_curDownloadType = value;
            }
        }
        public string CurDownloadName
        {
            get
            {
                return m_curDownloadName;
            }
            set
            {
                m_curDownloadName = value;
            }
        }
        
        /// <summary>
        /// Number of versions the current chain expects, used as the denominator of all progress
        /// figures; being a float keeps the divisions in the progress lambdas from truncating.
        /// </summary>
        private float m_curDownloadVersionCount = 0f;
        /// <summary>
        /// 1-based number of the version being fetched: DownloadAssetModule resets it to 0 and each
        /// __DownloadZip call increments it first.
        /// </summary>
        private int m_curDownloadIndex = 0;

        /// <summary>
        /// 下载出包模块zip
        /// </summary>
        public void DownloadAssetModule(string type, string name, Action<int, long, long> process, Action<bool> finish)
        {
            m_curDownloadType = type;
            m_curDownloadName = name;
            m_downloadFinishCallback = finish;
            m_downloadProcessCallback = process;
            m_curDownloadIndex = 0;

            string module = string.Format("{0}_{1}", m_curDownloadType, m_curDownloadName);
            PatchData patchData = null;
            Debug.LogError("m_curDownloadType = " + type);
            Debug.LogError("m_curDownloadName = " + name);
            Debug.LogError("module = " + module);
            DeployData serverDeployData = Core.TSingleton<Core.VersionManagerNew>.GetInstance().GetServerDeployDataConfig();
            if (m_dataDic.TryGetValue(module, out patchData))
            {
                Debug.LogError("enter1");
                // Counts only the versions after the installed one.
                m_curDownloadVersionCount = serverDeployData.GetAllNeedToDownload(type, name, patchData.GetCurrentVersion()).Count;
                // Racing01 and Racing02 share one progress total: choosing either adds the other's
                // pending versions to the count. The comparisons use lowercased enum names, so
                // type and name must be lowercase to match.
                if (type == ResourceLoader.ModuleType.Games.ToString().ToLower())
                {
                    if (name == ResourceLoader.GameType.Racing01.ToString().ToLower())
                    {
                        string n1 = ResourceLoader.GameType.Racing02.ToString().ToLower();
                        Debug.LogError("n1 = " + n1);
                        m_curDownloadVersionCount = m_curDownloadVersionCount + serverDeployData.GetAllNeedToDownload(type, n1, patchData.GetCurrentVersion()).Count;

                    }
                    if (name == ResourceLoader.GameType.Racing02.ToString().ToLower())
                    {
                        string n2 = ResourceLoader.GameType.Racing01.ToString().ToLower();
                        Debug.LogError("n2 = " + n2);
                        m_curDownloadVersionCount = m_curDownloadVersionCount + serverDeployData.GetAllNeedToDownload(type, n2, patchData.GetCurrentVersion()).Count;

                    }
                }
                Debug.LogError("end1");
            }
            else
            {
                Debug.LogError("enter2");
                // Never installed: count every version the channel has; a null list leaves the
                // count unchanged.
                List<VersionDataItem> list = serverDeployData.GetChannelDataVersions(type, name);
                if (list != null)
                {
                    m_curDownloadVersionCount = list.Count;
                }
                if (type == ResourceLoader.ModuleType.Games.ToString().ToLower())
                {
                    if (name == ResourceLoader.GameType.Racing01.ToString().ToLower())
                    {
                        string n1 = ResourceLoader.GameType.Racing02.ToString().ToLower();
                        m_curDownloadVersionCount = m_curDownloadVersionCount + serverDeployData.GetChannelDataVersions(type, n1).Count;
                    }
                    if (name == ResourceLoader.GameType.Racing02.ToString().ToLower())
                    {
                        string n2 = ResourceLoader.GameType.Racing01.ToString().ToLower();
                        m_curDownloadVersionCount = m_curDownloadVersionCount + serverDeployData.GetChannelDataVersions(type, n2).Count;
                    }
                }
                Debug.LogError("end2");
            }

            Debug.LogError("end3");

            // Starts the first step; every later step runs from the download and unzip callbacks.
            __DownloadZip(serverDeployData);
            Debug.LogError("end4");
        }
        
        private void __DownloadZip(DeployData deployData)
        {
            // Incremented before the version is known, so when the chain ends the index is one
            // past the last version fetched.
            m_curDownloadIndex++;
            VersionDataItem dataInfo = null;
            PatchData patchData = null;
            string module = string.Format("{0}_{1}", m_curDownloadType, m_curDownloadName);
            // With a recorded version this step fetches the one that follows it, otherwise the
            // channel's original version; since each unpacked version is recorded before coming
            // back here, every pass moves one version forward.
            if(m_dataDic.TryGetValue(module,out patchData))
            {
                dataInfo = deployData.GetNextChannelDataVersion(m_curDownloadType, m_curDownloadName , patchData.GetCurrentVersion());
            }
            else
            {
                dataInfo = deployData.GetOriginalChannelDataVersion(m_curDownloadType, m_curDownloadName);
            }

            
            // No further version ends the chain as a success, which is also the result for a
            // module that is already up to date.
            if (null == dataInfo)
            {
                if (m_downloadFinishCallback != null)
                    m_downloadFinishCallback(true);
                return;
            }
            VersionDataItem fileData = dataInfo;
            ChannelDataFile data = fileData.CurrentFileData;

            List<DownloadTask> downloadTasks = new List<DownloadTask>();
            // A version without file data ends the chain as a success as well.
            if (data == null)
            {
                if (m_downloadFinishCallback != null)
                    m_downloadFinishCallback(true);
                return;
            }
            StringBuilder urlBuilder = new StringBuilder();
            urlBuilder.AppendFormat("{0}{1}/", AppConst.resourceServerURL, "AssetBundles");
            urlBuilder.AppendFormat("{0}/{1}/{2}/{3}/", deployData.name, dataInfo.CurrentVersion, m_curDownloadType, m_curDownloadName);
            // Non-zip files sit in a subfolder: the lowercased FilePath after its first "assets/"
            // is appended, e.g. "Assets/Res/UI" becomes "res/ui/". A name without a dot, or with
            // its only dot first, is handled like a zip.
            int idx = data.FileName.LastIndexOf('.');
            if (idx > 0)
            {
                string ext = data.FileName.Substring(idx + 1);
                if (ext.ToLower() != "zip")
                {
                    string path = data.FilePath.ToLower();
                    string mark = "assets/";
                    int start = path.IndexOf(mark);
                    if (start >= 0)
                    {
                        path = path.Substring(start + mark.Length);
                    }
                    urlBuilder.AppendFormat("{0}/", path);
                }
            }

            urlBuilder.Append(data.FileName);
            string url = urlBuilder.ToString();
            Debug.Log("开始下载版本文件:" + data.CurrentZipFileSize);
            DownloadTask downloader = new DownloadTask();
            downloader.Url = url;
            // A missing hash is only logged; the task still starts with it.
            if(data.CurrentZipHash == null || data.CurrentZipHash.Equals(string.Empty))
            {
                Debug.LogError("版本Hash不存在+"+ url);
            }
            downloader.SHA1 = data.CurrentZipHash;
            downloader.fileSize = data.CurrentZipFileSize;
            // Temp is emptied before each version, so only this version's file is there when
            // unpacking.
            string tempDir = string.Format("{0}/Temp/", Application.persistentDataPath);
            if (Directory.Exists(tempDir))
            {
                Common.Utils.DeleteDirectory(tempDir);
            }
            downloader.FileName = string.Format("{0}{1}", tempDir, data.FileName);
            downloadTasks.Add(downloader);

            // Maps one file's progress (0 to 100) onto the whole chain: earlier versions count in
            // full and this download fills 80% of its own share. With 4 versions and index 2,
            // progress 50 gives 50 / 4 * 0.8 + 1 / 4 * 100 = 10 + 25 = 35, and progress 100 gives
            // 45.
            Action<int, long, long> process = (progress, speed, remain) =>
            {
                float versionDownloadNum = m_curDownloadIndex - 1;
                float itemPercent = versionDownloadNum / m_curDownloadVersionCount;
                float percent = (progress / m_curDownloadVersionCount) * 0.8f + itemPercent * 100f;

                UnityEngine.Debug.LogError("download-->" + percent);
                if (m_downloadProcessCallback != null)
                    m_downloadProcessCallback((int)percent, speed, remain);
            };
            Action success = () =>
            {
                Debug.Log("下载完成" + Time.frameCount);
                m_downloadMgr.StopDownload();

                List<DownloadTask> notZipList = new List<DownloadTask>();
                foreach(DownloadTask downloader1 in downloadTasks)
                {
                    int idx1 = downloader1.FileName.LastIndexOf('.');
                    if (idx1 > 0)
                    {
                        string ext1 = downloader1.FileName.Substring(idx1 + 1);
                        if (ext1.ToLower() != "zip")
                        {
                            StringBuilder builder = new StringBuilder();
                            builder.AppendFormat("{0}/{1}/", Application.persistentDataPath, "AssetBundles");
                            builder.AppendFormat("{0}/", downloader1.RelativePath.ToLower());
                            idx1 = downloader1.FileName.LastIndexOf('/');
                            if(idx1 >= 0)
                            {
                                builder.Append(downloader1.FileName.Substring(idx1 + 1).ToLower());
                            }
                            string targetPath = builder.ToString();
                            Debug.LogError("拷贝--》" + targetPath);
                            File.Copy(downloader1.FileName, targetPath, true);
                            notZipList.Add(downloader1);
                        }
                    }
                }

                if(notZipList.Count > 0)
                {
                    for(int i =0; i < notZipList.Count; ++i)
                    {
                        downloadTasks.Remove(notZipList[i]);
                    }
                }

                notZipList.Clear();
                // If every task was a non-zip file, the list is now empty and the unzip step only
                // records the version.
                __UnZipDownloadFile(downloadTasks, dataInfo);
            };
            // A failed download ends the chain with false; the version is not recorded, so a later
            // call resumes at it.
            Action fail = () =>
            {
                if (m_downloadFinishCallback != null)
                    m_downloadFinishCallback(false);
            };

            Debug.Log("start download:" + Time.frameCount);
            m_downloadMgr.StartDownload(downloadTasks, process, success, fail);
        }
        bool m_bUnZiping = false;
        public bool BUnZiping
        {
            get { return m_bUnZiping; }
            set { m_bUnZiping = value; }
        }
        ZipController m_zipCtrl = null;
        private void __UnZipDownloadFile(List<DownloadTask> downloadTasks, VersionDataItem downloadVersion)
        {
            // Stays set through the whole unzip step and is cleared only on failure or after every
            // task is unpacked.
            m_bUnZiping = true;
            Debug.Log("__UnZipDownloadFile" + Time.frameCount);
            // Fills the last 20% of this version's share. With 4 versions and index 2: basePre
            // 0.5, itemPre 0.25, so percent runs from 50 - 5 = 45 at v1 = 0 to 50 at v1 = v2,
            // continuing where the download progress stopped at 45.
            Action<float, float> process = (v1, v2) =>
            {
                float basePre = m_curDownloadIndex / m_curDownloadVersionCount;
                float itemPre = 1.0f / m_curDownloadVersionCount;
                float percent = 100.0f * (basePre) - itemPre * 20 + v1 / v2 * 20 * itemPre;
                if (m_downloadProcessCallback != null)
                    m_downloadProcessCallback((int)percent, 0, 0);
            };

            Action<bool, string> finish = (v1, v2) =>
            {
                Debug.Log("解压版本完成-->" + v2);
                // The controller is released after each archive and created again for the next
                // one.
                if (m_zipCtrl != null)
                {
                    m_zipCtrl.Release();
                    m_zipCtrl = null;
                }
                if (!v1)
                {
                    m_bUnZiping = false;
                    if (m_downloadFinishCallback != null)
                        m_downloadFinishCallback(false);
                    return;
                }
                // Archives are unpacked one at a time: the first is removed after it succeeds and
                // the method recurses while any remain.
                if (downloadTasks.Count > 0)
                    downloadTasks.RemoveAt(0);
                if (downloadTasks.Count > 0)
                {
                    __UnZipDownloadFile(downloadTasks, downloadVersion);
                }
                else
                {
                    m_bUnZiping = false;
                    // Every file of this version is in place: clean Temp, then record the version
                    // so the next __DownloadZip asks for the one after it.
                    StringBuilder builder = new StringBuilder();
                    builder.AppendFormat("{0}/Temp/", Application.persistentDataPath);
                    string tempDir = builder.ToString();
                    if (Directory.Exists(tempDir))
                    {
                        Common.Utils.DeleteDirectory(tempDir);
                    }
                    string module = string.Format("{0}_{1}", m_curDownloadType, m_curDownloadName);
                    PatchData patchData = null;
                    if(!m_dataDic.TryGetValue(module,out patchData))
                    {
                        patchData = new PatchData();
                        m_dataDic.Add(module, patchData);
                    }
                    // CurrentVersion is split on dots, e.g. "1.2.3" gives big 1, small 2, resource
                    // 3; SaveData persists it before the next download starts.
                    string[] nums = downloadVersion.CurrentVersion.Split('.');
                    patchData.BigVersion = int.Parse(nums[0]);
                    patchData.SmallVersion = int.Parse(nums[1]);
                    patchData.ResourceVersion = int.Parse(nums[2]);
                    SaveData(LocalDataConfigFileName);
                    DeployData serverDeployData = Core.TSingleton<Core.VersionManagerNew>.GetInstance().GetServerDeployDataConfig();
                    // Loops back for the next version; the chain ends there when none is left.
                    __DownloadZip(serverDeployData);
                }
            };
            // Nothing to unpack, e.g. every file was copied as a non-zip: go straight to the
            // success path.
            if (downloadTasks.Count == 0)
            {
                finish(true, string.Empty);
                return;
            }
            // The archive path is the task's file name with its last extension replaced by .zip,
            // e.g. Temp/x.unity3d becomes Temp/x.zip; a name without an extension just gets .zip
            // appended.
            string zipPath = downloadTasks[0].FileName;
            int idx = zipPath.LastIndexOf('.');
            if (idx > 0)
            {
                zipPath = zipPath.Substring(0, idx);
            }
            zipPath = string.Format("{0}.zip", zipPath);


            StringBuilder dstBuilder = new StringBuilder();
            dstBuilder.AppendFormat("{0}/{1}", Application.persistentDataPath, "AssetBundles");
            if (m_zipCtrl == null)
            {
                m_zipCtrl = new ZipController();
            }
            // Unpacks into persistentDataPath/AssetBundles; the finish callback continues the
            // chain.
            m_zipCtrl.Decompress(zipPath, dstBuilder.ToString(), process, finish);
        }
        /// <summary>
        /// Builds &lt;resourceServerURL&gt;AssetBundles/&lt;deploy
        /// name&gt;/&lt;version&gt;/&lt;module lowercased&gt;.xml and hands the loaded file list to
        /// callback.
        /// </summary>
        private void __DownloadChannelFileList(
            ResourceLoader.AssetModule assetModule,
            PatcherPackager.DeployData deployData,
            PatcherPackager.VersionDataItem curVersion,
            Action<ChannelDataFileList> callback)
        {
            StringBuilder urlBuilder = new StringBuilder();
            urlBuilder.AppendFormat("{0}{1}/", AppConst.resourceServerURL, "AssetBundles");
            urlBuilder.AppendFormat("{0}/", deployData.name);
            urlBuilder.AppendFormat("{0}/", curVersion.CurrentVersion);
            urlBuilder.AppendFormat("{0}.xml", assetModule.ToString().ToLower());
            ChannelDataFileList.DownloadFromUrl(urlBuilder.ToString(), callback);
        }

        /// <summary>
        /// Also takes effect for a chain already running, because the progress lambdas read this
        /// field each time they report.
        /// </summary>
        public void SetDownloadProcessCallback(Action<int,long,long> process)
        {
            m_downloadProcessCallback = process;
        }
        public void SetDownloadFinishCallback(Action<bool> finish)
        {
            m_downloadFinishCallback = finish;
        }
    }
}
