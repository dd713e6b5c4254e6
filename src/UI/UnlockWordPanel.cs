/*
 * Shows a topic's two vocabulary words, each with a picture, English text and Chinese text, and
 * then reads them aloud in a timed chain. Show looks up the topic row and fills both word slots.
 * StartPlaySound then chains asynchronous clip loads and TimerHeap delays: each load is used to
 * learn a clip's length, and the next step is scheduled after that many whole seconds. At the end
 * of the chain the panel either unlocks the word buttons and reports the step as complete, or
 * sends a next-game event, depending on the flag passed to Show. The back button and the TV back
 * key share a double-press rule for leaving, and the word buttons share the same clickTime stamp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UI;
using Core;
using ResourceLoader;
using DG.Tweening;
using Common;
using ExcelParser;

namespace UI
{
    public class UnlockWordPanel : UIBase
    {
        /// <summary>
        /// Read from data[0] in Show; used to find the topic row and, at the end of the sequence,
        /// to report the completed step.
        /// </summary>
        int m_topicId;//topicid
        /// <summary>
        /// Read from data[1] in Show. When true, the end of the sequence unlocks the word buttons
        /// and reports the step; when false, it fires the next-game event instead.
        /// </summary>
        bool m_IsClickOnMain;
        Transform m_word1;
        Transform m_word2;
        Button m_wordBtn1;
        Button m_wordBtn2;
        Transform m_backBtn;
        /// <summary>
        /// Minimum gap in seconds between two accepted word-button clicks.
        /// </summary>
        float duration = 3;
        /// <summary>
        /// Time stamp shared by OnClickBack and both word buttons. Any of them resetting it also
        /// restarts the windows the others check.
        /// </summary>
        float clickTime;
        Button m_skipBtn;
        /// <summary>
        /// Padded length in seconds of the most recently loaded clip. Each step of the sequences
        /// overwrites it before scheduling its delay.
        /// </summary>
        float length = 1f;
        LanguageDefine m_LanguageDefine;

        /// <summary>
        /// Topic row found in Show; its WordID1 and WordID2 drive the text, images and audio.
        /// </summary>
        EnglishtopicBean m_bean;
        bool m_isSpeak;

        /// <summary>
        /// Handle of the pending timer in StartPlaySound's chain. Each step overwrites it, so Hide
        /// can cancel whichever step is currently waiting.
        /// </summary>
        uint m_timer;

        /// <summary>
        /// Stays false until StartPlaySound finishes with m_IsClickOnMain set, so the word buttons
        /// do nothing during the automatic reading.
        /// </summary>
        bool m_canClick;

        public UnlockWordPanel()
        {
            LayerType = UILayerType.Guide;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_unlockwordpanel";
            AssetName = "UnlockWordPanel.prefab";
            HideNeedDestory = true;
        }
        /// <summary>
        /// Must run before Show, because Show and the sound chain use the transforms and buttons
        /// found here. Setting clickTime here means a back press within 2.5 s of Init leaves the
        /// panel at once.
        /// </summary>
        public override void Init(GameObject go)
        {
            base.Init(go);

            m_word1 = Transform.Find("word1");
            m_word2 = Transform.Find("word2");

            m_wordBtn1 = m_word1.Find("btn1").GetComponent<Button>();
            m_wordBtn2 = m_word2.Find("btn2").GetComponent<Button>();

            m_backBtn = Transform.Find("BackBtn");
            m_backBtn.GetComponent<Button>().onClick.AddListener(OnClickBack);

            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            this.m_skipBtn.onClick.AddListener(OnClickSkipBtn);


            m_wordBtn1.onClick.AddListener(Word1BtnClick);
            m_wordBtn2.onClick.AddListener(Word2BtnClick);

            // Read only here, so the language branches in the sound chains keep this value for the
            // panel's whole life.
            m_LanguageDefine = TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage();
            clickTime = Time.time;
        }

        /// <summary>
        /// Leaving needs two presses within 2.5 s of the stored stamp. The first press only
        /// restarts the window and wobbles the button. For example, a press at t=10 after a stamp
        /// of 6 sets the stamp to 10, and a press at t=11.5 then leaves.
        /// </summary>
        void OnClickBack()
        {
            PlayBtnAudio();
            if (Time.time - clickTime < 2.5f)
            {
                UIData uiData = new UIData();
                uiData.needHidePanelList.Add(PanelType.UnlockWordPanel);
                EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.TopicMainPanel, uiData);
            }
            else
            {
                clickTime = Time.time;
                // The three rotations overlap in time (0–1 s, 0.8–1.6 s, 1.6–2.4 s), so each later
                // tween takes over the angle from the earlier one and ends back at zero.
                m_backBtn.DOLocalRotate(new Vector3(0, 0, -90), 1).SetEase(Ease.OutBack);
                m_backBtn.DOLocalRotate(new Vector3(0, 0, -45), 0.8f).SetDelay(0.8f).SetEase(Ease.OutQuad);
                m_backBtn.DOLocalRotate(new Vector3(0, 0, 0), 0.8f).SetDelay(1.6f).SetEase(Ease.OutQuad); ;
            }
        }

        /// <summary>
        /// Plays the BACK entry from the audio table; the ".ogg" suffix is added by hand here
        /// rather than through Utils.GetAssetName.
        /// </summary>
        public void PlayBtnAudio()
        {
            AudioFilesBean audioFilesBean_back = AudioFilesMgr.instance.GetDataById((int)AUDIO_INDEX.BACK);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioFilesBean_back.AudioName + ".ogg", audioFilesBean_back.AbName);//play click 
        }

        /// <summary>
        /// Sends the next-game event with false, while the end of the sound chain sends it with
        /// true.
        /// </summary>
        void OnClickSkipBtn()
        {
            EventDispatcher.TriggerEvent("PracticeMainEventType.TopicNotficNextGame", PanelType.UnlockWordPanel, false);
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Paired with RemoveNotify below, so the TV key listener is registered only while the
        /// panel is notified.
        /// </summary>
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

        /// <summary>
        /// Key presses are ignored unless the UI manager reports this panel as the TV top panel, so
        /// the back key reaches only the panel in front.
        /// </summary>
        void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.UnlockWordPanel)
                return;
            if (keyCode == (int)TvKeyCode.keyBack)
            {
                OnClickBack();
            }
        }
        /// <summary>
        /// Expects data.data to hold the topic id as an int at index 0 and the click-on-main flag
        /// as a bool at index 1. The sound chain starts right away.
        /// </summary>
        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            m_topicId = (int)data.data[0];
            m_IsClickOnMain = (bool)data.data[1];
            m_skipBtn.gameObject.SetActive(false);
            EnglishtopicMgr tempMgr = EnglishtopicMgr.instance;
            // Scans ids 1 to Count in order and stops at the first row whose TopicID matches. This
            // assumes the table ids run contiguously from 1.
            for (int i = 0; i < tempMgr.idDataDic.Count; i++)
            {
                var tempBean = tempMgr.GetDataById(i + 1);
                if (tempBean.TopicID == m_topicId)
                {
                    m_bean = tempBean;
                    break;
                }
            }
            SetWord(m_bean.WordID1, m_word1);
            SetWord(m_bean.WordID2, m_word2);
            StartPlaySound();
        }

        /// <summary>
        /// Cancels only the timer stored in m_timer. Timers started by word clicks or by the
        /// tween-stopping callbacks are not held here.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            TimerHeap.DelTimer(m_timer);
        }

        /// <summary>
        /// Looks up the English and Chinese rows by the same id. The picture is loaded
        /// asynchronously and made visible only in the callback, while the text is set at once.
        /// </summary>
        void SetWord(int id, Transform word)
        {
            var en_word = WordMgr.instance.GetDataById(id);
            var cn_word = Word_cnMgr.instance.GetDataById(id);
            var rm = TSingleton<ResourceManagerNew>.GetInstance();
            // Expects the picture under child 0 of child 0 of the slot, and the text on child 1.
            Image image = word.GetChild(0).GetChild(0).GetComponent<Image>();
            rm.LoadAssetAsync<Sprite>(Utils.GetAssetName(en_word.WordPicture, AssetSuffixEnum.png), en_word.Picture_Abname, sprite =>
            {
                image.gameObject.SetActive(true);
                image.sprite = sprite;
            });

            Text text = word.GetChild(1).GetComponent<Text>();
            // English text on the first line, Chinese text on the second.
            text.text = en_word.WordText + "\n" + cn_word.WordText;
        }

        /// <summary>
        /// Loads the English clip only to read its length. Playback itself goes through the
        /// PlaySpeakSound event by asset name. In CN mode the Chinese voice follows after the
        /// English one.
        /// </summary>
        void PlayWordSound(int id)
        {
            var en_word = WordMgr.instance.GetDataById(id);
            var rm = TSingleton<ResourceManagerNew>.GetInstance();
            rm.LoadAssetAsync<AudioClip>(Utils.GetAssetName(en_word.WordVoice, AssetSuffixEnum.ogg), en_word.Voice_Abname, clip_en =>
            {
                length = clip_en.length + 0.05f;
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(en_word.WordVoice, AssetSuffixEnum.ogg), en_word.Voice_Abname);
                // The delay rounds up to whole seconds. For example, a 1.2 s clip gives 1.25,
                // CeilToInt gives 2, so the wait is 2000 ms.
                TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                {
                    if (m_LanguageDefine == LanguageDefine.CN)
                    {
                        var cn_word = Word_cnMgr.instance.GetDataById(id);
                        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(cn_word.WordVoice, AssetSuffixEnum.ogg), cn_word.Voice_Abname);
                    }
                });
            });
        }

        /// <summary>
        /// Replays the first word for the learner. The click is accepted only when more than
        /// duration seconds have passed since clickTime, and only after the intro chain has set
        /// m_canClick.
        /// </summary>
        void Word1BtnClick()
        {
            // The stamp is updated before m_canClick is checked, so a click while the panel is
            // locked still restarts the 3 s window.
            if (Time.time - clickTime > duration)
                clickTime = Time.time;
            else
                return;
            if (!m_canClick)
                return;
            if (m_IsClickOnMain)
            {
                // Pulses the slot to 1.05 scale with an endless yoyo of 0.5 s per leg. The timer
                // stops it after 2400 ms, which is about two and a half cycles.
                var tween = m_word1.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.5f).SetLoops(-1, LoopType.Yoyo);
                TimerHeap.AddTimer(2400, 0, () =>
                {
                    tween.Kill();
                });
                PlayWordSound(m_bean.WordID1);
            }
        }

        /// <summary>
        /// Same rules as Word1BtnClick, applied to the second word slot.
        /// </summary>
        void Word2BtnClick()
        {
            if (Time.time - clickTime > duration)
                clickTime = Time.time;
            else
                return;
            if (!m_canClick)
                return;
            if (m_IsClickOnMain)
            {
                var tween = m_word2.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.5f).SetLoops(-1, LoopType.Yoyo);
                TimerHeap.AddTimer(2400, 0, () =>
                {
                    tween.Kill();
                });
                PlayWordSound(m_bean.WordID2);
            }
        }

        /// <summary>
        /// Runs the intro reading as a chain of nested callbacks. First the English word 1 is read;
        /// then in CN mode Chinese word 1, English word 2 and Chinese word 2 follow, otherwise
        /// English word 2 follows. After the last clip the chain finishes. Each wait is the
        /// previous clip's padded length rounded up to whole seconds.
        /// </summary>
        void StartPlaySound()
        {
            var en_word = WordMgr.instance.GetDataById(m_bean.WordID1);
            var rm = TSingleton<ResourceManagerNew>.GetInstance();

            rm.LoadAssetAsync<AudioClip>(Utils.GetAssetName(en_word.WordVoice, AssetSuffixEnum.ogg), en_word.Voice_Abname, clip_en =>
            {
                length = clip_en.length + 0.05f;
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(en_word.WordVoice, AssetSuffixEnum.ogg), en_word.Voice_Abname);
                // Stored so Hide can cancel it; every later step in the chain replaces this handle
                // with its own timer.
                m_timer = TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                {
                    // This is the CN branch: word 1 is pulsed and its Chinese voice is requested,
                    // then the clip is loaded to measure it.
                    if (m_LanguageDefine == LanguageDefine.CN)
                    {
                        var tween = m_word1.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.5f).SetLoops(-1, LoopType.Yoyo);
                        TimerHeap.AddTimer(2400, 0, () =>
                        {
                            tween.Kill();
                        });
                        var cn_word = Word_cnMgr.instance.GetDataById(m_bean.WordID1);
                        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(cn_word.WordVoice, AssetSuffixEnum.ogg), cn_word.Voice_Abname);
                        // The clip is loaded to get its length for the next delay; on load the
                        // play request is sent again.
                        rm.LoadAssetAsync<AudioClip>(Utils.GetAssetName(cn_word.WordVoice, AssetSuffixEnum.ogg), cn_word.Voice_Abname, clip_cn =>
                        {
                            length = clip_cn.length + 0.1f;
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(cn_word.WordVoice, AssetSuffixEnum.ogg), cn_word.Voice_Abname);
                            m_timer = TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                            {
                                // Word 2 is pulsed before its English voice is requested.
                                var tween2 = m_word2.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.5f).SetLoops(-1, LoopType.Yoyo);
                                TimerHeap.AddTimer(2400, 0, () =>
                                {
                                    tween2.Kill();
                                });

                                var en_word2 = WordMgr.instance.GetDataById(m_bean.WordID2);
                                rm.LoadAssetAsync<AudioClip>(Utils.GetAssetName(en_word2.WordVoice, AssetSuffixEnum.ogg), en_word2.Voice_Abname, clip_en2 =>
                                {
                                    length = clip_en2.length + 0.05f;
                                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(en_word2.WordVoice, AssetSuffixEnum.ogg), en_word2.Voice_Abname);
                                    m_timer = TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                                    {
                                        // m_LanguageDefine is set only in Init, so inside this
                                        // branch this check gives the same result as the outer
                                        // one.
                                        if (m_LanguageDefine == LanguageDefine.CN)
                                        {
                                            var cn_word2 = Word_cnMgr.instance.GetDataById(m_bean.WordID2);
                                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(cn_word2.WordVoice, AssetSuffixEnum.ogg), cn_word2.Voice_Abname);
                                            rm.LoadAssetAsync<AudioClip>(Utils.GetAssetName(cn_word2.WordVoice, AssetSuffixEnum.ogg), cn_word2.Voice_Abname, clip_cn2 =>
                                            {
                                                length = clip_cn2.length + 0.1f;
                                                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(cn_word2.WordVoice, AssetSuffixEnum.ogg), cn_word2.Voice_Abname);
                                                m_timer = TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                                                {
                                                    // The chain ends here. With m_IsClickOnMain the word
                                                    // buttons unlock and the word-reading step for the
                                                    // topic is sent through the practice proxy;
                                                    // otherwise the panel hands off with a next-game
                                                    // event.
                                                    if (m_IsClickOnMain)
                                                    {
                                                        m_canClick = true;
                                                        TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.PracticeMainProxy>().SendCompleteTopicStep(unchecked((uint)m_topicId), (uint)proxy.PracticeMainProxy.ID_BaseStep.TOPIC_ID_BaseStep_WordReadlist, 0);
                                                        return;
                                                    }
                                                    else
                                                    {
                                                        EventDispatcher.TriggerEvent("PracticeMainEventType.TopicNotficNextGame", PanelType.UnlockWordPanel, true);
                                                        return;
                                                    }
                                                });
                                            });
                                        }
                                    });
                                });
                            });
                        });
                    }
                    else
                    {
                        // In the non-CN branch a second wait of the same length is added before
                        // word 2, because length still holds word 1's English clip length. For
                        // example, a 0.9 s clip gives 1000 ms and then another 1000 ms. Word 2 is
                        // not pulsed in this branch.
                        m_timer = TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                        {
                            var en_word2 = WordMgr.instance.GetDataById(m_bean.WordID2);
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(en_word2.WordVoice, AssetSuffixEnum.ogg), en_word2.Voice_Abname);
                            // Loaded to measure word 2's English clip for the final delay; on load
                            // the play request is sent again.
                            rm.LoadAssetAsync<AudioClip>(Utils.GetAssetName(en_word2.WordVoice, AssetSuffixEnum.ogg), en_word2.Voice_Abname, clip_cn =>
                            {
                                length = clip_cn.length + 0.1f;
                                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(en_word2.WordVoice, AssetSuffixEnum.ogg), en_word2.Voice_Abname);
                                m_timer = TimerHeap.AddTimer((uint)(Mathf.CeilToInt(length) * 1000), 0, () =>
                                {
                                    // Same ending as the CN branch: unlock and report the step, or
                                    // fire the next-game event.
                                    if (m_IsClickOnMain)
                                    {
                                        m_canClick = true;
                                        TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.PracticeMainProxy>().SendCompleteTopicStep(unchecked((uint)m_topicId), (uint)proxy.PracticeMainProxy.ID_BaseStep.TOPIC_ID_BaseStep_WordReadlist, 0);
                                        return;
                                    }
                                    else
                                    {
                                        EventDispatcher.TriggerEvent("PracticeMainEventType.TopicNotficNextGame", PanelType.UnlockWordPanel, true);
                                        return;
                                    }
                                });
                            });
                        });
                    }
                });
            });
        }
    }
}
