/*
 * Runs the four-player deep-sea boss quiz screen by reacting to events raised elsewhere (game
 * start, each question, answer results, game end), reading state from DeepSeaBossProxy and
 * switching between the Normal, Start and Result child views. Init caches nodes and builds
 * per-slot lists indexed 0 to 3, so the prefab must keep four bubbles, four player rows and a
 * fixed child order under the expression node. Each question shows a creature name, plays that
 * creature's voice and reveals four creature cards after a delay. Picking a card, by pointer or
 * through the TV key handler, sends the chosen creature id to the proxy. Timing relies on
 * TimerHeap delays and DOTween completion callbacks, and final scores count up one digit step at a
 * time.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ExcelParser;
using UnityEngine.Events;
using proxy;
using ResourceLoader;
using UnityEngine.EventSystems;
using Common;

namespace UI
{
    public class DeepSeaBossPanel : UIBase
    {
        /// <summary>
        /// Root of the in-quiz view; GameEnd hides it and shows m_result, while ShowQuestion
        /// re-enables it for every question.
        /// </summary>
        Transform m_normal;
        Transform m_start;
        Transform m_result;

        private Text m_NameLabel;
        Transform m_players;
        private Image m_bar;
        private AudioSource m_audioSource;
        private Transform m_barEffect;
        private Transform m_qipao;
        private Transform m_expression;

        private DeepSeaBossProxy m_bossProxy;
        /// <summary>
        /// Creature id of the correct answer for the current question, copied from the proxy in
        /// ShowQuestion and compared against the four card ids to pick which voice to play.
        /// </summary>
        private int answer;
        private Transform teamScore;
        private Text score1;
        private Text score2;

        private Button m_backBtn;
        List<Text> scoreList = new List<Text>();
        List<Text> lastScoreList = new List<Text>();
        List<Image> qipaoList = new List<Image>();
        private List<GameObject> wenhao = new List<GameObject>();
        /// <summary>
        /// Running total per seat from the previous answer round, so GameAnswerOver can show only
        /// the gain since then; starts at zero for all four seats in Init.
        /// </summary>
        private List<int> lastScore;
        private GameObject effectRight;
        private GameObject qipaoEffect;
        /// <summary>
        /// Counts number animations that have settled at their target across PlayNumberAni and
        /// StartNumberAni; the UI sound is stopped when it reaches exactly 4.
        /// </summary>
        private int soundCount;

        List<GameObject> m_tvButtonSelectList = new List<GameObject>();
        /// <summary>
        /// Index of the bubble highlighted for TV navigation, kept within 0 to
        /// m_tvButtonSelectList.Count - 1 by TvInputKeyUp.
        /// </summary>
        private int m_iSelectUIidx = 0;
        GameObject questionAni;
        /// <summary>
        /// Set only by the 6.5 s timer in GameStart; until then left and right keys are ignored,
        /// but confirm still works when bubbles are visible.
        /// </summary>
        private bool m_isStart = false;
        public DeepSeaBossPanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_deepseabosspanel";
            AssetName = "DeepSeaBossPanel.prefab";
            // The panel is destroyed when hidden, so all cached references and lists are rebuilt
            // from the prefab in Init each time it opens.
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            m_normal = Transform.Find("Normal");
            m_start = Transform.Find("Start");
            m_result = Transform.Find("Result");
            m_players = m_normal.Find("players");
            m_NameLabel = m_players.Find("fishNamebg/fishName").GetComponent<Text>();
            m_bar = m_normal.Find("bossBloodBar/bar").GetComponent<Image>();
            m_barEffect = m_bar.transform.Find("boss_xuetiao_db");
            m_qipao = m_normal.Find("qipao");
            m_expression = m_normal.Find("expression");
            teamScore = m_result.Find("Score/teamScore");
            m_backBtn = m_result.Find("back_btn").GetComponent<Button>();
            m_backBtn.onClick.AddListener(OnClickQuit);
            score1 = teamScore.Find("score1").GetComponent<Text>();
            score2 = teamScore.Find("score2").GetComponent<Text>();
            effectRight = m_normal.Find("boss_stars").gameObject;
            qipaoEffect = m_normal.Find("qipaoEffect").gameObject;
            questionAni = m_players.Find("fishNamebg/boss_keti").gameObject;
            lastScore = new List<int>();
            soundCount = 0;
            // Builds parallel lists where index i is bubble i, its card image, its question-mark
            // overlay, its score-delta text and its TV highlight; every later handler relies on
            // these sharing the same index.
            for (int i = 0; i < 4; i++)
            {
                int j = i;
                var item = m_qipao.GetChild(i);
                item.GetComponent<Button>().onClick.AddListener(() => { OnClickQiPao(j); });
                qipaoList.Add(item.GetChild(0).GetComponent<Image>());
                wenhao.Add(item.GetChild(1).gameObject);
                lastScore.Add(0);
                // The expression node is treated as three blocks of four children: 0 to 3 for a
                // wrong or missing answer, 4 to 7 for a right one and 8 to 11 for the score-delta
                // texts.
                lastScoreList.Add(m_expression.GetChild(8 + i).GetComponent<Text>());
                m_tvButtonSelectList.Add(item.Find("Select").gameObject);
            }

            m_iSelectUIidx = 0;
            m_isStart = false;
            m_audioSource = TSingletonM<SoundManager>.GetInstance().m_defaultSpeakSource;
            m_bossProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<DeepSeaBossProxy>();
            // Raised only after every reference and listener above is in place, so a handler
            // reacting to it finds the panel ready.
            EventDispatcher.TriggerEvent("NotifyServerLoadingSceneFinish");
        }

        private void OnClickQuit()
        {
            EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.DeepSeaBossPanel);
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
        }

        private void OnClickQiPao(int index)
        {
            // Card images stay hidden until 6 s into each question, so clicks or confirm keys
            // before the reveal do nothing.
            if (!qipaoList[index].gameObject.activeSelf) return;
            var question = ExcelParser.DataMgrBase<DeepseaQuestionsMgr>.instance.GetDataById(m_bossProxy.question.Question);
            // Reads the property Creature1 to Creature4 by reflection, so the bubble index maps to
            // the question row's columns; index 2 reads Creature3.
            int id = (int)question.GetType().GetProperty("Creature" + (index + 1)).GetValue(question, null);

            m_bossProxy.ReqAnswer(id);
            Transform parent = m_qipao.GetChild(index);
            GameObject effect = null;
            effect = effectRight;
            // Hiding the whole bubble group stops a second pick for this question, and it also
            // makes TvInputKeyUp ignore confirm and arrow keys until the next ShowQuestion.
            m_qipao.gameObject.SetActive(false);
            effect.SetActive(true);
            effect.transform.position = parent.position;
            qipaoEffect.SetActive(true);
            // The effect child matching the chosen bubble is hidden for one second and then
            // restored by the timer below, along with the star effect placed on the chosen bubble.
            qipaoEffect.transform.GetChild(index).gameObject.SetActive(false);

            TimerHeap.AddTimer(1000, 0, () =>
            {
                effect.SetActive(false);
                qipaoEffect.SetActive(false);
                qipaoEffect.transform.GetChild(index).gameObject.SetActive(true);
            });

            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Common.Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(160019).AudioName, AssetSuffixEnum.ogg), DataMgrBase<AudioFilesMgr>.instance.GetDataById(160019).AbName);
        }

        private void PlayCreatureSounds(int id)
        {
            // First plays the variant returned for false on the default speak source, then after
            // that clip's length in milliseconds asks the sound system for the variant returned
            // for true; for a 1.5 s clip the second request fires at 1500 ms.
            string voiceName = Common.Utils.GetAssetName(CreatureParse.GetNameVoice(id, false), AssetSuffixEnum.ogg);
            ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            resMgr.LoadAssetAsync<AudioClip>(voiceName, CreatureParse.GetNameVoiceAB(id, false), (clip) =>
            {
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1f;
                    m_audioSource.loop = false;
                    m_audioSource.Play();


                    TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () =>
                    {
                        voiceName = Common.Utils.GetAssetName(CreatureParse.GetNameVoice(id, true), AssetSuffixEnum.ogg);
                        // The second voice is requested only if the built asset name is non-empty;
                        // if the first clip fails to load, neither voice plays.
                        if (!string.IsNullOrEmpty(voiceName))
                        {
                            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", voiceName, CreatureParse.GetNameVoiceAB(id, true));
                        }  
                    });
                }
            });
        }
        /// <summary>
        /// Every listener added here has a matching removal in RemoveNotify; adding one without the
        /// other would leave a handler bound to a destroyed panel.
        /// </summary>
        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener("BossGameStart", GameStart);
            EventDispatcher.AddEventListener("ShowBossQuestion", ShowQuestion);
            EventDispatcher.AddEventListener("BossGetAnswer", GetAnswer);
            EventDispatcher.AddEventListener("BossGameEnd", GameEnd);
            EventDispatcher.AddEventListener("GameAnswerOver", GameAnswerOver);

            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("BossGameStart", GameStart);
            EventDispatcher.RemoveEventListener("ShowBossQuestion", ShowQuestion);
            EventDispatcher.RemoveEventListener("BossGetAnswer", GetAnswer);
            EventDispatcher.RemoveEventListener("BossGameEnd", GameEnd);
            EventDispatcher.RemoveEventListener("GameAnswerOver", GameAnswerOver);
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
        void TvInputKeyUp(int keyCode)
        {
            // Keys are handled only while this panel is the one the UI manager marks as the TV top
            // panel.
            if(TSingletonM<UIManager>.GetInstance().TvNeedTopPanel !=  PanelType.DeepSeaBossPanel)
                return;

            // Codes 23 and 66 confirm the highlighted bubble, 21 and 22 move the highlight down or
            // up within 0 to 3 without wrapping, and 4 leaves the game, but only while the result
            // view is shown.
            if(keyCode == 23 || keyCode == 66)
            {
                if(m_qipao.gameObject.activeSelf)
                    OnClickQiPao (m_iSelectUIidx);
            }
            else if(keyCode == 21)
            {
                if(m_qipao.gameObject.activeSelf && m_isStart)
                {
                    if( m_iSelectUIidx > 0)
                    {
                        m_iSelectUIidx --;
                        _SetUIButtonSelect(m_iSelectUIidx);
                    }
                }
            }
            else if(keyCode == 22)
            {
                if(m_qipao.gameObject.activeSelf && m_isStart)
                {
                    if(m_iSelectUIidx < m_tvButtonSelectList.Count -1 )
                    {
                        m_iSelectUIidx ++;
                        _SetUIButtonSelect(m_iSelectUIidx);
                    }
                }
            }
            else if(keyCode == 4)
            {
                if (m_result.gameObject.activeSelf)
                {
                    OnClickQuit ();
                }
            }
        }
        /// <summary>
        /// Turns on exactly one highlight, the one at idx, and turns all others off.
        /// </summary>
        private void _SetUIButtonSelect(int idx)
        {
            for (int i = 0; i < m_tvButtonSelectList.Count; i++)
            {
                m_tvButtonSelectList[i].SetActive(idx == i);
            }
        }
        private void PlayEndViewAni()
        {
            var settle = m_bossProxy.settle;

            var content = m_result.Find("Score/Content");
            RoleData roleData = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();

            int teamOneScore = 0;
            int teamTwoScore = 0;
            // Each settle entry's Id is used as a seat index into the question's player list and
            // into the result rows, so Ids must lie within both.
            for (int i = 0; i < settle.Data.Count; i++)
            {
                var d = settle.Data[i];
                int rightNum = d.Score;
                int wrongNum = d.Wrong;
                var question = m_bossProxy.questionInfo;
                var player = question.Player[d.Id];
                var sur = player.Player;
                bool isUpper;
                string name = TSingleton<FilterHelper>.GetInstance().Filter(sur.Name, out isUpper);
                string roleName = name;
                var trans = content.GetChild(d.Id);
                // Integer division groups seats by pairs: Ids 0 and 1 add to team one, Ids 2 and 3
                // to team two.
                if(d.Id / 2 == 0)
                {
                    teamOneScore += d.Score;
                }
                else
                {
                    teamTwoScore += d.Score;
                }
                if (trans)
                {   
                    if(d.Win)
                        trans.Find("win").gameObject.SetActive(true);
                    // Rows start off-screen at x 1500 and slide to -540 + 360 * Id over (Id + 1) *
                    // 0.8 s, so Id 0 lands at -540 after 0.8 s and Id 3 at 540 after 3.2 s,
                    // arriving one after another.
                    trans.localPosition = new Vector3(1500, 0, 0);
                    trans.DOLocalMoveX(-540 + 360 * d.Id, (d.Id + 1) * 0.8f).SetEase(Ease.Linear).OnComplete(() =>
                    {   
                        // The right and wrong counters start counting only once the row has
                        // finished sliding in; the UI sound is triggered only when row 0 arrives.
                        PlayNumberAni(trans.Find("right_mask"), rightNum);
                        PlayNumberAni(trans.Find("wrong_mask"), wrongNum);
                        if(d.Id == 0){
                            EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Common.Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(160017).AudioName, AssetSuffixEnum.ogg), DataMgrBase<AudioFilesMgr>.instance.GetDataById(160017).AbName);
                        }
                    });
                    var nameText = trans.Find("name").GetComponent<Text>();
                    // The local player's row gets a highlighted name color and its first child
                    // shown, and only that player hears the win or lose voice.
                    if (sur.RoleId == roleData.roleId)
                    {
                        nameText.color = new Color(1, 236 / 255f, 30 / 255f);
                        trans.GetChild(0).gameObject.SetActive(true);
                        if(d.Win)
                        {
                            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(160015).AudioName,AssetSuffixEnum.ogg), DataMgrBase<AudioFilesMgr>.instance.GetDataById(160015).AbName);
                        }
                        else
                        {
                            EventDispatcher.TriggerEvent("SettingEvent.PlaySpeakSound", Common.Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(160016).AudioName, AssetSuffixEnum.ogg), DataMgrBase<AudioFilesMgr>.instance.GetDataById(160016).AbName);
                        }
                    }
                    nameText.text = roleName;
                    PlayerIconManager.GenerateSprite(sur, (sprite) => { trans.Find("player").GetComponent<Image>().sprite = sprite; });
                }
            }
            score1.text = teamOneScore.ToString();
            score2.text = teamTwoScore.ToString();

            // The back button and team totals appear after a fixed 3 s, independent of how long
            // the row slides take.
            TimerHeap.AddTimer(3000, 0, () =>
            {
                m_backBtn.gameObject.SetActive(true);
                teamScore.gameObject.SetActive(true);
            });
        }
        private void GameEnd()
        {
            m_normal.gameObject.SetActive(false);
            m_result.gameObject.SetActive(true);
            PlayEndViewAni();
        }

        private void ShowQuestion()
        {
            m_normal.gameObject.SetActive(true);
            answer = m_bossProxy.question.Answer;
            var question = ExcelParser.DataMgrBase<DeepseaQuestionsMgr>.instance.GetDataById(m_bossProxy.question.Question);
            var creature = ExcelParser.DataMgrBase<OceanCreatureDes_zh_CNMgr>.instance.GetDataById(answer);
            var creature_en = ExcelParser.DataMgrBase<OceanCreatureDes_enMgr>.instance.GetDataById(answer);
            // Shows the English name above the Chinese name, both looked up by the answer creature
            // id.
            m_NameLabel.text =  creature_en.Name + "\n" + creature.Name;
            var resMgr = TSingleton<ResourceManagerNew>.GetInstance();
            // All four cards load asynchronously and start hidden behind question marks; j is
            // copied so each load callback writes to its own bubble.
            for (int i = 0; i < 4; i++)
            {
                int id = (int)question.GetType().GetProperty("Creature" + (i + 1)).GetValue(question, null);
                int j = i;
                if (answer == id)
                {
                    PlayCreatureSounds(id);
                }
                resMgr.LoadAssetAsync<Sprite>(Common.Utils.GetAssetName(CreatureParse.GetCard(id), AssetSuffixEnum.png), CreatureParse.GetCreatureSpriteAB(id), (sprite) =>
                {
                    qipaoList[j].sprite = sprite;
                    qipaoList[j].SetNativeSize();
                });
                qipaoList[i].gameObject.SetActive(false);
                wenhao[i].gameObject.SetActive( true);
            }
            m_NameLabel.transform.parent.gameObject.SetActive(true);
            m_qipao.gameObject.SetActive(true);

            // The highlight keeps the index from the previous question rather than resetting to 0.
            _SetUIButtonSelect(m_iSelectUIidx);

            // Cards are revealed at 6 s and the name and bubbles are hidden at 11.3 s, so
            // answering is possible only inside that window.
            TimerHeap.AddTimer(6000, 0,()=>
            {   
                for (int i = 0; i < 4; i++)
                {
                    qipaoList[i].gameObject.SetActive(true);
                    wenhao[i].gameObject.SetActive(false);
                }
            });
            TimerHeap.AddTimer(11300, 0,()=>
            {   
                m_NameLabel.transform.parent.gameObject.SetActive(false);
                m_qipao.gameObject.SetActive(false);
            });
        }
        private void GameStart()
        {
            UnityEngine.Debug.LogError("GameStart =");
            RoleData roleData = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
            if(m_bossProxy.questionInfo == null)
            {
                  UnityEngine.Debug.LogError("null");
            }
            // Fills four player rows from the proxy's seat list; scoreList gains the score text of
            // each row in seat order, which GameAnswerOver indexes by seat.
            for (int i = 0; i < 4; i++)
            {
                var player = m_bossProxy.questionInfo.Player[i];
                 UnityEngine.Debug.LogError("i =" + i);
                if(player == null)
                {
                    UnityEngine.Debug.LogError("null");
                }
                var sur = player.Player;
                var playerItem = m_players.GetChild(i);
                PlayerIconManager.GenerateSprite(sur, (sprite) => { playerItem.GetChild(1).GetComponent<Image>().sprite = sprite; });
                // The local player's row shows child 1 and tints its name; every other row shows
                // child 0 instead.
                if (sur.RoleId == roleData.roleId)
                {
                    playerItem.GetChild(1).gameObject.SetActive(true);
                    playerItem.GetChild(2).GetComponent<Text>().color = new Color(246 / 255f, 1, 0);
                }
                else
                {
                    playerItem.GetChild(0).gameObject.SetActive(true);
                }
                 UnityEngine.Debug.LogError("i2 =" + i);
                bool isUpper;
                string name = TSingleton<FilterHelper>.GetInstance().Filter(sur.Name, out isUpper);
                playerItem.GetChild(2).GetComponent<Text>().text = name;
                scoreList.Add(playerItem.GetChild(3).GetComponent<Text>());
            }

            // The start banner is shown at 4.5 s and hidden at 6.5 s, when TV arrow navigation is
            // also enabled.
            TimerHeap.AddTimer(4500, 0, () =>
            {
                EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", Common.Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(160018).AudioName, AssetSuffixEnum.ogg), DataMgrBase<AudioFilesMgr>.instance.GetDataById(160018).AbName);
                m_start.gameObject.SetActive(true);
            });
            TimerHeap.AddTimer(6500, 0, () =>
            {
                m_start.gameObject.SetActive(false);
                m_isStart = true;
            });
        }
        /// <summary>
        /// A target of zero skips the animation and shows 0 at once, but still counts toward
        /// soundCount.
        /// </summary>
        private void PlayNumberAni(Transform trans, int targetNum)
        {
            var move = trans.Find("move");
            var up = move.Find("up");
            var down = move.Find("down");
            var upText = up.GetComponent<Text>();
            var downText = down.GetComponent<Text>();
            if (targetNum == 0)
            {
                soundCount++;
                upText.text = targetNum.ToString();
                downText.text = targetNum.ToString();
            }
            else
            {
                StartNumberAni(move, upText, downText, 0, targetNum);
            }
        }
        /// <summary>
        /// Each step shows num on the upper text and num + 1 below, snaps the strip back to zero
        /// and slides it up 50 over 0.2 s, then recurses with num + 1; a target of 3 takes three
        /// steps, about 0.6 s, and ends showing 3.
        /// </summary>
        private void StartNumberAni(Transform moveTrans, Text upText, Text downText, int num, int targetNum)
        {
            float duration = 0.2f;
            upText.text = num.ToString();
            downText.text = (num + 1).ToString();
            moveTrans.transform.localPosition = Vector3.zero;
            // Reaching the target ends the recursion without moving, leaving the strip at rest
            // with the final number in the upper text.
            if (num == targetNum)
            {
                soundCount++;
                if(soundCount == 4)
                {
                   EventDispatcher.TriggerEvent("SettingEvent.StopUISound");
                }
                return;
            }
            moveTrans.transform.DOLocalMoveY(50, duration).SetEase(Ease.Linear).OnComplete(() =>
            {   
                StartNumberAni(moveTrans, upText, downText, num + 1, targetNum);
            });
        }
        private void GameAnswerOver()
        {
            m_expression.gameObject.SetActive(true);
            // Every expression child is hidden first so only this round's faces and deltas appear.
            for (int i = 0; i < m_expression.childCount; i++)
            {
                m_expression.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < 4; i++)
            {
                var show = m_bossProxy.answerList[i];
                // A null entry counts the same as a wrong answer and shows the face from the first
                // block of four.
                if (show != null && show.Right)
                {
                    m_expression.GetChild(4 + i).gameObject.SetActive(true);
                    lastScoreList[i].gameObject.SetActive(true);
                    scoreList[i].text = show.Score.ToString();
                    // The delta is the new total minus the stored one; a seat going from 20 to 30
                    // shows "+10", and the new total then becomes the stored value.
                    lastScoreList[i].text = "+" + (show.Score - lastScore[i]);
                    lastScore[i] = show.Score;
                }
                else
                {
                    m_expression.GetChild(i).gameObject.SetActive(true);
                }
            }
            // The bar fills to the remaining health fraction; with hurt 250 and MaxHp 1000 the
            // value is 0.75.
            float value = 1 - (float)m_bossProxy.hurt / m_bossProxy.questionInfo.MaxHp;
            m_bar.DOFillAmount(value, 1f).SetEase(Ease.Linear);
            // Maps the fraction onto a -160 to 160 track for the bar effect; 0.75 gives (int)240 -
            // 160 = 80.
            int posY = (int)(value * 320) - 160;
            m_barEffect.DOLocalMoveY(posY, 1).SetEase(Ease.Linear);
            TimerHeap.AddTimer(3000, 0,()=>
            {
                m_expression.gameObject.SetActive(false);
            });
        }
        private void GetAnswer()
        {
            
        }
    }
}
