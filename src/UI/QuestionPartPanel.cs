/*
 * Runs a two-question quiz panel. On Show it reads a task's question row from the localized config
 * tables, builds two questions with two answer options each, and binds the options to the left and
 * right answer containers. Each question's narration plays as a queue of clips: the question
 * first, then each option's two clips. Timers advance the queue, and the horn particles animate
 * only on the first clip. Answers arrive through the QuestionPartChooseResult event: a wrong one
 * is counted and the buttons reopen, while a right one moves to the second question or, after it,
 * picks a reward from the wrong count and hands off to the next game. TV remote keys move a
 * highlight between the two options and the skip button.
 */
using UnityEngine;
using System.Collections;
using Core;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using proxy;
using DG.Tweening;
using Common;
using ResourceLoader;


namespace UI
{
    //知识点内プロコンパネル添加
    public class QuestionPartPanel : UIBase
    {
        private Button m_backBtn;

        private AudioSource m_AudioSource;
        private float m_backTimer;
        private LocalizedText m_QuestionText;
        private Transform m_AnswerContainer;
        private Transform m_LeftContainer;
        private Transform m_RightContainer;
        private Button m_LeftChooseBtn;
        private Button m_RightChooseBtn;
        private Transform m_QuestionHorn;
        private ParticleSystem m_QuestionHorn1;
        private ParticleSystem m_QuestionHorn2;
        private Button m_TitleIconBtn;
        private GameObject m_HornImg;
        private LanguageDefine m_LanguageDefine;
        private int m_CurrTaskId;
        private bool m_IsClickOnMain;
        private float m_QuestionStartTime;
        /// <summary>
        /// Delay in seconds before the first question's narration starts. RefQuestion sets it to
        /// zero after its first timer fires, so the second question's narration is not held back by
        /// this wait.
        /// </summary>
        private float m_EnterAudioLength = 3.0f;

        /// <summary>
        /// Key codes received from the TvInputKeyUp event. The values match the Android KeyEvent
        /// codes for the D-pad, Enter and Back.
        /// </summary>
        private const int KeycodeDpadUp = 19;
        private const int KeycodeDpadDown = 20;
        private const int KeycodeDpadLeft = 21;
        private const int KeycodeDpadRight = 22;
        private const int KeycodeDpadCenter = 23;
        private const int KeycodeEnter = 66;
        private const int KeycodeBack = 4;

        #region Init
        /// <summary>
        /// Tells the UI manager how to load and layer the panel: top layer, prefab from the named
        /// asset bundle, and flagged to be destroyed on hide.
        /// </summary>
        public QuestionPartPanel()
        {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_questionpartpanel";
            AssetName = "QuestionPartPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            InitTran();
        }
        #endregion
        #region Override Base
        /// <summary>
        /// Clears quiz state after the base teardown. ClearData also stops speech and cancels the
        /// pending narration timer.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            ClearData();
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("QuestionEventType.QuestionPartChooseResult", NotficeQuestionResult);
            EventDispatcher.AddEventListener("QuestionEventType.RightToStopAudio", __RightToStopAudio);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        /// <summary>
        /// Must mirror AddNotify so that no handler stays registered once the panel is gone.
        /// </summary>
        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("QuestionEventType.QuestionPartChooseResult", NotficeQuestionResult);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            EventDispatcher.RemoveEventListener("QuestionEventType.RightToStopAudio", __RightToStopAudio);
        }

