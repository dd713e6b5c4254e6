/*
 * A guide-layer UI panel loaded from an asset bundle prefab. Its back button and its background
 * both play a click sound, then raise an event asking the UI system to show the main page panel
 * and hide this one. Its other overrides only defer to UIBase.
 */
using UnityEngine;
using System;
using Core;
using UnityEngine.UI;
using DG.Tweening;
using proxy;
using ExcelParser;
using UnityEngine.Events;

namespace UI
{
    public class ReadingPanel : UIBase
    {
        private Button m_backBtn;
        private Button m_bgbackBtn;

        public ReadingPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;

            AssetBundleName = "maps_tropic01_ui_readingpanel";
            AssetName = "ReadingPanel.prefab";

            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);

            // Both children must exist and carry a Button, or these lookups throw during Init.
            m_backBtn = Transform.Find("backBtn").GetComponent<Button>();
            m_bgbackBtn = Transform.Find("bg").GetComponent<Button>();

            // Both controls share one handler, so tapping the background closes the panel just as
            // the back button does.
            m_backBtn.onClick.AddListener(OnClickBackBtn);
            m_bgbackBtn.onClick.AddListener(OnClickBackBtn);

        }

        public override void Destroy()
        {
            base.Destroy();

        }

        public override void AddNotify()
        {
            base.AddNotify();

        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();

        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

        }

        public override void Hide()
        {
            base.Hide();
        }

        private void OnClickBackBtn()
        {
            AudioFilesBean audioFile = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(audioFile.AudioName, AssetSuffixEnum.ogg), audioFile.AbName);
            // Navigation goes through the ShowUIPanel event: the main page panel is requested, and
            // this panel is listed in needHidePanelList to be hidden alongside.
            UIData tempData = new UIData();
            tempData.needHidePanelList.Add(PanelType.ReadingPanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MainPagePanel, tempData);
        }

    }
}
