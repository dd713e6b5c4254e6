/*
 * Drives the update and loading screen: it listens for dispatcher events about download progress,
 * unzip progress, update errors, reboot and reinstall requests, and answers each by filling the
 * progress bar and status text or by showing one of several modal frames. The reinstall path
 * derives its URLs and local file names from AppConst.DownLoadApkUrl, checks a locally stored APK
 * against the apkinfo.json fetched from the server, and then offers to install it or to download
 * it again through DownloadManager. Every two-button frame rebuilds m_tvButtonSelectList and
 * resets m_iSelectUIidx when it opens, so TV remote keys in TvInputKeyUp act on whichever frame is
 * current. Listeners registered in AddNotify are removed in RemoveNotify, which Destroy calls. The
 * Chinese or English text is chosen from LocalizationConfig each time a message is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common;
using Core;
using Download;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using UI;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// 游戏加载界面
/// </summary>
namespace UI
{
    /// <summary>
    /// Loading-layer panel built from the prefab named in the constructor; Init must run before any
    /// handler, because every handler uses the references that Init looks up.
    /// </summary>
    public class UpdatePanel : UIBase
    {
        /// <summary>
        /// Shared status line: download and unzip progress both write to it, and __ShowMessage
        /// clears it.
        /// </summary>
        private LocalizedText m_percentText;
        private GameObject m_progressObj;
        private Image m_progressImg;
        private Text m_versionText;
        private Button m_confirmBtn;
        private GameObject m_restartFrameObj;

        //重新安装
        private GameObject m_reinstallObj;
        private Button m_riCancle;
        private Button m_riConfirm;

        //重新下载
        private GameObject m_reDownloadObj;
        private Button m_rdConfirm;
        private Button m_rdCancle;

        //开始安装
        private GameObject m_startInstallObj;
        private Button m_installComfirmBtn;

        private Text m_cutDownText;
        private Text m_titleText;
        private Text m_contentText;

        /// <summary>
        /// Handle returned by TimerHeap.AddTimer for the restart countdown; it is deleted in
        /// Destroy and when the countdown passes zero.
        /// </summary>
        private uint cutDownTimer;
        /// <summary>
        /// Both placeholders receive floats formatted with "0.00"; the MB label is fixed text, so
        /// callers are expected to pass megabytes.
        /// </summary>
        private const string updateMsg = "正在下载更新({0}MB/{1}MB)";
        private const string unzipMsg = "正在解压资源，不消耗流量";

        private const string frameTitle = "更新完成";
        private const string frameContent = "需要重启才能正常运行！";

        private const string updateErrContent = "更新失败,请检查网络后重试";
        private const string confirmText = "确定";
        private const string cancleText = "退出";
        private const string retryText = "重试";

        private const string updateMsg_en = "Downloading the update({0}MB/{1}MB)";
        private const string unzipMsg_en = "Uncompressing the resources, no data consumed";
        private const string frameTitle_en = "Update completed";
        private const string frameContent_en = "Reboot to run it normally! ";
        private const string updateErrContent_en = "Update failed. Check your network connection and try again.";
        private const string confirmText_en = "Confirm";
        private const string cancleText_en = "Exit";
        private const string retryText_en = "Retry";

        /// <summary>
        /// Countdown seconds for the restart frame; it starts at 5, is decremented by the timer
        /// callback and is not reset anywhere in this class.
        /// </summary>
        private int time = 5;
        /// <summary>
        /// jsonUrl, apkUrl, apkFileName and apkVersionStr stay empty until InitUrl runs, which only
        /// __UpdateReinstall does.
        /// </summary>
        private string jsonUrl = String.Empty;
        private string apkUrl = string.Empty;
        private string apkFileName = string.Empty;
        /// <summary>
        /// Used both as the remote file name next to the APK and as the local cache file name under
        /// persistentDataPath.
        /// </summary>
        private string apkInfoFileName = "apkinfo.json";
        private string apkVersionStr = string.Empty;
        private string apkLocalPath = string.Empty;
        /// <summary>
        /// Gate for OnStartInstallApk; set either by the download finish callback or by a
        /// successful size and SHA1 check of an existing APK.
        /// </summary>
        private bool isDownloadApkSuc = false;
        private GameObject m_updateErrDialog;
        private Text m_updateErrContentText;
        private Button m_updateErrConfirmBtn;
        private Text m_updateErrCfbtnText;

        /// <summary>
        /// Index of the highlighted button in the open two-button frame: 0 is the cancel button and
        /// 1 is the confirm button, matching the order in which entries are added to
        /// m_tvButtonSelectList.
        /// </summary>
        private int m_iSelectUIidx;
        /// <summary>
        /// Holds the "Select" highlight objects of the frame currently open, cancel first and
        /// confirm second; it is cleared and refilled whenever a reinstall, redownload or
        /// download-error frame opens.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();

        //--------------------下载错误列表 和 本地化-----------------

        private GameObject m_downloadErrorFrameObj;
        private Text m_downloadErrorContentText;
        private Button m_downloadErrorRetryBtn;
        private Text m_downloadErrorRetryText;
        private Button m_downloadErrorCancleBtn;
        private Text m_downloadEroorCancleText;
        /// <summary>
        /// Most recent download error, kept so that a TV confirm can run its okAction; Hide sets it
        /// to null.
        /// </summary>
        private DownloadErrorMessage m_DldErrorMsg;
        /// <summary>
        /// The Chinese 404 message is just the status code; the English version spells it out.
        /// </summary>
        private const string downloadErrorConnectFail = "连接失败";
        private const string downloadErrorNotFound404 = "404";
        private const string downloadErrorDiskFull = "磁盘已满";
        private const string downloadErrorTimeOut = "下载超时";
        private const string downloadErrorSharingViolation = "路径共享冲突";
        private const string downloadErrorUnkownError = "未知错误";

        private const string downloadErrorConnectFail_en = "Connection failed,DNS resolution failed";
        private const string downloadErrorNotFound404_en = "Error 404 - not found";
        private const string downloadErrorDiskFull_en = "Drive is full";
        private const string downloadErrorTimeOut_en = "Connection timed out";
        private const string downloadErrorSharingViolation_en = " Sharing violation on path";
        private const string downloadErrorUnkownError_en = "Unknown error";

        //---------------------------------------------------------
        public UpdatePanel()
        {
            // HideNeedDestory is set, so hiding the panel destroys it and Destroy removes the
            // listeners and the timer.
            LayerType = UILayerType.Loading;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_updatepanel";
            AssetName = "UpdatePanel.prefab";
            HideNeedDestory = true;
        }

        /// <summary>
        /// Looks up every child by a fixed hierarchy path, so these strings must match the prefab;
        /// a missing path makes Transform.Find return null and the following GetComponent call
        /// throw.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);
            m_percentText = Transform.Find("msg").GetComponent<LocalizedText>();
            m_versionText = Transform.Find("VersionText").GetComponent<Text>();
            m_confirmBtn = Transform.Find("restart/confirmBtn").GetComponent<Button>();
            m_progressImg = Transform.Find("progressBg/Image").GetComponent<Image>();
            m_progressObj = Transform.Find("progressBg").gameObject;
            // The progress bar stays hidden until the first download percent event or a reinstall
            // confirm switches it on.
            m_progressObj.SetActive(false);

            m_restartFrameObj = Transform.Find("restart").gameObject;
            m_restartFrameObj.SetActive(false);

            m_reinstallObj = Transform.Find("reinstall").gameObject;
            m_riCancle = Transform.Find("reinstall/cancleBtn").GetComponent<Button>();
            m_riConfirm = Transform.Find("reinstall/confirmBtn").GetComponent<Button>();

            m_reDownloadObj = Transform.Find("redownloadApk").gameObject;
            m_rdCancle = Transform.Find("redownloadApk/cancleBtn").GetComponent<Button>();
            m_rdConfirm = Transform.Find("redownloadApk/confirmBtn").GetComponent<Button>();

            m_startInstallObj = Transform.Find("startInstall").gameObject;
            m_installComfirmBtn = Transform.Find("startInstall/confirmBtn").GetComponent<Button>();

            m_cutDownText = Transform.Find("restart/cutdownText").GetComponent<Text>();
            m_titleText = Transform.Find("restart/title").GetComponent<Text>();
            m_contentText = Transform.Find("restart/cotent").GetComponent<Text>();

            m_downloadErrorFrameObj = Transform.Find("downloadError").gameObject;
            // Children of the download-error frame are found relative to the frame itself rather
            // than to the panel root.
            m_downloadErrorContentText = m_downloadErrorFrameObj.transform.Find("cotent").GetComponent<Text>();

            m_downloadErrorRetryBtn = m_downloadErrorFrameObj.transform.Find("confirmBtn").GetComponent<Button>();
            m_downloadErrorRetryText = m_downloadErrorRetryBtn.transform.Find("Text").GetComponent<Text>();
            m_downloadErrorCancleBtn = m_downloadErrorFrameObj.transform.Find("cancleBtn").GetComponent<Button>();
            m_downloadEroorCancleText = m_downloadErrorCancleBtn.transform.Find("Text").GetComponent<Text>();

            m_updateErrDialog = Transform.Find("dialog").gameObject;
            m_updateErrContentText = Transform.Find("dialog/Root/Content/ContentText").GetComponent<Text>();
            m_updateErrConfirmBtn = Transform.Find("dialog/Root/Buttons/ConfirmBtn").GetComponent<Button>();
            m_updateErrCfbtnText = Transform.Find("dialog/Root/Buttons/ConfirmBtn/Text").GetComponent<Text>();


            // Listeners for the fixed frames are attached once here; the download-error buttons
            // instead get fresh listeners each time an error is shown.
            m_confirmBtn.onClick.AddListener(OnConfirmBtnClick);
            m_updateErrConfirmBtn.onClick.AddListener(OnUpdateErrConfirmBtnClick);
            m_riCancle.onClick.AddListener(OnReinstallCancleBtnClick);
            m_riConfirm.onClick.AddListener(OnReinstallConfirmBtnClick);
            m_rdCancle.onClick.AddListener(OnReDownloadCancleBtnClick);
            m_rdConfirm.onClick.AddListener(OnReDownloadConfirmBtnClick);

            m_installComfirmBtn.onClick.AddListener(OnStartInstallApk);

            // Only the update-error dialog is hidden here; the reinstall, redownload, install and
            // download-error frames keep whatever active state the prefab gives them.
            m_updateErrDialog.SetActive(false);
        }

        /// <summary>
        /// Splits the APK URL at its last slash: for "a/b/v1/game.apk", apkFileName is "game.apk",
        /// jsonUrl is "a/b/v1/apkinfo.json", and the split gives four parts, so index 2 yields
        /// apkVersionStr "v1". A URL with no slash would give index -1 and throw.
        /// </summary>
        private void InitUrl()
        {
            apkUrl = AppConst.DownLoadApkUrl;
            int finalIndex = apkUrl.LastIndexOf("/");
            apkFileName = apkUrl.Substring(finalIndex + 1);
            jsonUrl = apkUrl.Substring(0, finalIndex + 1) + apkInfoFileName;
            string[] strs = apkUrl.Split('/');
            int index = strs.Length - 2;
            apkVersionStr = strs[index];

            Debug.Log("apkUrl:" + apkUrl);
            Debug.Log("apkFileName:" + apkFileName);
            Debug.Log("jsonUrl:" + jsonUrl);

            Debug.Log("apkVersionStr:" + apkVersionStr);
        }

        /// <summary>
        /// The timer is deleted and the sound stopped before the listeners are removed and the base
        /// class tears the panel down.
        /// </summary>
        public override void Destroy()
        {
            TimerHeap.DelTimer(cutDownTimer);
            EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");
            RemoveNotify();
            base.Destroy();
        }

        /// <summary>
        /// Each registration here has a matching removal in RemoveNotify with the same event name
        /// and type arguments; an entry added without one would keep calling a destroyed panel.
        /// </summary>
        public override void AddNotify()
        {
            // An update error opens the update-failed dialog, whose only button quits the
            // application.
            EventDispatcher.AddEventListener<UpdateErrorEnum>("EventsType.UpdateLoadingError", __ShowErrorMessage);
            EventDispatcher.AddEventListener<int, int>("EventsType.UpdateLoadingMessage", __ShowMessage);
            EventDispatcher.AddEventListener<float, float>("EventsType.UpdateLoadingPercent", __ShowPercent);
            EventDispatcher.AddEventListener("EventsType.UpdateLoadingFinish", __UpdateFinish);
            EventDispatcher.AddEventListener("EventsType.UpdateLoadingDestoryEvent", __UpdateLoadingDestoryEvent);
            EventDispatcher.AddEventListener<float, float>("EventsType.UpdateUnzipPercent", __ShowUzipPercent);
            EventDispatcher.AddEventListener("EventsType.UpdateUnzipFinish", __UnzipFinish);
            EventDispatcher.AddEventListener<bool>("EventsType.UpdateReboot", __UpdateReboot);
            EventDispatcher.AddEventListener("EventsType.UpdateReinstall", __UpdateReinstall);
            EventDispatcher.AddEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);


            // Six download-error events, each passing a DownloadErrorMessage; all of them open the
            // same frame with a different message.
            EventDispatcher.AddEventListener<DownloadErrorMessage>("DownloadError_ConnectFailure",
                DownloadErrorConnectFailure);
            EventDispatcher.AddEventListener<DownloadErrorMessage>("DownloadError_NotFound404", DownloadErrorNotFound404);
            EventDispatcher.AddEventListener<DownloadErrorMessage>("DownloadError_DiskFull", DownloadErrorDiskFull);
            EventDispatcher.AddEventListener<DownloadErrorMessage>("DownloadError_TimeOut", DownloadErrorTimeOut);
            EventDispatcher.AddEventListener<DownloadErrorMessage>("DownloadError_SharingViolation",
                DownloadErrorSharingViolation);
            EventDispatcher.AddEventListener<DownloadErrorMessage>("DownloadError_UnkownError", DownloadErrorUnkownError);

            // Remote-control key events are handled by TvInputKeyUp, and only while this panel is
            // the top panel.
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<UpdateErrorEnum>("EventsType.UpdateLoadingError", __ShowErrorMessage);
            EventDispatcher.RemoveEventListener<int, int>("EventsType.UpdateLoadingMessage", __ShowMessage);
            EventDispatcher.RemoveEventListener<float, float>("EventsType.UpdateLoadingPercent", __ShowPercent);
            EventDispatcher.RemoveEventListener("EventsType.UpdateLoadingFinish", __UpdateFinish);
            EventDispatcher.RemoveEventListener("EventsType.UpdateLoadingDestoryEvent", __UpdateLoadingDestoryEvent);
            EventDispatcher.RemoveEventListener<float, float>("EventsType.UpdateUnzipPercent", __ShowUzipPercent);
            EventDispatcher.RemoveEventListener("EventsType.UpdateUnzipFinish", __UnzipFinish);
            EventDispatcher.RemoveEventListener<bool>("EventsType.UpdateReboot", __UpdateReboot);
            EventDispatcher.RemoveEventListener("EventsType.UpdateReinstall", __UpdateReinstall);
            EventDispatcher.RemoveEventListener<bool>(Main.OnApplicationPauseMsg, OnApplicationPause);

            EventDispatcher.RemoveEventListener<DownloadErrorMessage>("DownloadError_ConnectFailure",
                DownloadErrorConnectFailure);
            EventDispatcher.RemoveEventListener<DownloadErrorMessage>("DownloadError_NotFound404", DownloadErrorNotFound404);
            EventDispatcher.RemoveEventListener<DownloadErrorMessage>("DownloadError_DiskFull", DownloadErrorDiskFull);
            EventDispatcher.RemoveEventListener<DownloadErrorMessage>("DownloadError_TimeOut", DownloadErrorTimeOut);
            EventDispatcher.RemoveEventListener<DownloadErrorMessage>("DownloadError_SharingViolation",
                DownloadErrorSharingViolation);
            EventDispatcher.RemoveEventListener<DownloadErrorMessage>("DownloadError_UnkownError", DownloadErrorUnkownError);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Key codes follow Android KeyEvent values: 23 and 66 confirm, 4 is back, 21 is left and
        /// 22 is right. The confirm checks are not exclusive, so if several frames are active, each
        /// matching action runs in turn.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            //确保当前顶层面板是更新面板
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.UpdatePanel)
                return;


            if (keyCode == 23 || keyCode == 66) //ok and confirm
            {
                // The update-error dialog has only a quit action, so confirming on it quits.
                if (m_updateErrDialog.activeSelf)
                {
                    Application.Quit();
                }

                if (m_restartFrameObj.activeSelf)
                {
                    OnConfirmBtnClick();
                }

                if (m_startInstallObj.activeSelf)
                {
                    OnStartInstallApk();
                }

                // Two-button frames use the stored selection: index 0 runs the cancel action and
                // index 1 runs the confirm action of the first active frame in the order
                // reinstall, redownload, download error.
                if (m_reinstallObj.activeSelf || m_reDownloadObj.activeSelf || m_downloadErrorFrameObj.activeSelf)
                {
                    if (m_iSelectUIidx == 0)
                    {
                        if (m_reinstallObj.activeSelf)
                            OnReinstallCancleBtnClick();
                        else if (m_reDownloadObj.activeSelf)
                            OnReDownloadCancleBtnClick();
                        else
                        {
                            // Does the same as the cancel listener that the DownloadError handlers
                            // attach to the button.
                            m_downloadErrorFrameObj.SetActive(false);
                            m_downloadErrorCancleBtn.onClick.RemoveAllListeners();
                            Application.Quit();
                        }
                    }
                    else
                    {
                        if (m_reinstallObj.activeSelf)
                            OnReinstallConfirmBtnClick();
                        else if (m_reDownloadObj.activeSelf)
                            OnReDownloadConfirmBtnClick();
                        else if (m_downloadErrorFrameObj.activeSelf)
                        {
                            // Does the same as the retry listener, but reads okAction from
                            // m_DldErrorMsg because the listener's captured message is not
                            // reachable here; the null checks make it a no-op after Hide.
                            m_downloadErrorFrameObj.SetActive(false);
                            m_DldErrorMsg?.okAction?.Invoke();
                            m_downloadErrorRetryBtn.onClick.RemoveAllListeners();
                        }
                    }
                }
            }
            else if (keyCode == 4) //返回键
            {
                // Back quits from every modal frame, including the two-button frames, whatever
                // button is selected.
                if (m_updateErrDialog.activeSelf || m_restartFrameObj.activeSelf || m_startInstallObj.activeSelf)
                {
                    Application.Quit();
                }

                if (m_reinstallObj.activeSelf || m_reDownloadObj.activeSelf || m_downloadErrorFrameObj.activeSelf)
                {
                    Application.Quit();
                }
            }
            else if (keyCode == 21) //左键
            {
                // Left and right only move the highlight, and only while a two-button frame is
                // open; the action runs on confirm.
                if (m_reinstallObj.activeSelf || m_reDownloadObj.activeSelf || m_downloadErrorFrameObj.activeSelf)
                {
                    m_iSelectUIidx = 0;
                    _SetUIButtonSelect(0);
                }
            }
            else if (keyCode == 22) //右键
            {
                if (m_reinstallObj.activeSelf || m_reDownloadObj.activeSelf || m_downloadErrorFrameObj.activeSelf)
                {
                    m_iSelectUIidx = 1;
                    _SetUIButtonSelect(1);
                }
            }
        }

        /// <summary>
        /// Switches on only the highlight at idx and switches off the rest; an empty list does
        /// nothing, and an idx outside the list leaves every highlight off.
        /// </summary>
        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; ++i)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Sets the version label and the download-error button labels; here Chinese is used only
        /// for CN and English for any other language.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            m_versionText.text = AppConst.GetChannelAppVersion();
            bool isCn = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN;
            if (isCn)
            {
                m_downloadEroorCancleText.text = cancleText;
                m_downloadErrorRetryText.text = retryText;
            }
            else
            {
                m_downloadEroorCancleText.text = cancleText_en;
                m_downloadErrorRetryText.text = retryText_en;
            }

            string fsbAssetBundleName = "maps_tropic01_audio_loading";
            string fsbName = "loading";
        }

        /// <summary>
        /// Clearing m_DldErrorMsg makes a later TV confirm unable to run a stale retry action.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            m_DldErrorMsg = null;
            EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");
        }

        /// <summary>
        /// Every error type leads to the same dialog; the type appears only in the log.
        /// </summary>
        private void __ShowErrorMessage(UpdateErrorEnum errorType)
        {
            Debug.LogError("更新错误--》" + errorType.ToString());
            ShowOrHideUpdateErrPanel(true);
        }

        /// <summary>
        /// The percent argument is ignored. The four listed message ids open a DialogSystem error
        /// dialog whose "100001" action quits the application; other ids only clear the status
        /// text.
        /// </summary>
        private void __ShowMessage(int msgId, int percent)
        {
            m_percentText.text = string.Empty;
            if (msgId == 130003|| msgId ==130004||msgId ==130005||msgId ==130006)
            {
                 DialogAction ok = new DialogAction();
                Action okAction = () =>
                {
                    Application.Quit();
                };
                ok.Add("100001",okAction);
                TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10003,ok,null,null);
            }
        }

        /// <summary>
        /// The texts are set even when the dialog is hidden, so they are correct the next time it
        /// opens.
        /// </summary>
        private void ShowOrHideUpdateErrPanel(bool isShow)
        {
            m_updateErrDialog.SetActive(isShow);
            bool isCn = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN;
            m_updateErrContentText.text = isCn ? updateErrContent : updateErrContent_en;
            m_updateErrCfbtnText.text = isCn ? confirmText : confirmText_en;
        }

        /// <summary>
        /// Example: current 12.5 and total 50 give the text "12.50MB/50.00MB" and a fill of 0.25;
        /// the clamp keeps the fill between 0 and 1 if current ever exceeds total.
        /// </summary>
        private void __ShowPercent(float current, float total)
        {
            m_progressObj.SetActive(true);
            string msgStr = updateMsg;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                msgStr = updateMsg_en;
            }

            m_percentText.text = string.Format(msgStr, current.ToString("0.00"), total.ToString("0.00"));
            m_progressImg.fillAmount = Mathf.Clamp(current / total, 0, 1);
        }

        /// <summary>
        /// Only logs; moving on after the update is left to other code.
        /// </summary>
        private void __UpdateFinish()
        {
            Debug.LogError("Update Finish");
        }

        private void __UpdateLoadingDestoryEvent()
        {
            m_progressObj.SetActive(false);
        }

        /// <summary>
        /// Restarts through Main's coroutine; the restart countdown in __UpdateReboot uses the same
        /// call.
        /// </summary>
        private void OnConfirmBtnClick()
        {
            IEnumerator ie = TSingletonM<Main>.GetInstance().Restart();
            TSingletonM<Main>.GetInstance().StartCoroutine(ie);
        }

        /// <summary>
        /// Builds persistentDataPath + "/" + apkFileName with backslashes turned into forward
        /// slashes; before InitUrl has run, apkFileName is empty and the result is just the
        /// directory with a trailing slash.
        /// </summary>
        private string GetLocalApkPath()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0}/", Application.persistentDataPath);
            sb.AppendFormat("{0}", apkFileName);
            string path = sb.ToString().Replace('\\', '/');
            return path;
        }

        /// <summary>
        /// Same as GetLocalApkPath, but with the fixed info file name, so it does not depend on
        /// InitUrl.
        /// </summary>
        private string GetLocalInfoPath()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0}/", Application.persistentDataPath);
            sb.AppendFormat("{0}", apkInfoFileName);
            string path = sb.ToString().Replace('\\', '/');
            return path;
        }

        /// <summary>
        /// Starts a single-task download of the APK. The server's SHA1 and size travel with the
        /// task, and each result is reported through one of three callbacks: finish opens the
        /// install frame, error opens the redownload frame, and percent moves the bar.
        /// </summary>
        private void DownloadApk(ApkInfoJson apkinfo)
        {
            Debug.Log("开始下载apk文件");
            var dMgr = new DownloadManager();
            List<DownloadTask> taskList = new List<DownloadTask>();
            DownloadTask dt = new DownloadTask();
            dt.Url = apkUrl;
            dt.SHA1 = apkinfo.SHA1;
            dt.fileSize = apkinfo.apkSize;
            dt.FileName = GetLocalApkPath();
            // RelativePath is the data directory itself, which the finish callback logs as the
            // extraction path.
            dt.RelativePath = Application.persistentDataPath;
            // Retrying is not left to the manager; a failure goes straight to showErrorCb, which
            // offers a manual redownload.
            dt.downloadErrorNeedToRetry = false;
            Action finishcb = () =>
            {
                isDownloadApkSuc = true;
                Debug.Log("finishcb:" + dt.FileName + "--解压路径:" + dt.RelativePath);
                m_progressImg.fillAmount = 1f;
                m_startInstallObj.gameObject.SetActive(true);
                apkLocalPath = dt.FileName;
            };
            // The redownload frame gets its own highlight list, with the selection reset to
            // cancel, so TvInputKeyUp drives this frame.
            Action showErrorCb = () =>
            {
                Debug.LogError("下载apk失败:");
                m_reDownloadObj.gameObject.SetActive(true);
                m_tvButtonSelectList.Clear();
                m_tvButtonSelectList.Add(Transform.Find("redownloadApk/cancleBtn/Select").gameObject);
                m_tvButtonSelectList.Add(Transform.Find("redownloadApk/confirmBtn/Select").gameObject);
                m_iSelectUIidx = 0;
                _SetUIButtonSelect(0);
            };

            // Only the first argument drives the bar: a percent of 45 becomes a fill of 0.45; the
            // two sizes are only logged.
            Action<int, long, long> percentCb = (percent, totalDownSize, b) =>
            {
                Debug.Log(percent + ":" + totalDownSize + ":" + b);
                var progress = percent / 100f;
                m_progressImg.fillAmount = Mathf.Clamp(progress, 0, 1);
            };
            taskList.Add(dt);
            dMgr.StartDownload(taskList, percentCb, finishcb, showErrorCb);
        }

        /// <summary>
        /// Android-only call into a Java helper: it takes the current activity from UnityPlayer,
        /// then calls Oninit and InstallApk in that order with the activity, the APK path and the
        /// app's package identifier.
        /// </summary>
        private void InvokeReinstall(string apkPath)
        {
            Debug.Log("InvokeReinstall: 包名" + Application.identifier);
            AndroidJavaClass installApk =
                new AndroidJavaClass("com.tn.ocean.install.InstallApk");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            installApk.CallStatic("Oninit", jo, apkPath);
            installApk.CallStatic("InstallApk", jo, apkPath, Application.identifier);
        }

        /// <summary>
        /// Coroutine that fetches apkinfo.json. An HTTP or network error raises UpdateLoadingError,
        /// which this panel handles by showing the update-failed dialog; a successful response is
        /// parsed with JsonUtility and passed to the callback.
        /// </summary>
        private IEnumerator DownloadFromUrl(string url, Action<ApkInfoJson> callback)
        {
            var request = UnityWebRequest.Get(url);
            yield return request.SendWebRequest();

            if (request.isHttpError || request.isNetworkError)
            {
                Debug.LogError(request.responseCode);
                Debug.LogError(request.error + " URL->" + url);
                EventDispatcher.TriggerEvent<UpdateErrorEnum>("EventsType.UpdateLoadingError", UpdateErrorEnum.Network_Disconnect);
            }
            else
            {
                try
                {
                    // A null body or a null callback only skips the callback, so no frame follows.
                    if (request.downloadHandler.text == null)
                    {
                        Debug.LogError("数据为空-->" + url);
                    }
                    else
                    {
                        ApkInfoJson cgf = null;
                        var text = request.downloadHandler.text;
                        cgf = (JsonUtility.FromJson<ApkInfoJson>(text));
                        if (callback != null)
                        {
                            callback(cgf);
                        }
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }

        /// <summary>
        /// Writes the info only when no file exists yet; an existing file is left as it is even if
        /// the server's info has changed.
        /// </summary>
        private void SaveApkinfo(ApkInfoJson info)
        {
            var path = GetLocalInfoPath();
            var isExit = File.Exists(path);
            if (isExit)
            {
                Debug.LogError("apkinfojson 文件已存在");
                return;
            }

            WriteCfg2File(info, path);
        }

        /// <summary>
        /// Overwrites the target (append is false) with pretty-printed JsonUtility output, so T
        /// must be a type JsonUtility can serialize.
        /// </summary>
        private void WriteCfg2File<T>(T obj, string path)
        {
            using (StreamWriter sw = new StreamWriter(path, false))
            {
                var json = JsonUtility.ToJson(obj, true);
                Debug.Log("save path:" + path);
                Debug.Log("save apkinfojson:" + json);
                sw.WriteLine(json);
                sw.Flush();
                sw.Dispose();
            }


            Debug.Log("保存文件成功！" + path);
        }

        /// <summary>
        /// Returns null when the file is missing; otherwise it returns whatever JsonUtility parses
        /// from the contents.
        /// </summary>
        private ApkInfoJson ReadCfgFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("文件不存在:" + path);
                return null;
            }

            using (StreamReader sr = new StreamReader(path))
            {
                var json = sr.ReadToEnd();
                Debug.LogError("path:" + path);
                Debug.LogError("json:" + json);
                var cfg = JsonUtility.FromJson<ApkInfoJson>(json);
                return cfg;
            }
        }

        /// <summary>
        /// Cancel on the reinstall frame quits the application without downloading.
        /// </summary>
        private void OnReinstallCancleBtnClick()
        {
            Debug.Log("OnReinstallCancleBtnClick");
            Application.Quit();
        }

        /// <summary>
        /// Hides the frame and fetches the server info again; only on success is the progress bar
        /// shown, the info cached and the APK download started. It relies on InitUrl having set
        /// jsonUrl, which __UpdateReinstall does before it opens this frame.
        /// </summary>
        private void OnReinstallConfirmBtnClick()
        {
            Debug.Log("OnReinstallConfirmBtnClick");
            m_reinstallObj.SetActive(false);
            IEnumerator ie = DownloadFromUrl(jsonUrl, (apkinfo) =>
            {
                m_progressObj.SetActive(true);
                SaveApkinfo(apkinfo);
                DownloadApk(apkinfo);
            });
            TSingletonM<Main>.GetInstance().StartCoroutine(ie);
        }

        /// <summary>
        /// Cancel on the redownload frame hides it and quits.
        /// </summary>
        private void OnReDownloadCancleBtnClick()
        {
            Debug.Log("OnReDownloadCancleBtnClick");
            m_reDownloadObj.SetActive(false);
            Application.Quit();
        }

        /// <summary>
        /// Retrying a failed APK download goes through the full reinstall path again, including a
        /// new fetch of apkinfo.json.
        /// </summary>
        private void OnReDownloadConfirmBtnClick()
        {
            Debug.Log("OnReDownloadConfirmBtnClick 重新下载apk");
            m_reDownloadObj.SetActive(false);
            OnReinstallConfirmBtnClick();
        }

        /// <summary>
        /// Does nothing until a download or a check has set the flag; the path is rebuilt from
        /// apkFileName rather than read from apkLocalPath.
        /// </summary>
        private void OnStartInstallApk()
        {
            Debug.Log("OnStartInstallApk:" + isDownloadApkSuc);
            if (isDownloadApkSuc)
            {
                InvokeReinstall(GetLocalApkPath());
            }
        }

        /// <summary>
        /// The update-failed dialog has no retry; confirming quits the application.
        /// </summary>
        private void OnUpdateErrConfirmBtnClick()
        {
            ShowOrHideUpdateErrPanel(false);
            Application.Quit();
        }

        /// <summary>
        /// Unlike __ShowPercent, this neither activates the progress bar nor clamps the fill, and
        /// the text shows no numbers.
        /// </summary>
        private void __ShowUzipPercent(float current, float total)
        {
            string uniMsg = unzipMsg;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                uniMsg = unzipMsg_en;
            }

            m_percentText.text = uniMsg;
            m_progressImg.fillAmount = current / total;
        }

        /// <summary>
        /// Handler registered for unzip completion, with an empty body.
        /// </summary>
        private void __UnzipFinish()
        {
        }

        /// <summary>
        /// A false argument is ignored. True records the "Reset" statistics point, opens the
        /// restart frame with localized text and starts a one-second countdown.
        /// </summary>
        private void __UpdateReboot(bool reboot)
        {
            Debug.Log("__UpdateReboot: needReboot->" + reboot);
            if (!reboot)
                return;
            DataStatisticsManager.SetPointData("Reset", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("Reset");
            m_restartFrameObj.SetActive(true);
            m_titleText.text = frameTitle;
            m_contentText.text = frameContent;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                m_titleText.text = frameTitle_en;
                m_contentText.text = frameContent_en;
            }

            SetCutDownText(time);
            // Trace with time at 5: "(05)" is shown now, and the ticks show 04, 03, 02, 01 and 00;
            // on the sixth tick time becomes -1, so Main restarts and the timer is deleted.
            cutDownTimer = TimerHeap.AddTimer(1000, 1000, () =>
            {
                time -= 1;
                if (time < 0)
                {
                    IEnumerator ie = TSingletonM<Main>.GetInstance().Restart();
                    TSingletonM<Main>.GetInstance().StartCoroutine(ie);
                    TimerHeap.DelTimer(cutDownTimer);
                    return;
                }

                SetCutDownText(time);
            });
        }

        /// <summary>
        /// InitUrl must run first, because both the local path and jsonUrl depend on it. With no
        /// local APK, the reinstall frame is offered at once; otherwise the server info decides
        /// whether the existing file can be installed.
        /// </summary>
        private void __UpdateReinstall()
        {
            InitUrl();
            var path = GetLocalApkPath();
            var infopath = GetLocalInfoPath();
            if (!File.Exists(path))
            {
                m_reinstallObj.SetActive(true);
                m_tvButtonSelectList.Clear();
                m_tvButtonSelectList.Add(Transform.Find("reinstall/cancleBtn/Select").gameObject);
                m_tvButtonSelectList.Add(Transform.Find("reinstall/confirmBtn/Select").gameObject);
                m_iSelectUIidx = 0;
                _SetUIButtonSelect(0);
                return;
            }

            IEnumerator ie = DownloadFromUrl(jsonUrl, (apkinfo) =>
            {
                var fileinfo = new FileInfo(path);
                // The file is accepted only when both its byte length and its SHA1 match the
                // server info; the SHA1 test is an exact, case-sensitive string comparison.
                var isSizeOk = apkinfo.apkSize == fileinfo.Length;
                var sha1 = apkinfo.SHA1;
                var isSha1Ok = sha1 == Utils.GetSHA1(path);
                if (isSizeOk && isSha1Ok)
                {
                    m_startInstallObj.SetActive(true);
                    isDownloadApkSuc = true;
                }
                else
                {
                    m_reinstallObj.SetActive(true);
                    m_tvButtonSelectList.Clear();
                    m_tvButtonSelectList.Add(Transform.Find("reinstall/cancleBtn/Select").gameObject);
                    m_tvButtonSelectList.Add(Transform.Find("reinstall/confirmBtn/Select").gameObject);
                    m_iSelectUIidx = 0;
                    _SetUIButtonSelect(0);
                }
            });
            TSingletonM<Main>.GetInstance().StartCoroutine(ie);
        }

        /// <summary>
        /// The "00" format pads to two digits, so 5 shows as "(05)".
        /// </summary>
        private void SetCutDownText(int t)
        {
            string cutdownFormat = "({0:00})";

            m_cutDownText.text = string.Format(cutdownFormat, t);          
        }

        /// <summary>
        /// Registered for the application pause message, with an empty body.
        /// </summary>
        private void OnApplicationPause(bool isPause)
        {
        }

        /// <summary>
        /// Stores the message for TV confirm and points the highlight list at this frame's buttons,
        /// with the selection reset to cancel.
        /// </summary>
        private void SetDownloadErrorSelectList(DownloadErrorMessage msg)
        {
            m_DldErrorMsg = msg;
            m_tvButtonSelectList.Clear();
            m_tvButtonSelectList.Add(m_downloadErrorFrameObj.transform.Find("cancleBtn/Select").gameObject);
            m_tvButtonSelectList.Add(m_downloadErrorFrameObj.transform.Find("confirmBtn/Select").gameObject);
            m_iSelectUIidx = 0;
            _SetUIButtonSelect(0);
        }

        /// <summary>
        /// Shows the frame with the connection-failure text. Retry hides the frame, runs the
        /// message's okAction and removes the retry listeners; cancel hides the frame and quits.
        /// The other five DownloadError handlers follow the same steps with their own text.
        /// </summary>
        private void DownloadErrorConnectFailure(DownloadErrorMessage msg)
        {
            Debug.LogError("UpdatePanel--> DownloadErrorConnectFailure");
            m_downloadErrorFrameObj.SetActive(true);
            SetDownloadErrorSelectList(msg);
            string text = downloadErrorConnectFail;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text = downloadErrorConnectFail_en;
            }

            m_downloadErrorContentText.text = text;
            m_downloadErrorRetryBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    msg.okAction?.Invoke();
                    m_downloadErrorRetryBtn.onClick.RemoveAllListeners();
                });
            m_downloadErrorCancleBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    m_downloadErrorCancleBtn.onClick.RemoveAllListeners();
                    Application.Quit();
                });
        }

        /// <summary>
        /// Same steps as the connection-failure handler, with the 404 text.
        /// </summary>
        private void DownloadErrorNotFound404(DownloadErrorMessage msg)
        {
            Debug.LogError("UpdatePanel--> DownloadErrorNotFound404");
            m_downloadErrorFrameObj.SetActive(true);
            SetDownloadErrorSelectList(msg);
            string text = downloadErrorNotFound404;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text = downloadErrorNotFound404_en;
            }

            m_downloadErrorContentText.text = text;
            m_downloadErrorRetryBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    msg.okAction?.Invoke();
                    m_downloadErrorRetryBtn.onClick.RemoveAllListeners();
                });
            m_downloadErrorCancleBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    m_downloadErrorCancleBtn.onClick.RemoveAllListeners();
                    Application.Quit();
                });
        }

        /// <summary>
        /// Same steps as the connection-failure handler, with the disk-full text; retry hands
        /// control back through okAction and frees no space itself.
        /// </summary>
        private void DownloadErrorDiskFull(DownloadErrorMessage msg)
        {
            Debug.LogError("UpdatePanel--> DownloadErrorDiskFull");
            m_downloadErrorFrameObj.SetActive(true);
            SetDownloadErrorSelectList(msg);
            string text = downloadErrorDiskFull;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text = downloadErrorDiskFull_en;
            }

            m_downloadErrorContentText.text = text;
            m_downloadErrorRetryBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    msg.okAction?.Invoke();
                    m_downloadErrorRetryBtn.onClick.RemoveAllListeners();
                });
            m_downloadErrorCancleBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    m_downloadErrorCancleBtn.onClick.RemoveAllListeners();
                    Application.Quit();
                });
        }

        /// <summary>
        /// Same steps as the connection-failure handler, with the timeout text.
        /// </summary>
        private void DownloadErrorTimeOut(DownloadErrorMessage msg)
        {
            Debug.LogError("UpdatePanel--> DownloadErrorTimeOut");
            m_downloadErrorFrameObj.SetActive(true);
            SetDownloadErrorSelectList(msg);
            string text = downloadErrorTimeOut;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text = downloadErrorTimeOut_en;
            }

            m_downloadErrorContentText.text = text;
            m_downloadErrorRetryBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    msg.okAction?.Invoke();
                    m_downloadErrorRetryBtn.onClick.RemoveAllListeners();
                });
            m_downloadErrorCancleBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    m_downloadErrorCancleBtn.onClick.RemoveAllListeners();
                    Application.Quit();
                });
        }

        /// <summary>
        /// Same steps as the connection-failure handler, with the sharing-violation text.
        /// </summary>
        private void DownloadErrorSharingViolation(DownloadErrorMessage msg)
        {
            Debug.LogError("UpdatePanel--> DownloadErrorSharingViolation");
            m_downloadErrorFrameObj.SetActive(true);
            SetDownloadErrorSelectList(msg);
            string text = downloadErrorSharingViolation;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text = downloadErrorSharingViolation_en;
            }

            m_downloadErrorContentText.text = text;
            m_downloadErrorRetryBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    msg.okAction?.Invoke();
                    m_downloadErrorRetryBtn.onClick.RemoveAllListeners();
                });
            m_downloadErrorCancleBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    m_downloadErrorCancleBtn.onClick.RemoveAllListeners();
                    Application.Quit();
                });
        }

        /// <summary>
        /// Same steps as the connection-failure handler, with the unknown-error text.
        /// </summary>
        private void DownloadErrorUnkownError(DownloadErrorMessage msg)
        {
            Debug.LogError("UpdatePanel--> DownloadErrorUnkownError");
            m_downloadErrorFrameObj.SetActive(true);
            SetDownloadErrorSelectList(msg);
            string text = downloadErrorUnkownError;
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
            {
                text = downloadErrorUnkownError_en;
            }

            m_downloadErrorContentText.text = text;
            m_downloadErrorRetryBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    msg.okAction?.Invoke();
                    m_downloadErrorRetryBtn.onClick.RemoveAllListeners();
                });
            m_downloadErrorCancleBtn.onClick.AddListener(
                () =>
                {
                    m_downloadErrorFrameObj.SetActive(false);
                    m_downloadErrorCancleBtn.onClick.RemoveAllListeners();
                    Application.Quit();
                });
        }
    }
}
