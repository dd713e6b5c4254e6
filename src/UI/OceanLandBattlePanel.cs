/*
 * Drives the four-player quiz battle screen: it builds four player slots, four clickable creature
 * choices and four emotion badges from child objects, then reacts to events raised elsewhere.
 * InitGameUIInfo fills in player names and icons and records the boss's total health;
 * InitCircleItem shows the current question card and loads the four choice sprites, which only
 * become clickable after a one-second smoke reveal. A click or confirm key sends the chosen
 * creature id through OceanLandProxy.ReqAnswer; ShowSelfAnswerInfo then flies a choice's sprite
 * onto the question card and shows the right or wrong effect, while OnActorAnswer and
 * ShowActorEmotion update scores, the boss bar and the per-player badges. Each choice's creature
 * id lives in its GameObject name, and m_isStart gates key input between showing a question and
 * receiving an answer.
 */
using DG.Tweening;
using LitJson;
using proxy;
using QUESTION;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using OceanLand;
using System;
using Core;
using ResourceLoader;
using System.Collections;
using Common;

namespace UI
{
    public class OceanLandBattlePanel : UIBase
    {
        #region 变量声明

        /// <summary>
        /// Fetched once in Init from the proxy manager; supplies player data and the current
        /// correct answer id, and receives answer requests.
        /// </summary>
        private OceanLandProxy OceanLandProxy;

        private ResourceManagerNew ResMgr;
        /// <summary>
        /// Each of these three lists holds four entries; entry 0 wraps the child named "1", entry 3
        /// the child named "4". Event handlers index them zero-based, while CircleClick takes a
        /// one-based index.
        /// </summary>
        private List<ActorItemWarp> ActorItemList = new List<ActorItemWarp>();
        private List<CircleWarp> CircleWarpList = new List<CircleWarp>();
        private List<EmotionWarp> EmotionWarpList = new List<EmotionWarp>();

        /// <summary>
        /// 开始特效
        /// </summary>
        private GameObject StartEffectGo;

        /// <summary>
        /// 圆球区域
        /// </summary>
        private Transform CirclePanelTrans;
        /// <summary>
        /// 问题区域
        /// </summary>
        private Transform QuestionPanelTrans;

        /// <summary>
        /// 正确特效
        /// </summary>
        private GameObject RightEffectGo;

        /// <summary>
        /// 错误特效
        /// </summary>
        private GameObject WrongEffectGo;

        /// <summary>
        /// Shows the current creature's English name and Chinese name on two lines.
        /// </summary>
        private Text QuestionNameTex;

        /// <summary>
        /// Parent that the instantiated question card model is attached to; also used as the fly-to
        /// target while no model has loaded yet.
        /// </summary>
        private Transform QuestionTrans;
        /// <summary>
        /// Inner question panel that is slid in to local Y 20 when a question appears and back out
        /// to Y 340 after an answer.
        /// </summary>
        private Transform QuestionPanel;

        /// <summary>
        /// The question card instantiated for the current question; destroyed and replaced each
        /// time a new question is shown.
        /// </summary>
        private GameObject QuestionGo;

        /// <summary>
        /// 特效区域
        /// </summary>
        private Transform EmotionPanelTrans;


        /// <summary>
        /// Remaining boss health as a fraction from 0 to 1, recomputed from BossSumHp and
        /// BossHurtTotal after each correct answer.
        /// </summary>
        private float BossBarFillValue = 1;
        private int BossSumHp;

        /// <summary>
        /// Sum of all damage dealt by correct answers so far; it is never reset within this panel.
        /// </summary>
        private int BossHurtTotal;

        /// <summary>
        /// Shared speak source from the sound manager, used to play the creature's first name voice
        /// directly.
        /// </summary>
        private AudioSource m_audioSource;

        private Image moveIcon;

        /// <summary>
        /// Marker on the boss bar that is moved vertically to follow the current fill level.
        /// </summary>
        private Transform m_barEffect;
        private Image m_bar;

        /// <summary>
        /// Star effect moved to the clicked choice and restarted on each click.
        /// </summary>
        private GameObject clickEffect;

