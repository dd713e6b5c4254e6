/*
 * Popup-layer panel with no behaviour beyond the base class; it only sets its layer, show type and
 * prefab asset.
 */
using UnityEngine;

namespace UI
{
    class PopupMaskPanel:UIBase
    {
        public PopupMaskPanel()
        {
            LayerType = UILayerType.Popup;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_popupmaskpanel";
            AssetName = "PopupMaskPanel.prefab";
            HideNeedDestory = false;
        }
    }
}
