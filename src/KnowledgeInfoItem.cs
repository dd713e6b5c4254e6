/*
 * Drives one knowledge card in a grid. OnShow fills in the title and sprite from the
 * language-specific knowledge table, then asks KnowledgeProxy whether the card is unlocked and
 * completed. A click on a locked card goes through a parent check toward the shop; a click on an
 * unlocked card broadcasts its id so its panel opens. Global events keep the card current: a
 * purchase refresh re-reads the lock state, and an unlock broadcast for this id starts a two-stage
 * effect timed in Update. The lock flips after one second, and the effect hides 1.5 seconds after
 * that.
 */
using Common;
using Core;
using DG.Tweening;
using proxy;
using ResourceLoader;
using UI;
using UnityEngine;
using UnityEngine.UI;

//知识派item
public class KnowledgeInfoItem : MonoBehaviour
{
    /// <summary>
    /// Awake fills these from child paths, so any values set in the Inspector are overwritten.
    /// </summary>
    public LocalizedText m_titleText;
    public Image m_icon;
    public Transform m_lockIcon;
    public Transform m_lockEffect;
    public Button m_button;
    /// <summary>
    /// 下载图片
    /// </summary>
    GameObject m_downloadIcon;
    /// <summary>
    /// 完成图片
    /// </summary>
    GameObject m_completeIcon;
    /// <summary>
    /// Guards Awake, so a call from OnShow followed by Unity's own Awake does not look up children
    /// or register listeners twice.
    /// </summary>
    private bool m_bInit = false;//是否初始化
    /// <summary>
    /// Holds the cached result of KnowledgeProxy.IsKnowledgeUnLock. It starts true, so a card
    /// clicked before OnShow or a purchase refresh opens without the parent check.
    /// </summary>
    private bool m_bUnLock = true;
    private bool m_bComplete = false;//完成状态
    public int m_id;
    /// <summary>
    /// Both effect stages in Update share this timer. Each stage resets it to zero when it fires,
    /// so the second stage counts from the end of the first.
    /// </summary>
    private float m_timer = 0;
    /// <summary>
    /// This flag marks the first wait, one second after an unlock broadcast; m_bPlayEffectOver
    /// marks the following 1.5-second wait before the effect object is hidden.
    /// </summary>
    private bool m_bPlayEffect = false;
    private bool m_bPlayEffectOver = false;
    /// <summary>
    /// The load callback compares this with the loaded sprite's name. It is kept without the png
    /// suffix that GetAssetName adds for loading.
    /// </summary>
    private string m_iconName;//存储图片名字，防止异步加载不同步
    private Transform m_tvSelect;

    public void Awake()
    {
        if (m_bInit)
        {
            return;
        }
        m_button = transform.GetComponent<Button>();
        m_titleText = transform.Find("Text").GetComponent<LocalizedText>();
        m_icon = transform.Find("Mask/Image").GetComponent<Image>();
        m_lockIcon = transform.Find("LockIcon");
        m_lockEffect = transform.Find("jiesuo");
        m_completeIcon = transform.Find("CompleteIcon").gameObject;
        m_downloadIcon = transform.Find("DownloadIcon").gameObject;
        m_tvSelect = transform.Find("Select");
        // The click handler is registered once here, along with the two global listeners that
        // OnDestroy removes.
        m_button.onClick.AddListener(OnClickItemButton);
        m_bInit = true;
        //监听解锁翻牌动画
        EventDispatcher.AddEventListener<int>("KnowledgeMainPanel.MsgPlayUnLockEffect", OnPlayUnLockEffect);
        EventDispatcher.AddEventListener("PurchaseCompelete", UpdatePurchaseInfo);
    }

    public void TvShowOrHideSelect(bool bAct)
    {
        // Toggles the Select child found in Awake, so it needs Awake to have run first or
        // m_tvSelect is null.
        m_tvSelect.gameObject.SetActive(bAct);
    }

    public void OnDestroy()
    {
        EventDispatcher.RemoveEventListener<int>("KnowledgeMainPanel.MsgPlayUnLockEffect", OnPlayUnLockEffect);
        EventDispatcher.RemoveEventListener("PurchaseCompelete", UpdatePurchaseInfo);
    }

