/*
 * Runs the deep sea boss quiz scene as a single scene object. Init builds the camera and boss
 * controllers, finds the "players" root, resets the proxy's hurt total, starts loading the ball
 * prefab and shows the boss panel. After that, DeepSeaBossProxy's network handlers call EnterGame,
 * GetQuestion, GetAnswer, GameAnswerOver and GameOver as each round goes on. This manager passes
 * each call on to the controllers and to one DeepSeaBossPlayer per seat, and raises
 * DeepSeaBossEventsType events for the UI. Init must run before any of these calls, because it is
 * what sets playerList and m_bossProxy.
 */
using Core;
using Core.Network;
using QUESTION;
using System.Collections.Generic;
using UI;
using UnityEngine;

public class DeepSeaBossMgr : MonoBehaviour
{
    protected static DeepSeaBossMgr m_instance = null;

    private List<DeepSeaBossPlayer> playerList;

    private proxy.DeepSeaBossProxy m_bossProxy;

    public DeepSeaBossCameraController cameraController;

    public DeepSeaBossController bossController;

    public Transform playerRoot;

    public Transform balls;

    public GameObject ballObj;

    /// <summary>
    /// Reuses a scene object named after this type if one has the component; otherwise it creates a
    /// new object with the component added, so the first call never returns null.
    /// </summary>
    public static DeepSeaBossMgr GetInstance()
    {
        if (m_instance == null)
        {
            var obj = GameObject.Find(typeof(DeepSeaBossMgr).Name);
            if (null != obj)
            {
                m_instance = obj.GetComponent<DeepSeaBossMgr>();
            }
            if (m_instance == null)
            {
                obj = new GameObject(typeof(DeepSeaBossMgr).Name);
                m_instance = obj.AddComponent<DeepSeaBossMgr>();
            }
        }
        return m_instance;
    }

    public void Init()
    {
        cameraController = new DeepSeaBossCameraController();
        cameraController.Init();
        bossController = new DeepSeaBossController();
        bossController.Init();
        playerRoot = GameObject.Find("players").transform;
        m_bossProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.DeepSeaBossProxy>();
        // hurt only ever adds up in the proxy, so it is set back to zero here at each scene start.
        m_bossProxy.hurt = 0;
        ResourceLoader.ResourceManagerNew rm = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        playerList = new List<DeepSeaBossPlayer>();
        // Loads asynchronously, so ballObj stays null until the callback runs.
        rm.LoadAssetAsync<GameObject>("qiu.prefab", "games_boss02_effect_qiu", delegate (GameObject obj)
        {
            ballObj = obj;
        });
        UIData data = new UIData();
        EventDispatcher.TriggerEvent<UI.PanelType, UIData>("ShowUIPanel", UI.PanelType.DeepSeaBossPanel, data);
    }

    public void ShowQuestion()
    {

    }

    private void OnDestroy()
    {
        UnInit();
    }

    public void UnInit()
    {
        foreach (DeepSeaBossPlayer player in playerList)
        {
            player.UnInit();
        }
        cameraController.UnInit();
        bossController.UnInit();
        playerList.Clear();
    }

    public void GetAnswer(int index)
    {
        // Status 2 is set by the proxy when the answer window closes, so answers that arrive after
        // that get no animation.
        if (m_bossProxy.gameStatus == 2)
        {
            return;
        }
        playerList[index].GetAnswer(m_bossProxy.answerList[index]);
    }

    /// <summary>
    /// Called by the proxy's round timer. If the total hurt has reached the boss's MaxHp, the end
    /// camera clip is queued with delay 1000. That is after the boss hit clip at delay 500, so the
    /// hit shows first.
    /// </summary>
    public void GameAnswerOver()
    {
        if(m_bossProxy.hurt >= m_bossProxy.questionInfo.MaxHp)
        {
            TimerHeap.AddTimer(1000, 0, delegate ()
            {
                cameraController.PlayAnimator("over");
            });
        }

        TimerHeap.AddTimer(500, 0, delegate ()
        {
            bossController.PlayHit();
        });

        // Touches only the first four seats.
        for (int i = 0; i < 4; i++)
        {
            playerList[i].GameAnswerOver();
        }
        EventDispatcher.TriggerEvent(proxy.DeepSeaBossEventsType.GameAnswerOver);
    }

    /// <summary>
    /// Players take their end poses at delay 6000, and GameEnd fires at 9000, which leaves 3000
    /// between the poses and the end event.
    /// </summary>
    public void GameOver()
    {
        TimerHeap.AddTimer(6000, 0, delegate ()
        {
            for (int i = 0; i < 4; i++)
            {
                playerList[i].GameOver();
            }
        });
        TimerHeap.AddTimer(9000, 0, delegate ()
        {
            EventDispatcher.TriggerEvent(proxy.DeepSeaBossEventsType.GameEnd);
        });
    }

    public void GetQuestion()
    {
        bossController.PlaySpitBall();
        EventDispatcher.TriggerEvent(proxy.DeepSeaBossEventsType.ShowBossQuestion);
    }

    public void EnterGame()
    {
        // Guards against a repeated question-info notice, which would otherwise spawn a second set
        // of players.
        if (playerList.Count > 0)
        {
            return;
        }
        cameraController.PlayAnimator("start");
        bossController.PlayAppearance();
        InitPlayers(m_bossProxy.questionInfo);
        EventDispatcher.TriggerEvent(proxy.DeepSeaBossEventsType.GameStart);
        EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.LoadingPanel);
    }



    /// <summary>
    /// The list index becomes the player's seat. The same index picks the playerRoot child and the
    /// proxy's answerList slot for that player.
    /// </summary>
    private void InitPlayers(QuestionInfo info)
    {
        for (int i = 0; i < info.Player.Count; i++)
        {
            QuestionPlayer racePlayer = info.Player[i];
            COMMON.Surface surfaceData = racePlayer.Player;
            DeepSeaBossPlayer player = new DeepSeaBossPlayer();
            playerList.Add(player);
            player.Init(racePlayer, i);
        }
    }
}
