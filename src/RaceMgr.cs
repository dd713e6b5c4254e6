/*
 * Runs one race scene through a single RaceMgr component that is looked up or created by name.
 * Init finds scene objects, resets the race proxy's notifications, sets the lap count from the
 * scene type and builds the camera controller. LoadMap stores the race info and loads the track
 * prefab asynchronously; its callback places the players, creates the player controller and sets
 * up the first round's answer bubbles. SetQuestion gives four bubbles per question their creature
 * ids and records which slot holds the main role's answer, and ShowQuestion, GetQuestionRoad and
 * GetCurrentBubbleList read that record through currentQuestionIndex. GameOver waits for the
 * camera animation, then puts the players on the finish podium in settlement order.
 */
using System.Collections.Generic;
using Common;
using Core;
using DG.Tweening;
using static MecanimBehaviour;
using proxy;
using RACE;
using ResourceLoader;
using UnityEngine;
using UI;
using UnityEngine.UI;
using XLua;
[Hotfix]
public class RaceMgr : MonoBehaviour
{
    /// <summary>
    /// Init overwrites this with 2 for the Race scene and 1 for Race2; in any other scene it keeps
    /// its previous value.
    /// </summary>
    public static int totalRound = 2;
    private RaceCameraController m_raceCameraController = null;
    private RacePlayerController m_racePlayerController = null;
    protected static RaceMgr m_instance = null;
    public Transform playerRoot;
    public Transform pathTrans;
    private Transform questionRoot;

    //题目模型
    List<List<RaceBubble>> bubbleModelList = null;

    //正确答案
    private List<RoadData> roadDataList = null;

    /// <summary>
    /// Indexes both roadDataList and bubbleModelList; SetQuestion resets it to 0 and ShowQuestion
    /// moves it.
    /// </summary>
    private int currentQuestionIndex = 0;

    //主角色下标
    public int mainRoleIndex;

    public RaceInfo raceInfo;

    //当前需要高亮显示的鱼
    public int fishId;
    public GameObject bubble;
    public GameObject bubbBroke;

    //结算点
    public Transform finishObj;

    public bool isNeedStartGuide;
    public bool isNeedObstacleGuide;
    public bool isNeedTransformGuide;
    private float clickTime;

    /// <summary>
    /// One entry per question slot whose answer index equals mainRoleIndex: Road is the slot (0 to
    /// 3) and Id is the creature id shown in it.
    /// </summary>
    private class RoadData
    {
        public int Road;
        public int Id;
    }

    public RaceCameraController GetCameraController()
    {
        return m_raceCameraController;
    }

    public RacePlayerController GetPlayerController()
    {
        return m_racePlayerController;
    }

    /// <summary>
    /// A GameObject named "RaceMgr" is searched for first; if there is none, or it has no RaceMgr,
    /// a new GameObject with that name is created, so later Find calls locate it.
    /// </summary>
    public static RaceMgr GetInstance()
    {
        if (m_instance == null)
        {
            GameObject obj = GameObject.Find(typeof(RaceMgr).Name);
            if (obj != null)
            {
                m_instance = obj.GetComponent<RaceMgr>();
            }

            if (m_instance == null)
            {
                GameObject mgr = new GameObject(typeof(RaceMgr).Name);
                m_instance = mgr.AddComponent<RaceMgr>();
            }
        }

        return m_instance;
    }

    private GameObject lastLap;

    private uint lapTimer;
    private uint gameoverTimer;

    /// <summary>
    /// Must run before LoadMap: it assigns playerRoot and creates roadDataList, which the track
    /// callback and SetQuestion both use.
    /// </summary>
    public void Init()
    {
        playerRoot = GameObject.Find("players").transform;
        finishObj = GameObject.Find("jiesuan").transform;
        GuideContentProxy guideContentProxy =
            ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>();
        if (guideContentProxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_RACE))
        {
        }

