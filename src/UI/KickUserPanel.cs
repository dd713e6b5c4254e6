/*
 * Shows a notice message and then lets the player pick one of their roles, or an empty slot for a
 * new role, before logging in again. Init builds the role slots from the RoleDataProxy role list
 * and wires each one to OnClickRole, which keeps a single selection marker active through
 * currentSelect. The notice's confirm button, or Show with notice index -1, switches to the choose
 * view and sends a change-role login request. The choose confirm then either switches to the
 * selected role and logs in, or opens the create-role panel. TV remote key events, registered in
 * AddNotify, drive the same actions and move a separate focus highlight between slots.
 */
using proxy;
using System.Collections.Generic;
using Core;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace UI
{
    public class KickUserPanel : UIBase
    {
        private Transform noticeView;
        private Transform chooseView;
        private Button confirmBtn;
        private Button chooseConfirmBtn;
        private List<RoleData> roleDatas;
        private RoleDataProxy roleDataProxy;
        /// <summary>
        /// Index of the highlighted role slot, or -1 before any slot is picked; it indexes
        /// roleSelectList.
        /// </summary>
        private int currentSelect;
        private List<GameObject> roleSelectList;
        private bool isKickUser;
        private int m_iSelectUIidx;
        /// <summary>
        /// Set by a key-down while this panel is the TV top panel and cleared in Hide, so a key-up
        /// is only acted on after a matching key-down.
        /// </summary>
        private bool m_bCanDealUpEvent;
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        /// <summary>
        /// Sets the UI layer and show type, and names the asset bundle and prefab to load.
        /// </summary>
        public KickUserPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_kickuserpanel";
            AssetName = "KickUserPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            roleSelectList = new List<GameObject>();
            roleDataProxy = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
            roleDatas = roleDataProxy.RoleDataList;
            noticeView = Transform.Find("noticeView");
            chooseView = Transform.Find("chooseRole");
            confirmBtn = Transform.Find("noticeView/confirm").GetComponent<Button>();
            chooseConfirmBtn = Transform.Find("chooseRole/confirm").GetComponent<Button>();
            Transform rolesRoot = Transform.Find("chooseRole/roles");
            chooseConfirmBtn.onClick.AddListener(OnChooseBtnClick);
            confirmBtn.onClick.AddListener(OnConfirmBtnClick);


            currentSelect = -1;

            // One slot per existing role plus one empty slot, capped at five. With 2 roles this
            // gives 3 slots (0 and 1 filled, 2 empty). With 6 roles it gives 5 slots, all of them
            // filled, so there is no empty slot.
            int roleCount = 1;
            if (roleDatas != null)
            {
                roleCount = roleDatas.Count + 1;
                if (roleCount > 5)
                {
                    roleCount = 5;
                }

            }
            var currentRoleProxy = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
            for (int i = 0; i < roleCount; i++)
            {
                // The final slot is skipped for a temporary account with no email, Facebook, phone
                // or WeChat binding. Only the last index can be skipped, so list positions in
                // roleSelectList and m_tvButtonSelectList still match the child indices.
                if (i == roleCount - 1
                && currentRoleProxy.AccountType == Account.ACCOUNT_TYPE.Temp
                && !roleDataProxy.BindingEmail
                && !roleDataProxy.BindingFacebook
                && !roleDataProxy.BindingPhone
                && !roleDataProxy.BindingWeChat
                )
                {
                    continue;
                }
                Transform role = rolesRoot.GetChild(i);
                SetRole(role, i);
                m_tvButtonSelectList.Add(role.Find("tvselect").gameObject);
            }
        }

        /// <summary>
        /// Fills one slot from roleDatas[index] when that role exists; otherwise it shows the slot
        /// as empty, with the "norole" marker and a light grey background.
        /// </summary>
        private void SetRole(Transform role, int index)
        {
            roleSelectList.Add(role.Find("select").gameObject);
            role.gameObject.SetActive(true);
            // The lambda captures index, so each button reports its own slot position.
            role.GetComponent<Button>().onClick.AddListener(() =>
             {
                 OnClickRole(index);
             });
            var bgImg = role.GetChild(0).GetComponent<Image>();
            if (roleDatas != null && index < roleDatas.Count)
            {

                RoleData roleData = roleDatas[index];
                // The icon is set in a callback, so it may appear after the name and age texts.
                PlayerIconManager.GenerateSprite(roleData.surface, (Sprite sprite) =>
                {
                    role.Find("icon").GetComponent<Image>().sprite = sprite;
                });

                role.Find("name").GetComponent<Text>().text = LocalizationConfig.GetInstance().GetStringByName(380062) + roleData.name;
                role.Find("age").GetComponent<Text>().text = LocalizationConfig.GetInstance().GetStringByName(380063) + roleData.age;
                if (roleData.sex == SexEnum.Boy)
                {
                    bgImg.color = new Color(0.6392157f, 0.854902f, 0.9607843f);
                }
            }
            else
            {
                role.Find("icon").gameObject.SetActive(false);
                role.Find("name").gameObject.SetActive(false);
                role.Find("age").gameObject.SetActive(false);
                role.Find("norole").gameObject.SetActive(true);
                bgImg.color = new Color(0.9568627f, 0.9568627f, 0.9568627f);
            }

        }

        /// <summary>
        /// Ignores a repeat click on the same slot; otherwise it hides the previous marker before
        /// showing the new one, so at most one marker is active.
        /// </summary>
        private void OnClickRole(int index)
        {
            if (currentSelect == index)
            {
                return;
            }

            if (currentSelect != -1)
            {
                roleSelectList[currentSelect].gameObject.SetActive(false);
            }
            roleSelectList[index].gameObject.SetActive(true);
            currentSelect = index;
        }
        private void OnBackBtnClick()
        {

        }
        /// <summary>
        /// An index below roleDatas.Count is an existing role: the proxy switches to it and logs
        /// in. Any other index is the empty slot and opens the create-role panel.
        /// </summary>
        private void OnChooseBtnClick()
        {
            if (currentSelect == -1)
            {
                return;
            }
            int selectIndex = currentSelect;
            UIData data = new UIData();
            data.data = new object[1];
            if (roleDatas != null && selectIndex < roleDatas.Count)
            {
                roleDataProxy.ChangeSetCurRole(roleDatas[selectIndex].roleId);
                data.data[0] = true;
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().LoginRole();
            }
            else
            {
                data.data[0] = true;
                EventDispatcher.TriggerEvent(UIEventsType.ShowUIPanel, PanelType.CreateRolePanel, new UIData());
            }
        }

        /// <summary>
        /// Hides the notice and shows the role chooser, then marks the login as a guest change-role
        /// request before sending it with the account type from RoleDataProxy.
        /// </summary>
        private void OnConfirmBtnClick()
        {
            noticeView.gameObject.SetActive(false);
            chooseView.gameObject.SetActive(true);
            LoginProxy proxy = ProxyManager.GetInstance().GetProxyByType<LoginProxy>(); ;
            proxy.IsGuest(true);
            proxy.CurLoginRoleType = LoginProxy.LoginRoleType.ChangeRole;
            proxy.LoginRequest(ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().AccountType);
        }



        public override void Destroy()
        {


            base.Destroy();
        }

        /// <summary>
        /// Adds TV key listeners; RemoveNotify removes the same pair.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>(TvInputEventType.TvInputKeyDown, TvInputKeyDown);
            EventDispatcher.AddEventListener<int>(TvInputEventType.TvInputKeyUp, TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>(TvInputEventType.TvInputKeyDown, TvInputKeyDown);
            EventDispatcher.RemoveEventListener<int>(TvInputEventType.TvInputKeyUp, TvInputKeyUp);
        }



        /// <summary>
        /// Turns on only the focus highlight at idx and turns off all the others.
        /// </summary>
        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }


        private void TvInputKeyDown(int keyCode)
        {
            // Key events are ignored unless UIManager reports this panel as the top TV panel.
            if (Core.TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.KickUserPanel)
            {
                return;
            }

            m_bCanDealUpEvent = true;
        }

        private void TvInputKeyUp(int keyCode)
        {
            if (Core.TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.KickUserPanel)
            {
                return;
            }

            if (!m_bCanDealUpEvent)
            {
                return;
            }
            // Remote key codes: 23 centre, 66 enter, 4 back, 21 left, 22 right
            if (keyCode == 23 || keyCode == 66)
            {
                // The centre and enter keys act on whichever view is showing: notice confirm
                // first, then role choice.
                if (noticeView.gameObject.activeSelf)
                {
                    OnConfirmBtnClick();
                }
                else
                {
                    OnChooseBtnClick();
                }
            }
            else if (keyCode == 4)
            {
                OnBackBtnClick();
            }
            else if (keyCode == 21)
            {
                // Left and right clamp the focus to the list bounds. With 3 slots, pressing right
                // at index 2 stays at 2 and reselects the same slot, which OnClickRole ignores.
                if (m_iSelectUIidx > 0)
                {
                    m_iSelectUIidx--;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
                OnClickRole(m_iSelectUIidx);
            }
            else if (keyCode == 22)
            {
                if (m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                {
                    m_iSelectUIidx++;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
                OnClickRole(m_iSelectUIidx);
            }

        }

        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            // data.data[0] must hold a boxed int. -1 skips the notice and goes straight to the
            // chooser with the same login request as OnConfirmBtnClick; any other value is an
            // error code whose text is shown in the notice.
            int noticeIndex = (int)data.data[0];
            if (noticeIndex != -1)
            {
                Transform.Find("noticeView/content").GetComponent<Text>().text = ErrorMsgParse.GetContent(noticeIndex);
            }
            else
            {
                noticeView.gameObject.SetActive(false);
                chooseView.gameObject.SetActive(true);
                LoginProxy proxy = ProxyManager.GetInstance().GetProxyByType<LoginProxy>(); ;
                proxy.IsGuest(true);
                proxy.CurLoginRoleType = LoginProxy.LoginRoleType.ChangeRole;
                proxy.LoginRequest(ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().AccountType);
            }
            // Focus and selection both start on slot 0, when there is any slot.
            m_iSelectUIidx = 0;
            _SetUIButtonSelect(m_iSelectUIidx);
            if (roleSelectList.Count > 0)
            {
                OnClickRole(0);
            }
        }
        public override void Hide()
        {
            // Clears the key-down flag so a key-up that arrives after the panel reopens is not
            // treated as a press.
            m_bCanDealUpEvent = false;
            base.Hide();
        }
    }
}
