/*
 * A parental gate that asks a single-digit multiplication question and lets the user through only
 * after the product is entered with ten digit buttons or a TV remote. Show reads the calling
 * panel, an optional event or callback, and a flag that picks the first screen, then calls
 * SetQuestion to make a problem. OnNumClick builds the typed number one digit at a time. When it
 * matches, OnOpenParentCenter runs after a short timer and routes the user according to the
 * calling panel. The close button goes back or just hides, and remote keys arrive through the
 * listener that AddNotify registers and RemoveNotify removes.
 */
using Core;
using ExcelParser;
using proxy;
using System;
using System.Collections.Generic;
using Common;
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class ParentCheckPanel : UIBase
    {
       /// <summary>
       /// Sets up the panel's layer and prefab, and has it destroyed when hidden.
       /// </summary>
       public ParentCheckPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_parentcheckpanel";
            AssetName = "ParentCheckPanel.prefab";
            HideNeedDestory = true;
        }

        /// <summary>
        /// These key codes come with the TvInputKeyUp event, and their values match Android
        /// KeyEvent codes for the D-pad, Enter and Back.
        /// </summary>
        private const int KeyCodeDpadCenter = 23;
        private const int KeyCodeEnter = 66;
        private const int KeyCodeBack = 4;
        private const int KeyCodeDpadLeft = 21;
        private const int KeyCodeDpadRight = 22;
        private const int KeyCodeDpadUp = 19;
        private const int KeyCodeDpadDown = 20;

        private LocalizedText m_titleText;

        private PanelType m_lastPanel;
        private UIData m_data;

        private Text question;
        private Text answer;
        /// <summary>
        /// answerNum holds the product to match, and nowNum the digits typed so far, where 0 means
        /// nothing has been typed yet.
        /// </summary>
        private int answerNum = 0;
        private int nowNum = 0;

        private Transform nums;
        private List<GameObject> selects;
        /// <summary>
        /// isOver is set once the right answer is in, and it blocks further digit input until Show
        /// clears it.
        /// </summary>
        private bool isOver;

        /// <summary>
        /// When true, the question screen shows at once; when false, the Check screen shows first.
        /// If data has fewer than three entries, it keeps its earlier value.
        /// </summary>
        private bool m_isShowCheck = false;

        GameObject m_checkPanel;
        GameObject m_questionPanel;
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        /// <summary>
        /// Index 0–9 of the digit button highlighted for remote navigation.
        /// </summary>
        private int m_iSelectUIidx;

        public override void Init(GameObject go)
        {
            base.Init(go);
            selects = new List<GameObject>();

            m_titleText = Transform.Find("Question/TitleText").gameObject.GetComponent<LocalizedText>();

            SetChildClick("Question/CheckBg/CloseBtn", OnClickCloseButton);

            nums = Transform.Find("Question/nums");
            question = Transform.Find("Question/question").GetComponent<Text>();
            answer = Transform.Find("Question/answer").GetComponent<Text>();

            m_checkPanel = Transform.Find("Check").gameObject;
            m_questionPanel = Transform.Find("Question").gameObject;

            // Child i of nums is digit i; its child 1 is the correct mark and its child 2 is the
            // TV highlight. The temp copy gives each listener its own digit rather than the loop
            // variable's final value.
            for (int i = 0; i < 10; i++)
            {
                var temp = i;
                nums.GetChild(i).GetComponent<Button>().onClick
                    .AddListener(() => { OnNumClick(temp); });
                selects.Add(nums.GetChild(i).GetChild(1).gameObject);
                m_tvButtonSelectList.Add(nums.GetChild(i).GetChild(2).gameObject);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Turns on only the highlight at idx; an index outside 0–9 clears them all.
        /// </summary>
        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; ++i)
            {
                m_tvButtonSelectList[i].SetActive(i == idx);
            }
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

            // Layout of data.data: [0] is the calling PanelType, [1] is an AntiAddictionPanelEvent
            // or a UnityAction read by OnOpenParentCenter, and [2] is the screen flag.
            if (data != null && data.data != null && data.data.Length > 0)
            {
                m_lastPanel = (PanelType)data.data[0];
                m_data = data;

                if(data.data.Length > 2)
                    m_isShowCheck = (bool)data.data[2];
            }

            m_checkPanel.SetActive(!m_isShowCheck);
            m_questionPanel.SetActive(m_isShowCheck);

            isOver = false;

            // Each screen plays its own localized voice prompt.
            if (!m_isShowCheck)
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(460022), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(460022));
            else
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(110101), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(110101));

            SetQuestion();

            // Remote selection starts on digit 0 each time the panel is shown.
            m_iSelectUIidx = 0;

            _SetUIButtonSelect(m_iSelectUIidx);
        }

        public void RandomEvent()
        {
            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(110004));
        }

        /// <summary>
        /// Example with 7 X 8 = 56: pressing 5 sets nowNum to 5, and since 5 equals 56 / 10 it is
        /// shown as a partial answer; pressing 6 makes 5 * 10 + 6 = 56, which matches. Any wrong
        /// digit shakes the panel and sets a new question.
        /// </summary>
        private void OnNumClick(int num)
        {
            if (isOver)
                return;

            if (nowNum == 0)
            {
                nowNum = num;
            }
            else
            {
                nowNum = nowNum * 10 + num;
            }

            // A match shows the number, marks the pressed digit and locks input, then routes after
            // a 100-unit TimerHeap delay.
            if (nowNum == answerNum)
            {
                answer.text = nowNum+"";
                selects[num].SetActive(true);
                isOver = true;
                TimerHeap.AddTimer(100, 0, () =>
                {
                    OnOpenParentCenter();
                });
            }
            else
            {
                // A one-digit answer allows only one try, so a mismatch here is always wrong.
                if (answerNum < 10)
                {
                    Transform.DOShakeRotation(0.4f, 3, 20);
                    SetQuestion();
                }
                else
                {
                    // Above 10 means two digits were typed that still missed the answer.
                    if (nowNum > 10)
                    {
                        Transform.DOShakeRotation(0.4f, 3, 20);
                        SetQuestion();
                    }
                    else
                    {
                        // For a two-digit answer, the first digit must equal its tens digit.
                        if (nowNum == answerNum / 10)
                        {
                            answer.text = nowNum + "";
                            selects[num].SetActive(true);
                        }
                        else
                        {
                            Transform.DOShakeRotation(0.4f, 3, 20);
                            SetQuestion();
                        }
                    }
                }

            }
        }

        private void SetQuestion()
        {
            // Resets the typed value and the display so the next digit starts a new number.
            nowNum = 0;
            answer.text = string.Empty;
            var random = new System.Random();

            // Next(1, 10) returns 1 to 9, so answerNum runs from 1 to 81. For example, 2 X 2 gives 4.
            var n1 = random.Next(1, 10);
            var n2 = random.Next(1, 10);
            answerNum = n1 * n2;

            // Clears any correct marks left from the last attempt.
            foreach (var g in selects)
            {
                g.SetActive(false);
            }

            question.text = string.Format("{0}  X  {1}  =", n1, n2);
        }

        /// <summary>
        /// An AntiAddictionPanel caller whose event is Close has its ParentCenterProxy timer reset,
        /// this panel hidden and a Close state broadcast. Any other AntiAddictionPanel case opens
        /// ParentCenterPanel. Shop, Activity and Popup callers get their callback run. All other
        /// callers open ParentCenterPanel and hide both this panel and OceanPanel.
        /// </summary>
        private void OnOpenParentCenter()
        {
            if (m_lastPanel == PanelType.AntiAddictionPanel)
            {
                if ((AntiAddictionPanel.AntiAddictionPanelEvent) m_data.data[1] ==
                    AntiAddictionPanel.AntiAddictionPanelEvent.Close)
                {
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<ParentCenterProxy>().RestTimerCallBack();

                    EventDispatcher.TriggerEvent("HideUIPanel", PanelType.ParentCheckPanel);
                    EventDispatcher.TriggerEvent("AntiAddictionEventType.StateForAntiAddiction", AntiPanelState.Close);

                    return;
                }

                var data = new UIData();
                // The calling panel goes to ParentCenterPanel as an int in slot 0.
                data.data = new object[] { (int)m_lastPanel };
                data.needHidePanelList.Add(PanelType.ParentCheckPanel);
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCenterPanel, data);
                return;
            }
            else if (m_lastPanel == PanelType.ShopPanel  || m_lastPanel == PanelType.ActivityPanel || m_lastPanel == PanelType.PopupPanel)
            {
                // For these callers, slot 1 must hold a UnityAction, or the cast throws.
                var callback = (UnityEngine.Events.UnityAction)m_data.data[1];
                callback();
                EventDispatcher.TriggerEvent("HideUIPanel", PanelType.ParentCheckPanel);
                return;
            }
            var openParentCenterData = new UIData();
            openParentCenterData.data = new object[] { (int)m_lastPanel };
            openParentCenterData.needHidePanelList.Add(PanelType.ParentCheckPanel);
            openParentCenterData.needHidePanelList.Add(PanelType.OceanPanel);
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.ParentCenterPanel, openParentCenterData);
        }

        /// <summary>
        /// Plays click sound 130001, then either just hides for the listed callers (0 meaning none
        /// was given) or reopens m_lastPanel and hides this panel.
        /// </summary>
        private void OnClickCloseButton()
        {
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",
                Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg),
                DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);

            Debug.Log("m_lastPanel:" + m_lastPanel);

            if (m_lastPanel == PanelType.ShopPanel || m_lastPanel == 0 || m_lastPanel == PanelType.OceanPanel || m_lastPanel == PanelType.PurchasePanel || m_lastPanel == PanelType.AntiAddictionPanel|| m_lastPanel== PanelType.ActivityPanel|| m_lastPanel == PanelType.PopupPanel)
            {
                EventDispatcher.TriggerEvent("HideUIPanel", PanelType.ParentCheckPanel);
                return;
            }

            var data = new UIData();
            data.callback = null;
            data.needHidePanelList.Add(PanelType.ParentCheckPanel);
            EventDispatcher.TriggerEvent("ShowUIPanel", m_lastPanel, data);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        private void TvInputKeyUp(int keyCode)
        {
            // Keys are ignored unless UIManager reports this panel as the top panel for TV input.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.ParentCheckPanel)  return;

            if (keyCode == KeyCodeDpadCenter || keyCode == KeyCodeEnter)
            {
                // On the Check screen, the first confirm only switches to the question screen and
                // enters no digit.
                if (m_checkPanel.activeSelf)
                {
                    m_checkPanel.SetActive(false);
                    m_questionPanel.SetActive(true);
                    return;
                }
                // The highlighted index is the digit itself, so confirming acts as a tap on that
                // button.
                OnNumClick(m_iSelectUIidx);
            }
            else if (keyCode == KeyCodeBack)
            {
                OnClickCloseButton();
            }
            else if (keyCode == KeyCodeDpadLeft)
            {
                // Left and right step by one and stop at 0 and 9, with no wrap.
                if (m_iSelectUIidx > 0)
                {
                    --m_iSelectUIidx;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == KeyCodeDpadRight)
            {
                if (m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                {
                    ++m_iSelectUIidx;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == KeyCodeDpadUp)
            {
                // Up and down treat the ten buttons as two rows of five. For example, index 7
                // moves up to 2, and index 2 moves down to 7.
                if (m_iSelectUIidx > 5 - 1)
                {
                    m_iSelectUIidx -= 5;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
            else if (keyCode == KeyCodeDpadDown)
            {
                if (m_iSelectUIidx < 5)
                {
                    m_iSelectUIidx += 5;
                }
                _SetUIButtonSelect(m_iSelectUIidx);
            }
        }
    }

}
