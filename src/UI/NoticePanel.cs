/*
 * Shows one line of text and hides itself ShowTime (2500) TimerHeap units later by raising
 * HideUIPanel for itself. The pending timer id lives in m_hideTimerId. Show cancels any earlier
 * timer before arming a new one, so a notice shown again while it is up gets a full fresh period.
 * Hide cancels the timer so that a leftover timer cannot close a later notice.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The short notice of DialogSystem: data { text }. It closes itself after a few seconds.
    /// </summary>
    public class NoticePanel : UIBase
    {
        private const uint ShowTime = 2500;

        private Text m_contentText;
        private uint m_hideTimerId;

        public NoticePanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_noticepanel";
            AssetName = "NoticePanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_contentText = Transform.Find("Content/Text").GetComponent<Text>();
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            SetText(m_contentText, (string)data.data[0]);
            DelHideTimer();
            m_hideTimerId = TimerHeap.AddTimer(ShowTime, 0, () =>
            {
                // Cleared before the hide is raised, so a later DelHideTimer finds no pending
                // timer to delete.
                m_hideTimerId = 0;
                EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.NoticePanel);
            });
        }

        public override void Hide()
        {
            DelHideTimer();
            base.Hide();
        }

        private void DelHideTimer()
        {
            // 0 means no timer is pending.
            if (m_hideTimerId != 0)
            {
                TimerHeap.DelTimer(m_hideTimerId);
                m_hideTimerId = 0;
            }
        }
    }
}