        /// <summary>
        /// Highlight objects of the four choices; at most one is active at a time, chosen by
        /// m_iSelectUIidx.
        /// </summary>
        List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        /// <summary>
        /// Zero-based index of the highlighted choice for key navigation, kept within 0 to 3.
        /// </summary>
        private int m_iSelectUIidx;
        /// <summary>
        /// True from InitCircleItem until ShowSelfAnswerInfo; while false, key presses neither move
        /// the highlight nor answer.
        /// </summary>
        private bool m_isStart;


        static private System.Action dbs;
        #endregion
        public OceanLandBattlePanel()
        {

            // Layer, show type and bundle/asset names tell the UI base class where and how to load
            // and display this panel's prefab.
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;

            AssetBundleName = "maps_tropic01_ui_oceanlandbattlepanel";
            AssetName = "OceanLandBattlePanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);

            OceanLandProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanLandProxy>();

            ResMgr = TSingleton<ResourceManagerNew>.GetInstance();

            // The start effect stays hidden until the four-second timer in InitGameUIInfo turns it
            // on.
            StartEffectGo = ExtenComponent.FindGo(Transform, "StartEffect");
            StartEffectGo.SetActive(false);

            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;

            CirclePanelTrans = ExtenComponent.FindGo(Transform, "CirclePanel").transform;

            moveIcon = Transform.Find("moveIcon").GetComponent<Image>();

            Transform playerTrans = Transform.Find("Players");
            EmotionPanelTrans = Transform.Find("Emotion");
            m_bar = Transform.Find("BossHp/Bar").GetComponent<Image>();
            m_barEffect = m_bar.transform.Find("boss_xuetiao_db");
            clickEffect = Transform.Find("boss_stars").gameObject;

            // Builds the four slots from children named "1" to "4" under the choice, player and
            // emotion containers, so the prefab must contain all of them.
            for (int i = 1; i < 5; i++)
            {
                m_tvButtonSelectList.Add(CirclePanelTrans.Find(i + "/Select").gameObject);
                ActorItemList.Add(new ActorItemWarp(playerTrans.Find(i.ToString()).gameObject));
                EmotionWarpList.Add(new EmotionWarp(ExtenComponent.FindGo(EmotionPanelTrans, i.ToString())));
                CircleWarp circleWarp = new CircleWarp(CirclePanelTrans.Find(i.ToString()).gameObject);
                // A fresh copy per iteration is needed because the for loop shares one variable
                // across iterations; capturing i directly would make every button call
                // CircleClick(5).
                int index = i;
                circleWarp.Button.onClick.AddListener(() => { CircleClick(index); });
                CircleWarpList.Add(circleWarp);
            }
            m_iSelectUIidx = 0;
            m_isStart = false;



            // The question background starts hidden and is first shown by ShowQuestionInfo.
            QuestionPanelTrans = ExtenComponent.FindGo(Transform, "QuestionBg").transform;

            RightEffectGo = ExtenComponent.FindGo(Transform, "RightEffect");
            WrongEffectGo = ExtenComponent.FindGo(Transform, "WrongEffect");

            RightEffectGo.SetActive(false);
            WrongEffectGo.SetActive(false);

            QuestionNameTex = ExtenComponent.FindComponent<Text>(Transform.gameObject, "QuestionNameTex");

            QuestionTrans = Transform.Find("QuestionPanel/QuestionPanel/QuestionBg/QuestionTrans").transform;
            QuestionPanel = Transform.Find("QuestionPanel/QuestionPanel").transform;

            QuestionPanelTrans.gameObject.SetActive(false);

            // Raised after all references are resolved, so listeners reacting to it can expect the
            // panel's objects to exist.
            EventDispatcher.TriggerEvent("NotifyServerLoadingSceneFinish");
            Debug.LogError("-----------------NotifyServerLoadingSceneFinish");
        }

