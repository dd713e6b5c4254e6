/*
 * Shows a notice panel on the loading layer that the user can accept or dismiss by mouse/touch or
 * TV remote. Accepting, by the button or a center/enter key, records a statistics point, closes
 * this panel and opens the account panel in phone-binding mode. The back key only closes it.
 * Key-up events are acted on only after a key-down has arrived since the last Show while this
 * panel is the TV focus panel, so a key held when the panel appeared does not trigger it.
 */
using System;
using System.Net.NetworkInformation;
using Core;
using UI;
using UnityEngine.Profiling;
using TMPro;
using UnityEngine.Video;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class TrailNoticePanel : UIBase
    {
        private const int KeyCodeDpadCenter = 23;
        private const int KeyCodeEnter = 66;
        private const int KeyCodeBack = 4;

        private Button confirmBtn;
        private GameObject m_text;
        /// <summary>
        /// Set by a key-down that reaches this panel and cleared by each Show; key-ups are ignored
        /// while it is false.
        /// </summary>
        private bool m_bCanDealUpEvent;

        public TrailNoticePanel()
        {
            LayerType = UILayerType.Loading;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_trailnoticePanel";
            AssetName = "TrailNoticePanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            DataStatisticsManager.SetPointData("PopBindingPhone", PointDataType.Guide, InterfaceType.PayInterface);
            confirmBtn = Transform.Find("confirmBtn").GetComponent<Button>();
            m_text = Transform.Find("Text").gameObject;
            confirmBtn.onClick.AddListener(OnClickConfirm);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // Any non-empty data array hides the default text object; null data or an empty array
            // shows it.
            if (data != null && data.data != null && data.data.Length > 0)
            {
                m_text.SetActive(false);
            }
            else
            {
                m_text.SetActive(true);
            }

            m_bCanDealUpEvent = false;
        }

        private void OnClickConfirm()
        {
            DataStatisticsManager.SetPointData("ClickBindingButton", PointDataType.Guide, InterfaceType.PayInterface);
            // Closes this panel first, then asks for the account panel with the phone-binding type
            // as its only data item.
            EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.TrailNoticePanel);
            UIData data = new UIData();
            data.data = new object[1] { AccountPanelType.BindindPhone };
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel",
                PanelType.RegisterAccountPanel, data);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyDown", TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        void TvInputKeyDown(int keyCode)
        {
            // Keys are ignored unless the UI manager reports this panel as the one that should
            // take TV input.
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.TrailNoticePanel)
            {
                return;
            }
            m_bCanDealUpEvent = true;
        }

        void TvInputKeyUp(int keyCode)
        {
            if (UIManager.GetInstance().TvNeedTopPanel != PanelType.TrailNoticePanel)
            {
                return;
            }

            if (!m_bCanDealUpEvent)
            {
                return;
            }

            if (keyCode == KeyCodeDpadCenter || keyCode == KeyCodeEnter)
            {
                OnClickConfirm();
            }
            else if (keyCode == KeyCodeBack)
            {
                // Back dismisses the panel without opening the account panel or recording a point.
                EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.TrailNoticePanel);
            }
        }
    }
}
