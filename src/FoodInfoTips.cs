/*
 * Shows a clickable marker over a fish flock that, when pressed, plays a UI sound and makes the
 * player entity start hunting that flock. __Init must run first to find the button, choose the UI
 * camera and hide the marker; ShowFishName then sets the shared Entity and shows it immediately.
 * UpdateInfo, called repeatedly, only moves the marker over the flock's target fish, with no
 * occlusion test and no event subscriptions, so Destroy just removes the GameObject.
 */
using Core;
using DG.Tweening;
using Entity;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FoodInfoTips : ITips
{
    private RectTransform m_parent;
    private Transform transform;
    private GameObject gameObject;
    private Button m_btn;
    private Camera m_uiCamera;
    FishFlockEntity m_entity;

    public FoodInfoTips()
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

    public void ShowFishName(FishFlockEntity entity)
    {
        this.Entity = entity;
        this.Entity.GetTargetShowFish(true);
        this.SetActive(true);
    }

    public void __Init(GameObject go, RectTransform parent)
    {

        this.m_parent = parent;
        this.gameObject = go;
        this.transform = go.transform;
        this.transform.SetParent(this.m_parent);
        this.gameObject.transform.localScale = Vector3.one;
        // The child named "btn" must exist; its click handler is wired once here.
        this.m_btn = transform.Find("btn").GetComponent<Button>();

        var canvas = Core.TSingletonM<UIManager>.GetInstance().Canvas;
        // Overlay canvases need a null camera for the screen-to-local conversion in __SetPosition.
        this.m_uiCamera = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
        this.m_btn.onClick.AddListener(__OnClick);


        go.SetActive(false);
    }

    public void UpdateInfo()
    {
        if (this.Entity != null)
        {
            this.__SetPosition();
        }
    }

    public void Release()
    {
        SetActive(false);
    }

    public void Destroy()
    {
        GameObject.Destroy(this.gameObject);
    }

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
            // Follows the fish returned by GetTargetShowFish(false); when none is returned the
            // marker keeps its last position.
            var target = this.Entity.GetTargetShowFish(false);
            if (target == null)
            {
                return;
            }
            Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, target.transform.position);
            Vector2 p;
            bool t = RectTransformUtility.ScreenPointToLocalPointInRectangle(this.m_parent, screenPos, this.m_uiCamera, out p);
            if (t)
            {
                (transform as RectTransform).anchoredPosition = p;
            }
        }
    }

    private void __OnClick()
    {
        if (this.Entity != null)
        {
            Debug.Log("点击了鱼捕食");
            AudioFilesBean afb = AudioFilesMgr.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Common.Utils.GetAssetName(afb.AudioName, AssetSuffixEnum.ogg), afb.AbName);
            var myself = OceanWorldManager.GetInstance().MyselfEntity;
            // Hunting starts only when the player entity exists; the sound plays either way.
            if (myself != null)
            {
                myself.StartHunting(Entity);

            }
        }
    }



}
