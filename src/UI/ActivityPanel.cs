/*
 * Panel whose Show turns one child on or off per activity flag of ActivityProxy and clears the
 * proxy's first-open flag. Go opens the parent check panel with a callback that opens the shop;
 * close either reopens the shop or hides this panel, depending on whether ShopPanel was in the
 * hide list this panel was shown with.
 */
using System;
using Core;
using proxy;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The current VIP activities (national day, buy one get two) as ActivityProxy knows them.
    /// Go leads through the parent check to the shop; close returns to the shop when the shop
    /// opened it.
    /// </summary>
    public class ActivityPanel : UIBase
    {
        private GameObject m_nationalDayObj;
        private GameObject m_buyOneGetTwoObj;
        private bool m_isFromShop;

        public ActivityPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_activitypanel";
            AssetName = "ActivityPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_nationalDayObj = Transform.Find("Activities/NationalDay").gameObject;
            m_buyOneGetTwoObj = Transform.Find("Activities/BuyOneGetTwo").gameObject;
            SetChildClick("BtnGo", OnClickGo);
            SetChildClick("BtnClose", OnClickClose);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // The panel counts as opened from the shop when its UIData asked to hide ShopPanel;
            // OnClickClose reads this.
            m_isFromShop = data.needHidePanelList.Contains(PanelType.ShopPanel);
            ActivityProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ActivityProxy>();
            // Set false on every Show, whichever button is pressed afterward.
            proxy.IsFirstOpenActivity = false;
            m_nationalDayObj.SetActive(proxy.IsNationalDay);
            m_buyOneGetTwoObj.SetActive(proxy.IsBuyOneGetTwo);
        }

        private void OnClickGo()
        {
            PlayBtnAudio();
            UnityAction openShop = () =>
            {
                UIData shopData = new UIData();
                shopData.needHidePanelList.Add(PanelType.ActivityPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, shopData);
            };
            UIData data = new UIData();
            // Payload for the check panel: this panel's type, the action to run once the check
            // passes, and true.
            data.data = new object[] { PanelType.ActivityPanel, openShop, true };
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, data);
        }

        private void OnClickClose()
        {
            PlayBtnAudio();
            if (m_isFromShop)
            {
                UIData shopData = new UIData();
                // The shop is shown with ActivityPanel in its hide list, so this panel is hidden
                // as the shop opens.
                shopData.needHidePanelList.Add(PanelType.ActivityPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, shopData);
                return;
            }
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.ActivityPanel);
        }

        private void PlayBtnAudio()
        {
            // The sound file is the row's AudioName with .ogg added, loaded from the bundle named
            // by the row's AbName.
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
        }
    }
}
