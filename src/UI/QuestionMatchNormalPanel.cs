/*
 * Drives the normal-round view of a question match: the boss HP slider, four player slots with
 * scores and award badges, and a sliding warning banner that announces the remaining questions.
 * The constructor finds every child by fixed name and caches it, so the prefab must contain
 * "warning/round/number_1".."number_5", "warning/last_round", "players/player_1".."player_4" and
 * "slider". The later calls only toggle, tween or write text on those cached references. Scores
 * come either in bulk from QuestionMatchProxy through RefreshUI or one at a time from
 * RefreshPlayerScore.
 */
using DG.Tweening;
using proxy;
using UnityEngine;
using UnityEngine.UI;
using Slider = UnityEngine.UI.Slider;
using Core;
using ResourceLoader;
using System.Collections.Generic;

namespace UI
{
	public class QuestionMatchNormalPanel
	{
        private Slider                                      m_bossHP;                       //boss血量滑动条
        private Transform                                   m_bossTrans;                    //boss滑动块
        private GameObject                                  m_mainView;                     //主界面
        private Transform                                   m_warningTrans;                 //警示图片
        /// <summary>
        /// Captured once at construction, so every warning tween restarts from the banner's
        /// authored position rather than wherever a previous tween stopped.
        /// </summary>
        private Vector3                                     m_warningStartPos;              //警示图片初始位置
        private Transform                                   m_warningRountTrans;            //后三个问题的底图
        private Transform                                   m_warningLastRountTrans;        //boss来临时的底图
        /// <summary>
        /// Holds the five round markers in order; entry k is the child "number_(k+1)".
        /// </summary>
        private List<Transform>                             m_warningRountTransList = new List<Transform>();                        //问题索引转换
        private List<UIQuestionRoleInfo>                    m_questionRoleInfos     = new List<UIQuestionRoleInfo>();               //玩家得分
        private QuestionMatchPanel                          m_parentPanel;                                                          //父节点

        public QuestionMatchNormalPanel(GameObject mainView,QuestionMatchPanel parentPanel)
        {
            m_mainView = mainView;
            m_parentPanel = parentPanel;

            m_warningTrans = m_mainView.transform.Find("warning");
            m_warningStartPos = m_warningTrans.localPosition;
            m_warningRountTrans = m_warningTrans.Find("round");
            m_warningLastRountTrans = m_warningTrans.Find("last_round");
            for (int i = 0; i < 5; i++)
            {
                m_warningRountTransList.Add(m_warningRountTrans.Find("number_" + (i + 1)));
            }

            Transform players = m_mainView.transform.Find("players");
            for (int i = 0; i < 4; i++)
            {
                UIQuestionRoleInfo uiRoleInfo = new UIQuestionRoleInfo();
                uiRoleInfo.root = players.Find("player_" + (i + 1)).gameObject;
                uiRoleInfo.head = uiRoleInfo.root.transform.Find("Head").GetComponent<Image>();
                uiRoleInfo.score =uiRoleInfo.root.transform.Find("Text").GetComponent<Text>();
                uiRoleInfo.shell = uiRoleInfo.root.transform.Find("number").gameObject;
                uiRoleInfo.shellText = uiRoleInfo.shell.transform.Find("Text").GetComponent<Text>();
                m_questionRoleInfos.Add(uiRoleInfo);
            }
            // Scales the player container only after all four slots are cached.
            m_parentPanel.RefreshViewScale(players);
            m_bossTrans = m_mainView.transform.Find("slider");
            m_bossHP = m_bossTrans.GetComponent<Slider>();
        }

        public void Hide()
        {
            m_mainView.SetActive(false);
        }

        public void Show()
        {
            // Returning early while already visible keeps a running round's boss slider and award
            // badges from being reset by repeated Show calls.
            if (m_mainView.activeSelf)
                return;
            ShowBossIcon(true);
            ShowNormalStartUI();
            m_mainView.SetActive(true);
        }

        public void RefreshUI ()
        {
            QuestionMatchProxy proxy = ProxyManager.GetInstance().GetProxyByType<QuestionMatchProxy>();

            // The slider shows the ratio of current to maximum boss HP held by the proxy.
            m_bossHP.value = proxy.m_bossHP / proxy.m_maxBossHP;
            for (int i = 0; i < m_questionRoleInfos.Count; i++)
            {
                m_questionRoleInfos[i].score.text = proxy.GetPlayerScore(i) + "";
                // Player slot i is paired with proxy player index i, for score and icon alike.
                m_parentPanel.GeneratePlayerIcon(m_questionRoleInfos[i].head.transform, i);
            }
        }

