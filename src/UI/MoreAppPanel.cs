/*
 * Shows a guide-layer panel with either a download button or an open-app button for the current
 * channel's companion app. Init must run first because it looks up both buttons and wires their
 * click handlers. Each Show then loads the channel config, checks whether its package is installed
 * and activates exactly one button. The click handlers read the cfg and packageName that the last
 * Show stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ExcelParser;

namespace UI
{
    public class MoreAppPanel : UIBase
    {
        public MoreAppPanel():base()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_moreapppanel";
            AssetName = "MoreAppPanel.prefab";
            HideNeedDestory = true;
        }
        public override void Init(GameObject go)
        {
            base.Init(go);
            // Transform.Find returns null for a missing path, so a renamed prefab child would fail
            // here.
            m_downloadBtn = Transform.Find("Image/DownloadBtn").GetComponent<Button>();
            m_openloadBtn = Transform.Find("Image/OpenAppBtn").GetComponent<Button>();

            m_downloadBtn.onClick.AddListener(OnDownloadBtnClick);
            m_openloadBtn.onClick.AddListener(OnOpenAppBtnClick);
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        public override void AddNotify()
        {
            base.AddNotify();
        }
        public override void RemoveNotify()
        {
            base.RemoveNotify();
        }
        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            cfg = ChannelResMgr.instance.GetDataById(AppConst.GetChannelID());
            packageName = cfg.Dinosaur_ChannelBagName;
            // Any non-empty result from IsInstallApp counts as installed.
            m_isInstallApp = (Common.Utils.IsInstallApp(packageName) != string.Empty);
            m_downloadBtn.gameObject.SetActive(!m_isInstallApp);
            m_openloadBtn.gameObject.SetActive(m_isInstallApp);
        }
        public override void Hide()
        {
            base.Hide();
        }
        void OnDownloadBtnClick()
        {
            UnityEngine.Debug.LogError("OnDownloadBtnClick");
            if(cfg.Dinosaur_DownLoadURL != null){
                
                UnityEngine.Debug.LogError("Dinosaur_DownLoadURL:"+cfg.Dinosaur_DownLoadURL);
                string url = cfg.Dinosaur_DownLoadURL;
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
                {
                    url = url.Replace("https://","itms-apps://");
                }
                else if(url.Contains("market"))
                {
                    url = string.Format("market://details?id={0}&caller={1}", cfg.Dinosaur_ChannelBagName, cfg.ChannelAPPMarket);
                    UnityEngine.Debug.LogError(url);
                }
                // An empty configured URL reaches this check unchanged and opens nothing.
                if(url == string.Empty){
                    return;
                }
                Application.OpenURL(url);
            }
        }
        void OnOpenAppBtnClick()
        {
            UnityEngine.Debug.LogError("OnOpenAppBtnClick");
            // Opens whichever package the most recent Show read from the config.
            Common.Utils.OpenPackage(packageName);
        }
        Button m_downloadBtn;
        Button m_openloadBtn;
        bool m_isInstallApp;
        ChannelResBean cfg;
        /// <summary>
        /// Show overwrites this default from the channel config.
        /// </summary>
        string packageName = "com.example.dinosaur";
    }
}
