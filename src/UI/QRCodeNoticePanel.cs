/*
 * Shows a dismiss-only notice. Both the confirm button and TV key-ups lead to OnClickConfirmBtn,
 * which clears the purchase proxy's QR-scan flag and asks the UI system to hide this panel.
 * AddNotify and RemoveNotify must stay paired so the panel stops hearing keys once it is hidden.
 */
using System;
using Core;
using UnityEngine.UI;

namespace UI
{
    public class QRCodeNoticePanel:UIBase
    {
        private Button m_ConfirmBtn;

        public QRCodeNoticePanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_qrcodenoticepanel";
            AssetName = "QRCodeNoticePanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(UnityEngine.GameObject go)
        {
            base.Init(go);
            m_ConfirmBtn = Transform.Find("ConfirmBtn").GetComponent<Button>();
			AddClickEvent();
        }
        public override void Destroy()
        {
            base.Destroy();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        void TvInputKeyUp(int keyCode)
        {
            // Key events reach every subscribed panel. Only the panel the UI manager marks as TV
            // top reacts, so keys aimed elsewhere don't dismiss this notice.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.QRCodeNoticePanel)
            {
                return;
            }

            // Codes 23, 66 and 4 all dismiss the notice the same way. Any other code is ignored.
            if (keyCode == 23 || keyCode == 66)
            {
                OnClickConfirmBtn();
            }
            else if (keyCode == 4)
            {
                OnClickConfirmBtn();
            }
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
        }

        public override void Hide()
        {
            base.Hide();
        }
        
		private void AddClickEvent()
		{
			m_ConfirmBtn.onClick.AddListener(OnClickConfirmBtn);
		}
		
		private void OnClickConfirmBtn()
		{
			// Every dismissal path clears the scan flag first and only then fires the hide event.
			var purchaseProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.PurchaseProxy>();
			purchaseProxy.SetScanQrCode(false);
			EventDispatcher.TriggerEvent("HideUIPanel", PanelType.QRCodeNoticePanel);
		}
    }
}