        RaceProxy curRaceProxy = ProxyManager.GetInstance().GetProxyByType<RaceProxy>();
        curRaceProxy.RemoveNotify();
        curRaceProxy.AddNotify();
        // Only when "TheLastLap_cn" exists is "TheLastLap" hidden; the _cn banner is then the one
        // SetQuestion's timer shows.
        lastLap = GameObject.Find("TheLastLap_cn");
        if (lastLap != null)
        {
            GameObject.Find("TheLastLap").SetActive(false);
        }

        finishObj.gameObject.SetActive(false);
        roadDataList = new List<RoadData>();
        m_raceCameraController = new RaceCameraController();
        m_raceCameraController.Init();
        if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Race)
        {
            totalRound = 2;
        }
        else if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Race2)
        {
            totalRound = 1;
        }

        if (lastLap != null)
        {
            lastLap.SetActive(false);
        }

        // Resetting to 0 keeps LoadQuestionModel(1) from being skipped by its same-round guard.
        currentRound = 0;
        __Init();
    }

    private void __Init()
    {
        GameObject obj = GameObject.Find("SportsMeet/SportsMeet_Terrain");
        if (obj != null)
        {
            Common.Utils.ShaderRecover(obj.transform);
        }
    }

    /// <summary>
    /// Step 0 is counted as a fresh race and increments the role's race count before the track
    /// loads.
    /// </summary>
    public void LoadMap(RaceInfo info)
    {
        if (info.Step == 0)
        {
            ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().AddRaceNumCount();
        }

        raceInfo = info;

        LoadRoadblock(info.PathName);
        UIData panelData = new UIData();
        EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.RacePanel, panelData);
    }

    public void UpdateRoleInfo(RaceInfo info)
    {
        this.raceInfo = info;
        // A Step of 4 or more ends the race: the panel is destroyed and the scene exit is
        // requested, and the player data is not updated.
        if (info.Step > 3)
        {
            EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.RacePanel);
            ProxyManager.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
            return;
        }

        // The player controller exists only after LoadRoadblock's callback has run.
        m_racePlayerController.UpdatePlayerData(info);
    }

    public void LoadRoadblock(string path)
    {
        ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
        string bundleName = null;
        if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Race)
        {
            // For example, path "road1" in the Race scene gives bundle
            // "games_racing01_model_road1"; in other scenes bundleName stays null.
            bundleName = string.Format("{0}_{1}", "games_racing01_model", path);
        }
        else if (TSingletonM<CustomScenesManager>.GetInstance().CurGameScene == GameSceneType.Race2)
        {
            bundleName = string.Format("{0}_{1}", "games_racing02_model", path);
        }

        // Everything that needs the track (player controller, question root, path) is created
        // inside this callback, so calls that use them must wait for it.
        resMgr.LoadAssetAsync<GameObject>(path+".prefab", bundleName, (prefabSkeleton) =>
        {
            GameObject obj = Instantiate(prefabSkeleton);
            playerRoot.position = obj.transform.Find("Start").position;
            questionRoot = obj.transform.Find("Questions");
            pathTrans = GameObject.Find("path").transform;

            m_racePlayerController = new RacePlayerController();
            m_racePlayerController.Init();

            m_racePlayerController.GeneratePlayers(raceInfo);
            LoadQuestionModel(1);
        });
    }

    private int currentRound = 0;

    /// <summary>
    /// Repeat calls for the current round are ignored. The first call loads the bubble prefab and
    /// runs SetQuestion in the load callback; later calls reuse the cached prefab.
    /// </summary>
    public void LoadQuestionModel(int round)
    {
        if (currentRound == round)
        {
            return;
        }

        currentRound = round;
        ResourceManagerNew resMgr = TSingleton<ResourceManagerNew>.GetInstance();
        if (bubble == null)
        {
            resMgr.LoadAssetAsync<GameObject>("race_bubble.prefab", "games_racing01_effect_race_bubble",
                (obj) =>
                {
                    bubble = obj;

                    SetQuestion(round);
                });
        }
        else
        {
            SetQuestion(round);
        }
    }

    private void SetQuestion(int round)
    {
        // The bubbles are instantiated once, four per child of questionRoot, each placed at the
        // origin of child j of that question node; later rounds only change their fish. Each
        // question node needs at least four children.
        if (bubbleModelList == null)
        {
            bubbleModelList = new List<List<RaceBubble>>();
            for (int i = 0; i < questionRoot.childCount; i++)
            {
                List<RaceBubble> bubList = new List<RaceBubble>();
                Transform obj = questionRoot.GetChild(i);
                for (int j = 0; j < 4; j++)
                {
                    GameObject bubbleObj = Instantiate(bubble);
                    bubbleObj.transform.SetParent(obj.GetChild(j));
                    bubbleObj.transform.localPosition = Vector3.zero;
                    bubbleObj.transform.localScale = Vector3.one;
                    bubbleObj.transform.localEulerAngles = Vector3.zero;
                    bubList.Add(bubbleObj.GetComponent<RaceBubble>());
                }

                bubbleModelList.Add(bubList);
            }
        }

        //获取正确答案
        RacePath path = raceInfo.Path[round - 1];
        // Here round is 1-based (Path[round - 1]), while GetAnswerId uses its round as a 0-based
        // index.
        currentQuestionIndex = 0;
        roadDataList.Clear();
        for (int i = 0; i < questionRoot.childCount; i++)
        {
            OceanGameQuestionBean questionData =
                OceanGameQuestionMgr.instance.GetDataById(path.Path[i].Id);
            for (int j = 0; j < 4; j++)
            {
                int id = j;
                // Ans[j] is the creature index shown in slot j; reflection reads "Creature" +
                // (index + 1), so index 2 reads Creature3. roadDataList lines up with question
                // indices only when each question has exactly one slot matching mainRoleIndex.
                int index = path.Path[i].Ans[id];
                // This local fishId hides the public field of the same name.
                int fishId = (int)questionData.GetType().GetProperty("Creature" + (index + 1))
                    .GetValue(questionData, null);
                if (index == mainRoleIndex)
                {
                    RoadData roadData = new RoadData();
                    roadData.Road = id;
                    roadData.Id = fishId;
                    roadDataList.Add(roadData);
                }

                bubbleModelList[i][id].SetFish(fishId);
            }
        }

        // The pending lap timer is cancelled first, so only one banner timer is ever queued.
        if (lapTimer > 0)
        {
            TimerHeap.DelTimer(lapTimer);
        }

        if (lastLap != null)
        {
            // 20000 ms (20 s) after the round's questions are set, the last-lap banner is shown
            // when round is 1 and hidden otherwise.
            lapTimer = TimerHeap.AddTimer(20000, 0, () =>
            {
                if (round == 1)
                {
                    lastLap.SetActive(true);
                }
                else
                {
                    lastLap.SetActive(false);
                }
            });
        }
    }

    private void GenerateBubble(System.Action<RaceBubble> cb)
    {
        GameObject obj = Instantiate(bubble);
        if (cb != null)
        {
            cb(obj.GetComponent<RaceBubble>());
        }
    }

    private void OnApplicationPause(bool focus)
    {
        Debug.LogError("OnApplicationPause =" + focus);
        // Unity passes true on pause and false on resume, so race info is requested again when the
        // application resumes.
        if (!focus)
        {
            ProxyManager.GetInstance().GetProxyByType<RaceProxy>().ReqGetRaceInfo();
        }
    }

    public void GameOver()
    {
        //最后一次updateisntance 播放大桥动画时间
        float delayTime = m_raceCameraController.reachAniTime - Time.time;
        if (delayTime < 0)
        {
            delayTime = 0;
        }
        gameoverTimer = TimerHeap.AddTimer((uint) (delayTime * 1000 + 1500), 0, () =>
        {
            Dictionary<int, RacePlayer> dic = GetInstance().GetPlayerController().playerDic;
            RaceSettle raceSettle = ProxyManager.GetInstance().GetProxyByType<RaceProxy>()
                .raceSettle;
            // Settlement entry i goes to finish child i; the first two play Win and the rest play
            // Faild. Every Pid must be in playerDic and finishObj needs a child for each entry.
            for (int i = 0; i < raceSettle.Data.Count; i++)
            {
                RaceSettleData data = raceSettle.Data[i];
                RacePlayer player = dic[data.Pid];
                player.obj.transform.SetParent(finishObj.GetChild(i));
                player.obj.transform.localPosition = Vector3.zero;
                player.obj.transform.localScale = Vector3.one;
                player.obj.transform.localEulerAngles = Vector3.zero;
                if (i < 2)
                {
                    player.PlayPlayerAnimator(AnimationKey.Win);
                }
                else
                {
                    player.PlayPlayerAnimator(AnimationKey.Faild);
                }
            }

            finishObj.gameObject.SetActive(true);

            EventDispatcher.TriggerEvent("GameOver");
        });
    }

    /// <summary>
    /// Reads the creature id in slot pos of question index for a 0-based round, using the same
    /// reflection as SetQuestion.
    /// </summary>
    public int GetAnswerId(int round, int index, int pos)
    {
        RacePath path = raceInfo.Path[round];
        OceanGameQuestionBean questionData =
            OceanGameQuestionMgr.instance.GetDataById(path.Path[index].Id);
        int fishId = (int) questionData.GetType().GetProperty("Creature" + (pos + 1))
            .GetValue(questionData, null);

        return fishId;
    }

    public void BubbleBroke(int index, int pos)
    {
        bubbleModelList[index][pos].Broke();
    }

    public void PauseGame(bool isPause)
    {
        // TimerHeap pausing is global, so the lap and game-over timers stop too.
        TimerHeap.isPause = isPause;
        m_racePlayerController.PauseGame(isPause);
    }

    public void Translation(bool isLeft)
    {
        m_racePlayerController.mainRole.Translation(isLeft);
    }

    /// <summary>
    /// Timers are deleted only when their id is nonzero. The player controller is null-checked
    /// because it exists only after the track has loaded.
    /// </summary>
    public void UnInit()
    {
        Debug.LogError("UnInit");
        RaceProxy curRaceProxy = ProxyManager.GetInstance().GetProxyByType<RaceProxy>();
        curRaceProxy.RemoveNotify();

        if (lapTimer > 0)
        {
            TimerHeap.DelTimer(lapTimer);
        }

        if (gameoverTimer > 0)
        {
            TimerHeap.DelTimer(gameoverTimer);
        }

        m_raceCameraController.UnInit();
        if (m_racePlayerController != null)
        {
            m_racePlayerController.UnInit();
        }
    }

    public int GetQuestionRoad()
    {
        return roadDataList[currentQuestionIndex].Road;
    }

    /// <summary>
    /// Sets the fishId field to highlight and fires "ShowQuestion" with 0; HideQuestion fires the
    /// same event with the caller's type.
    /// </summary>
    public void ShowQuestion(int index)
    {
        currentQuestionIndex = index;
        RoadData data = roadDataList[currentQuestionIndex];
        fishId = data.Id;
        EventDispatcher.TriggerEvent("ShowQuestion", 0);
    }

    public List<RaceBubble> GetCurrentBubbleList()
    {
        return bubbleModelList[currentQuestionIndex];
    }

    public void HideQuestion(int type)
    {
        EventDispatcher.TriggerEvent("ShowQuestion", type);
    }

    public void RoleCompleted(int roleIndex)
    {
    }

    private void OnDestroy()
    {
        if (bubbleModelList != null)
        {
            bubbleModelList.Clear();
        }

        roadDataList.Clear();
        UnInit();
    }
}
