using System;
using Core;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Curtain between the games of a topic: once it covers the screen the topic moves on
    /// (TopicInterludeToNext), then it lifts.
    /// </summary>
    public class TopicInterludePanel : UIBase
    {
        private const uint CoverTime = 700;
        private const uint LiftTime = 1000;

        public TopicInterludePanel()
        {
            LayerType = UILayerType.Loading;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_topicinterludepanel";
            AssetName = "TopicInterludePanel.prefab";
            HideNeedDestory = false;
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            TimerHeap.AddTimer(CoverTime, 0, () =>
            {
                EventDispatcher.TriggerEvent("TopicInterludeEventType.TopicInterludeToNext");
                TimerHeap.AddTimer(LiftTime, 0, () =>
                {
                    EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.TopicInterludePanel);
                });
            });
        }
    }
}