    public void Update()
    {
        if (m_bPlayEffect)
        {
            // First stage: one second after OnPlayUnLockEffect, OnPlayEffectDelay hides the lock
            // icon and starts the effect.
            m_timer += Time.deltaTime;
            if (m_timer >= 1)
            {
                m_timer = 0;
                OnPlayEffectDelay();
            }
        }
        // The second stage runs only after the first has cleared m_bPlayEffect and set
        // m_bPlayEffectOver. At about 0.0167 s per frame, roughly 90 frames pass before
        // OnPlayEffectOver.
        if (!m_bPlayEffect && m_bPlayEffectOver)
        {
            m_timer += Time.deltaTime;
            if (m_timer >= 1.5)
            {
                m_timer = 0;
                OnPlayEffectOver();
            }
        }
    }

    public void OnShow(int ID,bool isClass)
    {
        if (!m_bInit)
        {
            // Lets OnShow work on a card that Unity has not awakened yet, such as one that is
            // still inactive.
            Awake();
        }
        m_id = ID;
        // Chinese reads Knowledge_CN and every other language reads Knowledge_EN. In both tables,
        // isClass picks Picture3 for the classroom view and Picture2 for the centre view.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            Knowledge_CNBean bean = ExcelParser.DataMgrBase<Knowledge_CNMgr>.instance.GetDataById(ID);
            m_titleText.SetLocalizationName(bean.KnowledgeTitle);
            if(isClass)
            {
                //课堂上
                InitIcon(bean.Picture3, bean.Picture3ABname);
            }else
            {
                //中心点
                InitIcon(bean.Picture2, bean.Picture2ABname);
            }
        }
        else
        {
            Knowledge_ENBean bean = ExcelParser.DataMgrBase<Knowledge_ENMgr>.instance.GetDataById(ID);
            m_titleText.SetLocalizationName(bean.KnowledgeTitle);
            if (isClass)
            {
                //课堂上
                InitIcon(bean.Picture3, bean.Picture3ABname);
            }
            else
            {
                //中心点
                InitIcon(bean.Picture2, bean.Picture2ABname);
            }
        }
        // Resets the lock icon to visible and hides any leftover effect, so a reused card shows
        // the state for the new id rather than the previous one.
        m_lockIcon.gameObject.SetActive(true);
        m_lockEffect.gameObject.SetActive(false);
        var proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<KnowledgeProxy>();
        m_bUnLock = proxy.IsKnowledgeUnLock(m_id);
        if (m_bUnLock)
        {
            m_lockIcon.gameObject.SetActive(false);//解锁了
        }
        // A card counts as complete when its id appears in the role's knowledge list.
        m_bComplete = proxy.IsKnowledgeComplete(m_id);
        m_completeIcon.SetActive(m_bComplete);
    }
    /// <summary>
    /// 解锁回调
    /// </summary>
    public void UpdatePurchaseInfo()
    {
        if (gameObject == null)
        {
            return;
        }
        // Skips inactive cards; OnShow recomputes their lock state when they are shown again.
        if (!gameObject.activeSelf)
        {
            return;
        }
        var proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<KnowledgeProxy>();
        m_bUnLock = proxy.IsKnowledgeUnLock(m_id);
        // Shows the lock first and hides it only when unlocked, so a card that is no longer
        // unlocked is corrected as well.
        m_lockIcon.gameObject.SetActive(true);
        if (m_bUnLock)
        {
            m_lockIcon.gameObject.SetActive(false);//解锁了
        }
    }
    /// <summary>
    /// 更新完成度
    /// </summary>
    public void UpdateCompleteInfo()
    {
        var proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<KnowledgeProxy>();
        m_bComplete = proxy.IsKnowledgeComplete(m_id);
        // Only ever hides the completion mark. Showing it again is left to OnShow or
        // OnPlayUnLockEffect.
        if (!m_bComplete)
        {
            m_completeIcon.SetActive(false);
        }
    }
    /// <summary>
    /// 展示下载图标
    /// </summary>
    public void SetDownloadIcon(bool status)
    {
        m_downloadIcon.SetActive(status);
    }
    /// <summary>
    /// 解锁翻牌动画解锁
    /// </summary>
    public void OnPlayUnLockEffect(int id)
    {
        if (gameObject == null)
        {
            return;
        }
        if (!gameObject.activeSelf)
        {
            return;
        }
        // The event reaches every card, so only the card whose id matches reacts.
        if (id != m_id)
        {
            return;
        }
        m_timer = 0;
        m_bPlayEffect = true;
        // Marks completion immediately, one second before the lock effect appears.
        m_bComplete = true;
        m_completeIcon.SetActive(true);
    }

    /// <summary>
    /// 解锁动画延迟播放
    /// </summary>
    public void OnPlayEffectDelay()
    {
        m_bPlayEffect = false;
        m_bPlayEffectOver = true;
        m_lockIcon.gameObject.SetActive(false);
        // Deactivating and then reactivating the effect object makes Unity disable and re-enable
        // it. Its children therefore get a fresh enable even if the object was still active.
        m_lockEffect.gameObject.SetActive(false);
        m_lockEffect.gameObject.SetActive(true);
        DOTweenAnimation[] dots = m_lockEffect.GetComponentsInChildren<DOTweenAnimation>();
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i].DORestart();
            dots[i].DOPlay();
        }
        // Queues the unlock sound, audio entry 150023, through the timer heap with a delay
        // argument of 1000 so that it follows the start of the animation.
        Core.TimerHeap.AddTimer(1000, 0, () => {
            EventDispatcher.TriggerEvent(SettingEvent.PlayEffectSound, Common.Utils.GetAssetName((ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150023)).AudioName, AssetSuffixEnum.ogg), (ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150023)).AbName);
        });
    }
    /// <summary>
    /// 解锁动画播放完毕
    /// </summary>
    public void OnPlayEffectOver()
    {
        m_lockEffect.gameObject.SetActive(false);
        m_bPlayEffectOver = false;
    }

    public bool IfKlgInfoItemUnLock()
    {
        return m_bUnLock;
    }

    public void OnClickItemButton()
    {
        // The click sound, audio entry 130001, plays for locked and unlocked cards alike.
        var PanelOpenHandle = AudioFilesMgr.instance.GetDataById(130001);
        EventDispatcher.TriggerEvent(SettingEvent.PlayUISound, Utils.GetAssetName(PanelOpenHandle.AudioName, AssetSuffixEnum.ogg), PanelOpenHandle.AbName);
        // A locked card opens the parent check panel with 82 and a callback, and the callback
        // opens the shop panel. The open-knowledge event is not sent in this case.
        if (m_bUnLock == false)
        {
            //增加购买权限
            UnityEngine.Events.UnityAction action = () => {
                UIData data1 = new UIData();
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.ShopPanel, data1);
            };
            UIData data = new UIData();
            data.data = new object[] { 82, action};
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.ParentCheckPanel,data);
            return;
        }
        // An unlocked card hands its id to the main panel through a string event.
        EventDispatcher.TriggerEvent("KnowledgeMainPanel.MsgOpenKnowledgePanel", m_id);
    }

    /// <summary>
    /// 初始化icon
    /// </summary>
    public void InitIcon(string iconName, string abName)
    {
        m_iconName = iconName;
        // The suffixed name is used only for loading; m_iconName keeps the bare name for the
        // comparison in the callback.
        iconName = Common.Utils.GetAssetName(iconName, AssetSuffixEnum.png);
             TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(iconName, abName, (prefab) => {
            if (prefab == null)
            {
                Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                return;
            }
            // If InitIcon ran again before this load finished, m_iconName holds the newer name and
            // this older sprite is dropped. For example, showing A and then B leaves B on the card
            // even if A's load returns last.
            if(string.Equals(m_iconName, prefab.name) == false)
            {
                return;
            }
            m_icon.sprite = prefab;
            // Resets the image scale to one whenever a sprite is applied.
            m_icon.transform.localScale = Vector3.one;
        });
    }
}
