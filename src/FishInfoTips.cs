/*
 * Shows a floating label over one fish flock on screen, with the creature's localized name and a
 * shop-cart icon while that creature is still locked. __Init must run first: it finds the child
 * widgets, picks the UI camera, subscribes to the purchase event and hides the tip. ShowFishName
 * sets the shared Entity, and UpdateInfo, called repeatedly, keeps the label pinned to the fish
 * and re-tests terrain occlusion about once a second. A click either opens the parent-check prompt
 * leading to the shop, or, for unlocked creatures, switches the player into the "Learning"
 * observation state.
 */
using Core;
using DG.Tweening;
using Entity;
using proxy;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FishInfoTips : ITips
{
    private RectTransform m_parent;
    public Transform transform;
    private GameObject gameObject;
    private GameObject m_line;
    private Text m_fishNameZh;
    private Text m_fishNameEn;
    private GameObject m_chShopCar;
    private GameObject m_enShopCar;
    private Camera m_uiCamera;
    private Button m_fishBtn;
    private PurchaseProxy m_purchaseProxy;
    /// <summary>
    /// Seconds accumulated since the last occlusion test in UpdateInfo; reset to zero after each
    /// test.
    /// </summary>
    float duration;
    FishFlockEntity m_entity;

    public FishInfoTips()
    {
    }

    public FishFlockEntity Entity
    {
        get
        {
            return this.m_entity;
        }
        set
        {
            this.m_entity = value;
        }
    }

    /// <summary>
    /// Subscribes before wiring the children, so the "PurchaseCompelete" listener stays registered
    /// until Destroy removes it.
    /// </summary>
    public void __Init(GameObject go, RectTransform parent)
    {
        this.AddEvent();
        this.m_parent = parent;
        this.gameObject = go;
        this.transform = go.transform;
        this.transform.SetParent(this.m_parent);
        this.gameObject.transform.localScale = Vector3.one;
        Transform t1 = transform.Find("Dot/Line/");
        this.m_fishNameZh = t1.Find("FishName_Zh").GetComponent<Text>();
        this.m_fishNameEn = t1.Find("FishName_En").GetComponent<Text>();
        m_chShopCar = t1.Find("FishName_Zh/shopCarImg").gameObject;
        m_enShopCar = t1.Find("FishName_En/shopCarImg").gameObject;
        this.m_fishBtn = t1.Find("InfoBtn").GetComponent<Button>();
        this.m_fishBtn.onClick.AddListener(__OnClick);
        var canvas = Core.TSingletonM<UIManager>.GetInstance().Canvas;
        // ScreenPointToLocalPointInRectangle expects a null camera for Screen Space Overlay
        // canvases and the canvas camera otherwise.
        this.m_uiCamera = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
        // Starts hidden; ShowFishName or UpdateInfo turns it on.
        go.SetActive(false);
        m_purchaseProxy = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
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
    /// After any completed purchase both cart icons are hidden without re-checking which creature
    /// was bought.
    /// </summary>
    private void PurchaseCompelete()
    {
        HideShopGo();
    }

    private void HideShopGo()
    {
        m_enShopCar.SetActive(false);
        m_chShopCar.SetActive(false);
    }

    public void ShowFishName(FishFlockEntity entity)
    {
        this.Entity = entity;
        this.Entity.GetTargetShowFish(true);
        // Shown only when terrain does not block the line of sight; otherwise it stays hidden
        // until UpdateInfo's next occlusion test.
        if (!IsBeCovered(Entity))
        {
            this.SetActive(true);
        }
        // CN shows the Chinese text object; every other language uses the English one, but both
        // get the same CreatureParse name.
        if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
        {
            this.m_fishNameZh.gameObject.SetActive(true);
            this.m_fishNameEn.gameObject.SetActive(false);
            this.m_fishNameZh.text = CreatureParse.GetName(entity.config.ID);

        }
        else
        {
            this.m_fishNameZh.gameObject.SetActive(false);
            this.m_fishNameEn.gameObject.SetActive(true);
            this.m_fishNameEn.text = CreatureParse.GetName(entity.config.ID);
        }
        CheckAndShowShopCar();
    }

    /// <summary>
    /// Casts a ray from the ocean camera toward the entity and reports true only if it hits the
    /// OceanGround layer before reaching the entity.
    /// </summary>
    public bool IsBeCovered(FishFlockEntity entity)
    {
        var mainCameraPos = OceanWorldManager.GetInstance().GetOceanCamera().transform.position;
        Vector3 dir = entity.Transform.position - mainCameraPos;

        // The layer index becomes a single-bit mask, e.g. layer 8 gives 256, so only ground
        // colliders are tested.
        int mask = 1 << Common.Utils.GetLayerByName(LayerEnum.OceanGround);

        RaycastHit info;
        // The ray stops 0.1 units short of the entity, so ground touching the fish's own position
        // is not counted as cover.
        if (Physics.Raycast(mainCameraPos, dir, out info, dir.magnitude - 0.1f, mask))
        {
            float dist1 = Vector3.Distance(mainCameraPos, info.point);
            float dist2 = Vector3.Distance(mainCameraPos, entity.Transform.position);
            if (dist1 < dist2)
            {
                return true;
            }
        }
        return false;
    }

    void CheckAndShowShopCar()
    {
        if (Entity == null)
        {
            return;
        }
        // The cart icons are shown exactly when the creature is not unlocked in PurchaseProxy.
        bool isUnlock = m_purchaseProxy.IsUnlockCreature(Entity.config.ID);
        m_enShopCar.SetActive(!isUnlock);
        m_chShopCar.SetActive(!isUnlock);
    }

    public void UpdateInfo()
    {
        if (this.Entity != null)
        {
            this.__SetPosition();
            // With 60 fps frames of 1/60 s, duration first exceeds 1 on the 61st frame, so the
            // raycast runs roughly once a second rather than every frame.
            duration += Time.deltaTime;
            if (duration > 1)
            {
                duration = 0f;
                if (!IsBeCovered(Entity))
                {
                    SetActive(true);
                }
                else
                {
                    SetActive(false);
                }
            }
        }
    }

    public void Release()
    {
        SetActive(false);
    }

    public void Destroy()
    {
        GameObject.Destroy(this.gameObject);
        this.RemoveEvent();
    }

    /// <summary>
    /// Only calls GameObject.SetActive when the state actually changes.
    /// </summary>
    public void SetActive(bool state)
    {
        if (this.gameObject.activeSelf != state)
        {
            this.gameObject.SetActive(state);
        }
    }

    private void __SetPosition()
    {
        if (this.Entity != null)
        {
            GameObject shotTarget = this.Entity.CenterPointTrans.gameObject;
            if (shotTarget == null)
            {
                return;
            }
            // The world point is projected with Camera.main, then mapped into the parent rect
            // using the canvas camera chosen in __Init.
            Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, shotTarget.transform.position);
            Vector2 p;
            bool t = RectTransformUtility.ScreenPointToLocalPointInRectangle(this.m_parent, screenPos, this.m_uiCamera, out p);
            // If the conversion fails the tip keeps its previous position.
            if (t)
            {
                (transform as RectTransform).anchoredPosition = p;
            }
        }
    }
    void __OnClick()
    {
        if (this.Entity != null)
        {
            // In console game mode a click only triggers a network reconnect and skips all
            // purchase and observation logic.
            if (AppConst.ConsoleGameMode)
            {
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
            }
            else
            {
                PurchaseProxy purchaseProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PurchaseProxy>();
                if (!purchaseProxy.IsUnlockCreature(Entity.config.ID))
                {
                    // For a locked creature the parent-check panel is opened with this callback,
                    // which opens the shop panel, and the observation flow is not started.
                    UnityAction callback = () =>
                    {
                        EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, new UIData());
                    };
                    UIData uiData = new UIData();
                    uiData.data = new object[] { 82, callback };
                    EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, uiData);
                    return;
                }
                // Plays the click sound from the audio table entry with this id as an .ogg asset
                // from its bundle.
                AudioFilesBean afb = AudioFilesMgr.instance.GetDataById(130001);
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Common.Utils.GetAssetName(afb.AudioName, AssetSuffixEnum.ogg), afb.AbName);
                var myself = OceanWorldManager.GetInstance().MyselfEntity;
                myself.ChangeMotionState("Learning", Entity);

                //行为观察打点
                DataStatisticsManager.SetPointData("bw_biology_observe_nop", PointDataType.UV, InterfaceType.ActiveInterFace);
                DataStatisticsManager.SetPointData("bw_biology_observe_freq", PointDataType.PV, InterfaceType.ActiveInterFace);

                // After entering "Learning", further clicks are blocked and listeners are told the
                // player is now looking at this entity.
                EventDispatcher.TriggerEvent<bool>("ForbiddengClick",true);
                EventDispatcher.TriggerEvent<EntityParent>("PlayerEnterLookFish",Entity);

            }
          
        }
    }

  
}
