/*
 * Shows a floating name label for a plant in the 3D ocean scene, with a shop-cart icon while the
 * plant's creature is not unlocked. __Init must run first: it subscribes to the purchase-complete
 * event, binds the child widgets, picks the UI camera and hides the label. ShowPlantName then
 * binds an entity, shows the label unless terrain blocks the view, and fills the name in the
 * current language. UpdateInfo re-projects the plant onto the parent rect. A click either routes a
 * locked creature to a parent check that can open the shop, or starts the player's learning view.
 */
using Core;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using proxy;
using Common;
using ResourceLoader;
using UnityEngine.Events;


public class PlantInfoTips : ITips {


    #region 组件及数据
    private GameObject m_line;
    private Text m_fishNameZh;
    private Text m_fishNameEn;
    private GameObject m_chShopCar;
    private GameObject m_enShopCar;
    private Camera m_uiCamera;
    private Button m_fishBtn;
    private RectTransform m_parent;
    /// <summary>
    /// These are plain fields set in __Init, because this type is not a component and has no
    /// transform or gameObject of its own.
    /// </summary>
    private Transform transform;
    private GameObject gameObject;
    private PlantEntity m_entity;

    //点击事件
    private static UnityAction s_clickAction;

    /// <summary>
    /// This proxy is cached in __Init and read by CheckAndShowShopCar to decide whether the cart
    /// icons show.
    /// </summary>
    private PurchaseProxy m_purchaseProxy;
    #endregion


    #region [Attribs]
    public PlantEntity Entity {

        get {

            return m_entity;
        }
        set {
            m_entity = value;

        }
    }
    #endregion


