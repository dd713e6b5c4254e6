using Core;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Debug overlay that the ocean screen opens in debug mode: it brings up the log console
    /// (Reporter) and can be closed.
    /// </summary>
    public class GMPanel : UIBase
    {
        public GMPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_gmpanel";
            AssetName = "GMPanel.prefab";
            HideNeedDestory = false;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            SetChildClick("BtnLog", OnClickLog);
            SetChildClick("BtnClose", OnClickClose);
        }

        private void OnClickLog()
        {
            GameObject reportGo = GameObject.Find("Reporter");
            if (reportGo != null)
            {
                reportGo.GetComponent<Reporter>().doShow();
            }
        }

        private void OnClickClose()
        {
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.GMPanel);
        }
    }
}
