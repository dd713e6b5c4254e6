/*
 * A clickable tile for one knowledge topic video. OnShow takes a topic id, fills the title and
 * icon from the topic tables for the current language, and asks the purchase proxy whether the
 * topic is unlocked. Clicking a locked tile opens a parent check whose confirm action opens the
 * shop. Clicking an unlocked tile sends its VideoInfoWarp on an event for the video panel. A
 * "PurchaseCompelete" event recomputes the lock state for the id last shown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using ExcelParser;
using ResourceLoader;
using System;
using proxy;
using UI;
public class VideoInfoItem:MonoBehaviour
{
    /// <summary>
    /// Name of the icon most recently requested; the async load callback compares against it so
    /// only the latest request is applied.
    /// </summary>
    private string m_iconName;

    /// <summary>
    /// 视频信息包
    /// </summary>
    public class VideoInfoWarp
    {    
        // <summary>
        /// 当前知识小类的id, 外部类型不可更改
        /// </summary>
        public int CurrentVideoId { get; set; }

        // <summary>
        /// 当前知识小类的视频类型
        /// </summary>
        public string VideoIdStr { get; set; }

        // <summary>
        /// 当前知识小类的视频
        /// </summary>
        public string VideoUrl { get;set;}

        /// <summary>
        /// 当前知识小类视频的标题
        /// </summary>
        public string TitleStr {get;set;}

        /// <summary>
        /// 当前知识小类视频时长
        /// </summary>
        public double VideoLenght { get;set;}
    }
    /// <summary>
    /// 当前知识小类的视频信息
    /// </summary>
    VideoInfoWarp VideoInfo = new VideoInfoWarp();

    /// <summary>
    /// Set on the first Awake so that OnShow can run setup itself when it is called before Unity
    /// has awakened the object, without binding the listeners twice.
    /// </summary>
    private bool m_bInit = false;

    private Button m_button;
    private LocalizedText m_titleText;
    public Image m_icon;

    public void Awake()
    {
        if (m_bInit == true)
        {
            return;
        }
        m_bInit = true;
        m_button = this.transform.GetComponent<Button>();
        m_titleText = this.transform.Find("Text").GetComponent<LocalizedText>();
        m_icon = this.transform.Find("Mask/Image").GetComponent<Image>();

        m_lockIcon = this.transform.Find("LockIcon");
        m_lockEffect = this.transform.Find("jiesuo");
        //绑定监听
        m_button.onClick.AddListener(OnClickItemButton);

        EventDispatcher.AddEventListener("PurchaseCompelete", UpdatePurchaseInfo);
    }

    /// <summary>
    /// 根据id初始化视频信息
    /// </summary>
    private void InitVideoInfo()
    {
        TopicBean data = TopicMgr.instance.GetDataById(VideoInfo.CurrentVideoId);
        // Any language other than CN reads the English name table.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            TopiceName_zh_CNBean videoName = TopiceName_zh_CNMgr.instance.GetDataById(data.ID);

            VideoInfo.VideoIdStr = videoName.VideoStype;
            VideoInfo.TitleStr = videoName.Name;
        }
        else
        {
            TopiceName_enBean videoName = TopiceName_enMgr.instance.GetDataById(data.ID);

            VideoInfo.VideoIdStr = videoName.VideoStype;
            VideoInfo.TitleStr = videoName.Name;
        }
        m_titleText.SetLocalizationName(VideoInfo.TitleStr);

        InitIcon(data.VideoPicture, data.PictureAbname);
    }

    /// <summary>
    /// 是否已解锁
    /// </summary>
    public bool IfVideoInfoItemUnLock()
    {
        return m_bUnLock;
    }

    Transform m_lockIcon;
    Transform m_lockEffect;

    bool m_bUnLock = false;


    /// <summary>
    /// 解锁处理
    /// </summary>
    public void OnClickItemButton()
    {
        if (m_bUnLock == false)
        {
            //检查权限
            UnityAction bad = () =>
            {
                //打开商店页面
                UIData shopData = new UIData();
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel.ToString(), PanelType.ShopPanel, shopData);
            };

            UIData dialogData = new UIData();
            // 0 -- 文本
            // 1 -- 确定按钮回调
            dialogData.data = new object[] { 82, bad };
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel.ToString(), PanelType.ParentCheckPanel, dialogData);
            // Returning here means a locked tile never raises the open-video event.
            return;
        }


        // The same VideoInfoWarp instance is sent every time and is overwritten by the next
        // OnShow, so a listener that keeps it sees later changes.
        EventDispatcher.TriggerEvent("KnowledgeMainPanel.MsgOpenVideoPanel", VideoInfo);
    }

    /// <summary>
    /// 物体显示，设置当前知识类型的ID,和物体的显示
    /// </summary>
    public void OnShow(int ID)
    {

        if (m_bInit == false)
        {
            Awake();
        }
      

        // The id must be set before InitVideoInfo, which reads it to look up the topic rows.
        VideoInfo.CurrentVideoId = ID;

        InitVideoInfo();

        //解锁的处理
        var purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
        m_bUnLock = purchaseProxy.IsUnlockTopic(ID);

        m_lockIcon.gameObject.SetActive(!m_bUnLock);
        
    }

    public void InitIcon(string iconName, string abName)
    {
        
        m_iconName = iconName;
        string fileName = Common.Utils.GetAssetName(iconName, AssetSuffixEnum.png);

        TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(fileName, abName, prefab =>
        {
            if (prefab == null)
            {
                Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                return;
            }

            // A reused tile can request a second icon before the first arrives. For example,
            // OnShow for topic A and then topic B sets m_iconName to B's picture name, so A's late
            // sprite is dropped here.
            if (!string.Equals(m_iconName, prefab.name))
                return;

            m_icon.sprite = prefab;
            m_icon.transform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// Bound to "PurchaseCompelete" in Awake. It uses the id from the last OnShow, so before any
    /// OnShow it checks id 0.
    /// </summary>
    public void UpdatePurchaseInfo()
    {
        var purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
        m_bUnLock = purchaseProxy.IsUnlockTopic(VideoInfo.CurrentVideoId);
        m_lockIcon.gameObject.SetActive(!m_bUnLock);
    }
}
