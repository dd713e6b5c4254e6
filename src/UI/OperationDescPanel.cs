/*
 * A top-layer help panel that closes when its button is clicked or when the TV remote's center,
 * enter or back key is released. Each of these fires the HideUIPanel event with this panel's type.
 * The key listener exists only between AddNotify and RemoveNotify.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using Common;

namespace UI
{
    /// <summary>
    /// 玩法说明控制界面
    /// </summary>
    public class OperationDescPanel : UIBase
    {
        public Button m_quitBtn;//退出界面
        public OperationDescPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_operationdescpanel";
            AssetName = "OperationDescPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            // The close button is found at BgPanel/Button in the loaded prefab and is wired once,
            // during Init.
            m_quitBtn = Transform.Find("BgPanel/Button").GetComponent<Button>();
            m_quitBtn.onClick.AddListener(OnClickClose);
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        private void OnClickClose()
        {
            // Closing goes through the event dispatcher rather than hiding the panel directly, so
            // whichever code handles HideUIPanel performs the hide.
            EventDispatcher.TriggerEvent("HideUIPanel", PanelType.OperationDescPanel);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // Registered here and removed in RemoveNotify with the same method reference, so the
            // two calls must stay paired.
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        void TvInputKeyUp(int keyCode)
        {
            // 不是顶层界面则跳出
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.OperationDescPanel)
            {
                return;
            }

            // Three different keys lead to the same close, and any other key code is ignored.
            if (keyCode == (int)(TvKeyCode.keyCenter))
            {
                OnClickClose();
            }
            else if (keyCode == (int)(TvKeyCode.keyEnter))
            {
                OnClickClose();
            }
            else if (keyCode == (int)(TvKeyCode.keyBack))
            {
                OnClickClose();
            }
        }
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
        }

        public override void Hide()
        {
            base.Hide();
        }
    }
}
