/*
 * Shows a reconnection popup with a back button that hides the popup and a sure button that asks
 * the LoginProxy to log in again. On TV remotes, m_iSelectUIidx picks the button that confirm
 * presses, with index 0 for back and 1 for sure, and every Show starts on back.
 */
using Common;
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class ReconnectionPanel : UIBase
    {
        public Button m_sureBtn; 
        public Button m_backBtn;

        //TV
        private int m_iSelectUIidx = 0;
        /// <summary>
        /// Highlight objects in the same order as m_iSelectUIidx: back first, sure second.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();

        public ReconnectionPanel()
        {
            LayerType = UILayerType.Popup;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_reconnectionpanel";
            AssetName = "ReconnectionPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
           
            m_backBtn = Transform.Find("BackBtn").GetComponent<Button>();
            m_sureBtn = Transform.Find("SureBtn").GetComponent<Button>();

            m_backBtn.onClick.AddListener(OnClickBackBtn);
            m_sureBtn.onClick.AddListener(OnClickSureBtn);
            //TV
            m_tvButtonSelectList.Add(Transform.Find("BackBtn/Select").gameObject);
            m_tvButtonSelectList.Add(Transform.Find("SureBtn/Select").gameObject);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            //TV
            m_iSelectUIidx = 0;
            // Starting on back means a confirm press right after Show only closes the popup.
            _SetUIButtonSelect(0);
        }
       

        void OnClickBackBtn()
        {
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.ReconnectionPanel);
        }

        void OnClickSureBtn()
        {
            // Reaches the login proxy through the ProxyManager singleton; this handler does not
            // hide the panel itself.
            TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.LoginProxy>().ReloginApp();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // Paired with the removal in RemoveNotify, which uses the same method.
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        void TvInputKeyUp(int keyCode)
        {
            // Ignores keys unless UIManager reports this panel as the one on top for TV input.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ReconnectionPanel)
            {
                return;
            }

            if (keyCode == 23 || keyCode == 66) // 按确定键
            {
                if (m_iSelectUIidx == 0)
                {
                    OnClickBackBtn();
                }
                else
                {
                    OnClickSureBtn();
                }
            }
            else if (keyCode == 4) // 返回键
            {
                OnClickBackBtn();
            }
            else if (keyCode == 21) // 按左方向键
            {
                // 向左切换
                if (m_iSelectUIidx > 0)
                {
                    // The check above stops at 0, so left on the back button changes nothing.
                    m_iSelectUIidx--;
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
            else if (keyCode == 22) // 按右方向键
            {
                // 向右切换
                if (m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                {
                    // The bound uses the list count, so with two highlights right stops at index
                    // 1.
                    m_iSelectUIidx++;
                    _SetUIButtonSelect(m_iSelectUIidx);
                }
            }
        }

        /// <summary>
        /// 设置当前选择的按钮
        /// </summary>
        /// <param name="idx"></param>
        void _SetUIButtonSelect(int idx)
        {
            // Turns on only the highlight at idx and hides the rest.
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }
    }
}
