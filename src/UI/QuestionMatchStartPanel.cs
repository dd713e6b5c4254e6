/*
 * Fills name labels for up to four players from QuestionMatchProxy and shows the view. After
 * IntroTime it runs the callback given to Show. Hide cancels a pending timer, so the callback does
 * not run once the view is hidden. m_timerId is zero when no timer is pending.
 */
using System;
using System.Collections.Generic;
using Core;
using proxy;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Opening view of the quiz match: names the players, then after a short intro runs the
    /// callback that starts their arrival.
    /// </summary>
    public class QuestionMatchStartPanel
    {
        private const uint IntroTime = 2000;

        private GameObject m_mainView;
        private QuestionMatchPanel m_parentPanel;
        private List<Text> m_nameTextList = new List<Text>();
        private uint m_timerId;

        public QuestionMatchStartPanel(GameObject mainView, QuestionMatchPanel parentPanel)
        {
            m_mainView = mainView;
            m_parentPanel = parentPanel;
            Transform players = m_mainView.transform.Find("players");
            for (int i = 0; i < 4; i++)
            {
                // The prefab must have players/player_1 to player_4, each with a Name child
                // holding a Text.
                m_nameTextList.Add(players.Find("player_" + (i + 1) + "/Name").GetComponent<Text>());
            }
            m_parentPanel.RefreshViewScale(players);
        }

        public void Show(Action callback)
        {
            QuestionMatchProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy>();
            int count = proxy.GetMatchPlayerList().Count;
            for (int i = 0; i < m_nameTextList.Count; i++)
            {
                // Slots beyond the player count have their whole parent object hidden. Names are
                // fetched by slot index i, not by a player id.
                m_nameTextList[i].transform.parent.gameObject.SetActive(i < count);
                if (i < count)
                {
                    m_nameTextList[i].text = proxy.GetPlayerName(i);
                }
            }
            m_mainView.SetActive(true);
            m_timerId = TimerHeap.AddTimer(IntroTime, 0, () =>
            {
                // The id is cleared before the callback, so a Hide called from inside it does not
                // delete the timer that has already fired.
                m_timerId = 0;
                if (callback != null)
                {
                    callback();
                }
            });
        }

        public void Hide()
        {
            if (m_timerId != 0)
            {
                TimerHeap.DelTimer(m_timerId);
                m_timerId = 0;
            }
            m_mainView.SetActive(false);
        }
    }
}
