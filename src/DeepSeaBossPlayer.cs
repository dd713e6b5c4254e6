/*
 * Stands for one seat's character in the boss quiz. Init marks the local player's seat by role id,
 * then spawns the model asynchronously. In that callback it places the model under the seat's
 * playerRoot child and loads six effects, all stored inactive in effectDic by name. DeepSeaBossMgr
 * then calls GetAnswer, GameAnswerOver and GameOver, which toggle those effects and play
 * animations through PlayPlayerAnimator. Every effect lookup assumes the async loads have
 * finished, because effectDic is filled only by load callbacks.
 */
using Core;
using Common;
using System;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using QUESTION;
using COMMON;
using proxy;
using System.Collections.Generic;

public class DeepSeaBossPlayer
{
    private MecanimBehaviour m_mecanimBehaviour;

    public bool isMainRole = false;

    public GameObject obj;

    private DeepSeaBossProxy bossProxy;

    /// <summary>
    /// Keys are the short effect names passed to LoadEffect and LoadEffect2.
    /// </summary>
    private Dictionary<string, GameObject> effectDic;

    /// <summary>
    /// Set in the model callback before LoadEffect runs, because LoadEffect parents its effects
    /// under it.
    /// </summary>
    private Transform dummyRoot;

    public int playerPos;

    /// <summary>
    /// Remembers which hammer effect GetAnswer showed, so GameAnswerOver can hide the same one.
    /// </summary>
    private string effectName;

