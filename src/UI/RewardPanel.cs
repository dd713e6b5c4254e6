/*
 * Show takes a RewardStarTweenData from data[0] and shows the gain as "+n". DOTween then moves an
 * int from startNum to endNum linearly over CountTime seconds, writing each step to the star
 * label. When the tween completes, a StayTime timer hides the panel and runs endCallBack. For
 * example, start 10 and end 15 shows "+5" and counts 10 up to 15.
 */
using System;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Star reward: data { RewardStarTweenData }. The star total counts up from startNum to
    /// endNum; then the panel closes and runs endCallBack.
    /// </summary>
    public class RewardPanel : UIBase
    {
        private const float CountTime = 1.5f;
        private const uint StayTime = 800;

        private Text m_starText;
        private Text m_addText;

        public RewardPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_rewardpanel";
            AssetName = "RewardPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_starText = Transform.Find("Star/Text").GetComponent<Text>();
            m_addText = Transform.Find("Add/Text").GetComponent<Text>();
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // data must be non-null and data[0] must be a RewardStarTweenData, or this cast
            // throws.
            RewardStarTweenData starData = (RewardStarTweenData)data.data[0];
            // Captured in a local so the delayed timer runs the callback given to this Show.
            Action endCallBack = starData.endCallBack;
            m_addText.text = "+" + (starData.endNum - starData.startNum);
            m_starText.text = starData.startNum.ToString();
            // The local star is the storage that the tween's getter and setter read and write.
            int star = starData.startNum;
            DOTween.To(() => star, x =>
            {
                star = x;
                m_starText.text = x.ToString();
            }, starData.endNum, CountTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                TimerHeap.AddTimer(StayTime, 0, () =>
                {
                    EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.RewardPanel);
                    if (endCallBack != null)
                    {
                        endCallBack();
                    }
                });
            });
        }
    }
}