        public override void Destroy()
        {
            base.Destroy();
            // Removes the same seven listeners that AddNotify registers, using the same event
            // names and handlers.
            EventDispatcher.RemoveEventListener<InitGameUIInfoNotify>("InitGameUIInfo", InitGameUIInfo);
            EventDispatcher.RemoveEventListener("InitCircleItem", InitCircleItem);
            EventDispatcher.RemoveEventListener<ActorAnswerEffectNotify>("ShowSelfAnswerInfo", ShowSelfAnswerInfo);
            EventDispatcher.RemoveEventListener<ActorAnswerEffectNotify>("OnActorAnswer", OnActorAnswer);
            EventDispatcher.RemoveEventListener<ActorAnswerEffectNotify>("ShowActorEmotion", ShowActorEmotion);
            EventDispatcher.RemoveEventListener("HideActorEmotion", HideActorEmotion);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void AddNotify()
        {
            base.AddNotify();

            // Registers the handlers that drive the whole round; each event name here must match
            // the name used where the event is raised.
            EventDispatcher.AddEventListener<InitGameUIInfoNotify>("InitGameUIInfo", InitGameUIInfo);
            EventDispatcher.AddEventListener("InitCircleItem", InitCircleItem);

            EventDispatcher.AddEventListener<ActorAnswerEffectNotify>("ShowSelfAnswerInfo", ShowSelfAnswerInfo);
            EventDispatcher.AddEventListener<ActorAnswerEffectNotify>("OnActorAnswer", OnActorAnswer);
            EventDispatcher.AddEventListener<ActorAnswerEffectNotify>("ShowActorEmotion", ShowActorEmotion);
            EventDispatcher.AddEventListener("HideActorEmotion", HideActorEmotion);
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);

        }

        /// <summary>
        /// Handles key-up codes from TV input: 23 or 66 answer with the highlighted choice, 21
        /// moves the highlight down by one and 22 moves it up by one. Example: with index 2, code
        /// 22 moves to 3, a second 22 is ignored at the top, and 23 then calls CircleClick(4).
        /// </summary>
        private void TvInputKeyUp(int keyCode)
        {

            // Ignores keys unless the UI manager reports this panel as the current TV input
            // target.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.OceanLandBattlePanel)
            {
                return;
            }

            if (keyCode == 23 || keyCode == 66)
            {
                if (m_isStart)
                    CircleClick(m_iSelectUIidx + 1);
            }
            else if (keyCode == 21)
            {
                if (m_isStart)
                {
                    if (m_iSelectUIidx > 0)
                    {
                        m_iSelectUIidx--;
                        _SetUIButtonSelect(m_iSelectUIidx);
                    }
                }
            }
            else if (keyCode == 22)
            {
                if (m_isStart)
                {
                    if (m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                    {
                        m_iSelectUIidx++;
                        _SetUIButtonSelect(m_iSelectUIidx);
                    }
                }
            }
        }

        /// <summary>
        /// Activates only the highlight at idx and deactivates the other three; an idx outside 0 to
        /// 3 clears every highlight.
        /// </summary>
        void _SetUIButtonSelect(int idx)
        {
            for (int count = 0; count < m_tvButtonSelectList.Count; count++)
            {
                m_tvButtonSelectList[count].SetActive(count == idx);
            }
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);
        }

        public override void Hide()
        {
            base.Hide();
        }
        /// <summary>
        /// Fills the four player slots from OceanLandProxy and stores the boss's total health.
        /// </summary>
        private void InitGameUIInfo(InitGameUIInfoNotify body)
        {
            InitGameUIInfoNotify notify = body;

            // After four seconds, plays a UI sound through the settings event, shows the start
            // effect and highlights the first choice for key navigation.
            TimerHeap.AddTimer(4000, 0, () =>
            {
                AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(165017);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
                StartEffectGo.SetActive(true);
                _SetUIButtonSelect(0);
            });

            for (int i = 1; i < 5; i++)
            {
                bool IsSetName;
                // Players are fetched with one-based positions 1 to 4 and written into zero-based
                // list entries.
                QuestionPlayer player = OceanLandProxy.GetQuestionPlayer(i, out IsSetName);
                ActorItemWarp warp = ActorItemList[i - 1];
                // The icon arrives through a callback, so the sprite is assigned when the
                // generator calls back rather than on this line.
                PlayerIconManager.GenerateSprite(player.Player, (id) => { warp.HeadIcon.sprite = id; });
                // Players the proxy flags through IsSetName get their name drawn in yellow (R
                // 246/255, G 1, B 0).
                if (IsSetName)
                {
                    warp.NameTex.color = new Color(246 / 255.0f, 1, 0);
                }
                bool isMask;
                // The displayed name is the filtered version of the player's name; the isMask
                // result is not used here.
                string name = TSingleton<FilterHelper>.GetInstance().Filter(player.Player.Name, out isMask);
                warp.NameTex.text = name;
            }
            InitBossHpInfo(notify.BossSumHp);
        }