    #region [Method]
    #region 事件监听
    private void AddEvent()
    {
        EventDispatcher.AddEventListener("PurchaseCompelete", PurchaseCompelete);
    }
    private void RemoveEvent()
    {
        EventDispatcher.RemoveEventListener("PurchaseCompelete", PurchaseCompelete);
    }
    #endregion
    /// <summary>
    /// A completed purchase hides both cart icons without checking the entity again. The next
    /// ShowPlantName decides again from the unlock state.
    /// </summary>
    private void PurchaseCompelete()
    {
        HideShopGo();
    }
    //隐藏商店信息牌
    private void HideShopGo()
    {
        m_chShopCar.SetActive(false);
        m_enShopCar.SetActive(false);
    }
    //初始化基础组件
    public void __Init(GameObject go, RectTransform parent)
    {
        // This subscription is removed only in Destroy, so a label that is only released still
        // reacts to purchases.
        AddEvent();
        m_parent = parent;
        gameObject = go;
        transform = go.transform;
        transform.SetParent(m_parent);
        gameObject.transform.localScale = Vector3.one;

        // The paths are relative to the prefab's hierarchy. A missing child makes Find return
        // null, and the following .gameObject or GetComponent then throws.
        m_line = transform.Find("Dot/Line/").gameObject;
        m_fishNameZh = m_line.transform.Find("FishName_Zh").GetComponent<Text>();
        m_fishNameEn = m_line.transform.Find("FishName_En").GetComponent<Text>();
        m_chShopCar = m_line.transform.Find("FishName_Zh/shopCarImg").gameObject;
        m_enShopCar = m_line.transform.Find("FishName_En/shopCarImg").gameObject;
        m_fishBtn = m_line.transform.Find("InfoBtn").GetComponent<Button>();
        m_fishBtn.onClick.AddListener(__OnClick);

        Canvas canvas = UI.UIManager.GetInstance().Canvas;
        // An overlay canvas needs a null camera for the later screen-to-local conversion. Any
        // other render mode uses the canvas camera.
        m_uiCamera = (canvas.renderMode == RenderMode.ScreenSpaceOverlay) ? null : canvas.worldCamera;
        // The label stays hidden until ShowPlantName activates it.
        go.SetActive(false);
        m_purchaseProxy = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
    }
    //设置生物
    public void ShowPlantName(PlantEntity entity)
    {
        Entity = entity;
        // An occluded plant does not activate the label, but a label that is already visible is
        // left as it is.
        if (IsBeCovered(Entity) == false)
        {
            SetActive(true);
        }
       
        if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            m_fishNameZh.gameObject.SetActive(true);
            m_fishNameEn.gameObject.SetActive(false);
            // Both branches read the name by the same config ID. Only the Text that is shown
            // differs.
            m_fishNameZh.text = CreatureParse.GetName(entity.config.ID);
        }
        else
        {
            m_fishNameZh.gameObject.SetActive(false);
            m_fishNameEn.gameObject.SetActive(true);
            m_fishNameEn.text = CreatureParse.GetName(entity.config.ID);
        }
        CheckAndShowShopCar();
    }
    //判断是否被遮挡
    public bool IsBeCovered(PlantEntity entity)
    {
        Vector3 startPos = OceanWorldManager.GetInstance().GetOceanCamera().transform.position;
        Vector3 dir = entity.Transform.position - startPos;
        // The mask holds only the OceanGround layer bit, so no other collider can block the ray.
        int layerMask = 1 << Utils.GetLayerByName(LayerEnum.OceanGround);
        RaycastHit hitTest;
        // The ray stops 0.1 short of the plant. For a plant 10 units away, it is cast 9.9 units,
        // so ground at the plant's own pivot does not count.
        if (Physics.Raycast(startPos, dir, out hitTest, dir.magnitude - 0.1f, layerMask))
        {
            float distBetwenGroundAndCam = Vector3.Distance(startPos, hitTest.point);
            float distBetwenPlantAndCam = Vector3.Distance(startPos, entity.Transform.position);
            if (distBetwenGroundAndCam < distBetwenPlantAndCam)
            {
                return true;
            }
        }
        return false;
    }
    //检查并显示未购买图标
    private void CheckAndShowShopCar()
    {
        if (Entity == null)
            return;
        // True means the creature is owned, so both cart icons are shown only when this is false.
        bool dic = m_purchaseProxy.IsUnlockCreature(Entity.config.ID);
        m_enShopCar.SetActive(!dic);
        m_chShopCar.SetActive(!dic);
    }
    //刷新位置信息
    public void UpdateInfo()
    {
        // Until an entity is bound, the label keeps its position.
        if (Entity != null)
        {
            __SetPosition();
        }
    }
    //关闭
    public void Release()
    {
        SetActive(false);
    }
    //销毁
    public void Destroy()
    {
        // This removes the UI object and the purchase listener together, so the instance should
        // not be shown again afterwards.
        GameObject.Destroy(gameObject);
        RemoveEvent();
    }
    public void SetActive(bool state)
    {
        // The label is toggled only on a change, which avoids redundant SetActive calls.
        if (gameObject.activeSelf != state)
        {
            gameObject.SetActive(state);
        }
    }
    //设置位置
    private void __SetPosition()
    {

        if (this.Entity != null)
        {
            PlantEntity entity = Entity;
            // The plant's center is projected with the main scene camera. It is then mapped into
            // m_parent's local space through the UI camera chosen in __Init.
            Vector2 position = UnityEngine.RectTransformUtility.WorldToScreenPoint(Camera.main, entity.CenterPointTrans.position);
            Vector2 newPosition;
            bool bIn = RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, position, m_uiCamera, out newPosition);
            // If the point cannot be mapped onto the parent's plane, the label keeps its last
            // position.
            if (bIn == true)
            {
                (this.transform as RectTransform).anchoredPosition = newPosition;
            }
        }
    }
    #endregion

    #region  点击事件
    private void __OnClick()
    {
        if (this.Entity != null)
        {

            // In console mode a click only asks the login proxy to reconnect and does nothing
            // else.
            if (AppConst.ConsoleGameMode == true)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }
            PurchaseProxy m_purchaseProxy = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
            // For a locked creature, the parent check panel gets an array whose second element is
            // a callback that opens the shop panel.
            if (m_purchaseProxy.IsUnlockCreature(Entity.config.ID) == false)
            {
                UnityAction openShopAction = () =>
                {
                    EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ShopPanel, new UIData());
                };

                UIData data = new UIData();
                data.data = new object[] { 82, openShopAction };
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCheckPanel, data);
                return;
            }
            //播放声音
            AudioFilesBean audioBean = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(audioBean.AudioName, AssetSuffixEnum.ogg), audioBean.AbName);

            //玩家设置状态
            var myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            // This switches the player into the Learning motion state aimed at this plant.
            myselfEntity.ChangeMotionState("Learning", this.Entity);

            //数据统计上传
            DataStatisticsManager.SetPointData("bw_biology_observe_nop", PointDataType.UV, InterfaceType.ActiveInterFace); //海底世界-水下生物观察界面(主动界面)学习点击数
            DataStatisticsManager.SetPointData("bw_biology_observe_freq", PointDataType.PV, InterfaceType.ActiveInterFace); //海底世界-水下生物观察界面(主动界面)学习点击量

            // Clicks are blocked first, then the look-at event carries this plant as the target.
            EventDispatcher.TriggerEvent<bool>("ForbiddengClick", true);
            EventDispatcher.TriggerEvent<Entity.EntityParent>("PlayerEnterLookFish", this.Entity);
        }
    }
    #endregion
}