        /// <summary>
        /// Remote-control navigation. Focus state is m_iSelectUIidx (0 for the left option, 1 for
        /// the right) plus m_bSelectSkip for the skip button. Keys are ignored unless the UI
        /// manager reports this panel as the one that takes TV input.
        /// </summary>
        void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.QuestionPartPanel)
            {
                return;
            }
            if (keyCode == KeycodeDpadCenter ||
                keyCode == KeycodeEnter)
            {
                if (m_bSelectSkip)
                {
                    OnClickSkipBtn();
                }
                else
                {
                    // A choice is accepted only while the focused button is enabled, which blocks
                    // repeat answers between a choice and its result. The buttons are disabled
                    // first, then the QuestionItem at the same index as the focused container
                    // handles the choice.
                    if ((m_iSelectUIidx == 0 && m_LeftChooseBtn.enabled) ||
                        (m_iSelectUIidx == 1 && m_RightChooseBtn.enabled))
                    {
                        OnClickChooseBtn();
                        m_QuestionItemList[m_iSelectUIidx].OnClickChoose();
                    }
                }
            }
            else if (keyCode == KeycodeBack)
            {
                OnClickBackBtn();
            }
            else if (keyCode == KeycodeDpadLeft)
            {
                // Left and right move between the options only while focus is not on the skip
                // button.
                if (m_bSelectSkip)
                {
                    return;
                }
                m_iSelectUIidx = 0;
                _SetUIButtonSelect(0);
            }
            else if (keyCode == KeycodeDpadRight)
            {
                if (m_bSelectSkip)
                {
                    return;
                }
                m_iSelectUIidx = 1;
                _SetUIButtonSelect(1);
            }
            else if (keyCode == KeycodeDpadUp)
            {
                // Up moves focus to the skip button only when that button is shown, and passing -1
                // hides both option highlights. Down later restores the option that had focus
                // before.
                if (m_skipBtn.gameObject.activeSelf && !m_bSelectSkip)
                {
                    m_bSelectSkip = true;
                    _SetUIButtonSelect(-1);
                    m_tvSkipImageSelect.SetActive(true);
                }
            }
            else if (keyCode == KeycodeDpadDown)
            {
                if (m_skipBtn.gameObject.activeSelf && m_bSelectSkip)
                {
                    m_bSelectSkip = false;
                    _SetUIButtonSelect(m_iSelectUIidx);
                    m_tvSkipImageSelect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows the highlight whose index equals idx and hides the rest. Any index outside the
        /// list, such as -1, hides all of them.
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
            DataInit(data);
        }

        public override void Hide()
        {
            base.Hide();
        }
        #endregion

        #region Ui Event
        /// <summary>
        /// Finds prefab children by fixed paths. If a child is renamed, Find returns null and the
        /// GetComponent call after it throws.
        /// </summary>
        private void InitTran()
        {
            m_backBtn = Transform.Find("backBtn").GetComponent<Button>();
            m_backBtn.onClick.AddListener(OnClickBackBtn);
            m_QuestionText = Transform.Find("QuestionContainer/QuestionText").GetComponent<LocalizedText>();
            m_AnswerContainer = Transform.Find("AnswerContainer");
            m_LeftContainer = m_AnswerContainer.Find("LeftContainer");
            m_RightContainer = m_AnswerContainer.Find("RightContainer");
            m_LeftChooseBtn = m_LeftContainer.transform.Find("ChooseBtn").GetComponent<Button>();
            m_RightChooseBtn = m_RightContainer.transform.Find("ChooseBtn").GetComponent<Button>();
            m_QuestionHorn = Transform.Find("TitleContainer/TitleIcon/horn").transform;
            m_QuestionHorn1 = m_QuestionHorn.Find("Particle System").GetComponent<ParticleSystem>();
            m_QuestionHorn2 = m_QuestionHorn1.transform.Find("Particle System (1)").GetComponent<ParticleSystem>();
            m_TitleIconBtn = Transform.Find("TitleContainer/TitleIcon").GetComponent<Button>();
            m_HornImg = m_TitleIconBtn.transform.Find("HornImg").gameObject;

            // Both option buttons share one handler that only disables them. The answer result
            // reaches this panel only through the QuestionPartChooseResult event.
            m_LeftChooseBtn.onClick.AddListener(OnClickChooseBtn);
            m_RightChooseBtn.onClick.AddListener(OnClickChooseBtn);
            m_TitleIconBtn.onClick.AddListener(OnClickTitleIconBtn);

            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);

            // The list is cleared before filling so a second Init does not duplicate entries. The
            // left-then-right order makes list indexes 0 and 1 match m_iSelectUIidx.
            m_tvButtonSelectList.Clear();
            m_tvButtonSelectList.Add(m_LeftContainer.Find("Select").gameObject);
            m_tvButtonSelectList.Add(m_RightContainer.Find("Select").gameObject);
            m_tvSkipImageSelect = Transform.Find("SkipBtn/Select").gameObject;
        }
        #endregion
        #region Data Init
        /// <summary>
        /// Rebuilds all quiz state for a Show, and the order of steps matters. ClearData must empty
        /// the lists before new containers are added. The language must be read before InitQuestion
        /// picks a table. InitItem must create the items before __SetQuestionData binds options to
        /// them.
        /// </summary>
        private void DataInit(UIData data)
        {
            ClearData();
            m_PlaneAudioQueue = new Queue<string>();
            m_PlaneAudioAbQueue = new Queue<string>();
            m_ResourceManagerNew = TSingleton<ResourceManagerNew>.GetInstance();
            m_QuestionStartTime = Time.realtimeSinceStartup;
            m_QuestionList = new List<TopicQuestion>();
            // Left is added before right, so QuestionItem index 0 is the left container and index
            // 1 the right one.
            m_ContainerList.Add(m_LeftContainer.gameObject);
            m_ContainerList.Add(m_RightContainer.gameObject);
            // data.data[0] must be a boxed int task id and data.data[1] a boxed bool, because the
            // casts throw on other types. The skip button is hidden only when such data is passed.
            if (data != null && data.data != null && data.data.Length > 0)
            {
                m_CurrTaskId = (int)data.data[0];
                m_IsClickOnMain = (bool)data.data[1];
                m_skipBtn.gameObject.SetActive(false);
            }

            m_LanguageDefine = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage();
            InitItem();
            __PlayEnterAudio(() =>
            {
            });
            __SetQuestionData();
        }

        //設置問題的粒子效果還有初始化QuestionContainer
        private void __SetQuestionData()
        {
            // Starts the horn particles, then builds both questions and shows the first.
            // InitQuestion must fill m_QuestionList before RefQuestion indexes it.
            SetParticleSystemState(true);
            InitQuestion();
            RefQuestion();
        }

        /// <summary>
        /// Turns a fixed voice id into its clip asset name and asset bundle name, then asks the
        /// settings audio to speak it.
        /// </summary>
        private void __PlayEnterAudio(Action action)
        {
            int audioId = 430005;
            CommonVoice_zh_CNBean finBean = ExcelParser.DataMgrBase<CommonVoice_zh_CNMgr>.instance.GetDataById(audioId);
            string audioName = CommonVoiceParse.GetVoiceByID(audioId);
            string audioAbName = CommonVoiceParse.GetVoiceAbNameByID(audioId);
            audioName = Utils.GetAssetName(audioName, AssetSuffixEnum.ogg);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", audioName, audioAbName);
        }

        /// <summary>
        /// Resets per-quiz state. It runs both on destroy and at the start of every Show.
        /// </summary>
        private void ClearData()
        {
            m_CurrTaskId = 0;
            m_ResultList.Clear();
            m_CurrentQuestionIndex = 0;
            m_QuestionList.Clear();
            m_QuestionItemList.Clear();
            m_ContainerList.Clear();
            __AudioQueueDataClear();
        }

        /// <summary>
        /// Wraps each answer container in a QuestionItem and keeps the container order.
        /// </summary>
        private void InitItem()
        {
            for (int i = 0; i < m_ContainerList.Count; i++)
            {
                GameObject go = m_ContainerList[i];
                QuestionItem item = new QuestionItem();
                item.InitItem(go.transform, go);
                m_QuestionItemList.Add(item);
            }
        }

        private List<int> m_ResultList = new List<int>();
        private List<TopicQuestion> m_QuestionList = new List<TopicQuestion>();
        private List<QuestionItem> m_QuestionItemList = new List<QuestionItem>();
        private List<GameObject> m_ContainerList = new List<GameObject>();
        private Queue<string> m_PlaneAudioQueue = new Queue<string>();
        private Queue<string> m_PlaneAudioAbQueue = new Queue<string>();
        private ResourceManagerNew m_ResourceManagerNew = TSingleton<ResourceManagerNew>.GetInstance();

        /// <summary>
        /// The parameter is an index into m_QuestionList (0 or 1), not a config id.
        /// </summary>
        private void SetQuestionText(int questionId)
        {
            string questionName = string.Empty;
            questionName = m_QuestionList[questionId].question;
            m_QuestionText.SetLocalizationName(questionName);
        }

        /// <summary>
        /// Index of the question on screen: 0 for the first, 1 for the second.
        /// </summary>
        private int m_CurrentQuestionIndex;
        /// <summary>
        /// Shows the current question's text and options, resets TV focus to the left option, and
        /// schedules its narration. On the first call m_EnterAudioLength is 3.0, which gives a 3000
        /// ms delay. It is then set to 0, so the second question's narration is scheduled at 0 ms.
        /// </summary>
        private void RefQuestion()
        {
            SetQuestionText(m_CurrentQuestionIndex);
            __InitQuestionData();
            Core.TimerHeap.AddTimer((uint)Mathf.CeilToInt(m_EnterAudioLength) * 1000, 0, () =>
            {
                PlayQuetionSound();
                m_EnterAudioLength = 0.0f;
            });
            m_iSelectUIidx = 0;
            _SetUIButtonSelect(0);
        }

        /// <summary>
        /// Binds each option of the current question to the item at the same index. It expects no
        /// more options than the two items.
        /// </summary>
        private void __InitQuestionData()
        {
            TopicQuestion tq = m_QuestionList[m_CurrentQuestionIndex];
            for (int i = 0; i < tq.questionList.Count; i++)
            {
                QuestionData questionData = tq.questionList[i];
                m_QuestionItemList[i].SetContainerData(questionData, tq.isChoose, i);
            }
        }

        /// <summary>
        /// true plays both particle systems and shows the animated horn. false pauses them and
        /// swaps in the static horn image.
        /// </summary>
        private void SetParticleSystemState(bool state)
        {
            if (state)
            {
                m_QuestionHorn1.Play();
                m_QuestionHorn2.Play();
                __SetHornState(false);
            }
            else
            {
                m_QuestionHorn1.Pause();
                m_QuestionHorn2.Pause();
                __SetHornState(true);
            }
        }
        /// <summary>
        /// true shows the static image and hides the animated horn, false does the reverse, so
        /// exactly one of the two is active.
        /// </summary>
        private void __SetHornState(bool state)
        {
            m_QuestionHorn.gameObject.SetActive(!state);
            m_HornImg.SetActive(state);
        }



        /// <summary>
        /// Disables both options until OnClickChoose enables them again after a result.
        /// </summary>
        private void OnClickChooseBtn()
        {
            SetBtnState(false);
        }

        private void SetBtnState(bool state)
        {
            m_LeftChooseBtn.enabled = state;
            m_RightChooseBtn.enabled = state;
        }
        /// <summary>
        /// Restarts the narration from the question clip. The current queue and timer are dropped
        /// first so two chains never run at once.
        /// </summary>
        private void OnClickTitleIconBtn()
        {
            Debug.Log("OnClickTitleIconBtn");
            __AudioQueueDataClear();
            PlayQuetionSound();
        }

        /// <summary>
        /// Builds the narration queue for the current question and starts it. It returns without
        /// playing when GetActiveSelf() is false or the question has no asset bundle name.
        /// </summary>
        private void PlayQuetionSound()
        {
            Debug.Log("m_CurrTaskId:" + m_CurrTaskId);
            if (!GetActiveSelf())
            {
                return;
            }
            TopicQuestion tq = m_QuestionList[m_CurrentQuestionIndex];
            string quetionAsset = tq.question_audio;
            string quetionAbName = tq.questionAbName;
            string quetionAssetName = Utils.GetAssetName(quetionAsset, AssetSuffixEnum.ogg);
            if (string.IsNullOrEmpty(quetionAbName))
            {
                return;
            }
            // Both queues are cleared together to stay in step: each clip path must sit at the
            // same position as its bundle name.
            m_PlaneAudioQueue.Clear();
            m_PlaneAudioAbQueue.Clear();

            // Five clips are queued in order: the question, option 0 clips 01 and 02, then option
            // 1 clips 01 and 02. Option order follows the slot order after any shuffle.
            m_PlaneAudioQueue.Enqueue(quetionAsset);
            m_PlaneAudioAbQueue.Enqueue(quetionAbName);
            m_PlaneAudioQueue.Enqueue(tq.questionList[0].plane_audio_01);
            m_PlaneAudioAbQueue.Enqueue(tq.questionList[0].plane_audioAbName_01);
            m_PlaneAudioQueue.Enqueue(tq.questionList[0].plane_audio_02);
            m_PlaneAudioAbQueue.Enqueue(tq.questionList[0].plane_audioAbName_02);
            m_PlaneAudioQueue.Enqueue(tq.questionList[1].plane_audio_01);
            m_PlaneAudioAbQueue.Enqueue(tq.questionList[1].plane_audioAbName_01);
            m_PlaneAudioQueue.Enqueue(tq.questionList[1].plane_audio_02);
            m_PlaneAudioAbQueue.Enqueue(tq.questionList[1].plane_audioAbName_02);
            // Reset so the first clip of this run animates the horn particles.
            m_ParticlePlay = 0;
            __SetToPlayAudio();

        }

        /// <summary>
        /// Stops current speech, drops queued clips and cancels the pending chain timer, so no
        /// later clip starts. The optional action then runs at once.
        /// </summary>
        private void __AudioQueueDataClear(Action action = null)
        {
            EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
            m_PlaneAudioQueue.Clear();
            m_PlaneAudioAbQueue.Clear();
            Core.TimerHeap.DelTimer(m_AudioTimerId);
            if (action != null)
            {
                action();
            }
        }
        /// <summary>
        /// Count of clips started in the current narration run. Only the first one (value 1) plays
        /// the particles.
        /// </summary>
        private int m_ParticlePlay;
        /// <summary>
        /// Timer that advances to the next queued clip. It is deleted when the queue is cleared.
        /// </summary>
        private uint m_AudioTimerId;

        /// <summary>
        /// Starts the clip at the head of the queue without removing it, because __PlayPlaneAudio
        /// dequeues only once the clip has loaded. Does nothing when the queue is empty, which ends
        /// the chain.
        /// </summary>
        private void __SetToPlayAudio()
        {
            if (m_PlaneAudioQueue.Count > 0)
            {
                m_ParticlePlay++;
                // For example, the first clip makes m_ParticlePlay 1, so the particles play. The
                // second makes it 2, which pauses them and shows the static horn.
                SetParticleSystemState(m_ParticlePlay == 1);
                string audio = m_PlaneAudioQueue.Peek();
                string audio_abName = m_PlaneAudioAbQueue.Peek();
                __PlayPlaneAudio(audio, audio_abName);
            }
        }

        /// <summary>
        /// Loads the clip asynchronously, then plays it and schedules the next clip after its
        /// length. The starting 3.0 is replaced inside the callback.
        /// </summary>
        private void __PlayPlaneAudio(string audio, string audio_abName)
        {
            float length = 3.0f;
            string assetAudioName = Utils.GetAssetName(audio, AssetSuffixEnum.ogg);
            Debug.Log("audio:" + audio);
            Debug.Log("assetAudioName:" + assetAudioName);
            Debug.Log("audio_abName:" + audio_abName);
            m_ResourceManagerNew.LoadAssetAsync<AudioClip>(assetAudioName, audio_abName, (clip_cn) =>
            {
                // The delay is the clip length plus 0.2 s, rounded up to whole seconds, except
                // that clips under 1 s wait their exact length. A 2.3 s clip gives 2.5, rounded up
                // to 3000 ms; a 0.6 s clip gives 600 ms.
                length = clip_cn.length + 0.2f;
                uint timeDelay = (uint)Mathf.CeilToInt(length) * 1000;
                if (clip_cn.length < 1.0f)
                {
                    length = clip_cn.length;
                    timeDelay = (uint)(length * 1000);
                }
                // If the queues were cleared while the clip loaded (title tap, stop event, next
                // question), the clip is not found and nothing plays, so that chain stops here.
                if (m_PlaneAudioQueue.Contains(audio))
                {
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", assetAudioName, audio_abName);
                    // Both queues are dequeued together to stay aligned.
                    m_PlaneAudioQueue.Dequeue();
                    m_PlaneAudioAbQueue.Dequeue();
                    m_AudioTimerId = Core.TimerHeap.AddTimer(timeDelay, 0, () =>
                    {
                        Core.TimerHeap.DelTimer(m_AudioTimerId);
                        __SetToPlayAudio();
                    });
                }

            });

        }

        /// <summary>
        /// A second press within 2.5 s of the last saved press opens the topic main panel.
        /// Otherwise the press time is saved, and the button turns to -90 degrees over 1.5 s and
        /// then back.
        /// </summary>
        private void OnClickBackBtn()
        {
            PlayBtnAudio();
            if (Time.realtimeSinceStartup - m_backTimer < 2.5f)
            {
                ShowTopicMain();
                return;
            }
            m_backTimer = Time.realtimeSinceStartup;
            m_backBtn.transform.DOLocalRotate(new Vector3(0, 0, -90f), 1.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                m_backBtn.transform.DOLocalRotate(Vector3.zero, 1.5f).SetEase(Ease.OutBack);
            });
        }


        /// <summary>
        /// Plays a fixed UI click sound, looked up by id in the audio table.
        /// </summary>
        public void PlayBtnAudio()
        {
            AudioFilesBean audioFilesBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            string audioName = Utils.GetAssetName(audioFilesBean.AudioName, AssetSuffixEnum.ogg);
            var audioAbName = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioName, audioAbName);
        }

        /// <summary>
        /// Handles one answer result. A wrong answer is counted and the options reopen for another
        /// try on the same question. A right answer on question 0 moves to question 1 after
        /// clearing audio and waiting 1000 ms. A right answer on question 1 ends the quiz.
        /// </summary>
        private void OnClickChoose(bool right)
        {
            Debug.Log("OnClickChoose:" + right);
            if (!right)
            {
                StoreResult();
                SetBtnState(true); //改变按钮点击事件
            }
            else
            {
                Debug.Log("0:" + m_CurrentQuestionIndex);
                if (m_CurrentQuestionIndex >= 1)
                {
                    ShowFinalResult();
                }
                else
                {
                    m_CurrentQuestionIndex++;
                    __AudioQueueDataClear(() =>
                    {
                        // The buttons stay disabled through the 1 s wait, so no choice can land on
                        // the old question.
                        Core.TimerHeap.AddTimer(1000, 0, () =>
                        {
                            RefQuestion();
                            SetBtnState(true); //改变按钮点击事件
                        });
                    });

                }
            }

        }

        /// <summary>
        /// Builds both questions from the task's config row. Option A of each question is marked
        /// right and option B wrong. If no row exists for the id, nothing is added.
        /// </summary>
        private void InitQuestion()
        {
            Questions_cnBean questionBean = ExcelParser.DataMgrBase<Questions_cnMgr>.instance.GetDataById(m_CurrTaskId);
            if (questionBean == null) return;

            string question1 = questionBean.Question1;
            string question2 = questionBean.Question2;
            QuestionData questionData_11 = new QuestionData();
            questionData_11.panel = questionBean.Q1_PlanA;
            questionData_11.panel_pic = questionBean.Q1_PlanA_Pic;
            questionData_11.panel_picAbName = questionBean.PlanA_PicAbname1;
            questionData_11.plane_audio_02 = questionBean.Q1_PlanA_Audio_02;
            questionData_11.plane_audioAbName_02 = questionBean.Q1_PlanA_Abname_02;
            questionData_11.isRight = true;
            QuestionData questionData_12 = new QuestionData();
            questionData_12.panel = questionBean.Q1_PlanB;
            questionData_12.panel_pic = questionBean.Q1_PlanB_Pic;
            questionData_12.panel_picAbName = questionBean.PlanB_PicAbname1;
            questionData_12.plane_audio_02 = questionBean.Q1_PlanB_Audio_02;
            questionData_12.plane_audioAbName_02 = questionBean.Q1_PlanB_Abname_02;
            questionData_12.isRight = false;
            QuestionData questionData_21 = new QuestionData();
            questionData_21.panel = questionBean.Q2_PlanA;
            questionData_21.panel_pic = questionBean.Q2_PlanA_Pic;
            questionData_21.panel_picAbName = questionBean.PlanA_PicAbname2;
            questionData_21.plane_audio_02 = questionBean.Q2_PlanA_Audio_02;
            questionData_21.plane_audioAbName_02 = questionBean.Q2_PlanA_Abname_02;
            questionData_21.isRight = true;
            QuestionData questionData_22 = new QuestionData();
            questionData_22.panel = questionBean.Q2_PlanB;
            questionData_22.panel_pic = questionBean.Q2_PlanB_Pic;
            questionData_22.panel_picAbName = questionBean.PlanB_PicAbname2;
            questionData_22.plane_audio_02 = questionBean.Q2_PlanB_Audio_02;
            questionData_22.plane_audioAbName_02 = questionBean.Q2_PlanB_Abname_02;
            questionData_22.isRight = false;
            TopicQuestion tq1 = new TopicQuestion();
            tq1.question = question1;
            tq1.isChoose = questionBean.Question_type1 == 1 ? false : true;
            tq1.question_audio = questionBean.Question1_Audio;
            tq1.questionAbName = questionBean.Question1ABname;

            TopicQuestion tq2 = new TopicQuestion();
            tq2.question = question2;
            tq2.isChoose = questionBean.Question_type2 == 0 ? false : true;
            tq2.question_audio = questionBean.Question2_Audio;
            tq2.questionAbName = questionBean.Question2ABname;
            // For any language other than CN, the text, pictures, clip 02 and question audio come
            // from the English table row with the same id. Clip 01 still comes from the CN row and
            // is set below.
            if (m_LanguageDefine != LanguageDefine.CN)
            {
                Questions_enBean questionBean_en = (Questions_enBean)ExcelParser.DataMgrBase<Questions_enMgr>.instance.GetDataById(m_CurrTaskId);
                tq1.question = questionBean_en.Question1;
                tq2.question = questionBean_en.Question2;
                questionData_11.panel = questionBean_en.Q1_PlanA;
                questionData_11.panel_pic = questionBean_en.Q1_PlanA_Pic;
                questionData_11.panel_picAbName = questionBean_en.PlanA_PicAbname1;
                questionData_11.plane_audio_02 = questionBean_en.Q1_PlanA_Audio_02;
                questionData_11.plane_audioAbName_02 = questionBean_en.Q1_PlanA_Abname_02;

                questionData_12.panel = questionBean_en.Q1_PlanB;
                questionData_12.panel_pic = questionBean_en.Q1_PlanB_Pic;
                questionData_12.panel_picAbName = questionBean_en.PlanB_PicAbname1;
                questionData_12.plane_audio_02 = questionBean_en.Q1_PlanB_Audio_02;
                questionData_12.plane_audioAbName_02 = questionBean_en.Q1_PlanB_Abname_02;

                questionData_21.panel = questionBean_en.Q2_PlanA;
                questionData_21.panel_pic = questionBean_en.Q2_PlanA_Pic;
                questionData_21.panel_picAbName = questionBean_en.PlanA_PicAbname2;
                questionData_21.plane_audio_02 = questionBean_en.Q2_PlanA_Audio_02;
                questionData_21.plane_audioAbName_02 = questionBean_en.Q2_PlanA_Abname_02;


                questionData_22.panel = questionBean_en.Q2_PlanB;
                questionData_22.panel_pic = questionBean_en.Q2_PlanB_Pic;
                questionData_22.panel_picAbName = questionBean_en.PlanB_PicAbname2;
                questionData_22.plane_audio_02 = questionBean_en.Q2_PlanB_Audio_02;
                questionData_22.plane_audioAbName_02 = questionBean_en.Q2_PlanB_Abname_02;

                tq1.question_audio = questionBean_en.Question1_Audio;
                tq1.questionAbName = questionBean_en.Question1ABname;
                tq2.question_audio = questionBean_en.Question2_Audio;
                tq2.questionAbName = questionBean_en.Question2ABname;
            }
            // Slot order of the options: 0 puts the right option A on the left, 1 puts it on the
            // right. A question with isChoose set always keeps A first.
            int rangeNum = SimpleRange();

            if (tq1.isChoose)
            {
                rangeNum = 0;
            }
            if (rangeNum == 0)
            {
                tq1.questionList.Add(questionData_11);
                tq1.questionList.Add(questionData_12);
            } else
            {
                tq1.questionList.Add(questionData_12);
                tq1.questionList.Add(questionData_11);
            }
            // Clip 01 is assigned by slot after the shuffle, so slot 0 always gets the PlanA clip
            // 01, whichever option sits there.
            tq1.questionList[0].plane_audio_01 = questionBean.Q1_PlanA_Audio_01;
            tq1.questionList[0].plane_audioAbName_01 = questionBean.Q1_PlanA_Abname_01;
            tq1.questionList[1].plane_audio_01 = questionBean.Q1_PlanB_Audio_01;
            tq1.questionList[1].plane_audioAbName_01 = questionBean.Q1_PlanB_Abname_01;
            rangeNum = SimpleRange();
            if (tq2.isChoose)
            {
                rangeNum = 0;
            }
            if (rangeNum == 0)
            {
                tq2.questionList.Add(questionData_21);
                tq2.questionList.Add(questionData_22);
            }
            else
            {
                tq2.questionList.Add(questionData_22);
                tq2.questionList.Add(questionData_21);
            }

            tq2.questionList[0].plane_audio_01 = questionBean.Q1_PlanA_Audio_01;
            tq2.questionList[0].plane_audioAbName_01 = questionBean.Q1_PlanA_Abname_01;
            tq2.questionList[1].plane_audio_01 = questionBean.Q1_PlanB_Audio_01;
            tq2.questionList[1].plane_audioAbName_01 = questionBean.Q1_PlanB_Abname_01;

            m_QuestionList.Add(tq1);
            m_QuestionList.Add(tq2);
        }

        /// <summary>
        /// Returns 0 or 1 from an integer draw of 0 to 4. Draws 0, 2 and 4 give 0, while 1 and 3
        /// give 1, so the right option lands on the left with 3-in-5 odds.
        /// </summary>
        private int SimpleRange()
        {
            int a = UnityEngine.Random.Range(0, 5);
            int b = a % 2;    //取模
            return b;
        }

        /// <summary>
        /// Records one wrong answer. The list length is the wrong count that ShowFinalResult uses.
        /// </summary>
        private void StoreResult()
        {
            m_ResultList.Add(1);
        }

        /// <summary>
        /// Ends the quiz: stops speech, shows the static horn, and picks a reward from reward row 0
        /// by the wrong count. WrongTimes and Reword1Num must be comma-separated integers, because
        /// Int32.Parse throws on anything else.
        /// </summary>
        private void ShowFinalResult()
        {
            Debug.Log("final result");
            Debug.Log("m_ResultList.Count:" + m_ResultList.Count);
            __SetHornState(true);
            EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound"); //停止语音播报

            Reward_NewBean rewardNew = ExcelParser.DataMgrBase<Reward_NewMgr>.instance.GetDataById(0);
            string wrongTimes = rewardNew.WrongTimes;
            string reword1Num = rewardNew.Reword1Num;
            string[] wrongTimesArray = wrongTimes.Split(',');
            string[] reword1NumArray = reword1Num.Split(',');
            // The threshold is the WrongTimes entry at the last index of the reward list. With
            // WrongTimes "0,1,2" and Reword1Num "3,2,1", the threshold is 2: 0 wrong answers give
            // 3, 1 gives 2, and 2 or more give the last value, 1.
            int wrongTimesLenth = Int32.Parse(wrongTimesArray[reword1NumArray.Length -1]);
            int firstWrongTimesValue = Int32.Parse(reword1NumArray[0]);
            int quoteValue = 0;
            int currValue = firstWrongTimesValue;
            if (m_ResultList.Count >= wrongTimesLenth)
            {
                currValue = Int32.Parse(reword1NumArray[reword1NumArray.Length - 1]);
            } else
            {
                currValue = Int32.Parse(reword1NumArray[m_ResultList.Count]);
            }
            quoteValue = 0;
            // The reward value goes to the proxy along with a callback that signals the next game
            // with true. The skip button sends the same event with false.
            PracticeMainProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
            Action action = () =>
            {
                Core.EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.QuestionPartPanel, true);
            };
            proxy.QuestionRewardEffectJumpNext(action, false, currValue, currValue, quoteValue);
        }

        /// <summary>
        /// Opens the topic main panel for the same task id and asks for this panel to be hidden.
        /// </summary>
        private void ShowTopicMain() {
            UIData uiData = new UIData();
            uiData.data = new object[] { m_CurrTaskId };
            uiData.needHidePanelList.Add(PanelType.QuestionPartPanel);
            Core.EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, uiData);
        }
        /// <summary>
        /// A result of 0 means right, and any other value is handled as wrong.
        /// </summary>
        private void NotficeQuestionResult(int result)
        {
            Debug.Log("result:" + result);
            OnClickChoose(result == 0 ? true : false);
        }

        /// <summary>
        /// Stops the narration chain when the event arrives. The clear it calls raises
        /// StopSpeakSound again.
        /// </summary>
        private void __RightToStopAudio()
        {
            EventDispatcher.TriggerEvent("SettingEvent.StopSpeakSound");
            __AudioQueueDataClear();

        }
        /// <summary>
        /// Highlight objects for the left (0) and right (1) options, filled in InitTran.
        /// </summary>
        private List<GameObject> m_tvButtonSelectList = new List<GameObject>();

        private Button m_skipBtn;
        private GameObject m_tvSkipImageSelect;

        /// <summary>
        /// TV focus: this is the option index while m_bSelectSkip is false. m_bSelectSkip true
        /// means focus is on the skip button.
        /// </summary>
        private int m_iSelectUIidx = 0;
        private bool m_bSelectSkip = false;

        /// <summary>
        /// Signals the next game directly with false, without going through the reward step.
        /// </summary>
        private void OnClickSkipBtn()
        {
            EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.QuestionPartPanel, false);
        }
    }
    #endregion
}
