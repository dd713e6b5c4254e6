/*
 * Fills one entry of the ocean creature list: OnShow reads the creature's table row and sets its
 * title, map background, asynchronously loaded icon, and lock and download markers. The row's
 * AssetModule number picks a MapType, which decides the download status asked of AssetModuleProxy.
 * A click passes three gates in order: a missing download raises DownloadUpdate, a locked creature
 * opens the parent check leading to the shop, and otherwise ShowContent is raised with the
 * creature ID.
 */
using Core;
using ExcelParser;
using UI;
using UnityEngine;
using UnityEngine.UI;
using ResourceLoader;
using proxy;
using UnityEngine.Events;

public class AnimalsInfoItem : MonoBehaviour
{
    /// <summary>
    /// Guards Awake so the child lookups and the click listener run once, whether Unity or OnShow
    /// calls it first.
    /// </summary>
    private bool m_bInit = false;
    private Button m_button;
    private LocalizedText m_titleText;
    private Image m_icon;
    private Transform m_lockIcon;
    private GameObject m_xiazai;
    /// <summary>
    /// Holds the first five children in sibling order; ShowBg hides all of them and then activates
    /// one.
    /// </summary>
    private GameObject[] bgList = new GameObject[5];
    private bool m_bUnLock;


    private int m_curMapID;               //海洋地图资源
    private MapType m_curMapType;      //海洋地图资源
    private int m_id;
    private string m_iconName;
    private AssetModuleStatus assetStatus;
    private float m_scale;

    public void Awake()
    {
        if (m_bInit)
        {
            return;
        }
        m_bInit = true;
        m_button = transform.GetComponent<Button>();
        m_titleText = transform.Find("Text").GetComponent<LocalizedText>();
        m_icon = transform.Find("Mask/Image").GetComponent<Image>();
        m_lockIcon = transform.Find("LockIcon");
        m_xiazai = transform.Find("xiazai").gameObject;
        for (int i = 0; i < 5; i++)
        {
            bgList[i] = transform.GetChild(i).gameObject;
        }
        m_button.onClick.AddListener(OnClickItemButton);
    }

    public void OnClickItemButton()
    {
        // Download is checked before the lock, so a locked creature whose map is not fully
        // downloaded still triggers the download flow.
        if (assetStatus != AssetModuleStatus.Finish)
        {
            EventDispatcher.TriggerEvent(OceanSystemEventsType.DownloadUpdate, m_curMapID);
            return;
        }
        if (!m_bUnLock)
        {
            // The shop panel is opened only from this callback, which is passed to the parent
            // check panel together with the value 82.
            UnityAction action = () =>
            {
                UIData data = new UIData();
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.ShopPanel, data);
            };
            EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.ParentCheckPanel, new UIData { data = new object[] { 82, action } });

            return;
        }
        EventDispatcher.TriggerEvent(OceanSystemEventsType.ShowContent, m_id);
    }

    /// <summary>
    /// 展示动物百科信息
    /// </summary>
    public void OnShow(int ID, int index)
    {
        if (!m_bInit)
        {
            Awake();
        }
        m_id = ID;
        InitAnimalsInfo();
        PurchaseProxy proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
        m_bUnLock = proxy.IsUnlockCreature(m_id);
        m_lockIcon.gameObject.SetActive(!m_bUnLock);
    }

    private MapType GetMapTypeById(int id)
    {
        // Asset module numbers 1 to 5 map to fixed map types; any other number yields
        // MapType.Unknown.
        MapType mapType = MapType.Unknown;
        if (id == 1)
            mapType = MapType.Tropic01;
        if (id == 2)
            mapType = MapType.Tropic02;
        if (id == 3)
            mapType = MapType.DeepOcean01;
        if (id == 4)
            mapType = MapType.Island01;
        if (id == 5)
            mapType = MapType.FrigidZone01;
        return mapType;
    }

    //更新资源状态
    public void UpdateDownloadInfo()
    {
        assetStatus = CheckDownload(m_curMapType);
        // The download marker is only ever hidden here; nothing in this class shows it again.
        if (assetStatus != AssetModuleStatus.NotDownload)
        {
            m_xiazai.SetActive(false);
        }
    }

    public void UpdatePurchaseInfo()
    {
        PurchaseProxy proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
        m_bUnLock = proxy.IsUnlockCreature(m_id);
        m_lockIcon.gameObject.SetActive(!m_bUnLock);
    }

    /// <summary>
    /// 根据OceanCreature表中数据初始化信息
    /// </summary>
    private void InitAnimalsInfo()
    {
        OceanCreatureBean data = OceanCreatureMgr.instance.GetDataById(m_id);

        m_curMapID = data.AssetModule;
        m_curMapType = GetMapTypeById(data.AssetModule);
        assetStatus = CheckDownload(m_curMapType);


        m_scale = data.HandBookSize;

        ShowBg(((int)m_curMapType)-1);
        if (assetStatus != AssetModuleStatus.NotDownload)
        {
            m_xiazai.SetActive(false);
        }

        if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            var chData = OceanCreatureDes_zh_CNMgr.instance.GetDataById(m_id);
            var enData = OceanCreatureDes_enMgr.instance.GetDataById(m_id);
            // Chinese mode shows the English name above the Chinese one; Replace turns literal
            // backslash-n text from the tables into real line breaks.
            m_titleText.text = string.Format("{0}\n{1}", enData.Name, chData.Name);
            m_titleText.text = m_titleText.text.Replace("\\n", "\n");
        }
        else
        {
            var enData = OceanCreatureDes_enMgr.instance.GetDataById(m_id);
            m_titleText.text = enData.Name;
        }
        InitIcon(data.Card, data.IconAbname);
    }

    public void InitIcon(string iconName, string abName)
    {
        this.m_iconName = iconName;
        iconName = Common.Utils.GetAssetName(iconName, AssetSuffixEnum.png);
        ResourceManagerNew.GetInstance().LoadAssetAsync<Sprite>(iconName, abName, (prefab) =>
        {

            if (prefab == null)
            {
                Debug.LogError("KnowledgeItem.InitIcon.prefab == null");
                return;
            }

            // m_iconName holds the latest requested name, so a sprite from an earlier request is
            // dropped when the item was reused before that load finished.
            if (!string.Equals(m_iconName, prefab.name))
            {
                return;
            }

            m_icon.sprite = prefab;
            // SetNativeSize sizes the image to the sprite, then HandBookSize from the table scales
            // it uniformly on x and y.
            m_icon.SetNativeSize();

            m_icon.transform.localScale=new Vector3(m_scale, m_scale);

        });
    }

    /// <summary>
    /// 判断录用资源是否下载
    /// </summary>
    AssetModuleStatus CheckDownload(MapType mapType)
    {
        // Tropic01 counts as finished without a query; other maps are asked by lowercase names,
        // e.g. DeepOcean01 as type "maps", name "deepocean01".
        if (mapType == MapType.Tropic01)
        {
            return AssetModuleStatus.Finish;
        }

        string type = ModuleType.Maps.ToString().ToLower();
        string name = mapType.ToString().ToLower();
        AssetModuleProxy proxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<AssetModuleProxy>();
        return proxy.GetAssetModuleStatus(type, name);
    }

    private void ShowBg(int index)
    {
        for (int i = 0; i < bgList.Length; i++)
        {
            bgList[i].SetActive(false);
        }
        GameObject bg = bgList[index];
        bg.SetActive(true);
    }
}
