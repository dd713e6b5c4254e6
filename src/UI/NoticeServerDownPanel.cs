/*
 * Notice dialog that shows a message with a confirm button and, when a third callback is supplied,
 * a cancel button. Show unpacks the message and callbacks from UIData and plays one of two voice
 * clips depending on LoginProxy.WSStartTime. Each button runs its callback once and then raises
 * "HideUIPanel" for this panel. While shown, it also listens for TV key-up events and treats two
 * key codes as confirm, but only when UIManager reports this panel as the top one.
 */
using Common;
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class NoticeServerDownPanel : UIBase
    {
        public Button m_sureBtn;
        public Text m_contentText;
        public Button m_cancelBtn;
        public Text m_cancelContentText;
        private System.Action m_sureAction;
        private System.Action m_cancelAction;
        /// <summary>
        /// Kept across Show calls, so a Show without data displays the previous message again.
        /// </summary>
        private string m_content;
        public NoticeServerDownPanel()
        {

            LayerType = UILayerType.Loading;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_noticeserverdownpanel";
            AssetName = "NoticeServerDownPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_sureBtn = Transform.Find("confirm").GetComponent<Button>();
            m_contentText = Transform.Find("ScrollView/Viewport/Content/Text").GetComponent<Text>();
            m_cancelBtn = Transform.Find("cancel").GetComponent<Button>();
            m_sureBtn.onClick.AddListener(OnClickSureBtn);
            m_cancelBtn.onClick.AddListener(OnClickCancelBtn);
        }

        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            if (data != null && data.data != null)
            {
                m_content = (string)data.data[0];
                m_sureAction = (System.Action)data.data[1];
                // With three entries, the buttons are placed side by side at x = -250 and x = 250,
                // cancel is made visible, and the confirm label switches to localization entry
                // 100004. With two entries, only the confirm callback is set and the layout is
                // left unchanged.
                if (data.data.Length>2)
                {
                    m_cancelAction = (System.Action)data.data[2];
                    m_sureBtn.transform.localPosition = new Vector3(-250f, -310f, 0.0f);
                    m_cancelBtn.transform.localPosition = new Vector3(250f, -310f, 0.0f);
                    m_cancelBtn.gameObject.SetActive(true);
                    m_sureBtn.transform.GetChild(0).GetComponent<LocalizedText>().SetLocalizationName(100004);
                }
                
            }
            // Turns literal backslash-n sequences in the message into real line breaks, so "a\\nb"
            // is shown on two lines.
            m_contentText.text = m_content.Replace("\\n", "\n");
            // A positive WSStartTime plays voice 440001; zero or a negative value plays voice
            // 440002.
            if (proxy.LoginProxy.WSStartTime > 0)
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(CommonVoiceParse.GetVoiceByID(440001), AssetSuffixEnum.ogg), CommonVoiceParse.GetVoiceAbNameByID(440001));
            }
            else
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(CommonVoiceParse.GetVoiceByID(440002), AssetSuffixEnum.ogg), CommonVoiceParse.GetVoiceAbNameByID(440002));
            }
        }

        void OnClickSureBtn()
        {
            if (m_sureAction != null)
            {
                m_sureAction();
                // The callback is cleared after it runs, so it does not run again before the panel
                // is hidden.
                m_sureAction = null;
            }
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.NoticeServerDownPanel);
        }
        void OnClickCancelBtn()
        {
            if (m_cancelAction!=null)
            {
                m_cancelAction();
                m_cancelAction = null;
            }
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.NoticeServerDownPanel);
        }

        public override void AddNotify()
        {
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            base.AddNotify();
        }

        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            base.RemoveNotify();
        }

        void TvInputKeyUp(int keyCode)
        {
            // Key-ups are ignored unless UIManager reports this panel as TvNeedTopPanel, so a key
            // press does not confirm a panel that sits beneath another.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel!= PanelType.NoticeServerDownPanel)
            {
                return;

            }
            // Key codes 23 and 66 act as confirm; every other key is ignored.
            if (keyCode == 23||keyCode==66)
            {
                OnClickSureBtn();
            }


        }
    }
}
