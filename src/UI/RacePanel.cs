/*
 * Runs the race screen: Init wires prefab children, builds one ranking row per race player and
 * hooks drag callbacks on the mask, and AddNotify subscribes to the race events that move the
 * panel through its phases. StartCountDown ticks a timer that reveals the start button and, when
 * RaceMgr requires it, the start guide; StartGame then shows the running screen and OnUpdate
 * advances the clock. Swipes and TV keys become RaceMgr.Translation calls, except while a guide
 * has expectPos differing from currentPos, when GuideHandle steps toward it. Rank, round and quiz
 * events refresh the screen, and GameOver hands over to RaceResultPanel.
 */
using Common;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using proxy;
using ResourceLoader;
using System;
using System.Collections.Generic;
using Core;
using RACE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class RacePanel : UIBase
    {
        private Text m_NameLabel;
        /// <summary>
        /// Screen position where the current swipe is measured from; set on drag begin or pointer
        /// down and reset by OnDrag after each accepted move.
        /// </summary>
        private Vector2 pressPos;

        private Transform m_countDown;
        private Button m_StartBtn;
        private Button m_GuideStartBtn;

        private Transform m_Rank;

        private Text m_RoundLabel;
        private Text m_TimeLabel;
        /// <summary>
        /// Reference moment for the start click, set by StartCountDown to 2.8 s after the countdown
        /// begins; OnClickStart measures distance from it in both directions.
        /// </summary>
        private float clickTime = 0;

        private RaceProxy raceProxy;
        //计时是否开始
        private bool isStart;
        //游戏开始到结束的时间
        private float gameTime;
        //玩家信息列表
        private Dictionary<int, Transform> rankDic;
        //主角Id
        private int mainRoleIndex;

        private Transform m_normal;

        private Transform m_start;

        private Transform m_result;

        private Transform m_backBtn;

        private Transform m_reachEffect;

        //排行榜上自己的形象
        private Transform m_rankImages;
        //开始按钮帧动画
        private Transform m_StartEffect;

        //屏幕按住拖动面板
        private Transform m_mask;
        //屏幕左下角四个生物的集合
        private List<Image> fishList;

        private Transform m_tips;

        private RaceResultPanel m_resultPanel;

        private Animation refresh;
        private Animation right;
        private Animation wrong;

        private int currentRound;

        private int totalRound;

        /// <summary>
        /// Time.time before which swipes are ignored; each accepted swipe pushes it 0.42 s ahead so
        /// one gesture cannot fire twice.
        /// </summary>
        private float dragTime = 0;

        private AudioSource m_audioSource;

        private GameObject guideMask;
        private GameObject clickFinger;
        private GameObject moveFinger;
        /// <summary>
        /// Lane index tracked by the guides; both this and expectPos start at -1 so they are equal
        /// and input goes straight to RaceMgr until a guide event sets them apart.
        /// </summary>
        private int currentPos = -1;
        private int expectPos = -1;
        /// <summary>
        /// Picks which RaceMgr flag GuideHandle clears when the guide is satisfied: the transform
        /// flag when true, the obstacle flag when false.
        /// </summary>
        private bool isTransformGuide;

        /// <summary>
        /// Handle of the countdown timer, kept so StartCountDown and StartGame can delete it.
        /// </summary>
        private uint timer;


        private Canvas cavs;

        private GameObject transformGuideImage;

        public RacePanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;

            AssetBundleName = "maps_tropic01_ui_racepanel";
            AssetName = "RacePanel.prefab";

            this.HideNeedDestory = true;

            // The proxy is fetched once here and reused for the gap choices sent by OnClickStart
            // and OnStartGuideEvent.
            raceProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RaceProxy>();

        }

        override public void OnUpdate(float deltaTime)
        {

            // The clock only runs between StartGame and the final RoundUpdate.
            if (!isStart)
            {
                return;
            }
            gameTime += deltaTime;
            int time = (int)(gameTime * 1000);

            // Formats minutes, seconds and hundredths from whole milliseconds; e.g. gameTime
            // 75.345 gives 75345 ms, shown as 01:15:34.
            m_TimeLabel.text = string.Format("{0:00}:{1:00}:{2:00}", time / 60000, time % 60000 / 1000, time % 1000 / 10);


        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            isStart = false;

            m_normal = Transform.Find("Normal");

            m_start = Transform.Find("Start");

            m_result = Transform.Find("Result");

            m_NameLabel = m_normal.Find("fishNamebg/fishName").GetComponent<Text>();

            m_countDown = m_start.Find("race_daojishi");


            m_StartBtn = m_start.Find("race_chongci").GetComponent<Button>();
            m_GuideStartBtn = m_start.Find("race_chongci_ioc").GetComponent<Button>();
            m_StartEffect = m_start.Find("race_chongci_dianji");

            m_Rank = m_normal.Find("rank");

            m_RoundLabel = m_normal.Find("rankLabel/text").GetComponent<Text>();
            m_TimeLabel = m_normal.Find("timeLabel").GetComponent<Text>();

            refresh = m_normal.Find("fishNamebg/race_refresh").GetComponent<Animation>();

            right = m_normal.Find("fishNamebg/race_greenglow").GetComponent<Animation>();

            wrong = m_normal.Find("fishNamebg/race_redglow").GetComponent<Animation>();

            guideMask = Transform.Find("GuideMask").gameObject;

            m_reachEffect = Transform.Find("race_finish");

            m_rankImages = m_normal.Find("rankImage").transform;

            m_StartBtn.onClick.AddListener(OnClickStart);
            m_GuideStartBtn.onClick.AddListener(OnClickGuideStart);
            SetChildClick("backBtn", OnClickBack);

            SetChildClick("Normal/fishNamebg", OnClickSounds);

            m_backBtn = Transform.Find("backBtn");


            m_tips = m_normal.Find("tips");
            m_mask = Transform.Find("Mask");

            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;

            cavs = TSingletonM<UIManager>.GetInstance().Canvas;

            fishList = new List<Image>();

            // Children 4 to 7 of the tips node are the four creature images that ShowQuestion
            // fills and TransformGuide copies.
            for (int i = 0; i < 4; i++)
            {
                fishList.Add(m_tips.GetChild(i + 4).GetComponent<Image>());
            }
            m_resultPanel = new RaceResultPanel(m_result.gameObject, this);

            rankDic = new Dictionary<int, Transform>();
            totalRound = RaceMgr.totalRound;
            currentRound = 1;
            m_RoundLabel.text = currentRound + "/" + totalRound;

            m_backBtn.gameObject.SetActive(false);
            var roleInfo = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            RaceInfo raceInfo = RaceMgr.GetInstance().raceInfo;
            // Rank rows are taken by position, so the rank node needs at least as many children as
            // there are race players.
            for (int i = 0; i < raceInfo.Player.Count; i++)
            {
                var raceInfoPlayer = raceInfo.Player[i];
                var playerInfo = raceInfoPlayer.Player;
                var rankItem = m_Rank.GetChild(i);

                // The icon arrives through a callback, so it fills child 2 of the row whenever
                // generation finishes, possibly after Init returns.
                PlayerIconManager.GenerateSprite(playerInfo, (sprite) =>
                {
                    rankItem.GetChild(2).GetComponent<Image>().sprite = sprite;
                });
                // The local role is found by comparing role ids; its race player Id is kept for
                // RankUpdate, its row shows child 1 and gets a yellow name, while other rows show
                // child 0.
                if (playerInfo.RoleId == roleInfo.roleId)
                {
                    mainRoleIndex = raceInfoPlayer.Id;
                    rankItem.GetChild(1).gameObject.SetActive(true);
                    rankItem.GetChild(3).GetComponent<Text>().color = new Color(246f / 255f, 1, 0);
                }
                else
                {
                    rankItem.GetChild(0).gameObject.SetActive(true);

                }
                // Only the filtered text is used; the out flag returned by Filter is discarded.
                bool _;
                var displayName = FilterHelper.GetInstance().Filter(playerInfo.Name, out _);
                rankItem.GetChild(3).GetComponent<Text>().text = displayName;
                // Rows are keyed by race player Id, not by list position; a duplicate Id in the
                // race info would make Add throw.
                rankDic.Add(raceInfoPlayer.Id, rankItem);
            }


            // The mask receives begin, drag and end events, so swiping anywhere on the screen
            // steers.
            EventTriggerListener.Get(m_mask.gameObject).onDrag = eventData => OnDrag(eventData);
            EventTriggerListener.Get(m_mask.gameObject).onEndDrag = eventData => OnEndDrag(eventData);
            EventTriggerListener.Get(m_mask.gameObject).onBeginDrag = eventData => OnBeginDrag(eventData);



        }

        private void OnEndDrag(PointerEventData eventData)
        {

            if (!isStart)
            {
                return;
            }
            // Ignores the release if OnDrag already accepted a move within the last 0.42 s.
            if (dragTime > Time.time)
            {
                return;
            }

            var distans = pressPos.x - eventData.position.x;
            Debug.LogError("distans =" + distans);

            // A rightward move over 100 px gives Translation(false) and a leftward one gives
            // Translation(true); moves of 100 px or less do nothing. While a guide is pending, the
            // same directions go to GuideHandle instead.
            if (pressPos.x - eventData.position.x < -100)
            {

                dragTime = Time.time + 0.42f;
                if (expectPos != currentPos)
                {
                    GuideHandle(true);
                    return;
                }
                RaceMgr.GetInstance().Translation(false);


            }

            else if (pressPos.x - eventData.position.x > 100)
            {

                dragTime = Time.time + 0.42f;
                if (expectPos != currentPos)
                {
                    GuideHandle(false);

                    return;
                }
                RaceMgr.GetInstance().Translation(true);

            }




        }

        /// <summary>
        /// Stores the start point that OnDrag and OnEndDrag measure against.
        /// </summary>
        private void OnBeginDrag(PointerEventData eventData)
        {
            pressPos = eventData.position;
        }

        /// <summary>
        /// Unlike OnEndDrag, this fires during the drag and resets pressPos after each accepted
        /// move, so one long drag can step several times, once per 100 px and at most once per 0.42
        /// s.
        /// </summary>
        private void OnDrag(PointerEventData eventData)
        {

            if (!isStart)
            {
                return;
            }
            if (dragTime > Time.time)
            {
                return;
            }
            var distans = pressPos.x - eventData.position.x;

            if (pressPos.x - eventData.position.x < -100)
            {
                dragTime = Time.time + 0.42f;
                pressPos = eventData.position;
                if (expectPos != currentPos)
                {
                    GuideHandle(true);
                    return;
                }
                RaceMgr.GetInstance().Translation(false);


            }

            else if (pressPos.x - eventData.position.x > 100)
            {

                dragTime = Time.time + 0.42f;
                pressPos = eventData.position;
                if (expectPos != currentPos)
                {
                    GuideHandle(false);

                    return;
                }
                RaceMgr.GetInstance().Translation(true);

            }
        }

        /// <summary>
        /// Swaps the normal start button for the guide one, sends gap choice 1 at once, and loads
        /// two finger prefabs asynchronously. The click finger sits on the guide button; the move
        /// finger is created hidden under the panel and is later shown by ObstacleGuide and
        /// TransformGuide, which need it to exist by then.
        /// </summary>
        private void OnStartGuideEvent()
        {
            m_GuideStartBtn.gameObject.SetActive(true);
            m_StartBtn.gameObject.SetActive(false);

            raceProxy.ChooseGap(1);
            guideMask.SetActive(true);
            ResourceManagerNew.GetInstance().LoadAssetAsync<GameObject>(Utils.GetAssetName("finger_click", AssetSuffixEnum.prefab), "maps_tropic01_effect_finger_click",
                        fingerPrefab =>
                        {
                            clickFinger = GameObject.Instantiate(fingerPrefab);
                            clickFinger.transform.SetParent(m_GuideStartBtn.transform);
                            clickFinger.transform.localScale = Vector3.one;
                            clickFinger.transform.localEulerAngles = Vector3.zero;
                            clickFinger.GetComponent<RectTransform>().anchoredPosition = new Vector3(-10, -6, 0);
                            clickFinger.SetActive(true);
                        });
            ResourceManagerNew.GetInstance().LoadAssetAsync<GameObject>(Utils.GetAssetName("finger_move_right", AssetSuffixEnum.prefab),
                "maps_tropic01_effect_finger_move_right",
                fingerPrefab =>
                {
                    moveFinger = GameObject.Instantiate(fingerPrefab);
                    moveFinger.transform.SetParent(Transform);
                    moveFinger.transform.localPosition = Vector3.zero;
                    moveFinger.transform.localScale = Vector3.one;
                    moveFinger.SetActive(false);

                });



        }

        /// <summary>
        /// Ends the start guide: hides the mask and guide button, tells the player controller to
        /// start in guide mode and shows the start effect.
        /// </summary>
        private void OnClickGuideStart()
        {
            Debug.LogError("OnClickGuideStart");
            guideMask.SetActive(false);
            m_GuideStartBtn.gameObject.SetActive(false);
            RaceMgr.GetInstance().GetPlayerController().GuideStartGame();
            m_StartEffect.gameObject.SetActive(true);

        }
        private void OnClickStart()
        {
            // While the start guide is needed the guide button handles starting, so this click is
            // ignored.
            if (RaceMgr.GetInstance().isNeedStartGuide)
            {

                return;
            }

            // Distance in milliseconds between the click and clickTime, early or late alike; e.g.
            // clicking 0.3 s before the mark gives 300.
            var gap = Math.Abs(Time.time - clickTime) * 1000;


            var gapId = 4;
            // Takes the first config row, in the dictionary's enumeration order, whose Interval is
            // at least the gap; e.g. a 300 ms gap picks the first row with Interval of 300 or
            // more. If none qualifies, gap id 4 is sent.
            foreach (OceanGameRushBean item in ExcelParser.DataMgrBase<OceanGameRushMgr>.instance.idDataDic.Values)
            {
                if (item.Interval >= gap)
                {
                    gapId = item.ID;
                    break;
                }
            }

            
            raceProxy.ChooseGap(gapId);
        }

        /// <summary>
        /// The time argument seeds gameTime, so the clock continues from the value the event
        /// supplies rather than from zero.
        /// </summary>
        private void StartGame(float time)
        {
            m_normal.gameObject.SetActive(true);
            m_backBtn.gameObject.SetActive(true);
            isStart = true;
            gameTime = time;
            m_countDown.gameObject.SetActive(false);

            // Deletes the countdown timer so its later ticks cannot turn the countdown back on.
            TimerHeap.DelTimer(timer);
            m_StartBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// The local counter starts at 6 and falls by one per tick. Tick five (2) shows the start
        /// button, tick seven (0) opens the start guide if RaceMgr needs it, and tick eight (-1)
        /// hides the countdown and button and deletes the timer.
        /// </summary>
        private void StartCountDown()
        {
            var time = 6;
            clickTime = Time.time + 0.0f + 2.8f;
            m_countDown.gameObject.SetActive(true);
            timer = TimerHeap.AddTimer(0, 500, () =>
            {
                m_countDown.gameObject.SetActive(true);
                if (time == 0)
                {
                    if (RaceMgr.GetInstance().isNeedStartGuide)
                    {
                        OnStartGuideEvent();
                    }
                }
                else if (time == -1)
                {
                    m_countDown.gameObject.SetActive(false);
                    TimerHeap.DelTimer(timer);
                    m_StartBtn.gameObject.SetActive(false);
                }

                if (time == 2)
                {
                    m_StartBtn.gameObject.SetActive(true);
                }

                time--;
            });


        }

        /// <summary>
        /// Same job as OnBeginDrag for callers that pass a base event; the cast throws if the event
        /// is not a PointerEventData.
        /// </summary>
        public void PointerDown(BaseEventData eventData)
        {
            var data = (PointerEventData)eventData;
            pressPos = data.position;
        }

        /// <summary>
        /// Plays the creature's voice chosen with flag false on the shared speak source. After a
        /// one-shot delay equal to the clip length in milliseconds, the voice chosen with flag true
        /// is sent through SettingEvent.PlaySpeakSound. If the first clip fails to load, nothing
        /// plays.
        /// </summary>
        private void PlayCreatureSounds(int id)
        {
            string speakFile = Utils.GetAssetName(CreatureParse.GetNameVoice(id, false), AssetSuffixEnum.ogg);
            ResourceManagerNew resourceManager = TSingleton<ResourceManagerNew>.GetInstance();


            resourceManager.LoadAssetAsync<AudioClip>(speakFile, CreatureParse.GetNameVoiceAB(id, false), (clip) =>
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1.0f;
                    m_audioSource.loop = false;
                    m_audioSource.Play();

                    float length = clip.length;
                    // Waits for the first clip to end so the two voices do not overlap.
                    TimerHeap.AddTimer((uint)(length * 1000), 0, () =>
                    {
                        speakFile = Utils.GetAssetName(CreatureParse.GetNameVoice(id, true), AssetSuffixEnum.ogg);
                        if (!string.IsNullOrEmpty(speakFile))
                        {
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", speakFile, CreatureParse.GetNameVoiceAB(id, true));
                        }
                    });
                }
            });
        }

        /// <summary>
        /// 引导
        /// </summary>
        /// <param name="isLeft"></param>
        private void GuideHandle(bool isLeft)
        {

            // Each accepted input moves currentPos one step toward expectPos, and input in the
            // wrong direction is ignored. With isLeft true, currentPos goes up and
            // Translation(false) is called; otherwise it goes down and Translation(true) is
            // called. E.g. expectPos 2 and currentPos 1: a rightward swipe sets currentPos to 2,
            // while a leftward swipe returns early.
            if (isLeft)
            {
                if (expectPos < currentPos)
                {
                    return;
                }
                else
                {
                    if (expectPos > currentPos)
                    {
                        currentPos++;
                    }
                    RaceMgr.GetInstance().Translation(false);
                }
            }
            else
            {
                if (expectPos > currentPos)
                {
                    return;
                }
                else
                {
                    if (expectPos < currentPos)
                    {
                        currentPos--;
                    }


                    RaceMgr.GetInstance().Translation(true);
                }
            }




            // When the lanes meet, the game resumes, the finger and mask hide and the RaceMgr flag
            // for the active guide is cleared.
            if (currentPos == expectPos)
            {
                RaceMgr.GetInstance().PauseGame(false);

                moveFinger.SetActive(false);
                guideMask.SetActive(false);
                if (isTransformGuide)
                {
                    RaceMgr.GetInstance().isNeedTransformGuide = false;
                }
                else
                {
                    RaceMgr.GetInstance().isNeedObstacleGuide = false;
                }
            }


        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
            var raceInfo = RaceMgr.GetInstance().raceInfo;
            // When the race info step is 3 on showing, fresh race info is requested after a 1500
            // ms delay.
            if (raceInfo.Step == 3)
            {
                TimerHeap.AddTimer(1500, 0, () =>
                {
                    TSingleton<ProxyManager>.GetInstance().GetProxyByType<RaceProxy>().ReqGetRaceInfo();
                });
            }
        }

        /// <summary>
        /// Every listener added here has a matching removal in RemoveNotify; adding one without the
        /// other leaves a handler pointing at a destroyed panel.
        /// </summary>
        public override void AddNotify()
        {
            EventDispatcher.AddEventListener<int>("ShowQuestion", ShowQuestion);

            EventDispatcher.AddEventListener("StartCountDown", StartCountDown);
            EventDispatcher.AddEventListener<float>("StartGame", StartGame);
            EventDispatcher.AddEventListener<RaceRank>("RankUpdate", RankUpdate);
            EventDispatcher.AddEventListener<int>("RoundUpdate", RoundUpdate);
            EventDispatcher.AddEventListener("GameOver", GameOver);
            EventDispatcher.AddEventListener<List<int>>("ObstacleGuide", ObstacleGuide);
            EventDispatcher.AddEventListener<List<int>>("TransformGuide", TransformGuide);
            EventDispatcher.AddEventListener("TransformGuide2", TransformGuide2);

            EventDispatcher.AddEventListener<int>("TvInputKeyUp", this.TvInputKeyUp);

            base.AddNotify();
        }
        public override void RemoveNotify()
        {
            EventDispatcher.RemoveEventListener<int>("ShowQuestion", ShowQuestion);

            EventDispatcher.RemoveEventListener("StartCountDown", StartCountDown);
            EventDispatcher.RemoveEventListener<float>("StartGame", StartGame);
            EventDispatcher.RemoveEventListener<RaceRank>("RankUpdate", RankUpdate);
            EventDispatcher.RemoveEventListener<int>("RoundUpdate", RoundUpdate);
            EventDispatcher.RemoveEventListener("GameOver", GameOver);

            EventDispatcher.RemoveEventListener<List<int>>("ObstacleGuide", ObstacleGuide);
            EventDispatcher.RemoveEventListener<List<int>>("TransformGuide", TransformGuide);
            EventDispatcher.RemoveEventListener("TransformGuide2", TransformGuide2);


            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", this.TvInputKeyUp);
            base.RemoveNotify();
        }

        /// <summary>
        /// Keys count only while UIManager's TV top panel is this panel. Key codes 23 and 66 are
        /// ignored; 21 and 22 steer like leftward and rightward swipes. Code 4 triggers back only
        /// while the back button is visible, or quits through the result panel once results show.
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.RacePanel)
            {
                return;
            }
            // Returning here means 23 and 66 never reach the later branches.
            if (keyCode == 23 || keyCode == 66)
            {
                return;
            }
            else if (keyCode == 21)
            {
                // Steering keys are ignored while the clock is stopped, matching the swipe
                // handlers; unlike swipes, they have no 0.42 s cooldown.
                if (!isStart)
                {
                    return;
                }

                if (expectPos != currentPos)
                {
                    GuideHandle(false);
                    return;
                }
                RaceMgr.GetInstance().Translation(true);
            }
            else if (keyCode == 22)
            {
                if (!isStart)
                {
                    return;
                }

                if (expectPos != currentPos)
                {
                    GuideHandle(true);
                    return;
                }
                RaceMgr.GetInstance().Translation(false);
            }
            else if (keyCode == 4)
            {
                // Before results show, the back key counts only while the back button is visible;
                // StartGame shows it, and RoundUpdate and GameOver hide it.
                if (!m_result.gameObject.activeSelf)
                {
                    if (m_backBtn.gameObject.activeSelf)
                    {
                        this.OnClickBack();
                    }
                    return;
                }
                m_resultPanel.TvQuitRace();
            }
        }

        /// <summary>
        /// Swaps the running screen for the result view and hides the back button, so the back key
        /// reaches TvQuitRace from then on.
        /// </summary>
        private void GameOver()
        {
            m_normal.gameObject.SetActive(false);
            m_result.gameObject.SetActive(true);
            m_backBtn.gameObject.SetActive(false);
            m_resultPanel.Show();
        }

        /// <summary>
        /// 引导避障
        /// </summary>
        /// <param name="list"></param>
        private void ObstacleGuide(List<int> list)
        {
            // Reads the expected lane from list[0] and the current lane from list[1], so the list
            // needs at least two items. The finger is mirrored when the target lies at a lower
            // index, and the game pauses until GuideHandle brings the lanes together.
            Debug.Log("ObstacleGuide");
            isTransformGuide = false;
            guideMask.SetActive(true);
            moveFinger.SetActive(true);
            expectPos = list[0];
            currentPos = list[1];
            if (currentPos > expectPos)
            {
                moveFinger.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                moveFinger.transform.localScale = new Vector3(1, 1, 1);
            }

            RaceMgr.GetInstance().PauseGame(true);
        }

        /// <summary>
        /// 变身引导
        /// </summary>
        /// <param name="list"></param>
        private void TransformGuide(List<int> list)
        {
            // Works like ObstacleGuide but marks the transform guide and, besides the finger,
            // places a copy of the target creature image over the original. The copy indexes
            // fishList with expectPos, so expectPos must be 0 to 3.
            Debug.Log("TransformGuide");
            isTransformGuide = true;
            guideMask.SetActive(true);
            moveFinger.SetActive(true);
            expectPos = list[0];
            currentPos = list[1];
            Debug.Log("expectPos =" + expectPos);
            Debug.Log("currentPos =" + currentPos);

            if (currentPos > expectPos)
            {
                moveFinger.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                moveFinger.transform.localScale = new Vector3(1, 1, 1);
            }
            // The copy is parented to the panel and given the source's world position, so it
            // appears exactly over the tips image.
            transformGuideImage = UnityEngine.GameObject.Instantiate(this.fishList[expectPos].gameObject);
            transformGuideImage.transform.parent = Transform;
            transformGuideImage.transform.localScale = this.fishList[expectPos].transform.localScale;
            transformGuideImage.transform.localEulerAngles = Vector3.zero;
            transformGuideImage.transform.position = this.fishList[expectPos].transform.position;
            RaceMgr.GetInstance().PauseGame(true);
        }

        private void TransformGuide2()
        {
        }

        /// <summary>
        /// The round argument is zero-based. Once it reaches totalRound the race is over: the clock
        /// stops, the finish effect shows, the back button hides and the label is clamped. E.g.
        /// with 3 rounds, round 3 gives 4, clamped to show 3/3.
        /// </summary>
        private void RoundUpdate(int round)
        {
            currentRound = round + 1;
            if (currentRound == RaceMgr.totalRound + 1)
            {
                isStart = false;
                m_reachEffect.gameObject.SetActive(true);

                m_backBtn.gameObject.SetActive(false);

                currentRound = RaceMgr.totalRound;
            }
            m_RoundLabel.text = currentRound + "/" + totalRound;
        }

        /// <summary>
        /// Reorders the rank rows so that Pid[i] sits at sibling index i, and shows the portrait
        /// marker at position i for the local player only. The loop reads four entries, so Pid
        /// needs at least four, and an Id missing from rankDic throws.
        /// </summary>
        private void RankUpdate(RaceRank rankData)
        {
            var mainRank = 0;
            for (int i = 0; i < 4; i++)
            {
                var playerPid = rankData.Pid[i];
                rankDic[playerPid].SetSiblingIndex(i);
                if (playerPid == mainRoleIndex)
                {
                    mainRank = i + 1;
                    m_rankImages.GetChild(i).gameObject.SetActive(true);
                }
                else
                {

                    m_rankImages.GetChild(i).gameObject.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Show value 0 presents a new quiz, 1 plays the green glow and any other value plays the
        /// red one; both glows hide with the name plate after 1500 ms.
        /// </summary>
        private void ShowQuestion(int show)
        {
            if (show == 0)
            {
                //显示题目
                m_NameLabel.transform.parent.gameObject.SetActive(true);
                // Turning the refresh object off and on again re-enables it so its animation
                // starts over on every question.
                refresh.gameObject.SetActive(false);
                refresh.gameObject.SetActive(true);
                var creatureCNConfig = ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(RaceMgr.GetInstance().fishId);
                var creatureConfig = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(RaceMgr.GetInstance().fishId);
                m_NameLabel.text = creatureConfig.Name + "\n" + creatureCNConfig.Name;

                PlayCreatureSounds(RaceMgr.GetInstance().fishId);
                m_tips.gameObject.SetActive(true);
                m_tips.DOLocalMoveY(430, 0.5f);

                // The first four current bubbles supply the tips sprites, so the list must hold at
                // least four.
                var beans = RaceMgr.GetInstance().GetCurrentBubbleList();

                for (int i = 0; i < 4; i++)
                {
                    fishList[i].sprite = beans[i].spriteRenderer.sprite;
                    fishList[i].SetNativeSize();
                }
                // After 7000 ms the tips slide back up from 430 to 660.
                TimerHeap.AddTimer(7000, 0, () =>
                {

                    // The panel is destroyed on hide, so the delayed callbacks check Transform
                    // first and do nothing if the panel is already gone.
                    if (this.Transform == null)
                    {
                        return;
                    }

                    m_tips.DOLocalMoveY(660, 0.5f);
                });
            }
            else if (show == 1)
            {
                refresh.gameObject.SetActive(false);
                right.gameObject.SetActive(true);
                TimerHeap.AddTimer(1500, 0, () =>
                {
                    if (this.Transform == null)
                    {
                        return;
                    }
                    right.gameObject.SetActive(false);
                    m_NameLabel.transform.parent.gameObject.SetActive(false);
                });
            }
            else
            {
                refresh.gameObject.SetActive(false);
                wrong.gameObject.SetActive(true);
                TimerHeap.AddTimer(1500, 0, () =>
                {
                    if (this.Transform == null)
                    {
                        return;
                    }
                    wrong.gameObject.SetActive(false);
                    m_NameLabel.transform.parent.gameObject.SetActive(false);
                });
            }
        }

        /// <summary>
        /// Ignores the tap while the shared speak source is still playing, so repeated taps do not
        /// restart the voice.
        /// </summary>
        private void OnClickSounds()
        {
            if (m_audioSource.isPlaying)
            {
                return;
            }
            this.PlayCreatureSounds(RaceMgr.GetInstance().fishId);
        }
        /// <summary>
        /// Plays the UI sound configured under this id by raising SettingEvent.PlayUISound with its
        /// file name plus .ogg and its bundle.
        /// </summary>
        public void PlayBtnAudio()
        {
            var audioFilesConfig = ExcelParser.DataMgrBase<AudioFilesMgr>.instance
                .GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audioFilesConfig.AudioName + ".ogg", audioFilesConfig.AbName);
        }

        /// <summary>
        /// Reached from the back button and from the TV back key; the request is sent through
        /// RaceProxy.
        /// </summary>
        private void OnClickBack()
        {
            PlayBtnAudio();
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<RaceProxy>().CommendedRequest();
        }

        /// <summary>
        /// Clears the panel's own collections and drops the result panel before the base teardown.
        /// </summary>
        public override void Destroy()
        {
            rankDic.Clear();
            fishList.Clear();
            m_resultPanel = null;
            base.Destroy();
        }
    }
}
