/*
 * A top-layer panel that sets its full-screen image to opaque black or fully clear according to
 * the first UIData value. It then deactivates its own GameObject and invokes an optional callback
 * passed as the second value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Common;

namespace UI
{
    public class OceanTransitionPanel : UIBase
    {
        private Image m_showImg;
        private Action m_callback;


        Color BlackColor = Color.black;
        Color Transparency = Color.clear;//全透明色
        float DurationTime = 1f;

        public OceanTransitionPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_oceantransitionpanel";
            AssetName = "OceanTransitionPanel.prefab";
            HideNeedDestory = true;
        }
        public override void Init(GameObject go)
        {
            base.Init(go);

            // The image found at Canvas/bg is the one whose color is switched.
            m_showImg = Transform.Find("Canvas/bg").GetComponent<Image>();
        }
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // The first element must be a bool; a different type, or an empty array, throws here.
            bool isShow = (bool)data.data[0];
            // The callback is optional. Resetting it to null when absent keeps an earlier show's
            // callback from firing again.
            if (data.data.Length > 1)
            {
                m_callback = (Action)data.data[1];
            }
            else
            {
                m_callback = null;
            }
            if (isShow)
            {
                __OpenShow();
            }
            else
            {
                __CloseShow();
            }
        }
        void __OpenShow()
        {
            m_showImg.color = BlackColor;
            // The color is set, the panel deactivates at once, and the callback runs only after
            // that.
            GameObject.SetActive(false);
            if (m_callback != null)
            {
                m_callback();
            }
        }

        void __CloseShow()
        {
            m_showImg.color = Transparency;
            GameObject.SetActive(false);
            if (m_callback != null)
            {
                m_callback();
            }
        }
    }
}