        /// <summary>
        /// Starts a question: unlocks key input, shows the question card and resets the four
        /// choices for the current question's creatures.
        /// </summary>
        private void InitCircleItem()
        {
            m_isStart = true;
            ShowQuestionInfo();
            ExcelParser.DeepseaQuestionsBean bean = OceanLandBehaviour.ConfigMgr.GetCurQuestionConf();

            for (int i = 0; i < CircleWarpList.Count; i++)
            {
                int index = i;
                CircleWarp warp = CircleWarpList[index];
                // ResetEffect disables each button and shows the placeholder image, so choices
                // cannot be clicked until the smoke timer below fires.
                warp.ResetEffect();
                // Reads the properties Creature1 to Creature4 of the question config by
                // reflection; a question config type without those int properties would make this
                // line throw.
                int id = (int)bean.GetType().GetProperty("Creature" + (i + 1)).GetValue(bean, null);
                // The sprite loads asynchronously, so the image may still show an older sprite
                // when the smoke reveal fires one second later.
                ResMgr.LoadAssetAsync<Sprite>(Utils.GetAssetName(CreatureParse.GetCard(id), AssetSuffixEnum.png), CreatureParse.GetCreatureSpriteAB(id),
                (sprite) =>
                {
                    warp.ItemIma.sprite = sprite;
                    warp.ItemIma.SetNativeSize();
                });
                // Stores the creature id as the object's name; CircleClick parses it back and
                // ShowSelfAnswerInfo compares it as text.
                warp.GoTrans.name = id.ToString();
                warp.ItemIma.transform.localPosition = Vector3.zero;
                // One second later each choice plays its smoke effect, reveals its sprite and
                // becomes clickable.
                TimerHeap.AddTimer(1000, 0, () => { warp.PlaySmokeEffect(); });
            }

            SetCirclePos();
        }

        private void InitBossHpInfo(int sumHp)
        {
            this.BossSumHp = sumHp;
        }


        /// <summary>
        /// Shows the question area, slides the panel in over one second, replaces the question card
        /// model with the current answer's model and starts its name voice.
        /// </summary>
        void ShowQuestionInfo()
        {
            if (!QuestionPanelTrans.gameObject.activeSelf)
            {
                QuestionPanelTrans.gameObject.SetActive(true);
            }

            QuestionPanel.DOLocalMoveY(20, 1);

            if (QuestionGo != null)
            {
                // The previous question's card is destroyed at once so only one card sits under
                // QuestionTrans.
                GameObject.DestroyImmediate(QuestionGo);
            }
            RightEffectGo.SetActive(false);
            WrongEffectGo.SetActive(false);

            int id = OceanLandProxy.GetCurAnswer();
            OceanCreatureBean bean = OceanLandBehaviour.ConfigMgr.GetCreatureBean(id);
            // The loaded model is scaled to 0.3 and all its children are turned off;
            // ShowQuestionState later turns them on only for a right answer.
            ResMgr.LoadAssetAsync<GameObject>(Utils.GetAssetName(CreatureParse.GetModel(bean.ID), AssetSuffixEnum.prefab), CreatureParse.GetPuzzleCardPrefabAB(bean.ID),
            (GameObject model) =>
            {
                QuestionGo = GameObject.Instantiate(model);

                Transform trans = QuestionGo.transform;
                trans.SetParent(QuestionTrans);
                trans.localPosition = Vector3.zero;
                trans.localScale = Vector3.one * 0.3f;
                trans.localRotation = Quaternion.identity;

                if (QuestionGo != null)
                {
                    for (int i = 0; i < trans.childCount; i++)
                    {
                        trans.GetChild(i).gameObject.SetActive(false);
                    }
                }

            });

            OceanCreatureDes_enBean enBean = OceanLandBehaviour.ConfigMgr.GetCurCreatureDesEnBean();
            OceanCreatureDes_zh_CNBean CNBean = OceanLandBehaviour.ConfigMgr.GetCurCreatureDesCNBean();

            QuestionNameTex.text = string.Format("{0}{1}{2}", enBean.Name, "\n", CNBean.Name);

            PlayCreatureSounds(id);
        }

