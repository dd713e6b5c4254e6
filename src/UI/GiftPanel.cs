/*
 * Shows the day the holiday gift's reward time from OceanProxy ends, and sends the player to
 * ShopPanel by way of ParentCheckPanel. Init binds the date text and the two buttons once. Each
 * Show reads the reward time again, so the date follows the proxy's current value. Go does not
 * open the shop itself: it hands ParentCheckPanel a callback that opens ShopPanel with GiftPanel
 * listed in needHidePanelList.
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
    /// The holiday gift: the day the gift time of OceanProxy ends, and Go through the parent check
    /// to the shop where it is bought.
    /// </summary>
    public class GiftPanel : UIBase
    {
        private Text m_timeText;

        public GiftPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_giftpanel";
            AssetName = "GiftPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_timeText = Transform.Find("Time/Text").GetComponent<Text>();
            SetChildClick("BtnGo", OnClickGo);
            SetChildClick("BtnClose", OnClickClose);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            ulong rewardTime = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().GuoqingRewardtime;
            // The whole Time row, the parent of the text, is hidden when the reward time is 0.
            m_timeText.transform.parent.gameObject.SetActive(rewardTime > 0);
            // The value is read as Unix seconds and shown as a local yyyy-MM-dd day, so the same
            // value can show a different day in another time zone.
            m_timeText.text = DateTimeOffset.FromUnixTimeSeconds((long)rewardTime).LocalDateTime.ToString("yyyy-MM-dd");
        }

        private void OnClickGo()
        {
            PlayBtnAudio();
            UnityAction openShop = () =>
            {
                UIData shopData = new UIData();
                shopData.needHidePanelList.Add(PanelType.GiftPanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ShopPanel, shopData);
            };
            UIData data = new UIData();
            // ParentCheckPanel gets ShopPanel, the callback that opens it, and a flag as data[0],
            // data[1] and data[2].
            data.data = new object[] { PanelType.ShopPanel, openShop, true };
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.ParentCheckPanel, data);
        }

        private void OnClickClose()
        {
            PlayBtnAudio();
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.GiftPanel);
        }

        /// <summary>
        /// Looks up the AudioFiles row with GetDataById, adds .ogg to its AudioName and plays it
        /// from its AbName bundle through SettingEvent.PlayUISound.
        /// </summary>
        private void PlayBtnAudio()
        {
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
        }
    }
}
