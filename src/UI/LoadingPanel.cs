/*
 * Progress-bar panel that animates a fill image toward a target fraction received through events
 * and runs a completion callback once loading reaches 100 percent. "LoadingProgress" sets the
 * target, OnUpdate moves the fill toward it each frame, and "LoadingFinish" jumps the bar to full
 * and supplies the callback that __CheckFinish invokes.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class LoadingPanel : UIBase
    {
        Image m_percentSlider;
        /// <summary>
        /// Target fill in the 0..1 range; the displayed fillAmount trails behind it.
        /// </summary>
        float m_curPercent = 0.0f;
        System.Action m_callback;
        /// <summary>
        /// Fill gained per second, so the bar can cross its whole range in half a second.
        /// </summary>
        const float speed = 2.0f;

        public LoadingPanel()
        {
            LayerType = UILayerType.Loading;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_loadingpanel";
            AssetName = "LoadingPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(UnityEngine.GameObject go)
        {
            base.Init(go);
            m_percentSlider = Transform.Find("progressBg/Image").GetComponent<Image>();
        }

        public override void AddNotify()
        {
            EventDispatcher.AddEventListener<int>("LoadingProgress", __UpdateLoadingProgress);
            EventDispatcher.AddEventListener<System.Action>("LoadingFinish", __FinishLoading);
        }

        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<int>("LoadingProgress", __UpdateLoadingProgress);
            EventDispatcher.RemoveEventListener<System.Action>("LoadingFinish", __FinishLoading);
        }

        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            // Show resets both the bar and the target, so a reused panel starts again from empty.
            m_callback = data.callback;
            m_percentSlider.fillAmount = 0;
            m_curPercent = 0;
        }

        public override void OnUpdate(float deltaTime)
        {
            // The bar only grows: it advances by speed*deltaTime and is clamped to the target. For
            // example, a fill of 0.3 with a target of 0.5 and a deltaTime of 0.05 gives 0.4.
            if (m_curPercent - m_percentSlider.fillAmount >= 0.001f)
            {
                float value = m_percentSlider.fillAmount + speed * deltaTime;
                value = Mathf.Clamp(value, 0, m_curPercent);
                m_percentSlider.fillAmount = value;
            }
            // This check runs every frame while the bar is nearly full, but the callback still
            // needs the target itself to reach 1.
            if (m_percentSlider.fillAmount >= 0.99f)
            {
                __CheckFinish();
            }
        }

        void __UpdateLoadingProgress(int progress)
        {
            float distance = (progress * 0.01f) - m_curPercent;
            // Converts a percentage to a fraction, so 50 becomes 0.5.
            m_curPercent = progress * 0.01f;
            __CheckFinish();
        }

        void __FinishLoading(System.Action callback)
        {
            m_percentSlider.fillAmount = 1;
            m_callback = callback;
            __UpdateLoadingProgress(100);
        }

        public override void Hide()
        {
            base.Hide();
        }

        void __CheckFinish()
        {
            // The callback is cleared after it runs, so it fires at most once per assignment.
            if (m_curPercent >= 1.0f && m_callback != null)
            {
                m_callback();
                m_callback = null;
            }
        }
    }
}
