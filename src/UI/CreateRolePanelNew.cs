/*
 * Runs a two-step character creation screen: the player picks a sex, then an age, and confirming
 * requests a random name before the create-role request is sent. Init wires the buttons and age
 * toggles, builds the focus-marker lists used for remote-control navigation and fills
 * m_allEquipShowList from the CreateRole table. Show plays the spoken sex prompt and resets focus.
 * All choices collect in one RoleData: OnClickSureBtn adds an age and a random outfit, and
 * OnRandomNameResponse adds the name and sends CreatRoleRequest. The voice prompts share one timer
 * in OnUpdate, which restores the speaker icons once a clip has had time to finish.
 */
using Common;
using Core;
using ExcelParser;
using ResourceLoader;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CreateRolePanelNew : UIBase
    {
        private List<ClothesBean> m_allEquipShowList = new List<ClothesBean>();
        private Transform m_selectSexPanel;
        private Transform m_selectAgePanel;
        private Button m_grilBtn;
        private Button m_boyBtn;
        private Button m_nextBtn;
        private Button m_sureBtn;
        private RoleData m_roleData;
        private SexEnum m_selectSex;
        // 是否可以点击确定创建角色按钮（每次选择角色返回，为防止多次点击确定按钮，禁用按钮，请求成功回复后置true）
        private bool m_canClick;
        /// <summary>
        /// Sized for nine age toggles and filled by Init in child order, so toggle i means age
        /// value i + 1 in GetToggleValue.
        /// </summary>
        private Toggle[] m_ageToggles = new Toggle[9];
        private Transform m_toggleGroup;

        GameObject m_step1;
        GameObject m_step2;
        GameObject m_grilBtnEffect;
        GameObject m_boyBtnEffect;
        Button m_sexHornBtn;
        Button m_ageHornBtn;
        GameObject m_sexHorn;
        GameObject m_ageHorn;

        /// <summary>
        /// length, m_timer and m_isSpeak form one playback timer shared by both horn prompts. A
        /// loaded clip sets length and m_isSpeak, OnUpdate adds frame time to m_timer, and ResetBtn
        /// zeroes all three.
        /// </summary>
        float length = 0;
        float m_timer;
        bool m_isSpeak;

        /// <summary>
        /// Focus markers for remote-control navigation. Only the marker at the current index is
        /// shown.
        /// </summary>
        private List<GameObject> m_tvSexSelectList = new List<GameObject>();
        private List<GameObject> m_tvAgeSelectList = new List<GameObject>();

        /// <summary>
        /// Current focus positions in the two marker lists; Show puts both back to 0.
        /// </summary>
        int m_iSelectSexidx = 0;
        int m_iSelectAgeidx = 0;

        public CreateRolePanelNew()
        {
            LayerType =  UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_createrolepanelnew";
            AssetName = "CreateRolePanelNew.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go = null)
        {
            base.Init(go);
            DataStatisticsManager.SetPointData("OpenCreateRole", PointDataType.Guide, InterfaceType.PayInterface);

            this.m_selectSexPanel = Transform.Find("SelectSexPanel");
            this.m_selectAgePanel = Transform.Find("SelectAgePanel");
            this.m_toggleGroup = Transform.Find("SelectAgePanel/AgeToggleGroup");
            this.m_grilBtn = this.m_selectSexPanel.Find("GrilButton").GetComponent<Button>();
            this.m_boyBtn = this.m_selectSexPanel.Find("BoyButton").GetComponent<Button>();
            this.m_nextBtn = this.m_selectSexPanel.Find("NextBtn").GetComponent<Button>();
            this.m_sureBtn = this.m_selectAgePanel.Find("NextBtn").GetComponent<Button>();

            m_step1 = Transform.Find("Step/sex").gameObject;
            m_step2 = Transform.Find("Step/age").gameObject;
            m_grilBtnEffect = m_selectSexPanel.Find("GrilButton/click").gameObject;
            m_boyBtnEffect = m_selectSexPanel.Find("BoyButton/click").gameObject;
            m_sexHornBtn = m_selectSexPanel.Find("icon").GetComponent<Button>();
            m_sexHorn = m_selectSexPanel.Find("horn").gameObject;
            m_ageHornBtn = m_selectAgePanel.Find("icon").GetComponent<Button>();
            m_ageHorn = m_selectAgePanel.Find("horn").gameObject;

            // One RoleData is filled in stages: sex and model by the sex buttons, age and surface
            // by OnClickSureBtn, name by OnRandomNameResponse.
            this.m_roleData = RoleData.New();

            this.m_grilBtn.onClick.AddListener(OnClickGirlBtn);
            this.m_boyBtn.onClick.AddListener(OnClickBoyBtn);
            this.m_nextBtn.onClick.AddListener(OnClickNextBtn);
            this.m_sureBtn.onClick.AddListener(OnClickSureBtn);
            this.m_sexHornBtn.onClick.AddListener(OnClickSexHornBtn);
            this.m_ageHornBtn.onClick.AddListener(OnClickAgeHornBtn);
            // Toggle i and its Select marker are stored at the same index, which is how a remote
            // focus index maps to a toggle.
            for (int i = 0; i < m_toggleGroup.childCount; i++)
            {
                this.m_ageToggles[i] = this.m_toggleGroup.GetChild(i).GetComponent<Toggle>();
                this.m_ageToggles[i].onValueChanged.AddListener(onValueChanged);
                m_tvAgeSelectList.Add(this.m_toggleGroup.GetChild(i).transform.Find("Background/Select").gameObject);
            }
            // Appended after the loop so the confirm button is always the last age entry, the
            // index TvInputKeyUp treats as confirm.
            m_tvAgeSelectList.Add(m_selectAgePanel.Find("NextBtn/Select").gameObject);

            // Each CreateRole row's ID is looked up in the clothes table, so the list follows the
            // dictionary's enumeration order; RandomRoleEquip picks from it by position.
            Dictionary<object, IDataBean> dic = DataMgrBase<CreateRoleMgr>.instance.idDataDic;
            foreach (var item in dic)
            {
                CreateRoleBean CreateRoleBean = (CreateRoleBean)item.Value;
                m_allEquipShowList.Add(DataMgrBase<ClothesMgr>.instance.GetDataById(CreateRoleBean.ID));
            }

            // The order girl, boy, next gives indices 0, 1 and 2, which TvInputKeyUp relies on.
            m_tvSexSelectList.Add(m_selectSexPanel.Find("GrilButton/Select").gameObject);
            m_tvSexSelectList.Add(m_selectSexPanel.Find("BoyButton/Select").gameObject);
            m_tvSexSelectList.Add(m_selectSexPanel.Find("NextBtn/Select").gameObject);
        }

        /// <summary>
        /// Shows only the marker at idx and hides the rest; an idx outside the list hides them all.
        /// </summary>
        void _SetUISexSelect(int idx)
        {
            for (int i = 0; i < m_tvSexSelectList.Count; i++)
            {
                m_tvSexSelectList[i].SetActive(i == idx);
            }
        }
        /// <summary>
        /// Same rule for the age list, whose last entry is the confirm button.
        /// </summary>
        void _SetUIAgeSelect(int idx)
        {
            for (int i = 0; i < m_tvAgeSelectList.Count; i++)
            {
                m_tvAgeSelectList[i].SetActive(i == idx);
            }
        }

        /// <summary>
        /// Swaps the speaker icon for the horn and reads voice 460004 from the Chinese or English
        /// table, depending on the current language. The shared timer starts only once the clip has
        /// loaded asynchronously. A 2.0 s clip sets length to 2.05, so the icons return after 2.05
        /// s of OnUpdate time.
        /// </summary>
        void OnClickAgeHornBtn()
        {
            m_ageHornBtn.gameObject.SetActive(false);
            m_ageHorn.SetActive(true);
            if (LocalizationConfig.GetInstance().GetCurLanguage() == (LanguageDefine.CN))
            {
                var audioBean = DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(460004);
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName, clip_cn =>
                {
                    m_isSpeak = true;
                    length = clip_cn.length + 0.05f;
                    Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
                });
            }
            else
            {
                var audioBean = DataMgrBase<CommonVoice_ENMgr>.instance.GetDataById(460004);
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName, clip_cn =>
                {
                    m_isSpeak = true;
                    length = clip_cn.length + 0.05f;
                    Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
                });
            }
        }

        /// <summary>
        /// Same flow as OnClickAgeHornBtn, using voice 460001. Show calls it, so this prompt plays
        /// every time the panel opens.
        /// </summary>
        void OnClickSexHornBtn()
        {
            m_sexHornBtn.gameObject.SetActive(false);
            m_sexHorn.SetActive(true);
            if (LocalizationConfig.GetInstance().GetCurLanguage() == (LanguageDefine.CN))
            {
                var audioBean = DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(460001);
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName, clip_cn =>
                {
                    m_isSpeak = true;
                    length = clip_cn.length + 0.05f;
                    Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
                });
            }
            else
            {
                var audioBean = DataMgrBase<CommonVoice_ENMgr>.instance.GetDataById(460001);
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<AudioClip>(Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName, clip_cn =>
                {
                    m_isSpeak = true;
                    length = clip_cn.length + 0.05f;
                    Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
                });
            }
        }
        /// <summary>
        /// Counts only while a prompt is marked as speaking. ResetBtn clears that flag, so counting
        /// stops until another clip loads.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            if (m_isSpeak)
            {
                m_timer += deltaTime;
                if (m_timer >= length)
                {
                    ResetBtn();
                }
            }
        }

        /// <summary>
        /// Restores both speaker icons whichever prompt played. Choosing a sex or an age, or moving
        /// to the next step, therefore ends the horn display early; this method sends nothing to
        /// stop the sound itself.
        /// </summary>
        void ResetBtn()
        {
            m_timer = 0;
            length = 0;
            m_isSpeak = false;
            this.m_sexHornBtn.gameObject.SetActive(true);
            this.m_sexHorn.SetActive(false);
            this.m_ageHornBtn.gameObject.SetActive(true);
            this.m_ageHorn.SetActive(false);
        }

        /// <summary>
        /// Records the girl model root and bundle in m_roleData and m_selectSex, moves the click
        /// effect to the girl button and plays voice 460003.
        /// </summary>
        private void OnClickGirlBtn()
        {
            this.m_roleData.sex = SexEnum.Girl;
            this.m_roleData.prefabRootStr = "Girl_an";
            this.m_roleData.abName = "maps_tropic01_model_girl_an";
            this.m_selectSex = SexEnum.Girl;
            this.m_grilBtnEffect.SetActive(true);
            this.m_boyBtnEffect.SetActive(false);
            ResetBtn();

            if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                var audioBean = DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(460003);
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
            }
            else
            {
                var audioBean = DataMgrBase<CommonVoice_ENMgr>.instance.GetDataById(460003);
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
            }
        }

        /// <summary>
        /// Mirror of OnClickGirlBtn for the boy model, using voice 460002.
        /// </summary>
        private void OnClickBoyBtn()
        {
            this.m_roleData.sex = SexEnum.Boy;
            this.m_roleData.prefabRootStr = "Boy_an";
            this.m_roleData.abName = "maps_tropic01_model_boy_an";
            this.m_selectSex = SexEnum.Boy;
            this.m_grilBtnEffect.SetActive(false);
            this.m_boyBtnEffect.SetActive(true);
            ResetBtn();

            if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                var audioBean = DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(460002);
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
            }
            else
            {
                var audioBean = DataMgrBase<CommonVoice_ENMgr>.instance.GetDataById(460002);
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
            }
        }
        
        /// <summary>
        /// Does nothing while m_selectSex is still None; only the two sex buttons set it. Setting
        /// m_canClick here is what lets the first confirm on the age step work. The method then
        /// switches panels and step markers and plays the age prompt.
        /// </summary>
        private void OnClickNextBtn()
        {
            if (this.m_selectSex == SexEnum.None) { return; }

            this.m_canClick = true;
            this.m_selectSexPanel.gameObject.SetActive(false);
            this.m_selectAgePanel.gameObject.SetActive(true);

            this.m_step1.SetActive(false);
            this.m_step2.SetActive(true);

            ResetBtn();
            OnClickAgeHornBtn();
        }

        /// <summary>
        /// The null check lets a repeated Destroy pass without touching the already released list.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            if (m_allEquipShowList != null)
            {
                this.m_allEquipShowList.Clear();
                this.m_allEquipShowList = null;
            }
        }

        /// <summary>
        /// Each listener added here is removed with the same handler in RemoveNotify; keep the two
        /// lists in step.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<string>("LoginEventType.RandomNameResponse", OnRandomNameResponse);
            EventDispatcher.AddEventListener("UIMsgResetSelectRole", __OnResetSelectCreateRole);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<string>("LoginEventType.RandomNameResponse", OnRandomNameResponse);
            EventDispatcher.RemoveEventListener("UIMsgResetSelectRole", __OnResetSelectCreateRole);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
        /// <summary>
        /// Each show replays the sex prompt and puts remote focus on the girl button and the first
        /// age toggle.
        /// </summary>
        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            OnClickSexHornBtn();
            // m_tvSexSelectList
            m_iSelectSexidx = 0;
            _SetUISexSelect(0);

            // m_tvAgeSelectList
            m_iSelectAgeidx = 0;
            _SetUIAgeSelect(0);
        }
        //遥控器按键
        private void TvInputKeyUp(int keyCode)
        {
            // Keys are ignored unless the UI manager reports CreateRolePanel as the panel that
            // needs TV input. Keys 23 and 66 activate the focused item, 21 and 22 move focus back
            // or forward by one, and 19 and 20 make the larger jumps below.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.CreateRolePanel) return;

            // On the sex step, focus 0 picks girl, 1 picks boy and anything else goes next. On the
            // age step, a toggle index turns that toggle on and reruns its selection handling,
            // while the last entry confirms.
            if (keyCode == 23 || keyCode == 66)
            {
                if (m_selectSexPanel.gameObject.activeSelf)
                {
                    if (m_iSelectSexidx == 0)
                    {
                        OnClickGirlBtn();
                    }
                    else if (m_iSelectSexidx == 1)
                    {
                        OnClickBoyBtn();
                    }
                    else
                    {
                        OnClickNextBtn();
                    }
                }
                if (m_selectAgePanel.gameObject.activeSelf)
                {
                    if (m_iSelectAgeidx < m_tvAgeSelectList.Count - 1)
                    {
                        m_ageToggles[m_iSelectAgeidx].isOn = true;
                        onValueChanged(true);

                    }
                    else
                    {
                        OnClickSureBtn();
                    }
                }
            }
            else if (keyCode == 21)
            {
                // Moving back stops at 0 and moving forward stops at the last entry, so focus
                // never wraps.
                if (m_selectSexPanel.gameObject.activeSelf)
                {
                    if (m_iSelectSexidx > 0)
                        m_iSelectSexidx--;
                    _SetUISexSelect(m_iSelectSexidx);
                }
                if (m_selectAgePanel.gameObject.activeSelf)
                {
                    if (m_iSelectAgeidx > 0)
                        m_iSelectAgeidx--;
                    _SetUIAgeSelect(m_iSelectAgeidx);
                }
            }
            else if (keyCode == 22)
            {
                if (m_selectSexPanel.gameObject.activeSelf)
                {
                    if (m_iSelectSexidx < m_tvSexSelectList.Count - 1)
                        m_iSelectSexidx++;
                    _SetUISexSelect(m_iSelectSexidx);
                }
                if (m_selectAgePanel.gameObject.activeSelf)
                {
                    if (m_iSelectAgeidx < m_tvAgeSelectList.Count - 1)
                        m_iSelectAgeidx++;
                    _SetUIAgeSelect(m_iSelectAgeidx);
                }
            }
            else if (keyCode == 19)
            {
                // On the sex step, moving up from the next button lands on boy (index 1); on the
                // other buttons focus stays put. On the age step, the confirm entry goes to the
                // entry before it, and any index of 3 or more moves back three. For example, 4
                // becomes 1 and 2 stays 2.
                if (m_selectSexPanel.gameObject.activeSelf)
                {
                    if (m_iSelectSexidx == m_tvSexSelectList.Count - 1)
                        m_iSelectSexidx = 1;
                    _SetUISexSelect(m_iSelectSexidx);
                }
                if (m_selectAgePanel.gameObject.activeSelf)
                {
                    if (m_iSelectAgeidx == m_tvAgeSelectList.Count - 1)
                        m_iSelectAgeidx -= 1;
                    else if (m_iSelectAgeidx >= 3)
                        m_iSelectAgeidx -= 3;
                    _SetUIAgeSelect(m_iSelectAgeidx);
                }
            }
            else if (keyCode == 20)
            {
                // On the sex step, moving down always jumps to the next button. On the age step,
                // indices below 6 move forward three and the rest jump to the last entry. With
                // nine toggles, 5 becomes 8 and 7 becomes 9, the confirm button.
                if (m_selectSexPanel.gameObject.activeSelf)
                {
                    if (m_iSelectSexidx < m_tvSexSelectList.Count - 1)
                        m_iSelectSexidx = m_tvSexSelectList.Count - 1;
                    _SetUISexSelect(m_iSelectSexidx);
                }
                if (m_selectAgePanel.gameObject.activeSelf)
                {
                    if (m_iSelectAgeidx < 6)
                        m_iSelectAgeidx += 3;
                    else
                    {
                        m_iSelectAgeidx = m_tvAgeSelectList.Count - 1;
                    }
                    _SetUIAgeSelect(m_iSelectAgeidx);
                }
            }
        }

        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// Second half of confirming: the name from the random-name reply completes m_roleData,
        /// which is then sent as the create-role request.
        /// </summary>
        public void OnRandomNameResponse(string name)
        {
            this.m_roleData.name = name;
            TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.LoginProxy>().CreatRoleRequest(m_roleData);
        }

        // 在点击确定按钮之前随机选择男女装
        private void RandomRoleEquip()
        {
            // Next excludes its upper bound, so hairIndex is 1 or 2 and clothesIndex is 4 or 5.
            // After the -1, hair comes from list position 0 or 1 and cloth from 3 or 4, so the
            // list needs at least five entries.
            System.Random rand = new System.Random();
            int hairIndex = rand.Next(1, 3);
            int clothesIndex = rand.Next(4, 6);

            this.m_roleData.surface.Hair = m_allEquipShowList[hairIndex - 1].ID;
            this.m_roleData.surface.Cloth = m_allEquipShowList[clothesIndex - 1].ID;
        }

        /// <summary>
        /// The age is written to m_roleData before the zero check, so with no toggle on it is
        /// stored as 0 and nothing is sent. Only a valid age clears m_canClick, picks the random
        /// outfit, plays the click sound and requests a name for the current language and sex.
        /// </summary>
        private void OnClickSureBtn()
        {
            if (!m_canClick) { return; };
            int age = this.GetToggleValue();
            this.m_roleData.age = (uint)age;
            if (age == 0) { return; }

            this.m_canClick = false;
            RandomRoleEquip();

            Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg", DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
            TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.LoginProxy>().RandomNameRequest((int)LocalizationConfig.GetInstance().GetCurLanguage(), (int)m_roleData.sex);
        }

        /// <summary>
        /// Handler for "UIMsgResetSelectRole". OnClickSureBtn stays inert until this handler or
        /// OnClickNextBtn sets the flag again.
        /// </summary>
        private void __OnResetSelectCreateRole()
        {
            this.m_canClick = true;
        }

        // 获取选择的年龄档（未选择时返回0）
        private int GetToggleValue()
        {
            // Returns one more than the index of the first toggle that is on, so the third toggle
            // gives 3 and no toggle gives 0.
            int age = 0;
            for (int i = 0; i < m_ageToggles.Length; i++)
            {
                if (m_ageToggles[i].isOn == true)
                {
                    age = i + 1;
                    break;
                }
            }
            return age;
        }

        /// <summary>
        /// All toggles share this handler, so it ignores turn-off calls and rescans every toggle.
        /// The toggle that is on plays voice 460005 plus its index (toggle 2 uses 460007), shows
        /// child "2", hides "1" and resets the horns. Every other toggle shows "1" and hides "2".
        /// </summary>
        private void onValueChanged(bool bo)
        {
            if (bo)
            {
                for (int i = 0; i < this.m_ageToggles.Length; i++)
                {
                    if (this.m_ageToggles[i].isOn == true)
                    {
                        if (LocalizationConfig.GetInstance().GetCurLanguage() == LanguageDefine.CN)
                        {
                            var audioBean = DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(460005 + i);
                            Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
                        }
                        else
                        {
                            var audioBean = DataMgrBase<CommonVoice_ENMgr>.instance.GetDataById(460005 + i);
                            Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Utils.GetAssetName(audioBean.Voice, AssetSuffixEnum.ogg), audioBean.AbName);
                        }
                        m_ageToggles[i].transform.Find("1").gameObject.SetActive(false);
                        m_ageToggles[i].transform.Find("2").gameObject.SetActive(true);
                        ResetBtn();
                    }
                    else
                    {
                        this.m_ageToggles[i].transform.Find("1").gameObject.SetActive(true);
                        this.m_ageToggles[i].transform.Find("2").gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
