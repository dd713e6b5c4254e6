/*
 * Runs a two-round word whack-a-mole game: six of twelve holes are picked at random, and seals
 * rise in them showing either the target word or one of three distractors. Show reads the config
 * bean, plays the title tween and then ShowStartHoles, which starts a repeating spawn timer in
 * ShowNextRoundSeal. Seal items raise OnAnswerCorrect and OnAnswerWrong, which update the progress
 * slider and the wrong-answer streak. Reaching half of needAnswerNum swaps the target word through
 * RestartNewRound, and reaching the full count runs GameEndAnimation. Remote key codes move a
 * highlight over a 3x4 hole grid, gated by m_bCanSelect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Core;
using DG.Tweening;
using ExcelParser;
using proxy;
using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;

// 打地鼠
namespace UI {
    public class WhacAMolePanel : UIBase {
        private const string textTweenId = "textTween";
        /// <summary>
        /// Filled from the children of "holes" in Init, and each child is renamed to its index so
        /// InitHoles can parse the hole index back from the name.
        /// </summary>
        private Transform[] m_allHoles = new Transform[12]; //所有小动物可以出现的地方
        private List<int> wordIds = new List<int> ();
        /// <summary>
        /// InitHoles takes this many holes, and m_tvHoleIdxs and the hard-coded 6 in ShowStartHoles
        /// must match it.
        /// </summary>
        private int m_showCount = 6;
        /// <summary>
        /// The default is replaced in Show by bean.Times * 2, so it is always even and half of it
        /// marks the end of round one.
        /// </summary>
        private float needAnswerNum = 7f;
        /// <summary>
        /// Once this many wrong answers have come in a row since the last correct one, newly raised
        /// target-word seals get willShake set.
        /// </summary>
        private float wrongAnswerNum2Shake = 4f;
        private List<Transform> m_currentHoles;
        private List<WhacAMoleItem> m_currentSeals; //现在的海豹
        private List<GameObject> m_tvButtonSelectList = new List<GameObject> ();
        /// <summary>
        /// Row = hole / 4, column = hole % 4; each cell holds hole index + 1 for a visible hole,
        /// and 0 means no visible hole there.
        /// </summary>
        private int[, ] m_tvHoleVecs = new int[3, 4];
        /// <summary>
        /// Visible hole indices in ascending order, so position k here matches
        /// m_tvButtonSelectList[k] and m_iSelectUIidx indexes both.
        /// </summary>
        private int[] m_tvHoleIdxs = new int[6];
        private Transform m_content;
        private GameObject m_item;
        private bool canClick = true;
        private Transform m_backBtn;
        private Transform m_holeContent;
        private float clickTime;
        private Transform m_fishNameNodeTrans;
        private Vector3 ep;
        private Color m_color = new Color ();
        private int m_curRound = 1; //总共两轮
        private GameObject m_effect;
        private Slider slider;
        private float answerNum; //答对
        /// <summary>
        /// Counts wrong answers since the last correct answer; it is reset to 0 on a correct answer
        /// and at the start of round two.
        /// </summary>
        private float wrongAnswerNum; //答错
        /// <summary>
        /// Holds the repeating spawn timer, which is deleted before every restart so that only one
        /// runs.
        /// </summary>
        private uint m_gameTimerID;
        /// <summary>
        /// Each one-shot delay overwrites this id, so Destroy can delete only the most recent of
        /// them.
        /// </summary>
        private uint m_otherTimerID;
        private Image m_mask;
        private Outline outline;
        private int id;
        private Word_WhacAMoleBean bean;
        private bool m_IsClickOnMain;
        private int m_iSelectUIidx;
        /// <summary>
        /// Gates remote navigation and confirm, and decides whether spawning resumes after a wrong
        /// answer.
        /// </summary>
        private bool m_bCanSelect;
        private Button m_skipBtn;
        static Action duo;
        static Action dup;

        public WhacAMolePanel () {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_whacamolepanel";
            AssetName = "WhacAMolePanel.prefab";
            HideNeedDestory = true;
        }

        //初始化父类
        public override void Init (GameObject go) {
            base.Init (go);
            m_backBtn = Transform.Find ("banzi/backBtn");
            m_content = Transform.Find ("MidPanel");
            m_fishNameNodeTrans = m_content.Find ("title");
            m_item = m_content.Find ("seal").gameObject;
            m_holeContent = m_content.Find ("holes");
            slider = Transform.Find ("slider").GetComponent<Slider> ();
            m_effect = Transform.Find ("effect").gameObject;
            m_mask = Transform.Find ("mask").GetComponent<Image> ();

            this.outline = m_fishNameNodeTrans.Find ("fishNameNode/chName/name").GetComponent<Outline> ();
            // A hole's name becomes its index, e.g. the fifth child becomes "4", which later feeds
            // int.Parse and the grid build.
            for (var i = 0; i < m_holeContent.childCount; i++) {
                m_allHoles[i] = m_holeContent.GetChild (i);
                m_allHoles[i].gameObject.name = i.ToString ();
            }

            m_backBtn.GetComponent<Button> ().onClick.AddListener (OnClickBack);
            InitHoles ();
            // A 4:3 screen gives 1.33 and shrinks the play area to 0.75; 16:9 gives 1.78 and keeps
            // the scale at 1.
            var vm = (float) Screen.width / Screen.height;
            if (vm <= 1.5f) {
                m_content.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
            }
            m_skipBtn = Transform.Find ("SkipBtn").GetComponent<Button> ();
            m_skipBtn.onClick.AddListener (OnClickSkipBtn);
        }

        public override void Destroy () {
            DOTween.Kill (textTweenId);
            TimerHeap.DelTimer (m_gameTimerID);
            TimerHeap.DelTimer (m_otherTimerID);
            // Killing the tweens and both timers first stops their callbacks from touching seals
            // after cleanup.
            foreach (var seal in m_currentSeals) {
                seal.CleanData ();
            }

            base.Destroy ();
        }

        //添加事件监听
        public override void AddNotify () {
            EventDispatcher.AddEventListener<WhacAMoleItem> ("OnAnswerCorrect", OnAnswerCorrect);
            EventDispatcher.AddEventListener<WhacAMoleItem> ("OnAnswerWrong", OnAnswerWrong);

            EventDispatcher.AddEventListener<int> ("TvInputKeyUp", TvInputKeyUp);
            base.AddNotify ();
        }

        public override void RemoveNotify () {
            EventDispatcher.RemoveEventListener<WhacAMoleItem> ("OnAnswerCorrect", OnAnswerCorrect);
            EventDispatcher.RemoveEventListener<WhacAMoleItem> ("OnAnswerWrong", OnAnswerWrong);
            EventDispatcher.RemoveEventListener<int> ("TvInputKeyUp", TvInputKeyUp);
            base.RemoveNotify ();
        }

        private void TvInputKeyUp (int keyCode) {
            // Keys are ignored unless this panel is the one the UIManager marks as on top.
            if (UIManager.GetInstance ().TvNeedTopPanel != PanelType.WhacAMolePanel) return;

            if (keyCode == 23 || keyCode == 66)
            {
                //点击确定
                if (!this.m_bCanSelect) return;
                // Confirm clicks the seal whose hole equals the highlighted hole; if no seal sits
                // there, nothing happens.
                foreach (var item in this.m_currentSeals) {
                    var idx = m_tvHoleIdxs[this.m_iSelectUIidx];
                    if (item.GetHoleIdx () == idx) {
                        item.OnClick ();
                        break;
                    }
                }
            }
            if (keyCode == 4) //返回
            {
                OnClickBack ();
            }
            if (keyCode == 21)
            {
                if (!m_bCanSelect) return;
                // Left and right step through the ascending hole list, clamped at both ends, so
                // moving past a row's end continues on the adjacent row.
                if (this.m_iSelectUIidx > 0)
                    this.m_iSelectUIidx--;
                _SetUIButtonSelect (this.m_iSelectUIidx);
            }
            if (keyCode == 22)
            {
                if (!m_bCanSelect) return;
                if (this.m_iSelectUIidx < m_tvButtonSelectList.Count - 1)
                    this.m_iSelectUIidx++;
                _SetUIButtonSelect (this.m_iSelectUIidx);
            }
            if (keyCode == 19)
            {
                if (!m_bCanSelect) return;
                // Up converts the highlighted hole to grid row and column, then tries directly
                // above, then above-left, then above-right.
                var idx = m_tvHoleIdxs[this.m_iSelectUIidx];
                var line = idx / 4;
                var l = idx % 4;
                var findIdx = -1;
                if (line > 0) {
                    if (m_tvHoleVecs[line - 1, l] > 0) {
                        findIdx = FindHoleIdx (m_tvHoleVecs[line - 1, l]);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                    } else if (l - 1 >= 0 && m_tvHoleVecs[line - 1, l - 1] > 0) {
                        findIdx = FindHoleIdx (m_tvHoleVecs[line - 1, l - 1]);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                    } else if (l + 1 <= 3 && m_tvHoleVecs[line - 1, l + 1] > 0) {
                        findIdx = FindHoleIdx (m_tvHoleVecs[line - 1, l + 1]);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                    }
                    // With no hole in those three cells, the nearest hole in the row above is
                    // used; from row 2 an empty row 1 falls through to row 0. On row 0 the
                    // selection stays put.
                    if (findIdx == -1) {
                        findIdx = FindLineNeast (line - 1, l);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                        else if (line == 2) {
                            findIdx = FindLineNeast (line - 2, l);
                            if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                        }
                    }
                }

                _SetUIButtonSelect (this.m_iSelectUIidx);
            }
            if (keyCode == 20)
            {
                if (!m_bCanSelect) return;
                // Mirrors the up key, moving toward row 2, with row 0 falling through to row 2
                // when row 1 is empty.
                var idx = m_tvHoleIdxs[this.m_iSelectUIidx];
                var line = idx / 4;
                var l = idx % 4;
                var findIdx = -1;
                if (line < 2) {
                    if (m_tvHoleVecs[line + 1, l] > 0) {
                        findIdx = FindHoleIdx (m_tvHoleVecs[line + 1, l]);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                    } else if (l - 1 >= 0 && m_tvHoleVecs[line + 1, l - 1] > 0) {
                        findIdx = FindHoleIdx (m_tvHoleVecs[line + 1, l - 1]);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                    } else if (l + 1 <= 3 && m_tvHoleVecs[line + 1, l + 1] > 0) {
                        findIdx = FindHoleIdx (m_tvHoleVecs[line + 1, l + 1]);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                    }
                    if (findIdx == -1) {
                        findIdx = FindLineNeast (line + 1, l);
                        if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                        else if (line == 0) {
                            findIdx = FindLineNeast (line + 2, l);
                            if (findIdx >= 0) this.m_iSelectUIidx = findIdx;
                        }
                    }
                }
                _SetUIButtonSelect (this.m_iSelectUIidx);
            }
        }

        /// <summary>
        /// Converts a grid value (hole + 1) back into the position in m_tvHoleIdxs, or returns -1.
        /// </summary>
        private int FindHoleIdx (int vl) {
            for (var i = 0; i < m_tvHoleIdxs.Length; i++) {
                if (vl == m_tvHoleIdxs[i] + 1) return i;
            }
            return -1;
        }

        // 寻找同行左右两边的连接neast的
        private int FindLineNeast (int line, int l) {
            var vl = 0;
            var sin = 4;
            var xl = 0;
            var findIdx = -1;
            for (var i = 1; i < 4; i++) {
                xl = (l + i) % 4;
                vl = m_tvHoleVecs[line, xl];
                if (vl > 0) {
                    for (var j = 0; j < m_tvHoleIdxs.Length; j++) {
                        if (vl == m_tvHoleIdxs[j] + 1 && Mathf.Abs (l - xl) < sin) {
                            sin = Mathf.Abs (l - xl);
                            findIdx = j;
                        }
                    }
                }
            }
            return findIdx;
        }

        /// <summary>
        /// Only the highlight at idx is active; passing -1 hides every highlight.
        /// </summary>
        private void _SetUIButtonSelect (int idx) {
            for (var i = 0; i < m_tvButtonSelectList.Count; i++) {
                m_tvButtonSelectList[i].SetActive (i == idx);
            }
        }

        //界面打开时调用
        public override void Show (UIData data, Action showCallback) {
            base.Show (data, showCallback);
            // data.data is expected to carry the word id at index 0 and a bool at index 1.
            id = (int) data.data[0]; //wordId
            m_IsClickOnMain = (bool) data.data[1];
            m_skipBtn.gameObject.SetActive (false);
            bean = DataMgrBase<Word_WhacAMoleMgr>.instance.GetDataById (id);
            // 联系单词题目个数
            needAnswerNum = bean.Times * 2;
            // Index 0 is always the current target word, and indices 1 to 3 are the distractors
            // used by the spawn logic.
            wordIds.Add (bean.QuestionWord1);
            wordIds.Add (bean.Qusetion1);
            wordIds.Add (bean.Qusetion2);
            wordIds.Add (bean.Qusetion3);

            foreach (var seal in m_currentSeals) {
                seal.SetData (bean);
            }
            // The holes only appear after the title animation completes.
            PlayTextTween (() => {
                ShowStartHoles ();
            });
        }

        //界面关闭时调用
        public override void Hide () {
            DOTween.Kill (textTweenId);
            TimerHeap.DelTimer (m_gameTimerID);
            base.Hide ();
        }

        // 关闭按钮
        private void OnClickBack () {
            // canClick is false while the title tween plays, which blocks the back button and the
            // remote back key.
            if (!canClick) return;
            var audio = DataMgrBase<AudioFilesMgr>.instance.GetDataById (130001);
            EventDispatcher.TriggerEvent ("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
            // A second press within 2.5 s of the first leaves for TopicMainPanel; because
            // clickTime starts at 0, a press in the first 2.5 s of play time also counts as a
            // second press.
            if (Time.time - clickTime < 2.5f) {
                UIData data = new UIData ();
                data.needHidePanelList.Add (PanelType.WhacAMolePanel);
                EventDispatcher.TriggerEvent ("ShowUIPanel", PanelType.TopicMainPanel, data);
                return;
            }
            clickTime = Time.time;
            // The first press only plays a wobble: the button turns to -90, then to -45 from 0.8
            // s, then back to 0 from 1.6 s.
            m_backBtn.DOLocalRotate (new Vector3 (0, 0, -90), 1f).SetEase (Ease.OutBack);
            m_backBtn.DOLocalRotate (new Vector3 (0, 0, -45), .8f).SetDelay (.8f).SetEase (Ease.OutQuad);
            m_backBtn.DOLocalRotate (new Vector3 (0, 0, 0), .8f).SetDelay (1.6f).SetEase (Ease.OutQuad);
        }

        // 播放文字动画
        private void PlayTextTween (Action cb) {
            var id = wordIds[0];
            SetFishModelName (id);
            m_fishNameNodeTrans.gameObject.SetActive (true);
            // The title's world position is saved before it is centred, so the move tween can
            // return it there.
            ep = m_fishNameNodeTrans.position;
            outline.enabled = false;
            m_fishNameNodeTrans.transform.localPosition = Vector3.zero;

            Sequence seq = DOTween.Sequence ();

            // 字条变大
            Tweener t0 = m_fishNameNodeTrans.DOScale (Vector3.one * 3f, 1.3f).SetEase (Ease.OutBack);
            m_mask.gameObject.SetActive (true);
            // 屏幕渐变
            m_mask.color = new Color32 (1, 1, 1, 180);

            canClick = false;
            // The sequence grows the title over 1.3 s and holds it for 1 s, then shrinks it and
            // moves it back over 1 s. Every part carries textTweenId, so DOTween.Kill in Hide or
            // Destroy stops it, and cb then never runs.
            seq.Append (t0).AppendInterval (1f).AppendCallback (() => {
                //屏幕渐变消失
                m_mask.DOFade (0, 2f);

                // 字条缩放
                m_fishNameNodeTrans.DOScale (Vector3.one, 1f).SetEase (Ease.InQuint).SetId (textTweenId);
                // 字条移动
                m_fishNameNodeTrans.DOMove (ep, 1f).SetEase (Ease.InQuint).SetId (textTweenId).Play ()
                    .OnComplete (() => {
                        if (cb != null)
                            cb ();
                        canClick = true;
                        outline.enabled = true;
                        // The mask is hidden when the move finishes, after 1 s of its 2 s fade.
                        m_mask.gameObject.SetActive (false);
                    });
            }).SetId (textTweenId);
        }

        // 设置模型名字
        private void SetFishModelName (int wordID) {
            var dic = DataMgrBase<WordMgr>.instance.GetDataById (wordID);
            var str = dic.WordText;
            m_fishNameNodeTrans.Find ("fishNameNode/chName/name").GetComponent<Text> ().text = str;
            // Showing the target word also plays its spoken audio.
            EventDispatcher.TriggerEvent ("SettingEvent.PlaySpeakSound", Utils.GetAssetName (dic.WordVoice,
                AssetSuffixEnum.ogg), dic.Voice_Abname);
        }

        //初始化地洞
        private void InitHoles () {
            m_bCanSelect = false;
            m_tvButtonSelectList.Clear ();
            var tmpList = new List<Transform> ();
            m_currentHoles = new List<Transform> ();
            m_currentSeals = new List<WhacAMoleItem> ();

            System.Random r = new System.Random ();
            for (int i = 0; i < 6; i++) {
                var idx = r.Next (i, 6);
                Transform t = m_allHoles[idx];
                tmpList.Add (t);
            }
            // Sorting by random keys and taking m_showCount picks six distinct holes out of the
            // twelve.
            var a = m_allHoles.OrderBy (x => r.Next ()).Take (m_showCount);
            foreach (var t in a) {
                m_currentHoles.Add (t);
                var effect = UnityEngine.Object.Instantiate (m_effect);
                effect.transform.SetParent (t.Find ("node"));
                effect.transform.localPosition = Vector3.zero;
                var go = UnityEngine.Object.Instantiate (m_item);
                go.transform.SetParent (t.Find ("node"));
                go.SetActive (true);
                var item = new WhacAMoleItem ();
                // The seal learns its hole index from the renamed hole, which is the value confirm
                // compares against.
                item.Init (go.transform, int.Parse (t.gameObject.name));
                m_currentSeals.Add (item);
            }
            var vl = 0;
            var l = 0;
            var idxs = 0;
            // For example, visible holes {1,4,5,7,9,11} give m_tvHoleIdxs [1,4,5,7,9,11] and grid
            // cell [0,1] = 2, [1,0] = 5 and so on, with the highlights added in the same order.
            for (var i = 0; i < m_allHoles.Length; i++) {
                vl = i / 4;
                l = i % 4;
                m_tvHoleVecs[vl, l] = 0;
                foreach (var t in m_currentHoles) {
                    if (t.gameObject.name.CompareTo (i.ToString ()) == 0) {
                        m_tvButtonSelectList.Add (t.Find ("Select").gameObject);
                        m_tvHoleVecs[vl, l] = i + 1;
                        m_tvHoleIdxs[idxs++] = i;
                        break;
                    }
                }
            }
        }

        // 选择错误
        void OnAnswerWrong (WhacAMoleItem hit) {
            // Every other seal that isn't shaking sinks, and the ones that were up also play
            // effect 2.
            foreach (var s in m_currentSeals) {
                if (s != hit && s.CurrentStatus != WhacAMoleItem.SealStatus.Shake) {
                    if (s.CurrentStatus != WhacAMoleItem.SealStatus.Idle) {
                        s.PlayEffect (2); //播放下落效果
                    }
                    s.MoveDown ();
                }
            }
            wrongAnswerNum++;
            // Spawning pauses for 2 s; after that the hit seal sinks and spawning restarts only if
            // the game is still selectable, not between rounds.
            TimerHeap.DelTimer (m_gameTimerID);
            m_otherTimerID = TimerHeap.AddTimer (2000, 0, () => {
                hit.MoveDown (true);
                if (m_bCanSelect) {
                    ShowNextRoundSeal ();
                }
            });
        }

        void OnAnswerCorrect (WhacAMoleItem hit) {
            m_otherTimerID = TimerHeap.AddTimer (2000, 0, () => {
                hit.MoveDown ();
            });
            this.answerNum++;
            slider.DOValue (answerNum / needAnswerNum, .5f);
            // A correct answer clears the wrong streak and stops every shake.
            wrongAnswerNum = 0f;
            foreach (var s in m_currentSeals) {
                if (s.CurrentStatus == WhacAMoleItem.SealStatus.Shake) {
                    s.CancelShake ();
                }
            }
            // answerNum is an exact count and needAnswerNum is even, so these float equalities hit
            // exactly at the round and game thresholds.
            if (answerNum == needAnswerNum / 2 || answerNum == needAnswerNum) //一轮题目完成
            {
                _SetUIButtonSelect (-1);
                TimerHeap.DelTimer (m_gameTimerID);
                foreach (var s in m_currentSeals) {
                    s.SetClickAble (false);
                }
                // RestartNewRound returns true only in round two, which ends the game.
                if (RestartNewRound ()) {
                    GameEndAnimation ();
                }
            }
        }

        // 显示下一轮
        private void ShowNextRoundSeal () {
            TimerHeap.DelTimer (m_gameTimerID);
            // The timer first fires after 1 s and then every 1 s.
            m_gameTimerID = TimerHeap.AddTimer (1000, 1000, () => {
                // 当前显示
                var curCount = GetCurrentSealsCount ();

                // With four or more seals up (standing or shaking), this tick raises none.
                if (curCount > 3) {
                    // 没有空闲洞口
                    return;
                }
                //播放打地鼠的音效
                var audio = DataMgrBase<AudioFilesMgr>.instance.GetDataById (167002);
                EventDispatcher.TriggerEvent ("SettingEvent.PlayEffectSound", Utils.GetAssetName (audio.AudioName, AssetSuffixEnum.ogg), audio.AbName);
                var r = new System.Random ();
                m_currentSeals = Utils.RandomSortList (m_currentSeals);
                // Exactly three up allows one more; otherwise Next(1,3) raises one or two.
                var num = curCount == 3 ? 1 : r.Next (1, 3);
                // The loop starts at 1, so the seal that lands first after the shuffle is never
                // raised on this tick; shaking and non-idle seals are passed over too.
                for (var i = 1; i < m_currentSeals.Count; i++) {
                    var idx = r.Next (0, 4);
                    if (m_currentSeals[i].CurrentStatus == WhacAMoleItem.SealStatus.Shake) {
                        continue;
                    }
                    if (m_currentSeals[i].CurrentStatus == WhacAMoleItem.SealStatus.Idle) {
                        var wordId = wordIds[idx];
                        var count = GetCurrentCorrentCount ();
                        // If no correct seal is up and only one will rise, the target word is
                        // forced. If two or more correct seals are up and the random pick was the
                        // target, wordIds[2] or wordIds[3] is used instead.
                        if (count == 0 && num == 1) {
                            wordId = wordIds[0];
                        } else if (count > 1 && idx == 0) {
                            var ei = r.Next (2, 4);
                            wordId = wordIds[ei];
                        }
                        if (wrongAnswerNum >= wrongAnswerNum2Shake && wordId == wordIds[0]) {
                            m_currentSeals[i].willShake = true;
                        }

                        // If fewer idle seals exist than num, fewer rise on this tick.
                        m_currentSeals[i].CleanData ();
                        m_currentSeals[i].MoveUp ();
                        m_currentSeals[i].SetWord (wordId);
                        num--;
                        if (num == 0) {
                            break;
                        }
                    }
                }
            });
        }

        private void ShowStartHoles () {
            foreach (var t in m_currentHoles) {
                t.gameObject.SetActive (true);
            }
            var index = 0;
            // 定时动画
            m_otherTimerID = TimerHeap.AddTimer (300, 100, () => {
                // After the sixth hole, index is pushed to 7, so later ticks of this repeating
                // timer return early.
                if (index > 6) {
                    return;
                }
                m_currentHoles[index].GetChild(0).GetComponent<Image>().DOFade(1, 0.1f);
                index++;
                if (index == 6) {
                    index++;
                    // Spawning and remote selection begin only once all six holes have faded in.
                    ShowNextRoundSeal ();
                    m_bCanSelect = true;
                    m_iSelectUIidx = 0;
                    _SetUIButtonSelect (m_iSelectUIidx);
                }
                //播放打地鼠的音效
                var audio = DataMgrBase<AudioFilesMgr>.instance.GetDataById (167001);
                EventDispatcher.TriggerEvent ("SettingEvent.PlayEffectSound", Utils.GetAssetName (audio.AudioName, AssetSuffixEnum.ogg), audio.AbName);
            });
        }

        // 获取当前显示的海豹数量
        private int GetCurrentSealsCount () {
            var num = 0;
            foreach (var i in m_currentSeals) {
                // Standing and shaking seals both count as occupying their hole.
                if (i.CurrentStatus == WhacAMoleItem.SealStatus.Stand || i.CurrentStatus == WhacAMoleItem.SealStatus.Shake) {
                    num++;
                }
            }
            return num;
        }

        // 获取当前显示的正确的海豹数量
        private int GetCurrentCorrentCount () {
            var num = 0;
            foreach (var i in m_currentSeals) {
                // Counts seals that carry the target word and are not idle.
                if (i.isCorrent && i.CurrentStatus != WhacAMoleItem.SealStatus.Idle) {
                    num++;
                }
            }
            return num;
        }

        //游戏结束动画
        private void GameEndAnimation () {
            // 2 s after the last correct answer, every seal is forced idle and sinks.
            m_otherTimerID = TimerHeap.AddTimer (2000, 0, () => {
                foreach (var seal in m_currentSeals) {
                    seal.CurrentStatus = WhacAMoleItem.SealStatus.Idle;
                    seal.MoveDown ();
                }
                // 2 s later, every seal rises showing the target word, with effect 4, a shake and
                // the end face.
                m_otherTimerID = TimerHeap.AddTimer (2000, 0, () => {
                    //播放胜利音效
                    var audio = DataMgrBase<AudioFilesMgr>.instance.GetDataById (167007);
                    EventDispatcher.TriggerEvent ("SettingEvent.PlayEffectSound", Utils.GetAssetName (audio.AudioName, AssetSuffixEnum.ogg), audio.AbName);

                    var str = DataMgrBase<WordMgr>.instance.GetDataById (wordIds[0]);
                    var s = str;
                    foreach (var seal in m_currentSeals) {
                        seal.IsEnd = true;
                        seal.SetText (s.WordText); //正确的海豹出版单词
                        seal.PlayEffect (4); //正确的音效
                        seal.MoveUp ();
                        seal.Shake (); //晃动
                        seal.ShowSealEndFace (); //展示海豹的最终表情
                    }

                    // 1 s after that the proxy runs the reward effect, and task reports completion
                    // (true) to move to the next game.
                    m_otherTimerID = TimerHeap.AddTimer (1000, 0, () => {
                        PracticeMainProxy proxy = ProxyManager.GetInstance ().GetProxyByType<PracticeMainProxy> ();
                        System.Action task = () => {
                            EventDispatcher.TriggerEvent ("PracticeMainEventType.TopicNotficNextGame", PanelType.WhacAMolePanel, true);
                        };
                        proxy.AutoRewardEffectJumpNext (task, false, 1, 3);
                    });
                });
            });
        }

        //再来一组题目
        private bool RestartNewRound () {
            //游戏暂停设置
            m_bCanSelect = false;
            if (m_curRound == 1) {
                wrongAnswerNum = 0f;
                slider.DOValue (answerNum / needAnswerNum, .5f);
                m_curRound++;
                //改变下一组单词题目
                wordIds[0] = bean.QuestionWord2;
                // At 2 s the seals are reset and made clickable again, at 3 s the holes are
                // hidden, and at 4 s the new title plays, after which the holes return and
                // spawning restarts.
                m_otherTimerID = TimerHeap.AddTimer (2000, 0, () => {
                    foreach (var seal in m_currentSeals) {
                        seal.CurrentStatus = WhacAMoleItem.SealStatus.Idle;
                        seal.MoveDown ();
                        seal.ChangeData ();
                        seal.CleanEffect ();
                        seal.SetClickAble (true);
                    }
                    m_otherTimerID = TimerHeap.AddTimer (1000, 0, () => {
                        foreach (var t in m_currentHoles) {
                            t.gameObject.SetActive (false);
                        }
                    });

                    m_otherTimerID = TimerHeap.AddTimer (2000, 0, () => {
                        PlayTextTween (() => {
                            foreach (var t in m_currentHoles) {
                                t.gameObject.SetActive (true);
                            }
                            m_bCanSelect = true;
                            ShowNextRoundSeal ();
                            m_iSelectUIidx = 0;
                            _SetUIButtonSelect (m_iSelectUIidx);
                        });
                    });
                });
                return false;
            } else {
                return true;
            }
        }

        // 跳过当前游戏
        void OnClickSkipBtn () {
            // Reports the game as not completed (false), unlike the true sent after
            // GameEndAnimation.
            EventDispatcher.TriggerEvent ("PracticeMainEventType.TopicNotficNextGame", PanelType.WhacAMolePanel, false);
        }
    } //End Class
}
