/*
 * Shows a privacy-policy popup whose body text holds two links that open a privacy sub-panel or a
 * server sub-panel, and whose two buttons either quit the application or record agreement and hide
 * the popup. OnUpdate tests the pointer against the text's links every frame and keeps m_isCover
 * and m_linkID set while a recognised link is under it. The text button's click handler reads
 * those fields, so a click switches panels only after OnUpdate has classified the hovered link. On
 * TV remotes, TvInputKeyUp drives the same actions, with m_iSelectUIidx and the Select highlight
 * objects tracking which button confirm will press.
 */
using Common;
using Core;
using System;
using System.Collections.Generic;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class PrivacyPolicyPanel : UIBase
    {
        public Transform m_basePanel;
        public Transform m_privacyPanel;
        public Transform m_serverPanel;
        public Button m_quitBtn;
        public Button m_agreeBtn;
        public Button m_privacyBtn;
        public Button m_serverBtn;
        public Button m_baseTextBtn;
        Camera m_Camera;
        TextMeshProUGUI m_TextMeshPro;
        /// <summary>
        /// True only while the pointer is over one of the two recognised links; it gates
        /// OnClickBaseTextBtn.
        /// </summary>
        private bool m_isCover;
        private int m_linkID;
        /// <summary>
        /// Index of the link last seen under the pointer, or -1 for none; OnUpdate re-reads a link
        /// only when this changes.
        /// </summary>
        private int m_selectedLink = -1;
        /// <summary>
        /// 0 highlights the quit button and 1 the agree button, matching the order of
        /// m_tvButtonSelectList.
        /// </summary>
        private int m_iSelectUIidx = 0;
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        public PrivacyPolicyPanel()
        {
            LayerType = UILayerType.Popup;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_privacypolicypanel";
            AssetName = "PrivacyPolicyPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_basePanel = Transform.Find("Bg");
            m_privacyPanel = Transform.Find("PrivacyPanel");
            m_serverPanel = Transform.Find("ServerPanel");

            // Each Find path must exist in the prefab, otherwise GetComponent is called on null
            // and Init throws.
            m_baseTextBtn = Transform.Find("Bg/ScrollView/Viewport/Content/TextMeshProText").GetComponent<Button>();
            m_quitBtn = Transform.Find("Bg/LeftBtn").GetComponent<Button>();
            m_agreeBtn = Transform.Find("Bg/RightBtn").GetComponent<Button>();
            m_privacyBtn = m_privacyPanel.Find("Button").GetComponent<Button>();
            m_serverBtn = m_serverPanel.Find("Button").GetComponent<Button>();
            // The UI camera is needed to map Input.mousePosition onto the text for link hit tests.
            m_Camera = TSingletonM<UIManager>.GetInstance().G_Camera;
            m_TextMeshPro = m_baseTextBtn.gameObject.GetComponent<TextMeshProUGUI>();
            m_quitBtn.onClick.AddListener(OnClickQuitBtn);
            m_agreeBtn.onClick.AddListener(OnClickAgreeBtn);
            m_privacyBtn.onClick.AddListener(OnClickPrivacyBtn);
            m_serverBtn.onClick.AddListener(OnClickServerBtn);
            m_baseTextBtn.onClick.AddListener(OnClickBaseTextBtn);
            // TV
            m_tvButtonSelectList.Add(Transform.Find("Bg/LeftBtn/Select").gameObject);
            // Order matters: index 0 is the quit button's highlight and index 1 the agree
            // button's, as TvInputKeyUp assumes.
            m_tvButtonSelectList.Add(Transform.Find("Bg/RightBtn/Select").gameObject);
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

            // Tablets get all three panels at three-quarter scale; other devices use full scale.
            if (Utils.IsPadPlatform())
            {
                m_basePanel.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                m_privacyPanel.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                m_serverPanel.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }
            else
            {
                m_basePanel.localScale = Vector3.one;
                m_privacyPanel.localScale = Vector3.one;
                m_serverPanel.localScale = Vector3.one;
            }

            // Every Show starts on the policy text with both sub-panels closed.
            m_basePanel.gameObject.SetActive(true);
            m_privacyPanel.gameObject.SetActive(false);
            m_serverPanel.gameObject.SetActive(false);

            // TV
            m_iSelectUIidx = 1;
            // Preselects the agree button, so confirm on a remote accepts by default.
            _SetUIButtonSelect(1);
        }

        /// <summary>
        /// 设置当前选择的按钮
        /// </summary>
        /// <param name="idx"></param>
        void _SetUIButtonSelect(int idx)
        {
            // Only the highlight at idx stays active; an idx outside the list hides all of them.
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            // Gives the index of the link under the pointer in the text, or -1 when there is none.
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(m_TextMeshPro, Input.mousePosition, m_Camera);
            // The second test covers the first, so this resets whenever the hovered link differs
            // from the last one; e.g. moving from link 0 to no link sets m_selectedLink to -1 and
            // clears m_isCover.
            if (linkIndex == -1 && m_selectedLink != -1 || linkIndex != m_selectedLink)
            {
                m_isCover = false;
                m_selectedLink = -1;
            }
            // After a reset m_selectedLink is -1, so any link now under the pointer is classified
            // once; e.g. moving from link 0 to link 1 resets and then stores 1.
            if (linkIndex != -1 && linkIndex != m_selectedLink)
            {
                m_selectedLink = linkIndex;
                TMP_LinkInfo linkInfo = m_TextMeshPro.textInfo.linkInfo[linkIndex];
                Vector3 worldPointInRectangle = Vector3.zero;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(m_TextMeshPro.rectTransform, Input.mousePosition, m_Camera, out worldPointInRectangle);

                var linkID = linkInfo.GetLinkID();
                // Only these two link IDs enable a click; any other link leaves m_isCover false.
                switch (linkID)
                {
                    case "110067":
                        m_isCover = true;
                        m_linkID = 110067;
                        break;
                    case "110066":
                        m_isCover = true;
                        m_linkID = 110066;
                        break;
                    default:
                        m_isCover = false;
                        break;
                }
            }
        }

        void OnClickQuitBtn()
        {
            // Declining ends the app; Application.Quit has no effect inside the Unity editor.
            Application.Quit();
        }

        void OnClickAgreeBtn()
        {
            // Records the agreement for statistics, persists it through AppSettings, then asks the
            // HideUIPanel handler to hide this panel.
            DataStatisticsManager.SetPointData("AgreePrivacyPolicy", PointDataType.Guide, InterfaceType.PayInterface);
            TSingleton<AppSettings>.GetInstance().SaveAgreePrivacyPolicy();
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.PrivacyPolicyPanel);
        } 

        void OnClickPrivacyBtn()
        {
            // Closes the privacy sub-panel and returns to the policy text.
            m_basePanel.gameObject.SetActive(true);
            m_privacyPanel.gameObject.SetActive(false);
        }

        void OnClickServerBtn()
        {
            // Closes the server sub-panel and returns to the policy text.
            m_basePanel.gameObject.SetActive(true);
            m_serverPanel.gameObject.SetActive(false);
        }

        void OnClickBaseTextBtn()
        {
            // Clicks on plain text do nothing, and m_linkID may hold a stale value that is ignored
            // while m_isCover is false.
            if (!m_isCover) return;
            // Link 110067 opens the server sub-panel and 110066 the privacy sub-panel; each
            // sub-panel is closed by its own button.
            if (m_linkID == 110067)
            {
                m_basePanel.gameObject.SetActive(false);
                m_serverPanel.gameObject.SetActive(true);

            }
            else if (m_linkID == 110066)
            {
                m_basePanel.gameObject.SetActive(false);
                m_privacyPanel.gameObject.SetActive(true);
            }
        }

        public override void AddNotify()
        {
            base.AddNotify();
            // Registered here and removed in RemoveNotify with the same method, so the two must
            // stay paired to avoid duplicate handling.
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        void TvInputKeyUp(int keyCode)
        {
            // Key events reach every listening panel; only the panel UIManager marks as top for TV
            // input reacts.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.PrivacyPolicyPanel)
            {
                return;
            }

            if (keyCode == 23 || keyCode == 66) // 按确定键
            {
                if (m_iSelectUIidx == 0)
                {
                    OnClickQuitBtn();
                }
                else
                {
                    OnClickAgreeBtn();
                }
            }
            else if (keyCode == 4) // 返回键
            {
                // Back on the remote declines the policy and quits, like the quit button.
                OnClickQuitBtn();
            }
            else if (keyCode == 21) // 按左方向键
            {
                // 向左切换
                m_iSelectUIidx = 0;
                // With only two buttons, left and right set the index directly, so repeated
                // presses stay on the same button.
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 22) // 按右方向键
            {
                // 向右切换
                m_iSelectUIidx = 1;
                _SetUIButtonSelect(m_iSelectUIidx);
            }
        }
    }
}
