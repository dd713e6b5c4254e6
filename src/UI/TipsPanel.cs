/*
 * Top-layer tip that shows a string from UIData, fades the text out over 1.5 seconds with DOTween,
 * and then requests its own hiding through the "HideUIPanel" event.
 */
using DG.Tweening;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// 提示面板
    /// </summary>
    public class TipsPanel : UIBase
    {
        private Text m_tipsText;//消息text

        public TipsPanel()
        {
            LayerType = UILayerType.Top;//提示面板应该在最高层
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_tipspanel";
            AssetName = "TipsPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(UnityEngine.GameObject go)
        {
            base.Init(go);
            m_tipsText = Transform.Find("TipsText").GetComponent<Text>();
        }

        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            if (data.data != null)
            {
                m_tipsText.text = (string) data.data[0];
                // The hide request fires from the tween's OnComplete, so the panel stays up for
                // the full fade. When there is no data, no tween starts and the panel stays shown.
                m_tipsText.DOFade(0, 1.5f).OnComplete(() =>
                {
                    Core.EventDispatcher.TriggerEvent("HideUIPanel", PanelType.TipsPanel);
                });
            }
        }
    }
}
