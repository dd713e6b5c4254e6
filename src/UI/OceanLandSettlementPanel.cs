/*
 * Shows the end-of-match results for four players. On Show it reads the settle data from
 * OceanLandProxy and slides each player's row in from the right. When a row lands, its point and
 * wrong-answer counters count up one step at a time, and the blue and red team totals are summed.
 * Rows are built once in Init from the children of "Content" and picked by each entry's Id, which
 * also selects the row's target X in m_originalX. The back button, or the TV keys wired in
 * AddNotify, destroys the panel and asks GameProxy to leave the game scene.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using proxy;
using DG.Tweening;

namespace UI {
    public class OceanLandSettlementPanel : UIBase {
        private OceanLandProxy OceanLandProxy;
        private Button BackBtn;
        private Text BuleTeamScoreTex, ReadTeamScoreTex;

        private QUESTION.Settle SettleData;
        private List<SettlementItemWarp> SettlementList = new List<SettlementItemWarp>();
        /// <summary>
        /// Target X for each row, indexed by the entry Id 0 to 3; every row starts at X 1500 and
        /// slides to this value.
        /// </summary>
        private float[] m_originalX = new float[] { -560, -180, 180, 560 };

        #region UI基类重写方法
        public OceanLandSettlementPanel() {
            LayerType = UILayerType.Top;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_oceanlandsettlementpanel";
            AssetName = "OceanLandSettlementPanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go) {
            base.Init(go);
            OceanLandProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanLandProxy>();
            BackBtn = ExtenComponent.FindComponent<Button>(Transform.gameObject, "BackBtn");

            // Each child of Content becomes one row wrapper in child order, so a child's index
            // must match the Id it is meant to show.
            Transform content = ExtenComponent.FindGo(Transform, "Content").transform;
            for (int i = 0; i < content.childCount; i++) {
                SettlementList.Add(new SettlementItemWarp(content.GetChild(i).gameObject));
            }

            BuleTeamScoreTex = ExtenComponent.FindComponent<Text>(ExtenComponent.FindGo(Transform, "BuleScore"), "ScoreTex");
            ReadTeamScoreTex = ExtenComponent.FindComponent<Text>(ExtenComponent.FindGo(Transform, "ReadScore"), "ScoreTex");
            BackBtn.onClick.AddListener(BackBtnClick);
        }

        public override void Destroy() {
            base.Destroy();
        }

        public override void AddNotify() {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify() {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        private void TvInputKeyUp(int keyCode) {
            // Keys act only while the UI manager reports this panel as the TV top panel; 23, 66
            // and 4 all lead to the same back action.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel == PanelType.OceanLandSettlementPanel) {
                if (keyCode == 23 || keyCode == 66) {
                    BackBtnClick();
                }
                else if (keyCode == 4) {
                    BackBtnClick();
                }
            }
        }

        public override void Show(UIData data, Action showCallback) {
            base.Show(data, showCallback);
            SettleData = OceanLandProxy.GetSettlementData();
            ShowSettlementItems();
            ShowTeamScore();
        }

        public override void Hide() {
            base.Hide();
        }
        #endregion

        #region 按钮点击事件
        private void BackBtnClick() {
            // Both the button click and the TV keys end here, so every exit both destroys the
            // panel and sends the exit request.
            EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.OceanLandSettlementPanel);
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
        }
        #endregion

        #region 显示
        private void ShowSettlementItems() {
            // Exactly four entries are read, so Data must hold at least four; the row is chosen by
            // the entry's Id, not by i.
            for (int i = 0; i < 4; i++) {
                QUESTION.SettleData SettleData = this.SettleData.Data[i];
                SettlementItemWarp itemWarp = SettlementList[SettleData.Id];
                // The player lookup uses Id + 1, so Id 2 asks for player 3; IsMine marks the local
                // player, whose name turns yellow and who hears a win or lose sound.
                QUESTION.QuestionPlayer TheStudent = OceanLandProxy.GetQuestionPlayer(SettleData.Id + 1, out bool IsMine);
                PlayerIconManager.GenerateSprite(TheStudent.Player, (sprite) => {
                    itemWarp.HeadIcon.sprite = sprite;
                });

                if (IsMine) {
                    itemWarp.NameTex.color = new Color(246 / 255f, 1, 0);
                    if (SettleData.Win) {
                        AudioFilesBean AudioFilesBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(165010);
                        EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", $"{AudioFilesBean.AudioName}.ogg", AudioFilesBean.AbName);
                    }
                    else {
                        AudioFilesBean AudioFilesBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(165011);
                        EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", $"{AudioFilesBean.AudioName}.ogg", AudioFilesBean.AbName);
                    }
                }

                string PlayerName = TSingleton<FilterHelper>.GetInstance().Filter(TheStudent.Player.Name, out _);
                itemWarp.NameTex.text = PlayerName;
                itemWarp.WinGo.SetActive(SettleData.Win);
             
                // Each row restarts at X 1500 and moves for (Id + 1) × 0.3 s, so Id 0 arrives
                // after 0.3 s and Id 3 after 1.2 s, giving a staggered entry.
                itemWarp.Trans.localPosition = new Vector3(1500, 0, 0);
                itemWarp.Trans.DOLocalMoveX(m_originalX[SettleData.Id], (SettleData.Id + 1) * 0.3f).SetEase(Ease.Linear).OnComplete(() => {
                    // Counters start only once the row has landed; for the local player an effect
                    // sound plays at the same moment.
                    PlayNumberAni(itemWarp.PointTex, SettleData.Score);
                    PlayNumberAni(itemWarp.MissTex, SettleData.Wrong);
                    if (IsMine) {
                        AudioFilesBean AudioFilesBean = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(165012);
                        EventDispatcher.TriggerEvent("SettingEvent.PlayEffectSound", $"{AudioFilesBean.AudioName}.ogg", AudioFilesBean.AbName);
                    }
                });
            }
        }

        private void ShowTeamScore() {
            int BlueTeamScore = 0;
            int RedTeamScore = 0;
            for (int i = 0; i < SettleData.Data.Count; i++) {
                QUESTION.SettleData SettleData = this.SettleData.Data[i];
                // Ids 0 and 1 count for blue and any other Id for red; scores 5, 3, 4 and 2 for
                // Ids 0 to 3 give blue 8 and red 6. Unlike ShowSettlementItems, this loop covers
                // every entry in Data.
                if (SettleData.Id == 0 || SettleData.Id == 1) {
                    BlueTeamScore += SettleData.Score;
                }
                else {
                    RedTeamScore += SettleData.Score;
                }
            }

            BuleTeamScoreTex.text = BlueTeamScore.ToString();
            ReadTeamScoreTex.text = RedTeamScore.ToString();
        }

        //播放特效上数字
        private void PlayNumberAni(Transform trans, int targetNum) {
            // Expects a child "move" holding "up" and "down" Text objects, stacked so that
            // shifting "move" upward brings the lower number into view.
            Transform MoveTrans = trans.Find("move");
            Transform upTrans = MoveTrans.Find("up");
            Transform downTrans = MoveTrans.Find("down");
            Text upText = upTrans.GetComponent<Text>();
            Text downText = downTrans.GetComponent<Text>();

            // A zero target writes 0 to both texts and starts no tween.
            if (targetNum == 0) {
                upText.text = targetNum.ToString();
                downText.text = targetNum.ToString();
                return;
            }
            StartNumberAni(MoveTrans, upText, downText, 0, targetNum);
        }

        /// <summary>
        /// Shows num over num + 1, snaps "move" back to zero, then tweens it up 50 units in 0.3 s
        /// and calls itself with num + 1 until num equals targetNum; a target of 3 takes three
        /// steps, about 0.9 s.
        /// </summary>
        private void StartNumberAni(Transform moveTrans, Text upText, Text downText, int num, int targetNum) {
            float aniTime = 0.3f;
            upText.text = num.ToString();
            downText.text = (num + 1).ToString();

            moveTrans.transform.localPosition = Vector3.zero;
            if (num == targetNum) {
                return;
            }
            moveTrans.transform.DOLocalMoveY(50, aniTime).SetEase(Ease.Linear).OnComplete(() => {
                StartNumberAni(moveTrans, upText, downText, num + 1, targetNum);
            });
        }
        #endregion

        /// <summary>
        /// Holds the references for one result row; the Win marker is hidden here and switched on
        /// per entry in ShowSettlementItems.
        /// </summary>
        private class SettlementItemWarp {
            public SettlementItemWarp(GameObject go) {
                HeadIcon = ExtenComponent.FindComponent<Image>(go, "HeadIma");
                NameTex = ExtenComponent.FindComponent<Text>(go, "NameTex");
                PointTex = go.transform.Find("right_mask");
                MissTex = go.transform.Find("wrong_mask");
                WinGo = ExtenComponent.FindGo(go, "Win");
                WinGo.SetActive(false);
                Trans = go.transform;
            }

            public Image HeadIcon { get; private set; }
            public Text NameTex { get; private set; }
            public Transform PointTex { get; private set; }
            public Transform MissTex { get; private set; }
            public GameObject WinGo { get; private set; }
            public Transform Trans { get; private set; }
        }
    }
}