        /// <summary>
        /// Plays two name voices in sequence: the first (GetNameVoice with false) directly on the
        /// shared speak source, the second (with true) through the speak-sound event once the first
        /// has finished.
        /// </summary>
        private void PlayCreatureSounds(int id)
        {
            string audioName = Utils.GetAssetName(CreatureParse.GetNameVoice(id, false), AssetSuffixEnum.ogg);
            ResourceManagerNew resMgrNew = TSingleton<ResourceManagerNew>.GetInstance();
            resMgrNew.LoadAssetAsync<AudioClip>(audioName, CreatureParse.GetNameVoiceAB(id, false),
            (clip) =>
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1;
                    m_audioSource.loop = false;
                    m_audioSource.Play();
                    // The delay is the clip length in milliseconds; a 2.5 second clip gives a 2500
                    // ms timer before the second voice is requested.
                    TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () =>
                    {
                        // Reassigns the captured audioName; the second voice is skipped when the
                        // built name is empty.
                        audioName = Utils.GetAssetName(CreatureParse.GetNameVoice(id, true), AssetSuffixEnum.ogg);
                        if (!string.IsNullOrEmpty(audioName))
                        {
                            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", audioName, CreatureParse.GetNameVoiceAB(id, true));
                        }
                    });
                }
            });

        }

        /// <summary>
        /// 显示正确错误状态
        /// </summary>
        /// <param name="isRight"></param>
        void ShowQuestionState(bool isRight)
        {
            // Picks the right-answer or the wrong-answer sound id, looks it up in the audio table
            // and plays it as a UI sound.
            int soundId = 165008;
            if (!isRight)
            {
                soundId = 165009;
            }
            AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(soundId);

            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);

            // Turns the question card's children on for a right answer and leaves them off for a
            // wrong one.
            if (QuestionGo != null)
            {
                Transform trans = QuestionGo.transform;
                for (int i = 0; i < trans.childCount; i++)
                {
                    trans.GetChild(i).gameObject.SetActive(isRight);
                }
            }

        }

        /// <summary>
        /// 点击圆球
        /// </summary>
        private void CircleClick(int index)
        {
            // index is one-based, from the button listeners (1 to 4) or from TvInputKeyUp; slot 1
            // maps to list entry 0.
            CircleWarp warp = CircleWarpList[index - 1];
            int creatureId;
            // If the name does not parse as an integer, creatureId stays 0 and 0 is sent as the
            // answer.
            int.TryParse(warp.GoTrans.name, out creatureId);
            OceanLandProxy.ReqAnswer(creatureId);

            clickEffect.transform.position = warp.GoTrans.position;
            // Turning the effect off then on restarts it even if a previous click left it active.
            clickEffect.SetActive(false);
            clickEffect.SetActive(true);
            AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(165015);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bean.AudioName + ".ogg", bean.AbName);
        }

        void SetCirclePos()
        {
        }

        /// <summary>
        /// Settings for RandomMove: maximum drift in local units, tween length in seconds and
        /// seconds between new targets.
        /// </summary>
        private float offset = 15f;
        private float moveTime = 1.2f;
        private float updateTime = 1f;
        /// <summary>
        /// Coroutine that moves a choice to a random point within plus or minus offset of its
        /// starting local position every updateTime seconds. timeTick starts at updateTime so the
        /// first move begins on the first frame; DOKill stops the previous 1.2 s tween, which would
        /// otherwise still run when the next one starts after 1 s. It ends when the choice's
        /// transform is gone.
        /// </summary>
        IEnumerator RandomMove(CircleWarp warp)
        {
            Vector3 sourcePos = warp.GoTrans.localPosition;
            float timeTick = updateTime;
            while (true)
            {
                timeTick += Time.deltaTime;
                if (timeTick >= updateTime)
                {
                    if (warp.GoTrans == null)
                        yield break;
                    float x = UnityEngine.Random.Range(-offset, offset);
                    float y = UnityEngine.Random.Range(-offset, offset);
                    Vector3 pos = new Vector3(sourcePos.x + x, sourcePos.y + y, 0);
                    warp.GoTrans.DOKill();
                    warp.GoTrans.DOLocalMove(pos, moveTime).SetEase(Ease.Linear);
                    timeTick = 0;
                }
                yield return null;

            }

        }

        /// <summary>
        /// Shows an answer result: locks key input, picks the choice to animate, hides all choices,
        /// flies the picked sprite onto the question card and then shows the right or wrong state.
        /// </summary>
        private void ShowSelfAnswerInfo(ActorAnswerEffectNotify body)
        {
            m_isStart = false;

            string selectName = body.Answer.ToString();
            bool isTrue = body.IsRight;
            bool isSelfAnswer = body.IsTrueData;

            CircleWarp selectWarp = null;
            // When the data is the player's own answer, the animated choice is the one whose name
            // matches the answered id.
            if (isSelfAnswer)
            {
                for (int i = 0; i < CircleWarpList.Count; i++)
                {
                    CircleWarp warp = CircleWarpList[i];
                    if (warp.GoTrans.name == selectName)
                    {
                        selectWarp = warp;
                        break;
                    }
                }
            }
            else
            {
                // Otherwise the first choice whose id differs from the current correct answer is
                // animated.
                string curName = OceanLandProxy.GetCurAnswer().ToString();
                for (int i = 0; i < CircleWarpList.Count; i++)
                {
                    CircleWarp warp = CircleWarpList[i];

                    if (warp.GoTrans.name != curName)
                    {
                        selectWarp = warp;
                        break;
                    }
                }
            }

            for (int i = 0; i < CircleWarpList.Count; i++)
            {
                CircleWarp warp = CircleWarpList[i];
                // HideGo waits 200 ms before shrinking each choice, so the flying copy below
                // starts before the choices vanish.
                warp.HideGo();
            }

            Core.TimerHeap.AddTimer(200, 0, () =>
             {
                 AudioFilesBean bean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(165016);
                 EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", bean.AudioName + ".ogg", bean.AbName);
             });

            // moveIcon is a copy of the picked sprite placed at its position; the original image
            // is disabled so only the copy is seen moving.
            moveIcon.sprite = selectWarp.ItemIma.sprite;
            moveIcon.gameObject.SetActive(true);
            moveIcon.transform.position = selectWarp.ItemIma.transform.position;
            moveIcon.SetNativeSize();

            // Targets the card model when it has loaded, otherwise its parent QuestionTrans.
            RectTransform questionRect = (QuestionGo != null ? QuestionGo.transform : QuestionTrans).GetComponent<RectTransform>();
            RectTransform selectRect = moveIcon.GetComponent<RectTransform>();

            moveIcon.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            selectWarp.ItemIma.enabled = false;

            // Scales the copy so its width matches the card's scaled width; for a card scale of
            // 0.3, card width 400 and icon width 200 the target scale is 0.3 × 400 / 200 = 0.6.
            moveIcon.transform.DOScale(questionRect.localScale * questionRect.rect.width / selectRect.rect.width, 1.5f);
            moveIcon.transform.DOMove(questionRect.position, 1.5f).OnComplete(() =>
            {
                // Runs when the 1.5 second move ends; the question panel slides out to Y 340 two
                // seconds later.
                ShowQuestionState(isTrue);
                RightEffectGo.SetActive(isTrue);
                WrongEffectGo.SetActive(!isTrue);
                moveIcon.gameObject.SetActive(false);
                Core.TimerHeap.AddTimer(2000, 0, () =>
                {
                    this.QuestionPanel.DOLocalMoveY(340, 1);
                });
            });
        }

        /// <summary>
        /// Applies one player's answer result; only an answer that is both right and flagged
        /// IsTrueData adds damage to that player's score and to the boss's total.
        /// </summary>
        private void OnActorAnswer(ActorAnswerEffectNotify body)
        {
            int index = body.Index;
            int score = body.Score;
            int hurt = body.Hurt;
            bool isTrue = body.IsRight;

            // body.Index is zero-based here, unlike the one-based index used by CircleClick.
            ActorItemWarp warp = ActorItemList[index];
            if (isTrue && body.IsTrueData)
            {
                warp.Score += hurt;
                BossHurtTotal += hurt;
                warp.ScoreTex.text = warp.Score.ToString();
                //boss血条显示
                BossBarFillValue = (BossSumHp - BossHurtTotal) / (float)BossSumHp;
                if (BossBarFillValue > 0)
                {
                    m_bar.DOFillAmount(BossBarFillValue, 0.5f).SetEase(Ease.Linear);
                    // Maps the fill to a marker position from -160 (empty) to 160 (full); a fill
                    // of 0.75 gives 240 - 160 = 80.
                    int yPosition = (int)(BossBarFillValue * 320f) - 160;
                    m_barEffect.DOLocalMoveY(yPosition, 0.5f).SetEase(Ease.Linear);
                    //boss血条显示end
                }
                else
                {
                    // Once the fill reaches zero or below, both the bar and its marker are hidden
                    // instead of being tweened.
                    m_barEffect.gameObject.SetActive(false);
                    m_bar.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 展示玩家表情
        /// </summary>
        /// <param name="body"></param>
        private void ShowActorEmotion(ActorAnswerEffectNotify body)
        {
            // Shows the badge for the zero-based player index: smiling for a right answer, crying
            // otherwise, with the damage value as the displayed score.
            ActorAnswerEffectNotify notify = body;
            int index = notify.Index;
            bool isSmile = notify.IsRight;
            int score = notify.Score;
            EmotionWarp warp = EmotionWarpList[index];
            if (warp != null)
            {
                warp.SetEmotion(isSmile, body.Hurt);
            }
        }
        /// <summary>
        /// 隐藏表情
        /// </summary>
        private void HideActorEmotion()
        {
            // Always walks four entries, matching the four badges built in Init.
            for (int i = 0; i < 4; i++)
            {
                EmotionWarp warp = EmotionWarpList[i];
                if (warp != null)
                {
                    warp.HideEmotion();
                }
            }
        }


        /// <summary>
        /// Holds one player slot's icon, name and score texts, plus the running score shown in
        /// ScoreTex.
        /// </summary>
        private class ActorItemWarp
        {
            public ActorItemWarp(GameObject go)
            {
                GoTrans = go.transform;
                HeadIcon = ExtenComponent.FindComponent<Image>(go, "HeadIconIma");
                NameTex = ExtenComponent.FindComponent<Text>(go, "NameTex");
                ScoreTex = ExtenComponent.FindComponent<Text>(go, "ScoreTex");
            }

            public Transform GoTrans { get; private set; }

            public Image HeadIcon { get; private set; }
            public Text NameTex { get; private set; }
            public Text ScoreTex { get; private set; }
            /// <summary>
            /// Running total for this slot, increased by OnActorAnswer and never reset inside this
            /// panel.
            /// </summary>
            public int Score { get; set; }

        }

        /// <summary>
        /// Wraps one answer choice: its button, the creature image, the placeholder image and its
        /// particle and tween effects.
        /// </summary>
        private class CircleWarp
        {
            public CircleWarp(GameObject go)
            {
                GoTrans = go.transform;
                Button = ExtenComponent.FindComponent<Button>(go, null);
                ItemIma = ExtenComponent.FindComponent<Image>(go, "ItemIma");
                UnkownIma = ExtenComponent.FindComponent<Image>(go, "UnkownIma");
                SmokeEffectGo = ExtenComponent.FindGo(go, "SmokeParticle");
                RigthEffectGo = ExtenComponent.FindGo(go, "RightParticle");
                // Collects three DOTween animations that PlayWrongEffect restarts together.
                WrongAnimationList.Add(ExtenComponent.FindGo(go, "WrongEffect").GetComponent<DOTweenAnimation>());
                WrongAnimationList.Add(ExtenComponent.FindGo(go, "bubbles_glow").GetComponent<DOTweenAnimation>());
                WrongAnimationList.Add(ExtenComponent.FindGo(go, "bubbles_glow02").GetComponent<DOTweenAnimation>());

                // The choice stays hidden until ResetEffect activates it for a question.
                GoTrans.gameObject.SetActive(false);
            }


            public Transform GoTrans { get; private set; }
            public Button Button { get; private set; }
            public Image ItemIma { get; private set; }
            public Image UnkownIma { get; private set; }
            private GameObject SmokeEffectGo { get; set; }
            private GameObject RigthEffectGo { get; set; }
            private List<DOTweenAnimation> WrongAnimationList = new List<DOTweenAnimation>();

            /// <summary>
            /// Puts the choice back into its unrevealed state: placeholder shown, creature image
            /// hidden, scale restored to one after HideGo shrank it, button disabled.
            /// </summary>
            public void ResetEffect()
            {
                SmokeEffectGo.SetActive(false);
                ItemIma.enabled = false;
                UnkownIma.enabled = true;
                GoTrans.localScale = Vector3.one;
                GoTrans.gameObject.SetActive(true);
                RigthEffectGo.SetActive(false);
                Button.interactable = false;
            }


            /// <summary>
            /// Reveals the choice; the smoke object is turned off first when already active so the
            /// particle effect starts over.
            /// </summary>
            public void PlaySmokeEffect()
            {
                GoTrans.gameObject.SetActive(true);
                if (SmokeEffectGo.activeSelf)
                {
                    SmokeEffectGo.SetActive(false);
                }
                SmokeEffectGo.SetActive(true);
                ItemIma.enabled = true;
                UnkownIma.enabled = false;
                Button.interactable = true;
            }

            public void PlayRightEffect()
            {
                RigthEffectGo.SetActive(true);
            }

            /// <summary>
            /// Restarts each wrong-answer tween from its beginning.
            /// </summary>
            public void PlayWrongEffect()
            {
                for (int i = 0; i < WrongAnimationList.Count; i++)
                {
                    WrongAnimationList[i].DORestart(false);
                }
            }

            /// <summary>
            /// After 200 ms, turns on the right effect and scales the choice to zero, hiding it
            /// without deactivating it.
            /// </summary>
            public void HideGo()
            {
                Core.TimerHeap.AddTimer(200, 0, () =>
                {
                    RigthEffectGo.SetActive(true);
                    GoTrans.localScale = Vector3.zero;
                });
            }
        }

        /// <summary>
        /// Wraps one player's emotion badge, with a crying object, a smiling object and a score
        /// text inside the smiling object.
        /// </summary>
        public class EmotionWarp
        {
            public EmotionWarp(GameObject go)
            {
                GoTrans = go.transform;
                KuGo = ExtenComponent.FindGo(go, "Ku");
                XiaoGo = ExtenComponent.FindGo(go, "Xiao");
                GoTrans.gameObject.SetActive(false);
                // ScoreTex is looked up under the smiling object, so the score is only visible
                // with the smile.
                ScoreTex = ExtenComponent.FindComponent<Text>(XiaoGo, "ScoreTex");

                // Reads the duration from the main module of each emotion's particle system.
                KuDuration = ExtenComponent.FindComponent<ParticleSystem>(KuGo, "Effect").main.duration;
                XiaoDuration = ExtenComponent.FindComponent<ParticleSystem>(XiaoGo, "Effect").main.duration;
            }

            public Transform GoTrans { get; private set; }
            public GameObject KuGo { get; private set; }
            public GameObject XiaoGo { get; private set; }

            public Text ScoreTex { get; private set; }

            private float KuDuration { get; set; }
            private float XiaoDuration { get; set; }

            /// <summary>
            /// Activates the badge and shows either the smile (state true) or the crying face, with
            /// the score formatted as "+score", for example "+30".
            /// </summary>
            public void SetEmotion(bool state, int score = 0)
            {
                GoTrans.gameObject.SetActive(true);
                KuGo.SetActive(!state);
                XiaoGo.SetActive(state);
                ScoreTex.text = string.Format("+{0}", score);
            }

            /// <summary>
            /// Hides both faces but leaves the badge's root active.
            /// </summary>
            public void HideEmotion()
            {
                KuGo.SetActive(false);
                XiaoGo.SetActive(false);
            }
        }
    }

}