        /// <summary>
        /// 展示警告
        /// </summary>
        /// <param name="questionNum"></param>
        public void ShowWarning(int questionNum)
        {
            // Only values 1 to 5 are handled: zero or negative does nothing, and a value above 5
            // would index past the five-entry marker list.
            if (questionNum > 0)
            {
                // When questionNum is 1, only the last_round backdrop shows, so marker number_1 is
                // never activated.
                bool isLast = questionNum == 1;    //是否是第五题

                m_warningTrans.gameObject.SetActive(true);
                EventDispatcher.TriggerEvent<AssetModule, AssetType, string>("SettingEvent.PlayUISound", AssetModule.Base, AssetType.Audio, AudioFilesMgr.instance.GetDataById(100006).AudioName + ".ogg");
                m_warningRountTrans.gameObject.SetActive(isLast == false);
                m_warningLastRountTrans.gameObject.SetActive(isLast);
                if (isLast == false)
                {
                    for (int i = 0; i < m_warningRountTransList.Count; i++)
                    {
                        m_warningRountTransList[i].gameObject.SetActive(false);
                    }
                    // For example, questionNum 3 shows marker index 2, the child "number_3", after
                    // all markers are hidden.
                    m_warningRountTransList[questionNum - 1].gameObject.SetActive(true);
                }
                if (questionNum <= 3)
                {
                    // For questionNum 1, 2 and 3 this gives voice IDs 220401, 220301 and 220201;
                    // counts above 3 play no voice line.
                    int VoiceId = 220501 - 100 * questionNum;
                    EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string>("SettingEvent.PlaySpeakSound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio,
                        LocalizationConfig.GetInstance().GetVoiceNameWithLanguage(VoiceId));
                }
                // The tween always runs toward local X 0 over 3 seconds, linear, starting from the
                // panel's original position; any earlier tween is stopped first. Hiding the root
                // and both backdrops on completion means the next call starts from the same
                // inactive state.
                m_warningTrans.DOKill();
                m_warningTrans.localPosition = m_warningStartPos;
                m_warningTrans.DOLocalMoveX(0, 3).SetEase(Ease.Linear).OnComplete(() =>
                {
                    m_warningTrans.gameObject.SetActive(false);
                    m_warningRountTrans.gameObject.SetActive(false);
                    m_warningLastRountTrans.gameObject.SetActive(false);
                });
            }
        }

		/// <summary>
		/// 展示Boss来临时的头像
		/// </summary>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		public void ShowBossIcon (bool isActive)
		{
			// Toggles the whole slider object, so the boss HP bar hides together with the icon.
			m_bossTrans.gameObject.SetActive(isActive);
		}

		public void ShowNormalStartUI()
        {
            // Hides each player's award badge; Show calls this so a new round starts without the
            // previous round's awards.
            for (int i = 0; i < m_questionRoleInfos.Count; i++)
            {
                m_questionRoleInfos[i].shell.SetActive(false);       //先隐藏结束时页面
            } 
        }

        public void ShowNormalAwardUI()
        {
            // Award text set through RefreshRoleAwardNum is visible only once this has run.
            for (int i = 0; i < m_questionRoleInfos.Count; i++)
            {
                m_questionRoleInfos[i].shell.SetActive(true);       //展示结束时页面
            }
        }

        public void RefreshPlayerScore(int index, int score,float bossHP)
        {
            // The value goes straight to the slider, so the caller passes it already in the
            // slider's range, unlike RefreshUI, which divides by the maximum.
            m_bossHP.value = bossHP;
            // index must be 0 to 3, matching the four cached player slots.
            m_questionRoleInfos[index].score.text = score + "";
        }

        public void RefreshRoleAwardNum(int index,string data)
        {
            // Writes the badge text without showing the badge.
            m_questionRoleInfos[index].shellText.text = data;
        }
        /// <summary>
        /// Holds cached references for one player slot: the slot root, head image, score text,
        /// award badge and its text.
        /// </summary>
        public class UIQuestionRoleInfo
        {
            public GameObject root;
            public Image head;
            public Text score;
            public GameObject shell;
            public Text shellText;
        }
    }
}
