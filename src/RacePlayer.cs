/*
 * Drives one racer in a lane-based swimming race. It builds the racer's scene objects, loads its
 * model and effects asynchronously, moves it along a shared path through a PlayerFollower, and
 * shifts it sideways between four lanes with tweens. Trigger hits from RacePlayerBehaviour route
 * into obstacle, question and finish-line handling. Transform, slow-down, collision and speed-up
 * effects all write the follower's speed and cancel or check each other's TimerHeap handles, so
 * the last effect applied decides the speed. Init must run first and its model callback must
 * finish before most other methods, because they read the model, follower and effect dictionary it
 * fills in.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Common;
using Vector3 = UnityEngine.Vector3;
using Random = System.Random;
using PathCreation;
using ResourceLoader;
using System;
using System.Linq;
using proxy;

/// <summary>
/// Per-racer controller; main-role-only work such as sounds, camera, UI events and proxy lane
/// changes is gated by isMainRole.
/// </summary>
public class RacePlayer
{
    public bool isMainRole;//是否主角
    
    /// <summary>
    /// Instanced character model, assigned only once the asynchronous model load completes.
    /// </summary>
    public GameObject obj;

    /// <summary>
    /// Player mesh renderer; it is disabled while the racer is transformed, and ReachEnd reads it
    /// to tell whether a transform is still active.
    /// </summary>
    public SkinnedMeshRenderer skin;

    /// <summary>
    /// Top object that carries the PlayerFollower and moves along the path; modelRoot under it
    /// takes the sideways lane offset.
    /// </summary>
    public GameObject rootObj;
    public Transform modelRoot;
    public CharacterController CharacterCtrl;
    /// <summary>
    /// Current lane, 0 to 3, which changes as SetPos steps the racer sideways.
    /// </summary>
    public int playerPos;
    /// <summary>
    /// TimerHeap handles; 0 means no timer is pending, and every cancel path resets the handle to 0
    /// after DelTimer.
    /// </summary>
    private uint m_slowDownTimer = 0;
    private uint m_speedUpTimer = 0;
    private uint m_collideTimer = 0;
    private uint m_transformTimer = 0;
    private uint m_adjustTimer = 0;
    private bool isRobot;
    private int round;
    /// <summary>
    /// Starting lane, fixed at Init; it is used for ranking delay, answer lookup and as
    /// AutoAnswer's target lane.
    /// </summary>
    public int roleIndex;

    /// <summary>
    /// Time of the last counted finish-line pass, used to ignore repeated End triggers within 10
    /// seconds.
    /// </summary>
    private float gameTime;

    /// <summary>
    /// Target lane for SetPos's chained steps; each finished tween moves one more lane toward it.
    /// </summary>
    private int questionIndex;

    //期望所处位置
    private int expectPos;

    private RacePlayerBehaviour m_racePlayerBehaviour;
    public PlayerFollower m_playerFollower;


    /// <summary>
    /// True while transformed or in the StartRun boost. It lets obstacles be smashed and keeps
    /// EnterSpeedUpArea from dropping the speed on exit.
    /// </summary>
    private bool isTransfrom;

    private List<int> questionList;

    public RaceModules raceModules;

    private OceanGameConfigMgr config;

    private GameObject transformModel;

    private Random random;

    private RaceProxy raceProxy;

    private MecanimBehaviour m_mecanimBehaviour;

    /// <summary>
    /// Effect instances keyed by the name passed to LoadEffect; entries appear only as each
    /// asynchronous load finishes.
    /// </summary>
    private Dictionary<string, GameObject> effecfDic;

    /// <summary>
    /// Sibling index of the last question gate touched, passed to GetAnswerId and BubbleBroke;
    /// ReachEnd resets it to 0 each lap.
    /// </summary>
    private int index;

    private Tween moveTween;

    private float resetQuestionTime = 10;

    /// <summary>
    /// Speed saved by PauseGame(true) and restored by PauseGame(false).
    /// </summary>
    private float currentSpeed;

    /// <summary>
    /// Seeding Random with the lane makes each robot's auto decisions repeat identically for the
    /// same starting lane.
    /// </summary>
    public void Init(RACE.RacePlayer racePlayer, int pos, bool isrobot = false)
    {
        random = new Random(pos);

        round = 0;
        isRobot = isrobot;
        raceModules = RaceMgr.GetInstance().GetPlayerController().raceModules;
        config = ExcelParser.DataMgrBase<OceanGameConfigMgr>.instance;

        questionIndex = 0;

        roleIndex = pos;
        playerPos = pos;
        m_slowDownTimer = 0;
        index = 0;
        raceProxy = ProxyManager.GetInstance().GetProxyByType<RaceProxy>();
        effecfDic = new Dictionary<string, GameObject>();
        rootObj = new GameObject();
        rootObj.name = roleIndex.ToString();
        Transform rootObjTran = rootObj.transform;
        rootObjTran.SetParent(RaceMgr.GetInstance().playerRoot);
        rootObjTran.localPosition = Vector3.zero;
        rootObjTran.localScale = Vector3.one;

        // modelRoot is a separate child of rootObj so lane offsets and the Race2 rotation can be
        // applied without touching the follower's path transform.
        GameObject temp = new GameObject();
        modelRoot = temp.transform;
        modelRoot.SetParent(rootObjTran);
        modelRoot.localPosition = Vector3.zero;
        modelRoot.localScale = Vector3.one;

        // Everything below runs only when the model finishes loading, so fields such as obj,
        // m_playerFollower, skin and effecfDic stay empty until then.
        PlayerSkinManager.InstanceRoleModel(racePlayer.Player, (modelObj) =>
        {
            obj = modelObj;
            modelObj.SetActive(true);
            Transform objTran = modelObj.transform;
            objTran.SetParent(modelRoot);
            objTran.localScale = Vector3.one;
            objTran.localPosition = Vector3.zero;
            // The behaviour on the model forwards trigger contacts to OnTriggerEvent; UnInit
            // removes this subscription.
            m_racePlayerBehaviour = modelObj.AddComponent<RacePlayerBehaviour>();
            m_racePlayerBehaviour.OnTriggerEvent += OnTriggerEvent;

            m_playerFollower = rootObj.AddComponent<PlayerFollower>();
            m_playerFollower.pathCreator = RaceMgr.GetInstance().pathTrans.GetComponent<PathCreator>();
            m_playerFollower.speed = ExcelParser.DataMgrBase<OceanGameConfigMgr>.instance.GetDataById(101).IntValue;
            if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Race)
            {
                // Lane offset is (lane − 2) × 2 + 1, so lanes 0..3 sit at −3, −1, 1, 3. Race
                // offsets along X; Race2 offsets along Y and rolls the model 90° about Z.
                modelRoot.localPosition = new Vector3((playerPos - 2) * 2 + 1, 0.73f, -0.14f);
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Race2)
            {
                m_playerFollower.ignoreAxis = PlayerFollower.IgnoreAxis.None;
                modelRoot.localPosition = new Vector3(-0.73f, (playerPos - 2) * 2 + 1, -0.14f);
                modelRoot.localEulerAngles = new Vector3(0, 0, 90);
            }


            m_mecanimBehaviour = modelObj.GetComponent<MecanimBehaviour>();
            // This call works here because m_racePlayerBehaviour is already set;
            // PlayPlayerAnimator does nothing before that.
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Float, true);

            skin = modelObj.GetComponent<SkinnedMeshRenderer>();

            // The controller is added only once, so a reused instance keeps its existing settings.
            if (CharacterCtrl == null)
            {
                CharacterCtrl = modelObj.AddComponent<CharacterController>();
                CharacterCtrl.center = new Vector3(0, 0.5f, 0);
                CharacterCtrl.radius = 0.4f;
                CharacterCtrl.height = 1;
            }

            // Starts the 10-second window that blocks End triggers right after spawning.
            gameTime = Time.time;
            // Overrides the config speed set above, so the racer stays still until StartRun or
            // UpdatePlayerData gives it a speed.
            m_playerFollower.speed = 0;
            LoadEffect("track_transfiguration");
            LoadEffect("track_speedup_tuowei");
            LoadEffect("track_slowdown");
            LoadEffect("track_dizzy");
            LoadEffect("zhangaiwu_shanhu");
            LoadEffect("zhangaiwu_tiegou");
            LoadEffect("zhangaiwu_shiban");
            // isMainRole is read when the callback runs, so it must be set before the model
            // finishes loading or this effect is never loaded.
            if (isMainRole)
            {
                LoadEffect("track_speedup_shexian");
            }

            RACE.RaceInfo raceInfo = RaceMgr.GetInstance().raceInfo;
            // When joining a race already past step 3, the main role skips to the lap-complete
            // path: round 1 becomes 2 inside ReachEnd.
            if (raceInfo.Step > 3&&isMainRole)
            {
                Core.EventDispatcher.TriggerEvent("HideUIPanel", UI.PanelType.LoadingPanel);
                round = 1;
                ReachEnd();
            }
            
        },null , MecanimBehaviour.AnimationKey.Idle, true);
    }

    /// <summary>
    /// Boosts the racer with config 109 speed for duration ticks, then falls back to base config
    /// 101 speed. The delay uses the same TimerHeap unit as the other timers here, which multiply
    /// config seconds by 1000. It requires the speed-up effects to have loaded.
    /// </summary>
    public void StartRun(ulong duration=0)
    {
        PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Swimming, true);
        m_playerFollower.speed = config.GetDataById(109).IntValue;
        // Marks the racer as boosted so obstacles are smashed and leaving a speed-up area does not
        // cut the boost short.
        isTransfrom = true;
        m_playerFollower.distanceTravelled = 0;
        if (isMainRole) effecfDic["track_speedup_shexian"].SetActive(true);
        effecfDic["track_speedup_tuowei"].SetActive(true);
        // Cancels any earlier boost timer so an older callback cannot end this boost early.
        if (m_speedUpTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_speedUpTimer);
            m_speedUpTimer = 0;
        }
        m_speedUpTimer = Core.TimerHeap.AddTimer((uint)duration,0, () =>
        {
            effecfDic["track_speedup_tuowei"].SetActive(false);
            if (isMainRole) effecfDic["track_speedup_shexian"].SetActive(false);
            m_playerFollower.speed = ExcelParser.DataMgrBase<OceanGameConfigMgr>.instance.GetDataById(101).IntValue;
            isTransfrom = false;
        }
        );
    }

    /// <summary>
    /// Moves exactly one lane per call with a 0.4 s tween. The tween's completion then calls SetPos
    /// again until playerPos equals expectPos. For example, from lane 0 with expectPos 3, the racer
    /// steps to 1, 2 and then 3, each after the previous tween ends.
    /// </summary>
    void SetPos(int pos)
    {
        float pos2 = 0;

        playerPos = pos;
        pos2 = (playerPos - 2) * 2 + 1;
        if (isMainRole)
        {
            // Only the main role reports its lane change to the proxy; other racers are moved
            // locally.
            raceProxy.ChangeRoad(playerPos);
        }

        // Killing the running tween drops its completion callback, so a new target lane replaces
        // the old chain rather than adding to it.
        if (moveTween != null) moveTween.Kill();
        if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Race)
        {
            moveTween = modelRoot.DOLocalMoveX(pos2, 0.4f);
        }
        else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Race2)
        {
            moveTween = modelRoot.DOLocalMoveY(pos2, 0.4f);
        }
        moveTween.SetEase(Ease.OutCubic);
        moveTween.onComplete = () =>
        {
            // Stops the chain once the target is reached; if expectPos changed mid-move, the next
            // step heads toward the new value.
            if (expectPos != playerPos)
            {
                if (expectPos > playerPos)
                {
                    SetPos(playerPos + 1);
                }
                else
                {
                    SetPos(playerPos - 1);
                }
            }
        };
    }

    /// <summary>
    /// Resyncs the racer from server data, but only at race step 3; any other step just hides the
    /// loading panel.
    /// </summary>
    public void UpdatePlayerData(RACE.RacePlayer racePlayer)
    {
        RACE.RaceInfo raceInfo = RaceMgr.GetInstance().raceInfo;
        if (raceInfo.Step == 3)
        {
            if (isMainRole)
            {
                // Elapsed race time is converted from milliseconds to seconds; for example,
                // CurTime − StartTime = 4500 gives 4.5.
                Core.EventDispatcher.TriggerEvent("StartGame", (raceInfo.CurTime - raceInfo.StartTime) / 1000f);
                Debug.LogError("racePlayer.Turn =" + racePlayer.Turn);
                round = racePlayer.Turn;
                RaceMgr.GetInstance().GetCameraController().CloseAnim();
                if (round == 1)
                {
                    RaceMgr.GetInstance().LoadQuestionModel(2);
                    Core.EventDispatcher.TriggerEvent("RoundUpdate", round);
                }


            }
            Debug.LogError("m_playerFollower.distanceTravelled =" + m_playerFollower.distanceTravelled);
            // Server position and speed overwrite local values, so any running timed speed effect
            // is replaced until its timer fires.
            m_playerFollower.distanceTravelled = racePlayer.Pos;
            m_playerFollower.speed = racePlayer.Speed;
            Debug.LogError("m_playerFollower.speed =" + m_playerFollower.speed);
            if (m_playerFollower.speed == 0)
            {
                PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Float, true);
            }
            else
            {
                PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Swimming, true);
            }
        }
        Core.EventDispatcher.TriggerEvent("HideUIPanel", UI.PanelType.LoadingPanel);
    }

    /// <summary>
    /// With probability config 108 out of 100, starts moving one lane toward the starting lane
    /// roleIndex. SetPos then keeps stepping until it arrives. It does nothing if the racer is
    /// already there or the roll fails.
    /// </summary>
    void AutoAnswer()
    {
        int chance = random.Next(0,100);
        if (chance < config.GetDataById(108).IntValue)
        {
            if (playerPos > roleIndex)
            {
                expectPos = roleIndex;
                SetPos(playerPos - 1);
            }
            else if(playerPos<roleIndex)
            {
                expectPos = roleIndex;
                SetPos(playerPos + 1);
            }
        }
    }

    /// <summary>
    /// Moves one lane left or right within lanes 0..3; a move past either edge is ignored.
    /// </summary>
    public void Translation(bool isLeft)
    {
        var moveIndex = playerPos;
        if (isLeft)
        {
            if (moveIndex > 0)
            {
                moveIndex--;
                expectPos = moveIndex;
                SetPos(moveIndex);
            }
        }
        else
        {
            if (moveIndex < 3)
            {
                moveIndex++;
                expectPos = moveIndex;
                SetPos(moveIndex);
            }
        }
    }

    /// <summary>
    /// Loads an effect prefab asynchronously and stores a hidden instance under modelRoot.
    /// Dictionary.Add throws if the same name finishes loading twice, so each name should be loaded
    /// once per racer.
    /// </summary>
    public void LoadEffect(string name)
    {
        var assetName = Utils.GetAssetName(name, AssetSuffixEnum.prefab);
        var resourceManager = Core.TSingleton<ResourceManagerNew>.GetInstance();
        resourceManager.LoadAssetAsync<GameObject>(assetName, "games_racing01_effect_"+name, (prefab) =>
        {
            GameObject effect = GameObject.Instantiate(prefab);
            effect.transform.SetParent(modelRoot);
            effect.transform.localEulerAngles = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = Vector3.zero;
            effect.gameObject.SetActive(false);
            effecfDic.Add(name, effect);
        });
    }

    /// <summary>
    /// Entering a speed-up area sets config 102 speed and shows the trail. Leaving restores base
    /// config 101 speed, except while isTransfrom is true, so a transform or StartRun boost keeps
    /// its higher speed.
    /// </summary>
    public void EnterSpeedUpArea(bool isEnter)
    {
        if (isEnter)
        {
            m_playerFollower.speed = config.GetDataById(102).IntValue;
            if (isMainRole)
            {
                effecfDic["track_speedup_shexian"].SetActive(true);
                var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150005);
                Core.EventDispatcher.TriggerEvent("SettingEvent.PlayEffectSound", audioData.AudioName+".ogg",audioData.AbName);
            }
            effecfDic["track_speedup_tuowei"].SetActive(true);
        }
        else
        {
            if (isTransfrom) return;
            m_playerFollower.speed = config.GetDataById(101).IntValue;
            if (isMainRole)
            {
                effecfDic["track_speedup_shexian"].SetActive(false);
                Core.EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");
            }
            effecfDic["track_speedup_tuowei"].SetActive(false);
        }
    }

    void OnTriggerEvent(Collider collider)
    {
        // The check order matters: "ObstacleFront" also contains "Obstacle", and "QuestionFront"
        // also contains "Question", so each Front name must be tested before its shorter match.
        var colliderName = collider.transform.name;
        if (colliderName.Contains("ObstacleFront"))
        {
            if (RaceMgr.GetInstance().isNeedObstacleGuide)
            {
                // Picks a neighbouring lane for the guide: lane 0 suggests lane 1, any other lane
                // suggests the lane to its left.
                int road1 = 0;
                if (playerPos == 0)
                {
                    road1 = 1;
                }
                else
                {
                    road1 = playerPos-1;
                }
                Core.EventDispatcher.TriggerEvent("ObstacleGuide",new List<int>(){road1,playerPos});
            }
        }
        else if (colliderName.Contains("Obstacle"))
        {
            // Only transformed or boosted racers smash obstacles here; a hit without that state
            // does nothing in this handler.
            if (isTransfrom)
            {
                // The obstacle mesh is assumed to be the collider's child at index 1; it is hidden
                // for 1000 ms and its smash effect stands in its place.
                GameObject obstacle = collider.transform.GetChild(1).gameObject;
                obstacle.SetActive(false);
                GameObject effect = null;
                int code = 0;
                if (obstacle.name.Equals("Obstacle_003"))
                {
                    effect = effecfDic["zhangaiwu_shiban"];
                    code = 150009;
                }
                else if (obstacle.name.Equals("Obstacle_002"))
                {
                    effect = effecfDic["zhangaiwu_tiegou"];
                    code = 150010;
                }
                else
                {
                    effect = effecfDic["zhangaiwu_shanhu"];
                    code = 150009;
                }
                // Each racer has one effect instance per obstacle type, so a second hit of the
                // same type within a second moves the same effect to the new obstacle.
                effect.SetActive(true);
                effect.transform.parent = collider.transform;
                effect.transform.position = obstacle.transform.position;
                effect.transform.rotation = obstacle.transform.rotation;
                effect.transform.localScale = obstacle.transform.localScale;
                Core.TimerHeap.AddTimer(1000, 0, () =>
                {
                    obstacle.SetActive(true);
                    effect.SetActive(false);
                    // Returns the borrowed effect to this racer's modelRoot so later hits can
                    // reuse it.
                    effect.transform.parent = modelRoot;
                });
                if (isMainRole)
                {
                    var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(code);
                    Core.EventDispatcher.TriggerEvent("SettingEvent.PlayEffectSound", audioData.AudioName+".ogg",audioData.AbName);
                }
            }
        }
        else if (colliderName.Contains("QuestionFront"))
        {
            // A QuestionFront marker's parent is the question gate, so the parent's sibling index
            // is the question index.
            index = collider.transform.parent.GetSiblingIndex();
            if (isMainRole)
            {
                RaceMgr.GetInstance().ShowQuestion(index);
                if (RaceMgr.GetInstance().isNeedTransformGuide)
                {
                    // After 6000 ms, if the racer is not in the answer lane reported by RaceMgr, a
                    // guide event is raised with that lane and the current lane.
                    Core.TimerHeap.AddTimer(6000, 0, () =>
                    {
                        int road = RaceMgr.GetInstance().GetQuestionRoad();
                        if (road != playerPos)
                        {
                            Core.EventDispatcher.TriggerEvent("TransformGuide",new List<int>(){road,playerPos});
                        }
                    });
                }
            }
        }
        else if (colliderName.Contains("Question"))
        {
            // A Question collider is the gate itself, so its own sibling index is used.
            index = collider.transform.GetSiblingIndex();
        }
        else if (colliderName.Equals("End"))
        {
            // Ignores End hits within 10 seconds of the last counted one, so lingering contact
            // with the line cannot count extra laps.
            if (Time.time - gameTime < 10)
            {
                return;
            }
            gameTime = Time.time;
            ReachEnd();
        }
    }

    /// <summary>
    /// Adds dis to the speed for 1000 ms, then subtracts it again. Only the most recent handle is
    /// kept in m_adjustTimer, so UnInit can cancel only the latest adjustment.
    /// </summary>
    public void AdjustPos(float dis)
    {
        m_playerFollower.speed = m_playerFollower.speed+dis;
        m_adjustTimer = Core.TimerHeap.AddTimer(1000, 0, () =>
        {
            m_playerFollower.speed -= dis;
        });
    }

    /// <summary>
    /// Counts a lap. On the final lap it stops the racer after a rank-based delay; otherwise the
    /// main role loads the next question set and announces the new round.
    /// </summary>
    void ReachEnd()
    {
        round += 1;
        Debug.Log("round =" + round);
        index = 0;
        if (round == RaceMgr.totalRound)
        {
            // Delay is 200 × rank + 500 ms, with rank = starting lane + 1. Lane 2 gives 1100 ms;
            // the main role uses rank 0.5, giving 600 ms.
            float rank = roleIndex + 1;
            if (isMainRole)
            {
                var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150013);
                Core.EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", audioData.AudioName+".ogg",audioData.AbName);
                RaceMgr.GetInstance().GetCameraController().PlayReachAni();
                Core.EventDispatcher.TriggerEvent("RoundUpdate", round);
                rank = 0.5f;
            }
            Core.TimerHeap.AddTimer((uint)(200 * rank + 500), 0, () =>
            {
                // A disabled skin means a transform is still active, so its pending timer is
                // cancelled and the model is reverted before the racer stops.
                if (skin.enabled == false)
                {
                    if (m_transformTimer > 0)
                    {
                        Core.TimerHeap.DelTimer(m_transformTimer);
                        m_transformTimer = 0;
                    }
                    TransformBack();
                }
                m_playerFollower.enabled = false;
                PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Float, true);
            });
        }
        else
        {
            if (isMainRole)
            {
                var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150011);
                Core.EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", audioData.AudioName+".ogg",audioData.AbName);
                RaceMgr.GetInstance().LoadQuestionModel(2);
                Core.EventDispatcher.TriggerEvent("RoundUpdate", round);
            }
        }
    }


    /// <summary>
    /// Loads the same-size prefab for fishId asynchronously. The callback gets a fresh instance,
    /// and is never called if the prefab fails to load.
    /// </summary>
    void GenerateFishModel(int fishId, Action<GameObject> cb)
    {        
        string model = CreatureParse.GetModel(fishId) + "_samesize" + ".prefab";

        var resourceManager = Core.TSingleton<ResourceManagerNew>.GetInstance();
        resourceManager.LoadAssetAsync<GameObject>(model, CreatureParse.GetSamesizePrefabAbName(fishId), (tempPrefab) =>
        {
            if (tempPrefab == null)
            {
                return;
            }
            GameObject fishModel= GameObject.Instantiate(tempPrefab);
            if (cb != null)
            {
                cb(fishModel);
            }
        });
    }

    /// <summary>
    /// Turns the racer into the answered fish: it breaks the question bubble, cancels slow-down and
    /// collision effects, and sets config 102 speed for config 103 seconds. Calling it while
    /// already transformed reverts the previous form first, so timers and models are not stacked.
    /// </summary>
    public void Transform()
    {
        //转换
        if (isTransfrom)
        {
            TransformBack();
        }
        // The answer depends on lap, question index and starting lane, so a racer's index must be
        // set by a question trigger before this runs.
        int fishId = RaceMgr.GetInstance().GetAnswerId(round, index, roleIndex);

        RaceMgr.GetInstance().BubbleBroke(index, playerPos);

        // Turning the effect off then on restarts it, even if it was already active.
        effecfDic["track_transfiguration"].SetActive(false);
        effecfDic["track_transfiguration"].SetActive(true);
        effecfDic["track_speedup_tuowei"].SetActive(true);
        if (isMainRole)
        {
            Debug.LogError("Transform");
            effecfDic["track_speedup_shexian"].SetActive(true);
            var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150005);
            Core.EventDispatcher.TriggerEvent("SettingEvent.PlayUISound",audioData.AudioName+".ogg",  audioData.AbName);

            RaceMgr.GetInstance().HideQuestion(1);
        }
        
        effecfDic["track_dizzy"].SetActive(false);
        effecfDic["track_slowdown"].SetActive(false);
        // Cancelling these timers stops their callbacks from resetting speed to base during the
        // transform.
        if (m_collideTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_collideTimer);
            m_collideTimer = 0;
        }

        if (m_slowDownTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_slowDownTimer);
            m_slowDownTimer = 0;
        }
        
        m_playerFollower.speed = config.GetDataById(102).IntValue;
        isTransfrom = true;
        if (m_transformTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_transformTimer);
            m_transformTimer = 0;
        }
        m_transformTimer = Core.TimerHeap.AddTimer((uint)(config.GetDataById(103).IntValue * 1000), 0, () =>
        {
            TransformBack();
        });
        // The fish model arrives asynchronously, while the player mesh is hidden right away below;
        // until the load finishes, no model is visible.
        GenerateFishModel(fishId,(model)=>
        {
            transformModel = model;
            transformModel.transform.SetParent(modelRoot);
            transformModel.transform.localPosition = new Vector3(0, 0, 2);
            transformModel.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            transformModel.transform.localEulerAngles = Vector3.zero;
            var foodPoint = "foodpoint";
            Transform tempTran = effecfDic["track_speedup_tuowei"].transform;
            // The speed trail is moved onto the fish's "foodpoint" child; TransformBack puts it
            // back under modelRoot.
            tempTran.SetParent(transformModel.transform.Find(foodPoint));
            tempTran.localPosition = new Vector3(0, 0, -0.2f);
            tempTran.localScale = new Vector3(2, 2, 2);
            tempTran.localEulerAngles = Vector3.zero;
            
            // The fish's own collider is switched off so it does not add trigger contacts of its
            // own.
            BoxCollider boxCollider = transformModel.transform.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = false;
            }

        });
        skin.enabled = false;
        
    }

    /// <summary>
    /// Restores the normal form: base config 101 speed, visible mesh, swimming animation and trail
    /// returned to modelRoot. The transfiguration effect is replayed and the fish model is
    /// destroyed.
    /// </summary>
    private void TransformBack()
    {
        isTransfrom = false;
        m_playerFollower.speed = config.GetDataById(101).IntValue;
        skin.enabled = true;
        PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Swimming, true);

        effecfDic["track_speedup_tuowei"].SetActive(false);
        effecfDic["track_speedup_tuowei"].transform.SetParent(modelRoot);
        if(isMainRole)
            effecfDic["track_speedup_shexian"].SetActive(false);
        effecfDic["track_transfiguration"].SetActive(false);
        effecfDic["track_transfiguration"].SetActive(true);
        UnityEngine.Object.Destroy(transformModel);
    }

    /// <summary>
    /// Stuns the racer at config 104 speed for config 106 seconds with a dizzy effect and a
    /// one-shot impact animation. After the impact animation, swimming resumes.
    /// </summary>
    public void CollideObstacle()
    {
        if (isMainRole)
        {
            var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150007);
            Core.EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", audioData.AudioName+".ogg", audioData.AbName);
            RaceMgr.GetInstance().GetCameraController().PlayShake(0.5f);
        }

        effecfDic["track_dizzy"].SetActive(true);
        if (m_collideTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_collideTimer);
            m_collideTimer = 0;
        }
        m_playerFollower.speed = config.GetDataById(104).IntValue;
        m_collideTimer = Core.TimerHeap.AddTimer((uint)(config.GetDataById(106).IntValue*1000), 0, () =>
        {
            effecfDic["track_dizzy"].SetActive(false);
            Core.TimerHeap.DelTimer(m_collideTimer);
            m_collideTimer = 0;
            // Base speed comes back only if no slow-down is pending; otherwise the slow-down timer
            // restores it when it ends.
            if (m_slowDownTimer == 0)
            {
                m_playerFollower.speed = config.GetDataById(101).IntValue;
            }
           
        });
        PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Impact,false,()=> {
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Swimming, true);
        });
    }

    /// <summary>
    /// Pausing saves the current speed and stops the racer; resuming restores it. Two pauses in a
    /// row save 0, so the resume after them leaves the racer still.
    /// </summary>
    public void PauseGame(bool isPause)
    {
        Debug.LogError("isPause =" + isPause);
        if (isPause)
        {
            currentSpeed = m_playerFollower.speed;
            m_playerFollower.speed = 0;
        }
        else
        {
            m_playerFollower.speed = currentSpeed;
            Debug.LogError("m_playerFollower.speed =" + m_playerFollower.speed);
        }
        
    }

    /// <summary>
    /// Applies the wrong-answer penalty: it breaks the bubble and slows the racer to config 104
    /// speed for config 105 seconds. Calling again restarts the timer.
    /// </summary>
    public void SlowDown()
    {
        if (isMainRole)
        {
            Debug.LogError("SlowDown");
            var audioData = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(150006);
            Core.EventDispatcher.TriggerEvent("SettingEvent.PlayUISound", audioData.AudioName+".ogg",audioData.AbName);
            RaceMgr.GetInstance().HideQuestion(2);
            RaceMgr.GetInstance().GetCameraController().PlayShake(0.5f);
        }
        RaceMgr.GetInstance().BubbleBroke(index, playerPos);
        effecfDic["track_slowdown"].SetActive(true);
        m_playerFollower.speed = config.GetDataById(104).IntValue;
        if(m_slowDownTimer>0)
        {
            Core.TimerHeap.DelTimer(m_slowDownTimer);
            m_slowDownTimer = 0;
        }      
        m_slowDownTimer =Core.TimerHeap.AddTimer((uint)(config.GetDataById(105).IntValue*1000), 0, () =>
        {
            effecfDic["track_slowdown"].SetActive(false);
            Core.TimerHeap.DelTimer(m_slowDownTimer);
            m_slowDownTimer = 0;
            // Mirrors CollideObstacle: the stun timer, if still pending, restores base speed when
            // it ends.
            if (m_collideTimer == 0)
            {
                m_playerFollower.speed = config.GetDataById(101).IntValue;
            }
           
        });
    }

    /// <summary>
    /// With probability config 108 out of 100, steps one lane: left unless already in lane 0, where
    /// it steps right.
    /// </summary>
    void AutoDodge()
    {
        int chance = random.Next(0, 100);
        if (chance < config.GetDataById(108).IntValue)
        {
            if (playerPos > 0)
            {
                Translation(true);
            }
            else
            {
                Translation(false);
            }
        }
    }

    /// <summary>
    /// Sets the target lane and takes the first step toward it; SetPos's tween chain covers the
    /// remaining lanes. It does nothing if the racer is already in that lane.
    /// </summary>
    public void ChangeRoad(int index)
    {
        if (playerPos > index)
        {
            expectPos = index;
            SetPos(playerPos - 1);
        }
        else if(playerPos<index)
        {
            expectPos = index;
            SetPos(playerPos + 1);
        }
    }
    /// <summary>
    /// Cancels every pending timer so no callback touches this racer afterwards, and unhooks the
    /// trigger handler. It reads m_racePlayerBehaviour, so the model load must have completed.
    /// </summary>
    public void UnInit()
    {
        if (m_slowDownTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_slowDownTimer);
            m_slowDownTimer = 0;
        }

        if (m_speedUpTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_speedUpTimer);
            m_speedUpTimer = 0;
        }

        if (m_collideTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_collideTimer);
            m_collideTimer = 0;
        }

        if (m_transformTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_transformTimer);
            m_transformTimer = 0;
        }

        if (m_adjustTimer > 0)
        {
            Core.TimerHeap.DelTimer(m_adjustTimer);
            m_adjustTimer = 0;
        }

        m_racePlayerBehaviour.OnTriggerEvent -= OnTriggerEvent;
        effecfDic.Clear();
        
    }

    public void PlayPlayerArriveAnimator(List<Transform> effectList)
    {
    }

    /// <summary>
    /// 播放海怪动画
    /// </summary>
    public void PlayPlayerAnimator(MecanimBehaviour.AnimationKey animationKey, bool isLoop = false,Action callbackFun = null)
    {
        // m_racePlayerBehaviour is set in the model-load callback, so calls made before the model
        // exists are ignored.
        if (m_racePlayerBehaviour)
        {
            m_mecanimBehaviour.PlayAnimation(animationKey,true,1.0f,false);
            
            // Only one-shot animations register a finish callback; looping ones never invoke
            // callbackFun.
            if (!isLoop)
            {
                m_mecanimBehaviour.RegisterFinishCallback(animationKey, mecanim =>
                {
                    if (callbackFun != null)
                    {
                        callbackFun();
                    }
                });
            }
        }
    }
}
