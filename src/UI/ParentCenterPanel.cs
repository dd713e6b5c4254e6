/*
 * Builds the parent centre once in Init. That covers the study and rest time toggles from the
 * ParentCenter table, the sound controls read from AppSettings, and the role area. The role cards
 * and the remote-control focus list are rebuilt on each Show. Changes go out through
 * ParentCenterProxy and events: AntiAddictionChangeMsg carries a chosen time row, which
 * OnAntiAddictionChange turns into timer changes and a save; sound changes write AppSettings and
 * raise SettingEvent messages; a confirmed role change sets the current role and logs in again.
 * Remote navigation runs over three parallel lists filled by InitTvButtons, all indexed by
 * m_iSelectUIidx, so those lists must be rebuilt together whenever the role cards change.
 */
using System;
using System.Collections.Generic;
using Core;
using proxy;
using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;

namespace UI
{
    /// <summary>
    /// The parent centre: data { (int) screen that opened it }. It holds the study and rest time
    /// of the anti-addiction timer that ParentCenterProxy keeps (a new study time restarts that
    /// timer), the sound settings, the account's roles (switching role logs in with it) and the
    /// way to the account service. Close returns to the screen that opened it.
    /// </summary>
    public class ParentCenterPanel : UIBase
    {
        /// <summary>
        /// Values of ParentCenterBean.Type for study rows and rest rows; they are also the keys of
        /// m_timeItemDic.
        /// </summary>
        private const int StudyType = 1;
        private const int RestType = 2;

        /// <summary>
        /// Screen given in Show's data[0]; Close returns to it.
        /// </summary>
        private PanelType m_lastPanel;
        private ParentCenterProxy m_proxy;
        /// <summary>
        /// Toggle items per type, in the table's enumeration order. InitTvButtons reads both lists,
        /// so Init must have filled both before the first Show.
        /// </summary>
        private Dictionary<int, List<AddictionToggleItem>> m_timeItemDic = new Dictionary<int, List<AddictionToggleItem>>();
        private Toggle m_musicToggle;
        private Toggle m_voiceToggle;
        private Slider m_volumeSlider;
        private Transform m_roleContent;
        private GameObject m_roleTemplate;
        private List<GameObject> m_roleItemList = new List<GameObject>();
        private GameObject m_changeSureContent;
        private GameObject m_roleInfoContent;
        /// <summary>
        /// Role id from the last ChangeRoleMsg; OnClickChangeSure switches to it. It stays 0 until
        /// such a message arrives.
        /// </summary>
        private ulong m_changeRoleId;
        /// <summary>
        /// Study row id this panel last applied; choosing a study row restarts the timer only when
        /// its id differs from this one.
        /// </summary>
        private int m_studyTimeResID;
        /// <summary>
        /// Focus row of the volume slider; on this row left and right change the value instead of
        /// moving focus.
        /// </summary>
        private const int VolumeRow = 3;
        /// <summary>
        /// Parallel lists: entry i holds the Select mark, the OK action and the row of focus item
        /// i.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        private List<Action> m_tvButtonActionList = new List<Action>();
        private List<int> m_tvButtonRowList = new List<int>();
        /// <summary>
        /// Index of the focused item in the three lists; Show sets it back to 0 each time.
        /// </summary>
        private int m_iSelectUIidx;

        public ParentCenterPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_parentcenterpanel";
            AssetName = "ParentCenterPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            // The proxy is fetched before the time items are built, because InitTimeItems reads
            // the current study and rest ids from it.
            m_proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>();
            m_studyTimeResID = m_proxy.m_studyTimeResID;
            base.Init(go);
            InitTimeItems(StudyType, "Addiction/Study");
            InitTimeItems(RestType, "Addiction/Rest");

            m_musicToggle = Transform.Find("Settings/Music").GetComponent<Toggle>();
            m_voiceToggle = Transform.Find("Settings/Voice").GetComponent<Toggle>();
            m_volumeSlider = Transform.Find("Settings/Volume").GetComponent<Slider>();
            AppSettings settings = TSingleton<AppSettings>.GetInstance();
            // The controls take their saved values before the listeners are added, so loading them
            // neither writes the settings back nor raises SettingEvent messages.
            m_musicToggle.isOn = settings.musicBgEnum == MusicBgEnum.ON;
            m_voiceToggle.isOn = settings.voicePromptEnum == VoicePromptEnum.ON;
            m_volumeSlider.value = settings.tvVolume;
            m_musicToggle.onValueChanged.AddListener(OnMusicChanged);
            m_voiceToggle.onValueChanged.AddListener(OnVoiceChanged);
            m_volumeSlider.onValueChanged.AddListener(OnVolumeChanged);

