/*
 * Fills one progress row for a topic: its localized name, earned stars over the total obtainable,
 * a slider for that fraction, and its icon and background sprites. OnShow drives everything: it
 * makes sure the cached child components exist, reads the topic and reward rows by ID, and then
 * starts the two asynchronous sprite loads.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using UI;
using proxy;
using ExcelParser;
using Core;
using ResourceLoader;

public class MapProgressItem : MonoBehaviour
{
    public Image m_iconBg;
    public Image m_icon;
    public Slider m_slider;
    public Text m_scoreText;
    public LocalizedText m_disText;

    private int m_curID;
    private TopicBean m_beanData;
    /// <summary>
    /// Total stars for the shown topic; it stays 21 until a reward row is found, and otherwise
    /// keeps whatever the last OnShow set.
    /// </summary>
    private float m_allstar = 21;
    private bool m_bInit;

    public void Awake()
    {
        // The flag makes the lookups run once, whether Unity calls Awake or OnShow calls it first
        // on an object that was never active.
        if (m_bInit)
            return;
        m_bInit = true;

        m_iconBg = transform.Find("FishBg").GetComponent<Image>();
        m_icon = transform.Find("FishBg/Icon").GetComponent<Image>();
        m_slider = transform.Find("Slider").GetComponent<Slider>();
        m_scoreText = transform.Find("ScoreText").GetComponent<Text>();
        m_disText = transform.Find("DisText").GetComponent<LocalizedText>();
    }

    public void OnShow(int id)
    {
        if (m_bInit == false)
        {
            Awake();
        }

        if (isActiveAndEnabled == false)
            gameObject.SetActive(true);

        m_curID = id;
        m_beanData = TopicMgr.instance.GetDataById(m_curID);
        if (m_beanData == null)
            return;

        TopicRewardBean rewardBean = TopicRewardMgr.instance.GetDataById(m_curID);
        if (rewardBean != null)
        {
            // Total = RewardNum1 × 3 + Num + Num1 + Num2 + Num3. Example: RewardNum1 4 and Nums 1,
            // 2, 3, 3 give 12 + 9 = 21.
            m_allstar = rewardBean.RewardNum1;
            m_allstar = m_allstar * 3;
            m_allstar = rewardBean.Num + rewardBean.Num1 + rewardBean.Num2 + rewardBean.Num3 + m_allstar;
        }

        // 设置对应的名字
        string strName = string.Empty;
        // Only Chinese uses the zh_CN name table; every other language uses the English one.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            strName = TopiceName_zh_CNMgr.instance.GetDataById(m_beanData.ID).Name;
        }
        else
        {
            strName = TopiceName_enMgr.instance.GetDataById(m_beanData.ID).Name;
        }
        m_disText.SetLocalizationName(strName);

        // 显示对应的星级，已获取多少
        int allStar = ProxyManager.GetInstance().GetProxyByType<PracticeMainProxy>().GetPracticeAllStar(m_curID);
        m_scoreText.text = allStar.ToString() + "/" + m_allstar;

        // m_allstar is a float, so this is not integer division: 7 of 21 gives 0.333 rather than
        // 0, while a total of 0 gives infinity or NaN.
        m_slider.value = allStar / m_allstar;

        // 初始化
        InitBg();
        InitIcon();
    }

    public void InitBg()
    {
        string assetName = Common.Utils.GetAssetName(m_beanData.UIBgIcon, AssetSuffixEnum.png);
        ResourceManagerNew.GetInstance().LoadAssetAsync<Sprite>(assetName, "maps_tropic01_icon_map", delegate (Sprite prefab)
        {
            if (prefab == null)
            {
                Debug.LogError("MapProgressItem.InitIcon.prefab == null");
                return;
            }

            m_iconBg.sprite = prefab;
        });
    }

    public void InitIcon()
    {
        string assetName = Common.Utils.GetAssetName(m_beanData.Icon, AssetSuffixEnum.png);
        string abName = m_beanData.IconAbname;
        ResourceManagerNew.GetInstance().LoadAssetAsync<Sprite>(assetName, abName, delegate (Sprite prefab)
        {
            if (prefab == null)
            {
                Debug.LogError("MapProgressItem.InitIcon.prefab == null");
                return;
            }

            m_icon.sprite = prefab;
            m_icon.SetNativeSize();

            float fScale = m_beanData.UIScale;
            m_icon.transform.localScale = new Vector3(fScale, fScale, fScale);
        });
    }
}
