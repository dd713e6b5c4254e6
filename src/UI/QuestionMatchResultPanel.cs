/*
 * Shows the quiz match settlement. Show reads the Settle from QuestionMatchProxy and fills up to
 * four rank rows inside the Award view. It then shows the Win or Failed view and starts a timer
 * that switches to the Award view. The back button plays a UI sound. Pressed before the Award
 * view, it skips to that view. Pressed on the Award view, it destroys the QuestionMatchPanel and
 * asks GameProxy to leave the game scene. Hide cancels a pending timer. m_viewIndex records which
 * view is shown.
 */
using System.Collections.Generic;
using Core;
using proxy;
using QUESTION;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Settlement view of the quiz match: win or lose first, then each player's right and wrong
    /// answers and score; its back button then leaves the match.
    /// </summary>
    public class QuestionMatchResultPanel
    {
        /// <summary>
        /// Delay passed to TimerHeap.AddTimer before the Win or Failed view gives way to the Award
        /// view.
        /// </summary>
        private const uint ResultTime = 3000;

        /// <summary>
        /// Child names are indexed by QuestionMatchResultState (Win 0, Failed 1, Award 2, Score 3),
        /// so this order must match the enum.
        /// </summary>
        private string[] m_viewNameArray = new string[] { "Win", "Failed", "Award", "Score" };
        private GameObject m_mainView;
        private QuestionMatchResultState m_viewIndex;
        private List<Transform> m_viewObjList = new List<Transform>();
        /// <summary>
        /// Rows No1 to No4 under the Award view; settle entries beyond the fourth are never shown.
        /// </summary>
        private List<Transform> m_rankList = new List<Transform>();
        /// <summary>
        /// Zero means no timer is pending; DelTimer relies on this.
        /// </summary>
        private uint m_timerId;

        public QuestionMatchResultPanel(GameObject mainView, QuestionMatchPanel parentPanel)
        {
            m_mainView = mainView;
            for (int i = 0; i < m_viewNameArray.Length; i++)
            {
                m_viewObjList.Add(m_mainView.transform.Find(m_viewNameArray[i]));
            }
            for (int i = 0; i < 4; i++)
            {
                m_rankList.Add(m_viewObjList[(int)QuestionMatchResultState.MatchAward].Find("No" + (i + 1)));
            }
            m_mainView.transform.Find("back_btn").GetComponent<Button>().onClick.AddListener(OnClickBack);
        }

        public void Show()
        {
            QuestionMatchProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy>();
            Settle settle = proxy.GetSettle();
            // Rows past settle.Data.Count are hidden. For example, with 3 entries No4 is hidden,
            // and with 6 entries only the first four are filled.
            for (int i = 0; i < m_rankList.Count; i++)
            {
                m_rankList[i].gameObject.SetActive(i < settle.Data.Count);
                if (i >= settle.Data.Count)
                {
                    continue;
                }
                SettleData data = settle.Data[i];
                m_rankList[i].Find("Name").GetComponent<Text>().text = proxy.GetPlayerName(data.Id);
                m_rankList[i].Find("Right").GetComponent<Text>().text = data.Right.ToString();
                m_rankList[i].Find("Wrong").GetComponent<Text>().text = data.Wrong.ToString();
                m_rankList[i].Find("Score").GetComponent<Text>().text = data.Score.ToString();
            }
            m_mainView.SetActive(true);
            RefrehView(settle.Win ? QuestionMatchResultState.MatchWin : QuestionMatchResultState.MatchFailed);
            // The callback clears the id before switching views, so a later DelTimer does not
            // delete a timer that has already fired.
            m_timerId = TimerHeap.AddTimer(ResultTime, 0, () =>
            {
                m_timerId = 0;
                RefrehView(QuestionMatchResultState.MatchAward);
            });
        }

        public void Hide()
        {
            // Cancelling here stops the timer from switching views after the panel is hidden.
            DelTimer();
            m_mainView.SetActive(false);
        }

        private void RefrehView(QuestionMatchResultState state)
        {
            m_viewIndex = state;
            for (int i = 0; i < m_viewObjList.Count; i++)
            {
                // Exactly one child of m_viewObjList is active: the one whose index equals the
                // state's value.
                m_viewObjList[i].gameObject.SetActive(i == (int)state);
            }
        }

        private void DelTimer()
        {
            if (m_timerId != 0)
            {
                TimerHeap.DelTimer(m_timerId);
                m_timerId = 0;
            }
        }

        private void OnClickBack()
        {
            AudioFilesBean audio = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", audio.AudioName + ".ogg", audio.AbName);
            // The pending timer is cancelled first so it cannot switch views again after this
            // press.
            DelTimer();
            // A first press on the Win or Failed view only skips to the Award view; leaving the
            // match takes a press while Award is shown.
            if (m_viewIndex != QuestionMatchResultState.MatchAward)
            {
                RefrehView(QuestionMatchResultState.MatchAward);
                return;
            }
            EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.QuestionMatchPanel);
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
        }
    }
}
