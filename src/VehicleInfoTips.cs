/*
 * Manages a screen-space name tip for a vehicle in the ocean scene, as a plain ITips object that
 * wraps a UI GameObject rather than a component. __Init wires the child objects, subscribes to
 * PurchaseCompelete and leaves the tip hidden; ShowPlantName binds a vehicle, fills the name for
 * the current language and shows the tip unless terrain hides the vehicle; UpdateInfo keeps it
 * placed over the vehicle. Release only hides it, while Destroy also removes the event
 * subscription, so each initialised tip needs Destroy to stop receiving purchase events.
 */
using Core;
using System;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Entity;
using proxy;

public class VehicleInfoTips : ITips
{
    private GameObject m_line;
    private Text m_fishNameZh;
    private Text m_fishNameEn;
    private GameObject m_chShopCar;
    private GameObject m_enShopCar;
    private Camera m_uiCamera;
    private Button m_fishBtn;
    private RectTransform m_parent;
    /// <summary>
    /// These fields stand in for MonoBehaviour's transform and gameObject, since this class is not
    /// a component; they stay null until __Init.
    /// </summary>
    private Transform transform;
    private GameObject gameObject;
    private VehicleEntity m_entity;
    private PurchaseProxy m_purchaseProxy;

    public VehicleEntity Entity
    {
        get
        {
            return m_entity;
        }

        set
        {
            m_entity = value;
        }
    }

    private void AddEvent()
    {
        EventDispatcher.AddEventListener("PurchaseCompelete", PurchaseCompelete);
    }

    private void RemoveEvent()
    {
        EventDispatcher.RemoveEventListener("PurchaseCompelete", PurchaseCompelete);
    }

    /// <summary>
    /// Hides both carts on any completed purchase; the next ShowPlantName recomputes them from the
    /// unlock state.
    /// </summary>
    private void PurchaseCompelete()
    {
        HideShopGo();
    }

    private void HideShopGo()
    {
        m_chShopCar.SetActive(false);
        m_enShopCar.SetActive(false);
    }

    public void __Init(GameObject go, RectTransform parent)
    {
        AddEvent();

        m_parent = parent;
        gameObject = go;
        transform = go.transform;
        transform.SetParent(m_parent);
        gameObject.transform.localScale = Vector3.one;
        Transform content = transform.Find("Dot/Line/");
        m_fishNameZh = content.Find("FishName_Zh").GetComponent<Text>();
        m_fishNameEn = content.Find("FishName_En").GetComponent<Text>();
        m_chShopCar = content.Find("FishName_Zh/shopCarImg").gameObject;
        m_enShopCar = content.Find("FishName_En/shopCarImg").gameObject;
        m_fishBtn = content.Find("InfoBtn").GetComponent<Button>();
        m_fishBtn.onClick.AddListener(__OnClick);
        Canvas canvas = UIManager.GetInstance().Canvas;
        // Unity's screen-to-rect conversion expects a null camera for Screen Space Overlay
        // canvases and the canvas camera otherwise.
        m_uiCamera = (canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera);
        go.SetActive(false);
        m_purchaseProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();

        HideShopGo();
    }
    public void ShowPlantName(VehicleEntity entity)
    {
        Entity = entity;
        // A covered vehicle leaves the tip's active state as it was; the name and carts are still
        // updated.
        if (!IsBeCovered(Entity))
        {
            SetActive(true);
        }
        if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            m_fishNameZh.gameObject.SetActive(true);
            m_fishNameEn.gameObject.SetActive(false);
            m_fishNameZh.text = VehicleParse.GetName(entity.vehicleBeanConfig.ID);
        }
        else
        {
            m_fishNameZh.gameObject.SetActive(false);
            m_fishNameEn.gameObject.SetActive(true);
            m_fishNameEn.text = VehicleParse.GetName(entity.vehicleBeanConfig.ID);
        }

