/*
 * Downloads and unpacks a base-data zip for every patch history version newer than the saved one,
 * one version at a time, with a progress bar and a retry/quit dialog. Start checks the network and
 * the patch data, queues the newer versions, takes the first and starts one of two download
 * coroutines depending on the channel. Each coroutine saves the zip under persistentDataPath,
 * records state "1" and calls __UnZipDownloadFile. When extraction finishes, the zip is deleted
 * and either the next queued version starts or state "2" is recorded and Main is told the download
 * succeeded. TV key events drive the same dialog buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

namespace UI
{
    public class DownloadBaseData : MonoBehaviour
    {
        UnityWebRequest m_webRequest;
        private Image m_imagePro;
        private Text m_textPro;
        private GameObject m_goDialog;
        private Text m_txtDlgContent;
        private Button m_btnRetry;
        private Button m_btnQuit;
        private int m_iSelectUIidx = 0;
        /// <summary>
        /// 1 means the checks in Start failed, so Retry reruns them; 2 means a download or unzip
        /// failed, so Retry downloads the current version again; 0 otherwise.
        /// </summary>
        private int m_iState = 0;
        List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        private bool m_bDownloading = false;
        /// <summary>
        /// Versions still to fetch; the one being downloaded has already been removed and is held
        /// in m_curDownloadVersion.
        /// </summary>
        Queue<string> m_downloadQueue = new Queue<string>();
        private string m_curDownloadVersion = string.Empty;
        private ZipController m_zipCtrl = null;
        private bool m_bUnZiping = false;
        /// <summary>
        /// Set when writing the file in DownLoadData throws, so _StartDownload uses DownLoadDataNew
        /// even on the Huawei TV channel. DownLoadDataNew clears it on a failed request.
        /// </summary>
        private bool m_bSwitch = false;
        private PatcherPackager.PatchData m_patchData = null;
        /// <summary>
        /// Zero-based position of the current version among m_needDldNum; the UI shows it as
        /// m_curDldIdx+1.
        /// </summary>
        private int m_curDldIdx = 0;
        private int m_needDldNum = 0;

        void Awake()
        {
            m_imagePro = transform.Find("Progress").GetComponent<Image>();
            m_textPro = transform.Find("Text").GetComponent<Text>();

            m_goDialog = transform.Find("ImageDialog").gameObject;
            m_txtDlgContent = transform.Find("ImageDialog/Root/Content/ContentText").GetComponent<Text>();
            m_btnRetry = transform.Find("ImageDialog/Root/Buttons/RetryButton").GetComponent<Button>();
            m_btnQuit = transform.Find("ImageDialog/Root/Buttons/QuitButton").GetComponent<Button>();
            m_tvButtonSelectList.Add(transform.Find("ImageDialog/Root/Buttons/RetryButton/Select").gameObject);
            m_tvButtonSelectList.Add(transform.Find("ImageDialog/Root/Buttons/QuitButton/Select").gameObject);

            m_iSelectUIidx = 0;
        }

        void Start()
        {
            Core.EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            _SetUIButtonSelect(0);
            m_imagePro.fillAmount = 0;
            m_textPro.text = "0%";
            m_textPro.fontSize = 36;
            // With no network, show the dialog in state 1 and stop before reading any patch data.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                m_iState = 1;
                m_txtDlgContent.text = "网络不可用，请开启后重试";
                m_goDialog.SetActive(true);
                return;
            }

            m_patchData = Core.TSingleton<Core.VersionManagerNew>.GetInstance().GetLatestPatchData();
            if( (m_patchData == null) || (m_patchData.HistoryVersions.Count <= 0) )
            {
                m_iState = 1;
                m_txtDlgContent.text = "版本过低，请下载新版安装包";
                m_goDialog.SetActive(true);
                return;
            }

            string saveVer = Core.TSingleton<Core.VersionManagerNew>.GetInstance().GetBaseDataVersion();
            string histVer = string.Empty;
            // Every history version that CompareVersionString ranks above the saved one is queued,
            // in list order. histVer ends as the last entry in the list.
            for (int i = 0; i < m_patchData.HistoryVersions.Count; i++)
            {
                histVer = m_patchData.HistoryVersions[i];
                if (Core.TSingleton<Core.VersionManagerNew>.GetInstance().CompareVersionString(m_patchData.HistoryVersions[i], saveVer) > 0)
                {
                    m_downloadQueue.Enqueue(m_patchData.HistoryVersions[i]);
                }
            }
            Debug.LogWarning("****** SaveVersion = " + saveVer + " Hi HistVersion = " + histVer);
            
            // Nothing newer to fetch: record the last history version as complete ("2") and report
            // success right away.
            if (m_downloadQueue.Count <= 0)
            {
                Debug.LogWarning("******  downloadQueue count = 0");
                m_curDownloadVersion = histVer;
                SaveBaseDataState("2");
                Core.TSingletonM<Main>.GetInstance().DownloadBaseDataCallback(true);
                return;
            }

            m_needDldNum = m_downloadQueue.Count;
            m_curDldIdx = 0;
            m_curDownloadVersion = m_downloadQueue.Dequeue();
            // The Huawei TV channel buffers the download in memory, and other channels stream it
            // straight to disk.
            if (ChannelConst.channelType == ChannelDefine.TV_HUAWEI)
            {
                StartCoroutine("DownLoadData");
            }
            else
            {
                StartCoroutine("DownLoadDataNew");
            }
            
        }

        void OnDestroy()
        {
            Core.EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Keys 23 and 66 press the selected dialog button only while the dialog is visible. Keys
        /// 21 and 22 move the selection even when it is hidden.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (keyCode == 23 || keyCode == 66)
            {
                if (m_goDialog.activeSelf)
                {
                    if (m_iSelectUIidx == 0)
                    {

                        OnClickBtnRetry();
                    }
                    else
                    {
                        OnClickBtnQuit();
                    }
                }
            }
            else if (keyCode == 21)
            {//left
                m_iSelectUIidx = 0;
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 22)
            {//right
                m_iSelectUIidx = 1;
                _SetUIButtonSelect(m_iSelectUIidx);
            }
        }

        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// In state 1 Retry does nothing while still offline. Once patch data is missing, it hides
        /// the dialog, removes the key listener and reruns Start, which adds the listener again so
        /// it is registered only once. All other cases download the current version again.
        /// </summary>
        private void OnClickBtnRetry()
        {
            if (m_iState == 1)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    return;
                }
                if ((m_patchData == null) || (m_patchData.HistoryVersions.Count <= 0))
                {
                    m_goDialog.SetActive(false);
                    Core.EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
                    Start();
                    return;
                }
            }
            _StartDownload();
        }

        /// <summary>
        /// Restarts the current version without dequeuing, so a failed version is fetched again and
        /// not skipped.
        /// </summary>
        private void _StartDownload()
        {
            m_imagePro.fillAmount = 0;
            m_textPro.text = "0%";
            m_goDialog.SetActive(false);
            if (ChannelConst.channelType == ChannelDefine.TV_HUAWEI && !m_bSwitch)
            {
                StartCoroutine("DownLoadData");
            }
            else
            {
                StartCoroutine("DownLoadDataNew");
            }
        }

        private void OnClickBtnQuit()
        {
            Application.Quit();
        }

        /// <summary>
        /// UI refresh happens every 10th frame. For example, the 2nd of 3 versions at progress
        /// 0.456 shows "(2/3)" and "46/100".
        /// </summary>
        void Update()
        {
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            if (m_bDownloading)
            {
                m_imagePro.fillAmount = GetProgress();
                m_textPro.text = string.Format("下载资源({0}/{1})......<color=green>{2:00}/100</color>", m_curDldIdx+1, m_needDldNum, m_imagePro.fillAmount*100);
            }
        }

        /// <summary>
        /// 获取当前的下载进度
        /// </summary>
        /// <returns></returns>
        private float GetProgress()
        {
            // Reports 0 before any request has been created.
            if (m_webRequest == null)
            {
                return 0;
            }
            return m_webRequest.downloadProgress;
        }

        //获取下载了多少大小，准确转换的话 可以除于1024 kb
        public ulong GetCurrentLength()
        {
            if (m_webRequest == null)
            {
                return 0;
            }
            return m_webRequest.downloadedBytes;
        }

        /// <summary>
        /// Builds the URL resourceServerURL + "AssetBundles/" +
        /// Build/version/maps/tropic01/maps_tropic01.zip, holds the whole body in memory, and
        /// writes it to disk only after the request ends.
        /// </summary>
        IEnumerator DownLoadData()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0}{1}/", AppConst.resourceServerURL, "AssetBundles");
            sb.AppendFormat("{0}/{1}/maps/tropic01/maps_tropic01.zip", m_patchData.Build, m_curDownloadVersion);
            string strUrl = sb.ToString();
            m_webRequest = UnityWebRequest.Get(strUrl);
            m_webRequest.timeout = 1200;
            m_bDownloading = true;
            Debug.LogWarning("****** 下载Url --> " + strUrl);
            yield return m_webRequest.SendWebRequest();//开始下载
            // A network or HTTP error shows the failure dialog in state 2, and Retry then
            // downloads the same version again.
            if (m_webRequest.isNetworkError || m_webRequest.isHttpError)
            {
                Debug.LogError("****** download error......" + GetCurrentLength());
                m_bDownloading = false;
                m_iState = 2;
                m_txtDlgContent.text = "下载资源失败";
                m_goDialog.SetActive(true);
                yield return null;
            }
            else
            {                //如果下载完成
                if (m_webRequest.isDone)
                {
                    m_bDownloading = false;
                    string persistentDataPath = Application.persistentDataPath + "/";
                    if (!Directory.Exists(persistentDataPath))
                    {
                        Directory.CreateDirectory(persistentDataPath);
                    }
                    string path = persistentDataPath + "maps_tropic01.zip";
                    // Any earlier zip is deleted so the new one is not mixed with stale content.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    FileInfo fi = new FileInfo(path);
                    FileStream fs = fi.Create();
                    try
                    {
                        fs.Write(m_webRequest.downloadHandler.data, 0, m_webRequest.downloadHandler.data.Length); //二进制保存
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError(ex.ToString());
                        m_bSwitch = true;
                    }
                    // The stream is closed whether or not the write threw; a throw is recorded in
                    // m_bSwitch and reported just below.
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                    if (m_bSwitch)
                    {
                        m_bDownloading = false;
                        m_iState = 2;
                        m_txtDlgContent.text = "下载资源失败";
                        m_goDialog.SetActive(true);
                        yield return null;
                    }
                    else
                    {
                        m_iState = 0;
                        // Writing "1" marks the version as downloaded but not yet unpacked.
                        SaveBaseDataState("1");
                        Debug.LogWarning("****** 下载完 --> " + m_curDownloadVersion);
                        __UnZipDownloadFile();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same URL as DownLoadData, but DownloadHandlerFile writes the body directly to
        /// the zip path, so the old file is removed before the request starts.
        /// </summary>
        IEnumerator DownLoadDataNew()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0}{1}/", AppConst.resourceServerURL, "AssetBundles");
            sb.AppendFormat("{0}/{1}/maps/tropic01/maps_tropic01.zip", m_patchData.Build, m_curDownloadVersion);
            string strUrl = sb.ToString();
            string persistentDataPath = Application.persistentDataPath + "/";
            string path = persistentDataPath + "maps_tropic01.zip";
            if (!Directory.Exists(persistentDataPath))
            {
                Directory.CreateDirectory(persistentDataPath);
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (m_webRequest = UnityWebRequest.Get(strUrl))
            {
                m_webRequest.downloadHandler = new DownloadHandlerFile(path);
                m_webRequest.timeout = 1200;
                m_bDownloading = true;
                Debug.LogWarning("****** 下载Url --> " + strUrl);
                yield return m_webRequest.SendWebRequest();//开始下载
                while (!m_webRequest.isDone)
                {
                    yield return null;
                }
                // On failure, m_bSwitch is cleared, so a later retry on the Huawei TV channel goes
                // back to DownLoadData.
                if (m_webRequest.isNetworkError || m_webRequest.isHttpError)
                {
                    Debug.LogError("****** download error......" + GetCurrentLength());
                    m_bDownloading = false;
                    m_iState = 2;
                    m_txtDlgContent.text = "下载资源失败";
                    m_goDialog.SetActive(true);
                    m_bSwitch = false;
                }
                else
                {
                    m_bDownloading = false;
                    m_iState = 0;
                    SaveBaseDataState("1");
                    Debug.LogWarning("****** 下载完 --> " + m_curDownloadVersion);
                    __UnZipDownloadFile();
                }
                m_webRequest.Dispose();
            }
        }

        /// <summary>
        /// Extracts the zip into persistentDataPath/AssetBundles. The progress delegate maps v1/v2
        /// onto the bar; for example, 30 of 120 gives 0.25 and shows "25/100".
        /// </summary>
        private void __UnZipDownloadFile()
        {
            m_bUnZiping = true;
            string srcPath = Application.persistentDataPath + "/maps_tropic01.zip";
            Debug.Log("__UnZipDownloadFile" + Time.frameCount);
            Action<float, float> progress = delegate (float v1, float v2)
            {
                if (m_bUnZiping)
                {
                    m_imagePro.fillAmount = v1 / v2;
                    m_textPro.text = string.Format("解压资源({0}/{1})......<color=green>{2:00}/100</color>", m_curDldIdx+1, m_needDldNum, m_imagePro.fillAmount*100);
                }
            };
            // The zip is deleted whatever the result. On failure the dialog appears in state 2 and
            // the index is not advanced, so Retry downloads this version again. On success the
            // next queued version starts, or state "2" is saved and Main is notified once the
            // queue is empty.
            Action<bool, string> callback = delegate (bool v1, string v2)
            {
                Debug.LogWarning("****** 解压完 --> " + m_curDownloadVersion);
                m_zipCtrl.Release();
                m_zipCtrl = null;
                m_bUnZiping = false;
                if (File.Exists(srcPath))
                {
                    File.Delete(srcPath);
                }
                if (!v1)
                {
                    m_iState = 2;
                    m_txtDlgContent.text = "下载资源失败";
                    m_goDialog.SetActive(true);
                    return;
                }
                if (m_downloadQueue.Count > 0)
                {
                    m_curDownloadVersion = m_downloadQueue.Dequeue();
                    m_curDldIdx++;
                    _StartDownload();
                }
                else
                {
                    SaveBaseDataState("2");
                    Core.TSingletonM<Main>.GetInstance().DownloadBaseDataCallback(true);
                }
            };
            string dstPath = String.Format("{0}/{1}", Application.persistentDataPath, "AssetBundles");
            // A new controller is created only when none is held; the completion callback releases
            // it and sets it to null.
            if (m_zipCtrl == null)
            {
                m_zipCtrl = new ZipController();
            }
            m_zipCtrl.Decompress(srcPath, dstPath, progress, callback);
        }

        //保存
        private void SaveBaseDataState(string state)
        {
            // Stores "version:state" for the current version, where "1" means downloaded and "2"
            // means all done.
            string savePath = Application.persistentDataPath + "/maps_tropic01.dat";
            FileStream fs = null;
            if (!File.Exists(savePath))
            {
                fs = File.Create(savePath);
            }
            else
            {
                fs = File.OpenWrite(savePath);
                // SetLength(0) truncates an existing file, so a shorter new record leaves no bytes
                // from the old one behind.
                fs.SetLength(0);
            }
            string outputText = m_curDownloadVersion + ":" + state;
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(outputText);
            fs.Write(bytes, 0, bytes.Length);
            fs.Flush();
            fs.Close();
            fs.Dispose();
        }
    }
}
