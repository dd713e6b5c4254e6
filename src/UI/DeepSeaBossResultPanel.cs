/*
 * Shows a race result screen built from four child views (Win, Failed, Award, Score) that are
 * found by name under the main view. Show fills the award rows from the race proxy's settlement
 * data and opens the award view, which schedules a timed switch to the score view. Either that
 * timer or the back button moves to the score view, where cards slide in and the right and wrong
 * counts roll up. A second back-button press from the score view destroys the race panel and
 * requests leaving the game scene. RefrehView shows the view at the integer value of a
 * QuestionMatchResultState, so the enum values and the order of m_viewNameArray must agree.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
using RACE;
using proxy;
using DG.Tweening;

namespace UI
{
    using RacePlayer = RACE.RacePlayer;
    public class DeepSeaBossResultPanel
    {
        /// <summary>
        /// Target X positions for the score cards that PlayViewAni slides in, one per settlement
        /// row index, from 0 to 3.
        /// </summary>
        private float[] m_originalX = new float[]{-580,-208,171,541};
        /// <summary>
        /// Child names under the main view; this order fixes the index that RefrehView uses for
        /// each state.
        /// </summary>
        private  string[] m_viewNameArray = new string[]{"Win","Failed","Award","Score"};
        private List<Transform> m_viewObjList = new List<Transform>();
        private bool m_isWin = false;
        /// <summary>
        /// Current state; OnClickDetails reads it to decide whether the back button advances to the
        /// score view or exits.
        /// </summary>
        private QuestionMatchResultState m_viewIndex;
        private GameObject m_mainView;
        private Transform m_detailsTrans;
        private RaceProxy m_proxy;
        private RacePanel m_questionMatchPanel;
        private List<Transform> m_AwardRankList = new List<Transform>();
        /// <summary>
        /// Id of the pending award-to-score timer, or 0 when none is pending. Both the timer
        /// callback and the back button clear it, so the switch to the score view happens once.
        /// </summary>
        private uint m_awardTimerID = 0;

        public DeepSeaBossResultPanel(GameObject mainView,RacePanel parentPanel)
        {
            m_mainView = mainView;
            m_questionMatchPanel = parentPanel;
            for(int i = 0;i< m_viewNameArray.Length;i++)
            {
                m_viewObjList.Add(m_mainView.transform.Find(m_viewNameArray[i]));
            }

            // The back_btn child acts as the details/close button, and RefrehView sets its
            // visibility per state.
            m_detailsTrans = m_mainView.transform.Find("back_btn");
            var  closeBtn = m_detailsTrans.GetComponent<Button>();
            if(closeBtn)
            {
                closeBtn.onClick.AddListener(OnClickDetails);
            }

            // The four rank rows under the Award view (index 2); Show fills row i from settlement
            // entry i.
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No1"));
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No2"));
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No3"));
            m_AwardRankList.Add(m_viewObjList[2].transform.Find("No4"));

            m_proxy = ProxyManager.GetInstance().GetProxyByType<RaceProxy>();
        }
        public void Show()
        {
            Debug.Log("Show");
            // Hide every view first so only the one chosen by RefrehView ends up visible.
            for (int i = 0; i < m_viewObjList.Count; i++)
            {
                m_viewObjList[i].gameObject.SetActive(false);
            }
            m_mainView.SetActive(true);

            RaceSettle tmpInfo = m_proxy.raceSettle;
            for (int i = 0; i < tmpInfo.Data.Count; ++i)
            {
                RaceSettleData tempData = tmpInfo.Data[i];
                // Player appearance data is looked up in RaceMgr's race info, keyed by the entry's
                // Pid.
                RaceInfo tempInfo = RaceMgr.GetInstance().raceInfo;
                RacePlayer tempRacePlayer = tempInfo.Player[tempData.Pid];
                COMMON.Surface tempSurface = tempRacePlayer.Player;

                RoleDataProxy _roleDataProxy = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
                if(_roleDataProxy.GetCurRoleDataID() == tempSurface.RoleId)
                {
                    // The local player's name in the award list is tinted yellow.
                    m_AwardRankList[i].GetChild(0).GetComponent<Text>().color = new Color(246f/255,1,0);
                }
                bool isBlack;
                string nameContent = FilterHelper.GetInstance().Filter(tempSurface.Name, out isBlack);
                string name = nameContent;
                m_AwardRankList[i].GetChild(0).GetComponent<Text>().text = name;
                
                Debug.Log("tempData.Timer =" + tempData.Timer);
                // Timer is shown as minutes and seconds of milliseconds. For example, 125300 gives
                // 2 minutes and 5300/1000 = 5 seconds, displayed as "02:05".
                m_AwardRankList[i].GetChild(3).GetComponent<Text>().text = string.Format("{0:00}:{1:00}", tempData.Timer / 60000, (tempData.Timer % 60000) / 1000);
                if(tempData.Item.Count > 0)
                {
                    // Only the first reward item's count is shown, prefixed with "+"; a row with
                    // no items keeps its previous text.
                    m_AwardRankList[i].GetChild(4).GetComponent<Text>().text = "+" + tempData.Item[0].Num;
                }
                // Copy the loop index so the asynchronous sprite callback writes to this row and
                // not the loop's final index.
                int indexTemp = i;
                PlayerIconManager.GenerateSprite(tempSurface, (sprite) =>
                {
                    m_AwardRankList[indexTemp].GetChild(5).GetChild(0).GetComponent<Image>().sprite = sprite;
                });
            }

            RefrehView(QuestionMatchResultState.MatchAward);
        }

        public void Hide()
        {
            m_mainView.SetActive(false);
        }

        /// <summary>
        /// Records the state, hides all views and shows the one whose index equals the state. Win
        /// and Failed hide the back button, and Failed also triggers a voice line. Award shows the
        /// back button only when a parent panel was passed in and schedules the score switch. Score
        /// shows the back button.
        /// </summary>
        private void RefrehView(QuestionMatchResultState state)
        {
            Debug.Log("state =" + state);
            m_viewIndex = state;
            for (int i = 0; i < m_viewObjList.Count; i++)
            {
                m_viewObjList[i].gameObject.SetActive(false);
            }

            if (state == QuestionMatchResultState.MatchWin)
            {
                m_detailsTrans.gameObject.SetActive(false);
                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
            }
            else if(state == QuestionMatchResultState.MatchFailed)
            {
                Core.EventDispatcher.TriggerEvent<string,string>("SettingEvent.PlaySpeakSound",LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(220601),CommonVoiceParse.GetVoiceAbNameByID(220601));
                m_detailsTrans.gameObject.SetActive(false);
                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
            }
            else if(state == QuestionMatchResultState.MatchAward)
            {
                if(m_questionMatchPanel != null)
                {
                    m_detailsTrans.gameObject.SetActive(true);
                }

                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
                // The timer id is kept so that OnTimerShowMatchScore or OnClickDetails can cancel
                // it.
                m_awardTimerID = TimerHeap.AddTimer(6000,0,OnTimerShowMatchScore);
            }
            else if(state == QuestionMatchResultState.MatchScore)
            {
                m_detailsTrans.gameObject.SetActive(true);
                m_viewObjList[(int)m_viewIndex].gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// The timer fires once. The id is cleared before the score view is built so a later
        /// back-button press does not delete it again.
        /// </summary>
        private void OnTimerShowMatchScore()
        {
            if(0 != m_awardTimerID)
            {
                TimerHeap.DelTimer(m_awardTimerID);
                m_awardTimerID = 0;
            }
            PlayViewAni();
            RefrehView(QuestionMatchResultState.MatchScore);
        }

        /// <summary>
        /// Plays a UI sound and cancels any pending award timer. From Award it moves to Score; from
        /// Score it closes the race panel and asks the game proxy to exit the scene. In other
        /// states only the sound plays.
        /// </summary>
        private void OnClickDetails()
        {
            AudioFilesBean tmpItem = AudioFilesMgr.instance.GetDataById(130001);
            Core.EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", tmpItem.AudioName + ".ogg", tmpItem.AbName);
            if (0 != m_awardTimerID)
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
                Core.EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.RacePanel);
                TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
            }
        }


        /// <summary>
        /// For each settlement entry, finds the card "Content/number_{Pid+1}" under the Score view
        /// (Pid 0 gives number_1). Cards missing from the view are skipped.
        /// </summary>
        private void PlayViewAni()
        {
            RaceSettle tmpInfo = m_proxy.raceSettle;
            Transform tempTrans = m_viewObjList[3];
            for (int i = 0; i < tmpInfo.Data.Count; ++i)
            {
                RaceSettleData tempData = tmpInfo.Data[i];
                int tempPid = tempData.Pid;
                int tempRightNum = tempData.RightNum;
                int tempWrongNum = tempData.WrongNum;
                RaceInfo tempInfo = RaceMgr.GetInstance().raceInfo;
                RacePlayer tempRacePlayer = tempInfo.Player[tempData.Pid];
                COMMON.Surface tempSurface = tempRacePlayer.Player;
                bool isBlack;
                string nameContent = FilterHelper.GetInstance().Filter(tempSurface.Name, out isBlack);
                string name = nameContent;
                Transform tempNumberTrans = tempTrans.Find("Content/number_" + (tempPid + 1));
                if(tempNumberTrans)
                {
                    // Each card starts off to the right at x=1500 and slides to its row's X over
                    // (i+1)*0.3 s, so row 0 arrives at 0.3 s and row 3 at 1.2 s. The counts roll
                    // only after it arrives.
                    tempNumberTrans.localPosition = new Vector3(1500.0f, -10, 0);
                    tempNumberTrans.DOLocalMoveX(m_originalX[i], (i + 1) * 0.3f, false).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        PlayNumberAni(tempNumberTrans.Find("right_mask"), tempRightNum);
                        PlayNumberAni(tempNumberTrans.Find("wrong_mask"), tempWrongNum);
                    });
                    Text _nameText = tempNumberTrans.Find("name").GetComponent<Text>();
                    // The local player's card gets an orange name and its first child switched on.
                    if (tempPid == RaceMgr.GetInstance().mainRoleIndex)
                    {
                        _nameText.color = new Color(234f / 255f, 99f / 255f, 0);
                        tempNumberTrans.GetChild(0).gameObject.SetActive(true);
                    }
                    _nameText.text = name;
                    PlayerIconManager.GenerateSprite(tempSurface, (sprite) =>
                    {
                        tempNumberTrans.Find("player").GetComponent<Image>().sprite = sprite;
                    });
                }
            }
        }

        /// <summary>
        /// Each mask has a "move" child holding an up and a down text. A target of zero sets both
        /// texts to "0" and skips the animation.
        /// </summary>
        private void PlayNumberAni(Transform trans,int targetNum)
        {
            Transform moveTrans = trans.Find("move");
            Transform upTrans = moveTrans.Find("up");
            Transform downTrans = moveTrans.Find("down");
            Text UpText = upTrans.GetComponent<Text>();
            Text downText = downTrans.GetComponent<Text>();
            if(targetNum == 0)
            {
                UpText.text = targetNum.ToString();
                downText.text = targetNum.ToString();
                return;
            }
            StartNumberAni(moveTrans, UpText, downText, 0, targetNum);
        }

        /// <summary>
        /// Each step shows num on top and num+1 below, resets move to zero, then tweens it up to Y
        /// 50 over 0.3 s and recurses with num+1. When num reaches targetNum, it stops at position
        /// zero showing the target. For example, target 3 takes three steps, or 0.9 s.
        /// </summary>
        private void StartNumberAni(Transform moveTrans, Text upText, Text downText, int num,int targetNum)
        {
            float time = 0.3f;
            upText.text = num.ToString();
            downText.text = (num + 1).ToString();
            moveTrans.transform.localPosition = Vector3.zero;
            if(num == targetNum)
            {
                return;
            }
            moveTrans.transform.DOLocalMoveY(50, time, false).SetEase(Ease.Linear).OnComplete(() =>
            {
                StartNumberAni(moveTrans, upText, downText, num + 1, targetNum);
            });
        }
    }
}
