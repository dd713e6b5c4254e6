/*
 * A component that stands in the ocean scene as the 3D entrance to one topic. Init records the
 * topic ID and reads its practice state. It then loads a state-specific effect prefab, and that
 * prefab's load callback creates the title UI and requests the proximity effect before calling the
 * caller's callback. Init also subscribes to practice-state, language and purchase events, and
 * OnDestroy removes them. Every tenth frame the proximity effect is toggled by the player's
 * distance to the effect's ball. A state change swaps in the effect for the new state. OpenTopic
 * enters the practice unless the topic is locked.
 */
using ExcelParser;
using Common;
using proxy;
using UnityEngine;
using Core;
using Common.SecurityUtil.Pool;
using ResourceLoader;
using UI;
using System;
using UnityEngine.UI;

/// <summary>
/// 课题3D入口物体
/// </summary>
public class TopicEntranceItem : MonoBehaviour
{
    #region DATA
    private OceanPointManager pMgr;
    private TopicBean bean;
    private int m_topicId;
    private Transform m_ballTrans;      //上方小球
    /// <summary>
    /// This is in world units and is compared with the distance between the ball and the player in
    /// UpdateClosePlayerEff.
    /// </summary>
    private float m_distance = 30f;     //距离多少产生特效
    /// <summary>
    /// The cached state lets OnPracticeItemChange skip reloading when the broadcast does not
    /// concern this topic.
    /// </summary>
    private PracticeItemState m_curTopicState; //课题当前开放状态
    /// <summary>
    /// It is called from the first effect's load callback, after the title and proximity effect
    /// loads have been requested.
    /// </summary>
    private Action initFinishCallBack;

    //特效对象
    private GameObject m_curEffObj;
    private GameObject m_playerCloseEff;
    /// <summary>
    /// Title instances are parented under this canvas object.
    /// </summary>
    private GameObject m_canvans;
    /// <summary>
    /// This is the world position of the effect's entranceTitle child, where the title is placed.
    /// </summary>
    private Vector3 m_titlePos;
    private MyselfEntity m_selfEn;

    //UI
    private TopicEntranceTitleItem m_titleTextObj;

    public Transform BallTrans { get => m_ballTrans; set => m_ballTrans = value; }
    public int TopicId { get => m_topicId; }

    #endregion