    public void Init(QuestionPlayer racePlayer, int pos)
    {
        playerPos = pos;
        bossProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<DeepSeaBossProxy>();
        effectDic = new Dictionary<string, GameObject>();
        RoleData roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();
        // Only a seat whose role id matches the current role gets the halo and the speech sounds.
        if(racePlayer.Player.RoleId == roleData.roleId)
        {
            isMainRole = true;
        }
        PlayerSkinManager.InstanceRoleModel(racePlayer.Player, delegate (GameObject obj) 
        {
            this.obj = obj;
            obj.SetActive(true);
            Transform transObj = obj.transform;
            // playerRoot must have a child for every seat index, for example seat 2 goes under
            // child 2.
            transObj.SetParent(DeepSeaBossMgr.GetInstance().playerRoot.GetChild(playerPos));
            transObj.localScale = Vector3.one;
            transObj.localPosition = Vector3.zero;
            transObj.localEulerAngles = Vector3.zero;
            m_mecanimBehaviour = obj.GetComponent<MecanimBehaviour>();
            if (isMainRole)
            {
                transObj.parent.Find("player_halo").gameObject.SetActive(true);
            }
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.BattleIdle, true);

            dummyRoot = transObj.Find("Dummy_chuizi");
            LoadEffect("deepsea_boss_jinchui");
            LoadEffect("deepsea_boss_yinchu");
            LoadEffect("deepsea_boss_tiechui");

            LoadEffect2("boy_dizzy", "maps_tropic01_effect_");
            LoadEffect2("boss_chuizi_cx", "games_boss02_effect_");
            LoadEffect2("boss_chuizi_xs", "games_boss02_effect_");
        }, null,MecanimBehaviour.AnimationKey.Idle,true);
    }

    /// <summary>
    /// Loads bundle path + name and attaches the effect to the model root, with a zero local
    /// transform. Loading the same name twice would make Dictionary.Add throw.
    /// </summary>
    public void LoadEffect2(string name,string path)
    {
        string assetName = Utils.GetAssetName(name, AssetSuffixEnum.prefab);
        ResourceLoader.ResourceManagerNew rm = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        rm.LoadAssetAsync<GameObject>(assetName, path + name, delegate (GameObject prefab)
        {
            GameObject obj = GameObject.Instantiate(prefab);
            obj.transform.SetParent(this.obj.transform);
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.gameObject.SetActive(false);
            effectDic.Add(name, obj);
        });
    }

    public void GetAnswer(ShowAnswer answer)
    {
        // Answer sorts pick a hammer effect: Sort 1 gives jinchui, Sort 2 gives yinchu, and any
        // other value (such as 0 or 3) gives tiechui.
        if (!answer.Right)
        {
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Wrong, true);
        }
        else
        {
            effectName = null;
            if (answer.Sort == 1)
            {
                effectName = "deepsea_boss_jinchui";
            }
            else if (answer.Sort == 2)
            {
                effectName = "deepsea_boss_yinchu";
            }
            else
            {
                effectName = "deepsea_boss_tiechui";
            }
            // Turning the effect off and then on restarts it even if it is still active from an
            // earlier round.
            effectDic["boss_chuizi_cx"].SetActive(false);
            effectDic["boss_chuizi_cx"].SetActive(true);

            effectDic[effectName].gameObject.SetActive(true);
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.BossAttackIdle, true);
            // The sound is found by id in the AudioFilesMgr table, which supplies both the clip
            // name and its bundle.
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160005).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160005).AbName);
        }
    }

    public void GameAnswerOver()
    {
        // A null slot means no answer came in this round, so the else branch treats the player as
        // wrong.
        ShowAnswer answer = bossProxy.answerList[playerPos];
        if (answer != null && answer.Right)
        {
            // The attack clip does not loop. Once it finishes and returns to BattleIdle, the
            // callback swaps the hammer effects, and after a further delay of 1000 the player
            // turns around.
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.BossAttack, false, () =>
            {
                effectDic["boss_chuizi_xs"].SetActive(false);
                effectDic["boss_chuizi_xs"].SetActive(true);

                effectDic[effectName].gameObject.SetActive(false);
                if (isMainRole)
                {
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160009).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160009).AbName);
                }
                TimerHeap.AddTimer(1000, 0, () =>
                {
                    if (isMainRole)
                    {
                        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160013).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160013).AbName);
                    }
                    PlayPlayerAnimator(MecanimBehaviour.AnimationKey.TurnAround);
                });

            });

        }
        else
        {
            // The wrong-answer reaction waits 600, then shows the dizzy effect and hides it again
            // when the BossHit clip ends.
            TimerHeap.AddTimer(600, 0, () =>
            {
                effectDic["boy_dizzy"].gameObject.SetActive(true);


                if (isMainRole)
                {
                    EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160012).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160012).AbName);
                }

                PlayPlayerAnimator(MecanimBehaviour.AnimationKey.BossHit, false, () =>
                {
                    effectDic["boy_dizzy"].gameObject.SetActive(false);
                });
                
            });
        }
    }

    /// <summary>
    /// The player's own result is the settle entry whose Id equals playerPos. isWin stays true only
    /// if all four entries are wins. If every entry won, the pose is DrawGame; otherwise it is Win
    /// or BossFail from the player's own entry.
    /// </summary>
    public void GameOver()
    {
        effectDic["boy_dizzy"].gameObject.SetActive(false);
        dummyRoot.gameObject.SetActive(false);
        SettleData selfData = null;
        bool isWin = true;
        for (int i = 0; i < 4; i++)
        {
            SettleData data = bossProxy.settle.Data[i];
            if(data.Id == playerPos)
            {
                selfData = data;
            }
            if(!data.Win)
            {
                isWin = false;
            }
        }
        // Turns the model 180 degrees about the vertical axis for the end pose.
        obj.transform.localEulerAngles = new Vector3(0, -180, 0);
        if (isWin)
        {
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.DrawGame, true);
        }
        else if (selfData.Win)
        {
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.Win, true);
        }
        else
        {
            PlayPlayerAnimator(MecanimBehaviour.AnimationKey.BossFail, true);
        }
    }

    public void UnInit()
    {
        effectDic.Clear();
    }

    public void PlayPlayerArriveAnimator(List<Transform> effectList)
    {
    }

    /// <summary>
    /// Loads "games_boss02_model_" + name and parents it under the hammer dummy, rotated 90 degrees
    /// about z.
    /// </summary>
    public void LoadEffect(string name)
    {
        string assetName = Utils.GetAssetName(name, AssetSuffixEnum.prefab);
        ResourceLoader.ResourceManagerNew rm = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
        rm.LoadAssetAsync<GameObject>(assetName, "games_boss02_model_" + name, delegate (GameObject prefab)
        {
            GameObject obj = GameObject.Instantiate(prefab);
            obj.transform.SetParent(dummyRoot);
            obj.transform.localEulerAngles = new Vector3(0, 0, 90);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = Vector3.zero;
            obj.gameObject.SetActive(false);
            effectDic.Add(name, obj);
        });
    }

    /// <summary>
    /// Always starts the clip. Only non-looping clips register a finish callback, which goes back
    /// to BattleIdle and then runs callbackFun, so a looping clip never calls callbackFun.
    /// </summary>
    public void PlayPlayerAnimator(MecanimBehaviour.AnimationKey animationKey, bool isLoop = false,Action callbackFun = null)
    {
        m_mecanimBehaviour.PlayAnimation(animationKey, true,1,false);
        if (!isLoop)
        {
            m_mecanimBehaviour.RegisterFinishCallback(animationKey, new MecanimBehaviour.MecanimBehaviourCallback(delegate (MecanimBehaviour mecanim)
            {
                mecanim.PlayAnimation(MecanimBehaviour.AnimationKey.BattleIdle, true, 1, false);
                if(callbackFun != null)
                {
                    callbackFun();
                }
            }));
        }
    }
}