        CheckAndShowShopCar();
    }

    public bool IsBeCovered(VehicleEntity entity)
    {
        var camPos = OceanWorldManager.GetInstance().GetOceanCamera().transform.position;
        var direction = entity.Transform.position - camPos;
        // Only the OceanGround layer can block the view; other entities and colliders are ignored.
        var layerMask = 1 << Common.Utils.GetLayerByName(LayerEnum.OceanGround);
        RaycastHit hit;
        // Casts from the camera toward the vehicle up to 100 units; with no hit the vehicle counts
        // as visible. For example, ground hit at 30 units with the vehicle 40 units away means
        // covered, except for config ID 20000008, which never is.
        if (Physics.Raycast(camPos, direction, out hit, 100.0f, layerMask))
        {
            var hitLength = Vector3.Distance(camPos, hit.point);
            var targetLength = Vector3.Distance(camPos, entity.Transform.position);

            if (entity.vehicleBeanConfig.ID == 20000008)
            {
                return false;
            }

            if (hitLength < targetLength)
            {
                return true;
            }

        }
        return false;
    }

    private void CheckAndShowShopCar()
    {
        if (Entity ==null)
        {
            return;
        }

        if (m_purchaseProxy.IsUnlockVehicle(Entity.vehicleBeanConfig.ID))
        {
            m_enShopCar.SetActive(false);
            m_chShopCar.SetActive(false);
        }
        else
        {
            m_enShopCar.SetActive(true);
            m_chShopCar.SetActive(true);
        }
    }

    public void UpdateInfo()
    {
        if (Entity != null)
        {
            __SetPosition();
        }
    }

    public void Release()
    {
        SetActive(false);
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
        RemoveEvent();
    }

    public void SetActive(bool state)
    {
        if (gameObject.activeSelf != state)
        {
            gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Projects with Camera.main, not the ocean camera used for the cover test, and converts the
    /// screen point into m_parent's local space.
    /// </summary>
    private void __SetPosition()
    {
        if (Entity != null)
        {
            VehicleEntity vehicle = Entity;
            Vector2 pos = RectTransformUtility.WorldToScreenPoint(Camera.main, vehicle.CenterPointTrans.position);
            if (CustomScenesManager.GetInstance().IsOnLandScene())
            {
                // On the land scene the tip sits 100 screen pixels above the vehicle's centre
                // point.
                pos += (Vector2.up * 100);
            }
            Vector2 targetPos;
            bool set = RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, pos, m_uiCamera, out targetPos);
            if (set)
            {
                ((RectTransform)this.transform).anchoredPosition = targetPos;
            }
        }
    }

    private void __OnClick()
    {
        if (null==Entity)
        {
            return;
        }

        // In console game mode a click only asks LoginProxy to reconnect the network; nothing
        // below runs.
        if (AppConst.ConsoleGameMode)
        {
            Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
        }
        else
        {
            PurchaseProxy purchaseProxy = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
            bool isUnlock = purchaseProxy.IsUnlockVehicle(Entity.vehicleBeanConfig.ID);
            if (!isUnlock)
            {
                // A locked vehicle opens the parent check, passing 82 and a callback that opens
                // the shop panel.
                UnityAction action = () =>
                {
                    EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.ShopPanel, new UIData());
                };
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.ParentCheckPanel, new UIData { data = new object[] { 82, action } });
                return;
            }

            // Audio row 130001 supplies the click sound and its bundle.
            var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(audioData.AudioName, AssetSuffixEnum.ogg), audioData.AbName);
            var myself = OceanWorldManager.GetInstance().MyselfEntity;
            // Switches the player into the Learning motion state aimed at this vehicle, then
            // blocks further clicks before entering the look mode for it.
            myself.ChangeMotionState("Learning", Entity);
            EventDispatcher.TriggerEvent<bool>("ForbiddengClick", true);
            EventDispatcher.TriggerEvent<EntityParent>("PlayerEnterLookFish", Entity);
        }
    }
}