    #region [Method]   
    ///初始化
    public void Init(int topicId, GameObject canvasGo, Action cb)
    {
        m_topicId = topicId;
        // The state is cached here. GetTopicAssetName and GetTopicAssetAbName query it again on
        // their own to pick the prefab.
        m_curTopicState = GetTopicState(topicId);
        m_canvans = canvasGo;
        initFinishCallBack = cb;
        pMgr = OceanWorldManager.GetInstance().PointManager;
        bean = TopicMgr.instance.GetDataById(topicId);
        __InitEffectObj(topicId);
        AddEvent();
    }
    #region 事件监听
    private void AddEvent()
    {
        EventDispatcher.AddEventListener("PracticeMainEventType.OnPracticeItemStateChange", OnPracticeItemChange);
        EventDispatcher.AddEventListener<LanguageDefine>(LocalizationConfig.BroadcastChangeLanguageMsg, OnLanguageChanged);
        EventDispatcher.AddEventListener("PurchaseCompelete", OnPurchaseCompelete);
    }
    private void RemoveEvent()
    {
        EventDispatcher.RemoveEventListener("PracticeMainEventType.OnPracticeItemStateChange", OnPracticeItemChange);
        EventDispatcher.RemoveEventListener<LanguageDefine>(LocalizationConfig.BroadcastChangeLanguageMsg, OnLanguageChanged);
        EventDispatcher.RemoveEventListener("PurchaseCompelete", OnPurchaseCompelete);
    }
    #endregion
    void Update()
    {
        // The distance check runs only on frames 10, 20, 30 and so on, to cut per-frame cost.
        if (Time.frameCount % 10 == 0)
        {
            UpdateClosePlayerEff();
        }
    }
    //靠近玩家时播放提示特效
    private void UpdateClosePlayerEff()
    {
        if (m_selfEn == null)
        {
            // The player entity may not exist yet, so it is fetched lazily and retried on each
            // check until found.
            m_selfEn = OceanWorldManager.GetInstance().MyselfEntity;
        }
        if (m_selfEn == null || m_ballTrans == null)
        {
            return;
        }
        if (m_selfEn != null)
        {
            float distance = Vector3.Distance(m_ballTrans.position, m_selfEn.Transform.position);

            // For example, a ball 25 units from the player shows the effect, and one at 30 or more
            // hides it.
            if (distance < m_distance)
            {
                //显示
                if (m_playerCloseEff && !m_playerCloseEff.activeSelf)
                {
                    m_playerCloseEff.SetActive(true);
                }
            }
            else
            {
                //关闭
                if (m_playerCloseEff && m_playerCloseEff.activeSelf)
                {
                    m_playerCloseEff.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// The change event carries no topic, so each entrance queries its own state and returns when
    /// it is unchanged.
    /// </summary>
    private void OnPracticeItemChange()
    {
        PracticeItemState state = GetTopicState(m_topicId);
        if (m_curTopicState == state)
        {
            return;
        }
        // The old effect is destroyed before the new one loads. The new effect's ball and title
        // anchor replace the cached ones, but the title object is not moved or recreated.
        Destroy(m_curEffObj);
        CreateTopicEntranceEff(m_topicId, (GameObject go) =>
        {
            m_curEffObj = go;
            m_ballTrans = go.transform.Find("GameObject/qiu");
            GameObject text = go.transform.Find("entranceTitle").gameObject;
            if (text == null)
            {
                Debug.Log(m_topicId + ":未找到课题挂点！");
            }
            m_titlePos = text.transform.position;
        });
        // The state is updated at once rather than in the load callback, so a repeated event with
        // the same state does not start another load.
        m_curTopicState = state;
    }
    private void OnLanguageChanged(LanguageDefine language)
    {
        if (m_titleTextObj != null)
        {
            m_titleTextObj.OnLanguageChanged();
        }
    }
    private void OnPurchaseCompelete()
    {
        if (m_titleTextObj != null)
        {
            m_titleTextObj.OnPurchaseCompelete();
        }
    }
    public void OpenTopic()
    {
        // Only Lock blocks entry. LearnBegin, Learning and LearnEnd all enter the practice by the
        // config row loaded in Init.
        if (m_curTopicState == PracticeItemState.Lock)
        {
            Debug.Log("课题未开放:" + m_topicId);
            DialogSystem.GetInstance().ShowNoticePanel("课题未开放:" + m_topicId);
            return;
        }
        PracticeMainProxy proxy = ProxyManager.GetInstance().GetProxyByType<PracticeMainProxy>();
        proxy.EnterPractice(bean.ID);
    }

    #region 特效
    private void __InitEffectObj(int topicId)
    {
        CreateTopicEntranceEff(topicId, (GameObject go) =>
        {
            m_curEffObj = go;
            // The ball is the anchor for the proximity effect and the point measured against the
            // player.
            m_ballTrans = go.transform.Find("GameObject/qiu");
            if (m_ballTrans == null)
            {
                Debug.LogError("特效球体位置点未找到！");
            }
            GameObject text = go.transform.Find("entranceTitle").gameObject;
            if (text == null)
            {
                Debug.Log(topicId + ":未找到课题挂点！");
            }
            m_titlePos = text.transform.position;

            __InitTitle(topicId, m_titlePos);
            //AddPlayerCloseEff
            CreatePlayerCloseEff();

            if (initFinishCallBack != null)
            {
                initFinishCallBack();
            }
        });
    }
    //创建课题入口特效
    private void CreateTopicEntranceEff(int topicId, Action<GameObject> cb)
    {
        string topicAssetName = GetTopicAssetName(topicId);
        string topicEffName = Common.Utils.GetAssetName(topicAssetName, AssetSuffixEnum.prefab);
        string ab = GetTopicAssetAbName(topicId);
        GetEffAssetObj(topicAssetName, ab, go =>
        {
            // Each entrance effect sits at this object's origin with unit scale.
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            if (cb != null)
            {
                cb(go);
            }
        });

    }
    private void CreatePlayerCloseEff()
    {
        string path = Utils.GetAssetName("topic_entry_chupeng", AssetSuffixEnum.prefab);
        string ab = "maps_tropic01_effect_topic_entry_chupeng";
        GetEffAssetObj("topic_entry_chupeng", ab, go =>
        {
            m_playerCloseEff = go;
            m_playerCloseEff.transform.SetParent(m_ballTrans);
            m_playerCloseEff.transform.localPosition = Vector3.zero;
            // The effect starts hidden, and UpdateClosePlayerEff turns it on near the player.
            m_playerCloseEff.SetActive(false);
        });
    }
    #endregion

    #region Title
    //课题入口title
    private void __InitTitle(int topicId, Vector3 topicPos)
    {
        string path = Common.Utils.GetAssetName("Entrance3DTitle", AssetSuffixEnum.prefab);
        string assetbundlename = "maps_tropic01_ui_entrance3dtitle";
        ResourceLoader.ResourceManagerNew rmInstance = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        GameObjPool.GOLoader.LoadGo("Entrance3DTitle", assetbundlename, (GameObject prefab) =>
        {
            if (prefab == null)
            {
                Debug.LogError(path + "--未初始化成功！");
            }
            // The title is parented under the canvas. Its local position is reset, then
            // overwritten by the anchor's world position.
            GameObject itemObj = GameObject.Instantiate(prefab);
            //添加title初始化需要挂在Canvas下。
            itemObj.transform.SetParent(m_canvans.transform);
            // The topic ID is appended to the name, for example Entrance3DTitle(Clone)_5, so
            // titles of different topics can be told apart.
            itemObj.transform.name = itemObj.name + "_" + m_topicId;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.position = topicPos;

            m_titleTextObj = itemObj.AddComponent<TopicEntranceTitleItem>();
            m_titleTextObj.Init(topicId);
        });
    }
    #endregion

    //加载AssetBundle上的本地资源
    private void GetEffAssetObj(string assetName, string abName, Action<GameObject> cb)
    {
        ResourceLoader.ResourceManagerNew rmInstance = Core.TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        GameObjPool.GOLoader.LoadGo(assetName, abName, (GameObject prefab) =>
        {
            if (prefab == null)
            {
                Debug.LogError(assetName + "--未初始化成功！");
            }
            // Each call creates a new copy of the loaded prefab. The callback receives it and is
            // responsible for placing and destroying it.
            GameObject itemObj = GameObject.Instantiate(prefab);
            cb(itemObj);
        });
    }

    private PracticeItemState GetTopicState(int topicId)
    {
        PracticeMainProxy proxy = ProxyManager.GetInstance().GetProxyByType<PracticeMainProxy>();
        PracticeItemState state = proxy.GetPracticeItemState(topicId);
        return state;
    }

    /// <summary>
    /// LearnBegin and Learning share the "open" effect. A state not listed yields an empty asset
    /// name.
    /// </summary>
    private string GetTopicAssetName(int topicId)
    {
        PracticeItemState state = GetTopicState(topicId);
        string name = string.Empty;
        switch (state)
        {
            case PracticeItemState.Lock:
                name = "topic_entry_notopen";
                break;
            case PracticeItemState.LearnBegin:
                name = "topic_entry_open";
                break;
            case PracticeItemState.Learning:
                name = "topic_entry_open";
                break;
            case PracticeItemState.LearnEnd:
                name = "topic_entry_finish";
                break;
        }
        return name;
    }
    private string GetTopicAssetAbName(int topicId)
    {
        PracticeItemState state = GetTopicState(topicId);
        // The map module name is put into the bundle name. For example, module tropic01 in the
        // Learning state gives maps_tropic01_effect_topic_entry_open.
        string mapModuleName = Utils.GetMapModuleNameById(OceanWorldManager.GetInstance().MapId);
        string name = string.Empty;
        switch (state)
        {
            case PracticeItemState.Lock:
                name = string.Format("maps_{0}_effect_topic_entry_notopen", mapModuleName);
                break;
            case PracticeItemState.LearnBegin:
                name = string.Format("maps_{0}_effect_topic_entry_open", mapModuleName);
                break;
            case PracticeItemState.Learning:
                name = string.Format("maps_{0}_effect_topic_entry_open", mapModuleName);
                break;
            case PracticeItemState.LearnEnd:
                name = string.Format("maps_{0}_effect_topic_entry_finish", mapModuleName);
                break;
        }
        return name;
    }
    #endregion
    void OnDestroy()
    {
        // This removes the same three listeners that AddEvent registered in Init.
        RemoveEvent();
    }
}
