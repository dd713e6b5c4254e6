/*
 * Runs the race result screen inside a view object supplied by a parent race panel. Show fills
 * four ranking rows from the race proxy's settle data and opens the award view. From there, either
 * a timer of 6000 or the back button moves to the score view, where each player's card slides in
 * and its right and wrong counters roll up. A second press in the score view destroys the race
 * panel and requests leaving the game scene. The timer, the click handler and TvQuitRace share two
 * values: the current state in m_viewIndex and the pending timer id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;
using proxy;
using RACE;

namespace UI
{
    using RacePlayer = RACE.RacePlayer;
    //			竞赛结算
    public class RaceResultPanel
    {
        private bool m_isWin;
        /// <summary>
        /// Current result state; OnClickDetails reads it to decide whether a press advances to the
        /// score view or leaves the race.
        /// </summary>
        private QuestionMatchResultState m_viewIndex;
        /// <summary>
        /// Target local x of each score card, indexed by the entry's position in the settle data:
        /// the first entry lands at -580 and the fourth at 541.
        /// </summary>
        private float[] m_originalX = new float[] { -580, -208, 171, 541 };
        /// <summary>
        /// The order of these names must match the integer values of QuestionMatchResultState,
        /// because RefrehView casts the state straight to an index into m_viewObjList; for example,
        /// MatchAward must be 2 to reach "Award".
        /// </summary>
        private string[] m_viewNameArray = new string[] { "Win", "Failed", "Award", "Score" };

        private GameObject m_mainView;
        private Transform m_detailsTrans;
        private RaceProxy m_proxy;
        private RacePanel m_questionMatchPanel;
        private List<Transform> m_viewObjList = new List<Transform>();
        private List<Transform> m_AwardRankList = new List<Transform>();
        /// <summary>
        /// Id of the pending award-to-score timer; 0 means none is pending, and both the timer
        /// callback and the click handler test for it before deleting.
        /// </summary>
        private uint m_awardTimerID;

        public RaceResultPanel(GameObject mainView, RacePanel parentPanel)
        {
            m_mainView = mainView;
            m_questionMatchPanel = parentPanel;

            for (int i = 0; i < m_viewNameArray.Length; i++)
            {
                m_viewObjList.Add(m_mainView.transform.Find(m_viewNameArray[i]));
            }

            m_detailsTrans = m_mainView.transform.Find("back_btn");
            Button Btn = m_detailsTrans.GetComponent<Button>();
            if (Btn)
            {
                Btn.onClick.AddListener(OnClickDetails);
            }

            // The rank rows live under the "Award" view; Show writes to them by settle-data
            // position, so the data must hold at most four entries.
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No1"));
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No2"));
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No3"));
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No4"));

            m_proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RaceProxy>();
        }

        public void Show()
        {
            Debug.Log("Show");
            for (int i = 0; i < m_viewObjList.Count; i++)
            {
                m_viewObjList[i].gameObject.SetActive(false);
            }
        
            m_mainView.SetActive(true);

            RaceSettle raceSetttle = m_proxy.raceSettle;
            // Position i picks the row, while Pid picks the player record in RaceMgr's race info,
            // so rows follow the settle data's order.
            for(int i =0;i< raceSetttle.Data.Count;i++)
            {
                RaceSettleData tempData = raceSetttle.Data[i];
                RaceInfo raceInfo = RaceMgr.GetInstance().raceInfo;
                RacePlayer racePlayer = raceInfo.Player[tempData.Pid];
                COMMON.Surface tempSurface = racePlayer.Player;

                RoleDataProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
                // Only the local role's row gets its name tinted yellow.
                if(proxy.GetCurRoleDataID() == tempSurface.RoleId)
                {
                    m_AwardRankList[i].GetChild(0).GetComponent<Text>().color = new Color(246/255f,1,0);
                }
           
                bool isFiltered;
                string newName = Core.TSingleton<FilterHelper>.GetInstance().Filter(tempSurface.Name, out isFiltered);
                m_AwardRankList[i].GetChild(0).GetComponent<Text>().text = newName;

                Debug.Log("tempData.Timer =" + tempData.Timer);
                // Timer is treated as milliseconds: 125000 gives 125000 / 60000 = 2 minutes and
                // 125000 % 60000 / 1000 = 5 seconds, shown as "02:05".
                m_AwardRankList[i].GetChild(3).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", tempData.Timer / 60000, tempData.Timer % 60000 / 1000);

                // Only the first reward item's count is shown; with no items, the text keeps
                // whatever it already held.
                if(tempData.Item.Count >0)
                {
                    m_AwardRankList[i].GetChild(4).GetComponent<Text>().text ="+"+ tempData.Item[0].Num;
                }

                // The icon arrives through a callback, possibly after the loop has moved on;
                // copying i keeps each callback bound to its own row, since the for variable is
                // shared by all iterations.
                int tempIndex = i;
                PlayerIconManager.GenerateSprite(tempSurface, (Sprite sprite) =>
                {
                    m_AwardRankList[tempIndex].GetChild(5).GetChild(0).GetComponent<Image>().sprite = sprite;
                });

            }

            RefrehView(QuestionMatchResultState.MatchAward);
        }

        public void Hide()
        {
            m_mainView.SetActive(false);
        }

        /// <summary>
        /// Hides every view, then shows only the one whose index equals the state; the back
        /// button's visibility decides whether the player can advance by clicking.
        /// </summary>
        private void RefrehView(QuestionMatchResultState state)
        {
            Debug.Log("state =" + state);
            m_viewIndex = state;
            for (int i = 0; i < m_viewObjList.Count; i++)
            {
                m_viewObjList[i].gameObject.SetActive(false);
            }

            // Pass and failed hide the back button, and OnClickDetails does nothing in these
            // states except play the click sound.
            if (state == QuestionMatchResultState.MatchPass)
            {
                m_detailsTrans.gameObject.SetActive(false);
                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
            }
            else if (state == QuestionMatchResultState.MatchFailed)
            {
                // Plays a spoken clip, looked up by the same id in both the localization table and
                // the voice bundle table.
                Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Core.TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(220601), CommonVoiceParse.GetVoiceAbNameByID(220601));
                m_detailsTrans.gameObject.SetActive(false);
                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
            }
            else if (state == QuestionMatchResultState.MatchAward)
            {
                // Here the back button appears only when a parent panel was supplied.
                if (m_questionMatchPanel != null)
                {
                    m_detailsTrans.gameObject.SetActive(true);
                }

                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
                // If nobody presses the button, OnTimerShowMatchScore moves to the score view when
                // this fires.
                m_awardTimerID = TimerHeap.AddTimer(6000, 0, OnTimerShowMatchScore);
            }
            else if (state == QuestionMatchResultState.MatchScore)
            {
                m_detailsTrans.gameObject.SetActive(true);
                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
            }
        }

        private void OnTimerShowMatchScore()
        {
            // Clearing the id first keeps a later OnClickDetails from deleting a timer that has
            // already fired.
            if (m_awardTimerID != 0)
            {
                TimerHeap.DelTimer(m_awardTimerID);
                m_awardTimerID = 0;
            }

            PlayViewAni();
            RefrehView(QuestionMatchResultState.MatchScore);
        }

        /// <summary>
        /// Lets outside code take the same step a back-button press would: award to score, or
        /// leaving from score.
        /// </summary>
        public void TvQuitRace()
        {
            OnClickDetails();
        }

        private void OnClickDetails()
        {
            AudioFilesBean tempAudio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", tempAudio.AudioName + ".ogg", tempAudio.AbName);

            // Cancelling the pending timer before switching stops it from running PlayViewAni and
            // RefrehView a second time after the click has already advanced.
            if (m_awardTimerID != 0)
            {
                TimerHeap.DelTimer(m_awardTimerID);
                m_awardTimerID = 0;
            }

            if (m_viewIndex == QuestionMatchResultState.MatchAward)
            {
                PlayViewAni();
                RefrehView(QuestionMatchResultState.MatchScore);
            }
            else if (m_viewIndex == QuestionMatchResultState.MatchScore)
            {
                // Tears down the parent race panel by event, then asks the game proxy to leave the
                // scene.
                Core.EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.RacePanel);
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
            }
        }

        /// <summary>
        /// For each settle entry, finds the score card "number_" + (Pid + 1) and slides it in from
        /// x = 1500; once the card arrives, its right and wrong counters roll. Pids with no
        /// matching card are skipped.
        /// </summary>
        private void PlayViewAni()
        {
            RaceSettle raceSetttle = m_proxy.raceSettle;
            Transform scoreTrans = m_viewObjList[3];
            for (int i = 0; i < raceSetttle.Data.Count; i++)
            {
                RaceSettleData tempData = raceSetttle.Data[i];
                int tempTargetIndex = tempData.Pid;
                int tempRightNum = tempData.RightNum;
                int tempWrongNum = tempData.WrongNum;
                RaceInfo raceInfo = RaceMgr.GetInstance().raceInfo;
                RacePlayer racePlayer = raceInfo.Player[tempData.Pid];
                COMMON.Surface tempSurface = racePlayer.Player;
                bool isFiltered;
                string newName = Core.TSingleton<FilterHelper>.GetInstance().Filter(tempSurface.Name, out isFiltered);
                string tempName = newName;
                Transform tempNumberTrans = scoreTrans.Find("Content/number_" + (tempTargetIndex + 1));
                if (tempNumberTrans)
                {
                    tempNumberTrans.localPosition = new Vector3(1500, -10, 0);
                    // Later entries travel longer: entry 0 takes 0.3 s to reach -580 and entry 3
                    // takes 1.2 s to reach 541, so cards arrive one after another.
                    tempNumberTrans.DOLocalMoveX(m_originalX[i], (i+1) * 0.3f).SetEase(Ease.Linear)
                        .OnComplete(() =>
                        {
                            PlayNumberAni(tempNumberTrans.Find("right_mask"), tempRightNum);
                            PlayNumberAni(tempNumberTrans.Find("wrong_mask"), tempWrongNum);
                        });
                   
                    Text tempName_Text = tempNumberTrans.Find("name").GetComponent<Text>();
                    // The main role's card gets an orange name and its first child switched on.
                    if (tempTargetIndex == RaceMgr.GetInstance().mainRoleIndex)
                    {
                        tempName_Text.color = new Color(234 / 255f, 99 / 255f, 0);
                        tempNumberTrans.GetChild(0).gameObject.SetActive(true);
                    }

                    tempName_Text.text = tempName;
                    PlayerIconManager.GenerateSprite(tempSurface, (Sprite sprite) =>
                    {
                        tempNumberTrans.Find("player").GetComponent<Image>().sprite = sprite;
                    });
                }
            }
        }

        /// <summary>
        /// A target of 0 writes "0" to both texts with no tween; any other target counts up from 0.
        /// </summary>
        private void PlayNumberAni(Transform trans, int targetNum)
        {
            Transform moveTrans = trans.Find("move");
            Transform up = moveTrans.Find("up");
            Transform down = moveTrans.Find("down");
            Text upNumbeerWithText = up.GetComponent<Text>();
            Text downNumberText = down.GetComponent<Text>();

            if (targetNum == 0)
            {
                upNumbeerWithText.text = targetNum.ToString();
                downNumberText.text = targetNum.ToString();
                return;
            }
            StartNumberAni(moveTrans, upNumbeerWithText, downNumberText, 0, targetNum);
        }

        /// <summary>
        /// Each call shows num above and num + 1 below, snaps the strip back to y = 0 and tweens it
        /// to y = 50 over 0.3 s, then recurses with num + 1. Recursion stops once num equals
        /// targetNum, which leaves targetNum showing at rest. For a target of 3, the strip rolls 0
        /// to 1, 1 to 2 and 2 to 3 in three steps, 0.9 s in total.
        /// </summary>
        private void StartNumberAni(Transform moveTrans, Text upText, Text downText, int num, int targetNum)
        {
            float second = 0.3f;
            upText.text = num.ToString();
            downText.text = (num + 1).ToString();
            moveTrans.transform.localPosition = Vector3.zero;
            if (num == targetNum)
            {
                return;
            }

            moveTrans.transform.DOLocalMoveY(50, second)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    StartNumberAni(moveTrans, upText, downText, (num + 1), targetNum);
                });
        }
    }
}
