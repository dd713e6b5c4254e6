using Core;
using proxy;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Question view of the quiz match: which question of how many, and the seconds left to
    /// answer, counted from the round time the server gave.
    /// </summary>
    public class QuestionMatchTopicPanel
    {
        private GameObject m_mainView;
        private Text m_numberText;
        private Text m_timeText;
        private int m_topicId;
        private float m_endTime;

        public QuestionMatchTopicPanel(GameObject mainView, QuestionMatchPanel parentPanel)
        {
            m_mainView = mainView;
            m_numberText = m_mainView.transform.Find("number/Text").GetComponent<Text>();
            m_timeText = m_mainView.transform.Find("time/Text").GetComponent<Text>();
        }

        public void Show(int topicId)
        {
            QuestionMatchProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy>();
            m_topicId = topicId;
            m_endTime = Time.time + proxy.m_stepEndTime;
            m_numberText.text = string.Format("{0}/{1}", proxy.m_questionNum, proxy.m_questionMax);
            Update();
            m_mainView.SetActive(true);
        }

        public void Update()
        {
            m_timeText.text = Mathf.CeilToInt(Mathf.Max(0f, m_endTime - Time.time)).ToString();
        }

        public void Hide()
        {
            m_mainView.SetActive(false);
        }
    }
}
