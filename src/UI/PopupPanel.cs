/*
 * Shows the page of one activity popup: the Content child named by the popup's id, plus its end
 * day when EndTime is set. The page shown last is kept in m_page so the next Show can turn it off,
 * which leaves one page active at a time. Go hands ParentCheckPanel a callback that opens
 * ShopPanel with this panel listed for hiding. Close only hides the panel.
 */
using System;
using Activity;
using Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// One activity popup: data { Popup }. It shows the popup's own page and, when it has one, the
    /// day it ends. Go leads through the parent check to the shop; close just closes.
    /// </summary>
    public class PopupPanel : UIBase
    {
        private Transform m_content;
        private Text m_timeText;
        private GameObject m_page;

        public PopupPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_popuppanel";
            AssetName = "PopupPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_content = Transform.Find("Content");
            m_timeText = Transform.Find("Time/Text").GetComponent<Text>();
            SetChildClick("BtnGo", OnClickGo);
            SetChildClick("BtnClose", OnClickClose);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            Popup popup = (Popup)data.data[0];
            // Turns off the previous popup's page, so reusing the panel for another popup does not
            // leave two pages showing.
            if (m_page != null)
            {
                m_page.SetActive(false);
            }
            // Content needs a child named by the popup id; for example, id 7 needs Content/7.
            m_page = m_content.Find(popup.Id.ToString()).gameObject;
            m_page.SetActive(true);
            // An EndTime of 0 hides the whole Time row.
            m_timeText.transform.parent.gameObject.SetActive(popup.EndTime > 0);
            // EndTime is read as Unix seconds and shown as a local yyyy-MM-dd day.
            m_timeText.text = DateTimeOffset.FromUnixTimeSeconds((long)popup.EndTime).LocalDateTime.ToString("yyyy-MM-dd");
        }

        private void OnClickGo()
        {
            PlayBtnAudio();
            UnityAction openShop = () =>
            {
                UIData shopData = new UIData();
                shopData.needHidePanelList.Add(PanelType.PopupPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, shopData);
            };
            UIData data = new UIData();
            // Here data[0] is PopupPanel, while GiftPanel passes ShopPanel in the same place.
            data.data = new object[] { PanelType.PopupPanel, openShop, true };
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, data);
        }

        private void OnClickClose()
        {
            PlayBtnAudio();
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.PopupPanel);
        }

        /// <summary>
        /// Plays the button sound from the AudioFiles row that GetDataById returns, adding .ogg to
        /// its AudioName.
        /// </summary>
        private void PlayBtnAudio()
        {
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
        }
    }
}
