/*
 * Runs a drag-and-drop word practice round. A word_train row chosen by practiceId supplies nine
 * item ids and two answer ids. Six AppearanceItem nodes show ids from that list, and a train shows
 * the current answer. Item drag events arrive through EventDispatcher, and OnDragEnd checks the
 * dropped id against answerDic for the current stage, then updates counters, the progress slider
 * and sounds. At half and at all of needAnswerNum it calls ResetAppearanceList, which advances the
 * stage: stage 2 switches the answer to Option2 after a title animation, and stage 3 ends the
 * round with a reward and a next-game event. TV remote keys move a highlight across the items and
 * trigger the highlighted one.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using UnityEngine;
using DG.Tweening;
using Core;
using System;
using UnityEngine.Events;
using Common;
using ExcelParser;
using XLua;
using proxy;

namespace UI
{
    /// <summary>
    /// Show depends on Init having created the lists and dictionaries, and on SetAppearanceList
    /// filling answerDic before the train is moved.
    /// </summary>
    [Hotfix]
    public class AppearancePracticePanel : UIBase
    {
        /// <summary>
        /// These values match the Android key codes for back, D-pad center, enter, D-pad left and
        /// D-pad right, as delivered through the TvInputKeyUp event.
        /// </summary>
        const int TvKeyBack = 4;
        const int TvKeyConfirm = 23;
        const int TvKeyEnter = 66;
        const int TvKeyLeft = 21;
        const int TvKeyRight = 22;

        Transform m_backBtn;
        /// <summary>
        /// Time of the last back press that did not leave the panel; a second press within 2.5
        /// seconds of it leaves.
        /// </summary>
        private float clickTime;

        /// <summary>
        /// Maps stage number to the nine item ids from the word_train row; stages 1 and 2 hold the
        /// same list.
        /// </summary>
        private Dictionary<int, List<int>> practiceDic;
        /// <summary>
        /// Maps stage number to the id a drop must carry to count as correct: Option1 for stage 1,
        /// Option2 for stage 2.
        /// </summary>
        private Dictionary<int, int> answerDic;
        private int currentStage;

        private List<AppearanceItem> appearanceItemList;
        public int practiceId;
        private bool m_IsClickOnMain;
        /// <summary>
        /// Cursor into the nine-id list for the next id handed to an item in MoveToEnd; the first
        /// six ids are placed on setup, so it starts at 6.
        /// </summary>
        private int itemIndex = 0;
        private TrainItem currentTrain;
        private List<TrainItem> trainList;

        GameObject m_mask;
        /// <summary>
        /// Correct drops so far across both stages, compared against needAnswerNum and its half.
        /// </summary>
        private int answerNum;
        private uint m_maskTimer;

        /// <summary>
        /// allCount counts every drag end, including drops with id 0, while correctCount counts
        /// only correct drops; both are passed to the reward step.
        /// </summary>
        private int allCount;
        private int correctCount;

        private int currentItemIndex;

        private Transform greenLight;
        private float startTime;

        private int cobom;
        /// <summary>
        /// 1 after a correct answer or a hint, 2 after a plain wrong answer; PlayerSpeakSound uses
        /// it to detect two wrong answers in a row.
        /// </summary>
        private int lastAnswerStatus;
        GameObject m_guideTargetObj;
        GameObject m_guideTargetObj2;
        DG.Tweening.Tweener m_guideTweener;

        /// <summary>
        /// While true, OnDragEnd does not resume item motion for a drop with id 0, and the next
        /// correct answer runs the guide countdown in OnHandleGuideEventOver.
        /// </summary>
        bool m_bNeedGuide = false;
        uint m_guideTimerID = 0;
        int m_guideTimerIndex = 0;
        Transform[] m_guideTimerImg = new Transform[3];
        private AudioSource m_audioSource;
        Slider slider;
        int needAnswerNum;
        Button m_skipBtn;

        /// <summary>
        /// Highlight objects taken from each item's "shelf/Select" child, in the same index order
        /// as appearanceItemList, so one index selects both.
        /// </summary>
        List<GameObject> m_tvBallSelectList = new List<GameObject>();
        int m_iSelectBallUIidx;
        /// <summary>
        /// Cleared while an item is dragged, so remote keys other than back are ignored until the
        /// drag ends.
        /// </summary>
        bool m_bCanTvOpr = true;

        public AppearancePracticePanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_appearancepracticepanel";
            AssetName = "AppearancePracticePanel.prefab";
            // With HideNeedDestory set, hiding the panel destroys it, which runs Destroy and
            // cancels the mask timer.
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            practiceDic = new Dictionary<int, List<int>>();
            answerDic = new Dictionary<int, int>();
            appearanceItemList = new List<AppearanceItem>();

            m_backBtn = Transform.Find("backBtn");
            m_backBtn.GetComponent<Button>().onClick.AddListener(OnClickBack);
            slider = Transform.Find("Slider").GetComponent<Slider>();

            OceanWorldManager.GetInstance().ShowOceanCamera(false);
            trainList = new List<TrainItem>();
            // Only one train, "appearancepractice_train0", is looked up; trainList[0] is the train
            // used from Show on.
            for (int i = 0; i < 1; i++)
            {
                var train = Transform.Find("appearancepractice_train" + i).GetComponent<TrainItem>();
                trainList.Add(train);
            }
            m_mask = Transform.Find("mask").gameObject;
            allCount = 0;
            correctCount = 0;
            lastAnswerStatus = 0;
            cobom = 0;
            // OnVoicesBtn checks this shared speak source so the word voice is not restarted while
            // any speech is still playing.
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
            SetChildClick("voicesBtn", OnVoicesBtn);
            m_skipBtn = Transform.Find("SkipBtn").GetComponent<Button>();
            m_skipBtn.onClick.AddListener(OnClickSkipBtn);
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            // The caller must pass an int practice id at data.data[0] and a bool at data.data[1];
            // other types make these casts throw.
            practiceId = (int)data.data[0];
            m_IsClickOnMain = (bool)data.data[1];
            m_skipBtn.gameObject.SetActive(false);
            Debug.LogError("practiceId =" + practiceId);
            startTime = UnityEngine.Time.realtimeSinceStartup;
            SetAppearanceList();
            // Items stay paused here; they start moving only after the title animation ends, in
            // OnPracticeTitleAppearPanelOver.
            this.currentTrain = trainList[0];
            foreach (var item in appearanceItemList)
            {
                item.Play(false);
            }
            var audioData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(140013);
            var name1 = Common.Utils.GetAssetName(audioData.AudioName, AssetSuffixEnum.ogg);
            var abName1 = audioData.AbName;

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", name1, abName1);
            // answerDic and currentStage were set by SetAppearanceList above, so the train shows
            // the stage 1 answer.
            currentTrain.MoveTrain(answerDic[currentStage]);

        }
        /// <summary>
        /// Orders items by world x from largest to smallest. The difference is truncated to int, so
        /// two items less than one unit apart compare as equal.
        /// </summary>
        private static Comparison<AppearanceItem> positionComparison = (node1, node2) => {
            return (int)(node2.transform.position.x - node1.transform.position.x);
        };

        private void SetMask()
        {
            m_mask.SetActive(true);
            // The timer id is kept so Destroy can cancel it if the panel goes away before the 3.5
            // seconds end.
            m_maskTimer = TimerHeap.AddTimer(3500, 0, () => { m_mask.SetActive(false); });
        }

        private void OnVoicesBtn()
        {
            if (m_audioSource.isPlaying) return;
            PlayCreatureSounds(answerDic[currentStage]);
        }

        private void OnClickBack()
        {
            var audioData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioData.AudioName + ".ogg", audioData.AbName);

            // Uses scaled Time.time, so a paused time scale affects the 2.5 second double-press
            // window.
            if (UnityEngine.Time.time - clickTime < 2.5f)
            {
                var data = new UIData();
                data.needHidePanelList.Add(PanelType.AppearancePracticePanel);
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.TopicMainPanel, data);
                return;
            }
            clickTime = UnityEngine.Time.time;
            // The first press only wobbles the button: rotate to -90 over 1 s, to -45 starting at
            // 0.8 s, then back to 0 starting at 1.6 s. These tweens are all started at once and
            // only the delays order them.
            Tween t = m_backBtn.DOLocalRotate(new Vector3(0f, 0f, -90f), 1f);
            t.SetEase(Ease.OutBack);
            t = m_backBtn.DOLocalRotate(new Vector3(0f, 0f, -45f), 0.8f);
            t.SetDelay(0.8f);
            t.SetEase(Ease.OutQuad);
            t = m_backBtn.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.8f);
            t.SetDelay(1.6f);
            t.SetEase(Ease.OutQuad);
        }
        private void SetAppearanceList()
        {
            // The loop body runs once with i = 1, filling stages 1 and 2 from the same row.
            for (var i = 1; i < 2; i++)
            {
                var data = DataMgrBase<word_trainMgr>.instance.GetDataById(practiceId);
                // Each stage needs Times correct drops. For example, Times = 3 gives needAnswerNum
                // 6, so stage 2 starts at the 3rd correct drop and the round ends at the 6th.
                needAnswerNum = data.Times * 2;
                List<int> ids = new List<int>();
                ids.Add(data.Qusetion1);
                ids.Add(data.Qusetion2);
                ids.Add(data.Qusetion3);
                ids.Add(data.Qusetion4);
                ids.Add(data.Qusetion5);
                ids.Add(data.Qusetion6);
                ids.Add(data.Qusetion7);
                ids.Add(data.Qusetion8);
                ids.Add(data.Qusetion9);
                practiceDic.Add(i, ids);
                practiceDic.Add(i+1, ids);
                answerDic.Add(i, data.Option1);
                answerDic.Add(i+1, data.Option2);
            }
            currentStage = 1;

            var appearances = Transform.Find("appearances");
            m_tvBallSelectList.Clear();
            // The "appearances" object must have at least six children with an AppearanceItem, and
            // each needs a "shelf/Select" child; item i starts with id i of the stage list.
            for (int i = 0; i < 6; i++)
            {
                var appearanceItem = appearances.GetChild(i).GetComponent<AppearanceItem>();

                appearanceItemList.Add(appearanceItem);

                var id = practiceDic[currentStage][i];
                appearanceItem.Init(i, id);
                m_tvBallSelectList.Add(appearanceItem.transform.Find("shelf/Select").gameObject);

            }
            answerNum = 0;
            itemIndex = 6;
        }

        public void ResetAppearanceList()
        {
            // Called from OnDragEnd when answerNum reaches half or all of needAnswerNum, so stage
            // 2 and stage 3 are each entered once per round.
            currentStage = currentStage + 1;
            if (currentStage == 2)
            {
                // The mask stays on until OnPracticeTitleAppearPanelOver turns it off. The answer
                // change to Option2 happens in PracticeTitleEffectlOver once the title animation
                // reports its effect is over.
                m_mask.SetActive(true);
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().SetPracticeState(PracticeStep.Handbook_1);
                var data = DataMgrBase<word_trainMgr>.instance.GetDataById(practiceId);
                PracticeTitleAppearPanel.PlayTitleAppear(data.Option2);
                return;
            }
            if (currentStage == 3)
            {
                m_mask.SetActive(true);
                // The train is moved to 0 and the reward is delayed 3 seconds. The completion
                // event passes true, unlike the skip button, which passes false.
                currentTrain.MoveTrain(0);
                TimerHeap.AddTimer(3000, 0, () =>
                {
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>().AutoRewardEffectJumpNext(()=> { EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.AppearancePracticePanel, true); }, false, correctCount, allCount);
                });
                return;
            }
                
            var recoverNodeOrder = new List<AppearanceItem>();
            for (int i = 0; i < 6; i++)
            {
                var node = appearanceItemList[i];
                recoverNodeOrder.Add(node);
            }
            // Items are re-filled in on-screen order, largest x first, so ids 0 to 5 of the stage
            // list land left to right by position and not by child order.
            recoverNodeOrder.Sort(positionComparison);
            for (int i = 0; i < 6; i++)
            {
                var appearanceItem = recoverNodeOrder[i];
                var id = practiceDic[currentStage][i];
                appearanceItem.Reset(id);
            }
            // The old train is moved to 0 before the train for the new stage is chosen and moved
            // to that stage's answer.
            currentTrain.MoveTrain(0);
            currentTrain = trainList[currentStage-1];
            currentTrain.MoveTrain(answerDic[currentStage]);
            
            itemIndex = 6;
            SetMask();
        }

        public override void Destroy()
        {
            practiceDic.Clear();
            appearanceItemList.Clear();
            trainList.Clear();
            // A zero id means no mask timer is pending.
            if (m_maskTimer != 0)
            {
                TimerHeap.DelTimer(m_maskTimer);
                m_maskTimer = 0;
            }
            base.Destroy();
        }

        /// <summary>
        /// Each listener added here has a matching removal in RemoveNotify; an unmatched add would
        /// keep calling this panel after it is destroyed.
        /// </summary>
        public override void AddNotify()
        {
            EventDispatcher.AddEventListener<int>("MoveToEnd", MoveToEnd);
            EventDispatcher.AddEventListener<int>("OnDrag", OnDrag);
            EventDispatcher.AddEventListener<int>("OnDragEnd", OnDragEnd);
            EventDispatcher.AddEventListener<int>("UIBallonTvAutoSkip", OnUIBallonTvAutoSkip);
            EventDispatcher.AddEventListener("PracticeMainPanel.PracticeTitleAppearPanel", OnPracticeTitleAppearPanelOver);
            EventDispatcher.AddEventListener("PracticeMainPanel.PracticeTitleEffectlOver", PracticeTitleEffectlOver);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
            base.AddNotify();
        }
        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<int>("MoveToEnd", MoveToEnd);
            EventDispatcher.RemoveEventListener<int>("OnDrag", OnDrag);
            EventDispatcher.RemoveEventListener<int>("OnDragEnd", OnDragEnd);
            EventDispatcher.RemoveEventListener<int>("UIBallonTvAutoSkip", OnUIBallonTvAutoSkip);
            EventDispatcher.RemoveEventListener("PracticeMainPanel.PracticeTitleAppearPanel", OnPracticeTitleAppearPanelOver);
            EventDispatcher.RemoveEventListener("PracticeMainPanel.PracticeTitleEffectlOver", PracticeTitleEffectlOver);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);

            base.RemoveNotify();
        }

        private void TvInputKeyUp(int keyCode)
        {
            // Keys are handled only while this panel is the one the UI manager says should take TV
            // input.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.AppearancePracticePanel)
                return;
            // Back is handled before the drag and train checks, so it works even during a drag.
            if (keyCode == TvKeyBack)//返回
            {
                OnClickBack();
                return;
            }
            if (!m_bCanTvOpr || !currentTrain.IfCanTvOpr()) return;
            if (keyCode == TvKeyConfirm || keyCode == TvKeyEnter)  //确定
            {
                // After confirming, the highlight is cleared; OnDragEnd then moves it on with
                // _FindLeft once the item's drag result arrives.
                if (!appearanceItemList[m_iSelectBallUIidx].IfCanTvOpr()) return;
                appearanceItemList[m_iSelectBallUIidx].DealKeyOprForTv();
                m_tvBallSelectList[m_iSelectBallUIidx].SetActive(false);
                appearanceItemList[m_iSelectBallUIidx].IsTvSelect = false;
            }
            else if (keyCode == TvKeyLeft)  //左
            {
                _FindLeft();
            }
            else if (keyCode == TvKeyRight)  //右
            {
                _FindRight();
            }
        }

        
        /// <summary>
        /// Searches forward from the current index, wrapping, over offsets 1 to Count-2. For
        /// example, with 6 items and index 4 it checks 5, 0, 1 and 2. If none can be selected, the
        /// current index stays and is highlighted again.
        /// </summary>
        private bool _FindLeft()  //左
        {
            bool bfind = false;
            int idxTmp = 0;
            for (int i = 1; i < m_tvBallSelectList.Count - 1; ++i)
            {
                idxTmp = (m_iSelectBallUIidx + i) % m_tvBallSelectList.Count;
                if (appearanceItemList[idxTmp].IfCanSelect())
                {
                    m_iSelectBallUIidx = idxTmp;
                    bfind = true;
                    break;
                }
            }
            _SetUIBallSelect(m_iSelectBallUIidx);
            return bfind;
        }

        
        /// <summary>
        /// Mirror of _FindLeft that walks to lower indices, wrapping below 0. With 6 items and
        /// index 1 it checks 0, 5, 4 and 3.
        /// </summary>
        private bool _FindRight()  //右
        {
            bool bfind = false;
            int idxTmp = 0;
            for (int i = 1; i < m_tvBallSelectList.Count - 1; ++i)
            {
                idxTmp = m_iSelectBallUIidx - i;
                if (idxTmp < 0) idxTmp += m_tvBallSelectList.Count;
                if (appearanceItemList[idxTmp].IfCanSelect())
                {
                    m_iSelectBallUIidx = idxTmp;
                    bfind = true;
                    break;
                }
            }
            _SetUIBallSelect(m_iSelectBallUIidx);
            return bfind;
        }

        /// <summary>
        /// Keeps exactly one highlight and one IsTvSelect flag on, both at idx, across the parallel
        /// lists.
        /// </summary>
        private void _SetUIBallSelect(int idx)
        {
            for (int i = 0; i < m_tvBallSelectList.Count; ++i)
            {
                m_tvBallSelectList[i].SetActive(i == idx);
                appearanceItemList[i].IsTvSelect = (i == idx);
            }
        }

        /// <summary>
        /// Treats idx as the current selection and moves the highlight to the nearest selectable
        /// item below it.
        /// </summary>
        private void OnUIBallonTvAutoSkip(int idx)
        {
            m_iSelectBallUIidx = idx;
            _FindRight();
        }

        private void PracticeTitleEffectlOver() {
            // True only right after the stage 1 quota is met. The train then loads the Option2
            // icon before the card flips; otherwise it flips with its current icon.
            if (answerNum == needAnswerNum/2)
            {
                var data = DataMgrBase<word_trainMgr>.instance.GetDataById(practiceId);
                currentTrain.LoadIconTextrue(data.Option2);
            }
            currentTrain.TurnOverCard();
        }

        private void OnPracticeTitleAppearPanelOver()
        {
            // At the halfway point only the mask is lifted and items are not restarted here. On
            // any other call the 3.5 second mask is shown, and after 0.5 s the highlight resets to
            // item 0 and all items start moving.
            if (answerNum == needAnswerNum / 2)
            {
                m_mask.SetActive(false);
                return;
            }
            else
            {
                SetMask();
            }
            TimerHeap.AddTimer(500, 0, () =>
            {
                m_iSelectBallUIidx = 0;
                _SetUIBallSelect(m_iSelectBallUIidx);
                foreach (var item in appearanceItemList)
                {
                    item.Play(true);
                }
            });
            OnHandleGuideEvent();
        }

        private void OnDrag(int index)
        {
            // Records which item is dragged so OnDragEnd can mark that item's answer, and pauses
            // every item during the drag.
            m_bCanTvOpr = false;
            currentItemIndex = index;
            foreach (var item in appearanceItemList)
            {
                item.Play(false);
            }
        }

        /// <summary>
        /// id is the id the dropped item carried onto the train; 0 means no answer was given, so
        /// only allCount changes and items resume.
        /// </summary>
        private void OnDragEnd(int id)
        {
            if (!m_bNeedGuide || id != 0)
            {
                foreach (var item in appearanceItemList)
                {
                    item.Play(true);
                }
            }

            if (id != 0)
            {
                if (answerDic[currentStage] == id)
                {
                    OnHandleGuideEventOver();
                    answerNum++;
                    PlayerSpeakSound(true);
                    slider.DOValue(answerNum / (float)needAnswerNum, 0.5f);
                    // ResetAppearanceList runs before PlayEffect and correctCount++, so the stage
                    // 3 branch starts its 3 second timer before this drop is counted. The count is
                    // updated before the timer fires.
                    if (answerNum == needAnswerNum / 2 || answerNum == needAnswerNum)
                    {
                        ResetAppearanceList();
                    }
                    currentTrain.PlayEffect(true);
                    correctCount++;
                    appearanceItemList[currentItemIndex].Answer(true);
                }
                else
                {
                    appearanceItemList[currentItemIndex].Answer(false);
                    currentTrain.PlayEffect(false);
                    PlayerSpeakSound(false);
                }
                _FindLeft();
            }

            allCount++;
            m_bCanTvOpr = true;
        }

        /// <summary>
        /// Correct drops clear the wrong streak. For wrong drops: 1st wrong plays sound 140015 and
        /// sets status 2; 2nd in a row sets cobom to 1, plays a hint voice without 140015, and
        /// resets status to 1; a 3rd starts over like the 1st.
        /// </summary>
        private void PlayerSpeakSound(bool isRight)
        {
            if (isRight)
            {
                lastAnswerStatus = 1;
                if (answerNum == needAnswerNum)
                {
                    // Random.Range with int bounds excludes the upper bound, so the id is one of
                    // three consecutive ids from 251010.
                    var id = 251010 + UnityEngine.Random.Range(0, 3);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(id), CommonVoiceParse.GetVoiceAbNameByID(id));
                }
                else
                {
                    // Before the final answer, a correct drop repeats the word voice for the
                    // current answer.
                    PlayCreatureSounds(answerDic[currentStage]);
                }

                var audioData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(140014);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioData.AudioName + ".ogg", audioData.AbName);

                foreach (var item in appearanceItemList)
                {
                    item.PlayRightTween(false, answerDic[currentStage]);
                }
            }
            else
            {
                if (lastAnswerStatus == 2)
                {
                    cobom = cobom + 1;
                }
                else
                {
                    var audioData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(140015);
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioData.AudioName + ".ogg", audioData.AbName);
                    cobom = 0;
                }
                lastAnswerStatus = 2;
                if (cobom == 1)
                {
                    var id = 251013 + UnityEngine.Random.Range(0, 3);
                    lastAnswerStatus = 1;
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(id), CommonVoiceParse.GetVoiceAbNameByID(id));
                    foreach (var item in appearanceItemList)
                    {
                        // Passing true on the hint path, against false on a correct drop, lets
                        // each item react differently for the current answer id.
                        item.PlayRightTween(true, answerDic[currentStage]);
                    }
                }
            }
        }

        private void PlayCreatureSounds(int id)
        {
            // Looks up the word row by id and speaks its voice file with the ogg suffix.
            var data = DataMgrBase<WordMgr>.instance.GetDataById(id);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(data.WordVoice, AssetSuffixEnum.ogg), data.Voice_Abname);
        }

        void OnHandleGuideEvent()
        {
        }

        /// <summary>
        /// Runs on every correct drop but acts only while m_bNeedGuide is set, and clears it at
        /// once so the countdown starts only once.
        /// </summary>
        void OnHandleGuideEventOver()
        {
            if(m_bNeedGuide)
            {
                m_bNeedGuide = false;
                EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_APPEARANCE_PRACTICE);
                Transform gmask = Transform.Find("GuideMask");
                if (gmask != null)
                {
                    foreach (var item in appearanceItemList)
                    {
                        item.Play(false);
                    }

                    m_guideTimerImg[0] = gmask.transform.Find("1");
                    m_guideTimerImg[1] = gmask.transform.Find("2");
                    m_guideTimerImg[2] = gmask.transform.Find("3");
                    m_guideTimerIndex = 3;

                    // The callback repeats until it deletes itself. Starting from index 3, ticks
                    // show image "3", then "2", then "1"; the fourth tick shows none, drops the
                    // index to -1, resumes the items, stops the timer and hides the guide mask.
                    m_guideTimerID = TimerHeap.AddTimer(0, 1000, () =>
                    {
                        for (int i = 0; i < m_guideTimerImg.Length; ++i)
                        {
                            m_guideTimerImg[i].gameObject.SetActive(false);
                            if (i + 1 == m_guideTimerIndex)
                            {
                                m_guideTimerImg[i].gameObject.SetActive(true);
                            }
                        }
                        m_guideTimerIndex--;
                        if (m_guideTimerIndex < 0)
                        {
                            if (m_guideTimerID != 0)
                            {
                                foreach (var item in appearanceItemList)
                                {
                                    item.Play(true);
                                }
                                TimerHeap.DelTimer(m_guideTimerID);
                                m_guideTimerID = 0;
                            }

                            m_bNeedGuide = false;
                            gmask.gameObject.SetActive(false);
                        }
                    });
                }
                // Undoes the guide highlight on the target objects: canvas sort override off,
                // ripple and finger hidden, finger tween paused.
                if (m_guideTargetObj != null)
                {
                    Canvas canvas = m_guideTargetObj.GetComponent<Canvas>();
                    if (canvas != null)
                    {
                        canvas.overrideSorting = false;
                    }
                    canvas = m_guideTargetObj2.GetComponent<Canvas>();
                    if (canvas != null)
                    {
                        canvas.overrideSorting = false;
                    }
                    Transform tft = m_guideTargetObj.transform.Find("finger_ripple");
                    if (tft != null)
                    {
                        tft.gameObject.SetActive(false);
                    }

                    if (m_guideTweener != null)
                    {
                        m_guideTweener.Pause();
                    }

                    Transform tf = m_guideTargetObj.transform.Find("GuideFinger");
                    if (tf != null)
                    {
                        tf.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Called when item index reaches the end of its path. It gets the next id from the nine-id
        /// list, cycling 6, 7, 8, 0, 1 and so on. It does nothing once stage 3 has begun.
        /// </summary>
        private void MoveToEnd(int index)
        {
            if (practiceDic == null || currentStage == 3) return;
            var id = practiceDic[currentStage][itemIndex];
            appearanceItemList[index].SetAppearanceImage(id);
            itemIndex = itemIndex + 1;
            if (itemIndex == 9)
            {
                itemIndex = 0;
            }
        }

        private void OnClickSkipBtn()
        {
            // Passes false where the normal completion path passes true; this button is hidden in
            // Show.
            EventDispatcher.TriggerEvent<PanelType, bool>("PracticeMainEventType.TopicNotficNextGame", PanelType.AppearancePracticePanel, false);
        }
    }
}