            m_roleContent = Transform.Find("Roles/Content");
            m_roleTemplate = m_roleContent.Find("Item").gameObject;
            m_roleTemplate.SetActive(false);
            m_changeSureContent = Transform.Find("Roles/ChangeSure").gameObject;
            m_changeSureContent.SetActive(false);
            m_roleInfoContent = Transform.Find("Roles/RoleInfo").gameObject;
            m_roleInfoContent.SetActive(false);
            SetChildClick("Roles/ChangeSure/BtnOk", OnClickChangeSure);
            // Cancel only hides the confirmation; m_changeRoleId keeps its value.
            SetChildClick("Roles/ChangeSure/BtnCancel", () => m_changeSureContent.SetActive(false));
            SetChildClick("Roles/RoleInfo/BtnClose", () => m_roleInfoContent.SetActive(false));

            SetChildClick("BtnAccount", OnClickAccount);
            SetChildClick("BtnClose", OnClickClose);
        }

        private void InitTimeItems(int type, string path)
        {
            Transform content = Transform.Find(path);
            GameObject template = content.Find("Item").gameObject;
            template.SetActive(false);
            // The item built from the row whose id equals this one starts on; for example, with a
            // current study id of 3, only the item for row 3 is passed true.
            int curId = type == StudyType ? m_proxy.m_studyTimeResID : m_proxy.m_restTimeResID;
            List<AddictionToggleItem> items = new List<AddictionToggleItem>();
            foreach (var pair in ExcelParser.DataMgrBase<ParentCenterMgr>.instance.idDataDic)
            {
                ParentCenterBean bean = (ParentCenterBean)pair.Value;
                if (bean.Type != type)
                {
                    continue;
                }
                GameObject itemGo = UnityEngine.Object.Instantiate(template, content);
                itemGo.name = bean.Id.ToString();
                itemGo.SetActive(true);
                AddictionToggleItem item = itemGo.GetComponent<AddictionToggleItem>();
                // The component is added when the template lacks one, so every copy has an item to
                // initialise.
                if (item == null)
                {
                    item = itemGo.AddComponent<AddictionToggleItem>();
                }
                item.Init(bean, bean.Id == curId);
                items.Add(item);
            }
            // Replaces any earlier list for this type.
            m_timeItemDic[type] = items;
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<ParentCenterBean>("AntiAddictionChangeMsg", OnAntiAddictionChange);
            EventDispatcher.AddEventListener<ulong>("ChangeRoleMsg", OnChangeRole);
            EventDispatcher.AddEventListener("ShowChangeInfoContent", OnShowChangeInfoContent);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<ParentCenterBean>("AntiAddictionChangeMsg", OnAntiAddictionChange);
            EventDispatcher.RemoveEventListener<ulong>("ChangeRoleMsg", OnChangeRole);
            EventDispatcher.RemoveEventListener("ShowChangeInfoContent", OnShowChangeInfoContent);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Rows from the top: study, rest, music and voice, volume, roles. Each item shows its
        /// Select mark while it has the remote's focus.
        /// </summary>
        private void InitTvButtons()
        {
            m_tvButtonSelectList.Clear();
            m_tvButtonActionList.Clear();
            m_tvButtonRowList.Clear();
            // Study items form row 0 and rest items row 1; OK on one of them turns its toggle on.
            foreach (AddictionToggleItem item in m_timeItemDic[StudyType])
            {
                AddTvButton(0, item.transform, () => item.m_toggle.isOn = true);
            }
            foreach (AddictionToggleItem item in m_timeItemDic[RestType])
            {
                AddTvButton(1, item.transform, () => item.m_toggle.isOn = true);
            }
            // Music and voice share row 2, and OK flips the focused one.
            AddTvButton(2, m_musicToggle.transform, () => m_musicToggle.isOn = !m_musicToggle.isOn);
            AddTvButton(2, m_voiceToggle.transform, () => m_voiceToggle.isOn = !m_voiceToggle.isOn);
            // OK does nothing on the slider; left and right change it.
            AddTvButton(VolumeRow, m_volumeSlider.transform, () => { });
            foreach (GameObject roleGo in m_roleItemList)
            {
                AccountCastingItem role = roleGo.GetComponent<AccountCastingItem>();
                // A card with its head background active is an existing role, so OK changes to it;
                // any other card is the add-role card. This is read when the list is built, so the
                // list must be rebuilt when the cards change.
                AddTvButton(4, roleGo.transform, role.m_headBgObj.activeSelf ? (Action)role.OnClickChangRoleBtn : role.OnClickAddRoleBtn);
            }
            _SetUIButtonSelect(m_iSelectUIidx);
        }

        private void AddTvButton(int row, Transform item, Action action)
        {
            // Each focus item needs a child named Select.
            m_tvButtonSelectList.Add(item.Find("Select").gameObject);
            m_tvButtonActionList.Add(action);
            m_tvButtonRowList.Add(row);
        }

        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Like the other panels: only while this is the top TV panel. OK (23, 66) presses the
        /// focused item, BACK (4) closes; left and right (21, 22) move within a row or set the
        /// volume, up and down (19, 20) go to the first item of the row above or below. While the
        /// role change or role info is open, OK and BACK answer it.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ParentCenterPanel)
            {
                return;
            }
            bool ok = keyCode == 23 || keyCode == 66;
            if (ok && m_changeSureContent.activeSelf)
            {
                OnClickChangeSure();
            }
            else if (m_changeSureContent.activeSelf || m_roleInfoContent.activeSelf)
            {
                if (ok || keyCode == 4)
                {
                    m_changeSureContent.SetActive(false);
                    m_roleInfoContent.SetActive(false);
                }
            }
            else if (ok)
            {
                m_tvButtonActionList[m_iSelectUIidx]();
            }
            else if (keyCode == 4)
            {
                OnClickClose();
            }
            else if (keyCode == 21 || keyCode == 22)
            {
                // Focus moves sideways only within its row. For example, on the last rest item
                // RIGHT finds that the next index is row 2, so focus stays where it is.
                int step = keyCode == 22 ? 1 : -1;
                int next = m_iSelectUIidx + step;
                if (m_tvButtonRowList[m_iSelectUIidx] == VolumeRow)
                {
                    // Each press moves the volume by 0.1; the slider clamps the value to its
                    // range, and its listener saves it through OnVolumeChanged.
                    m_volumeSlider.value += step * 0.1f;
                }
                else if (next >= 0 && next < m_tvButtonRowList.Count && m_tvButtonRowList[next] == m_tvButtonRowList[m_iSelectUIidx])
                {
                    m_iSelectUIidx = next;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == 19 || keyCode == 20)
            {
                // Rows were added in order, so IndexOf finds the first item of the neighbouring
                // row; for example, DOWN from the volume (row 3) goes to the first role card. With
                // no such row (top, bottom, or no role cards) the index is -1 and focus stays.
                int next = m_tvButtonRowList.IndexOf(m_tvButtonRowList[m_iSelectUIidx] + (keyCode == 20 ? 1 : -1));
                if (next >= 0)
                {
                    m_iSelectUIidx = next;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // data[0] must hold a boxed int.
            m_lastPanel = (PanelType)(int)data.data[0];
            // Roles are rebuilt before the focus list because InitTvButtons reads the role cards.
            RefreshRoles();
            m_iSelectUIidx = 0;
            InitTvButtons();
        }

        private void RefreshRoles()
        {
            // Destroy takes effect later in the frame, but the old cards leave the list at once.
            for (int i = 0; i < m_roleItemList.Count; i++)
            {
                UnityEngine.Object.Destroy(m_roleItemList[i]);
            }
            m_roleItemList.Clear();
            RoleDataProxy roleDataProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            foreach (RoleData roleData in roleDataProxy.RoleDataList)
            {
                // Each existing role gets a card wired to the change-confirm box. One add-role
                // card follows while the proxy allows another role.
                NewRoleItem().Init(roleData, m_changeSureContent);
            }
            if (roleDataProxy.CanCreateRole())
            {
                NewRoleItem().InitCreateRole();
            }
        }

        private AccountCastingItem NewRoleItem()
        {
            GameObject itemGo = UnityEngine.Object.Instantiate(m_roleTemplate, m_roleContent);
            itemGo.SetActive(true);
            m_roleItemList.Add(itemGo);
            AccountCastingItem item = itemGo.GetComponent<AccountCastingItem>();
            if (item == null)
            {
                item = itemGo.AddComponent<AccountCastingItem>();
            }
            return item;
        }

        /// <summary>
        /// Only one time of each kind is on; a new study time starts the study period anew, and a
        /// new rest time re-arms a running rest for what remains of it at the new length.
        /// </summary>
        private void OnAntiAddictionChange(ParentCenterBean bean)
        {
            List<AddictionToggleItem> items;
            // A type with no built items is ignored.
            if (!m_timeItemDic.TryGetValue(bean.Type, out items))
            {
                return;
            }
            foreach (AddictionToggleItem item in items)
            {
                // Compared by reference: every other item of the same type is turned off, leaving
                // the chosen one on.
                if (item.m_addictionData != bean)
                {
                    item.m_toggle.isOn = false;
                }
            }
            // Choosing the study row already in use keeps the running period. During a rest no
            // study timer is started.
            if (bean.Type == StudyType && bean.Id != m_studyTimeResID)
            {
                m_studyTimeResID = bean.Id;
                if (!m_proxy.GetRestState())
                {
                    m_proxy.OpenAddicctionTimer();
                }
            }
            // A non-zero rest timer id means a rest is running. The time left is the new length
            // minus the time already rested; for example, a rest row of 600 with a rest that began
            // 200 earlier passes 400.
            if (bean.Type == RestType && m_proxy.m_restTimerID != 0)
            {
                m_proxy.ContinueRestTimer(bean.Times - (m_proxy.GetCurrentUnixTime() - m_proxy.m_beginRestTime));
            }
            // Saved for every change of a known type, even when no timer changed.
            m_proxy.SaveData();
        }

        private void OnChangeRole(ulong roleId)
        {
            // Only stores the id; the switch happens when it is confirmed.
            m_changeRoleId = roleId;
        }

        private void OnShowChangeInfoContent()
        {
            // The info box shows the current role's name and age.
            RoleData roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            SetChildText("Roles/RoleInfo/Name", roleData.name);
            SetChildText("Roles/RoleInfo/Age", roleData.age.ToString());
            m_roleInfoContent.SetActive(true);
        }

        private void OnClickChangeSure()
        {
            PlayBtnAudio();
            m_changeSureContent.SetActive(false);
            // The current role is set first, then LoginRole is called.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().ChangeSetCurRole(m_changeRoleId);
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().LoginRole();
            // The tick and the remote's role row follow the role now playing.
            RefreshRoles();
            InitTvButtons();
        }

        private void OnMusicChanged(bool isOn)
        {
            AppSettings settings = TSingleton<AppSettings>.GetInstance();
            // Saved at once, then announced so the music player can follow.
            settings.musicBgEnum = isOn ? MusicBgEnum.ON : MusicBgEnum.OFF;
            settings.SaveSettings();
            EventDispatcher.TriggerEvent<bool>("SettingEvent.OpenMusic", isOn);
        }

        private void OnVoiceChanged(bool isOn)
        {
            AppSettings settings = TSingleton<AppSettings>.GetInstance();
            settings.voicePromptEnum = isOn ? VoicePromptEnum.ON : VoicePromptEnum.OFF;
            settings.SaveSettings();
            EventDispatcher.TriggerEvent<bool>("SettingEvent.OpenUISoundMsg", isOn);
        }

        private void OnVolumeChanged(float value)
        {
            AppSettings settings = TSingleton<AppSettings>.GetInstance();
            // One value drives both the sound volume and the music volume.
            settings.tvVolume = value;
            settings.SaveSettings();
            EventDispatcher.TriggerEvent<float>("SettingEvent.ModifySoundVolume", value);
            EventDispatcher.TriggerEvent<float>("SettingEvent.ModifyMusicVolume", value);
        }

        private void OnClickAccount()
        {
            PlayBtnAudio();
            // LogoutPanel opens with empty data, and this panel is not listed for hiding.
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.LogoutPanel, new UIData());
        }

        private void OnClickClose()
        {
            PlayBtnAudio();
            // A rest that ended here (a shorter rest time) does not go back to the rest screen.
            if (m_lastPanel == PanelType.None || m_lastPanel == PanelType.AntiAddictionPanel && !m_proxy.GetRestState())
            {
                EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.ParentCenterPanel);
                return;
            }
            // Otherwise the opening screen is shown again with this panel listed for hiding.
            UIData data = new UIData();
            data.needHidePanelList.Add(PanelType.ParentCenterPanel);
            EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", m_lastPanel, data);
        }

        private void PlayBtnAudio()
        {
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
        }
    }
}
