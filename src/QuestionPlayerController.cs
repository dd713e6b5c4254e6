/*
 * Drives the player models and the per-player answer cards of the question-match scene. Init
 * caches the four skill-card slots. GeneratePlayer replaces the models, loading one per player
 * into the player_N slots and recording the slot positions. Later calls index those lists by
 * player number to play animations, fetch audio sources, convert positions to UI space, swap slots
 * and run the card reveal in ReleaseSkill. ReleaseSkill chains one-second DOTween delays to time
 * the reveal, the verdict and the attack before it calls back.
 */
using Common;
using Core;
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using ExcelParser;

public class QuestionPlayerController
{
    private Transform m_playerTrans;
    private Transform m_delayTrans;
    private List<Vector3> m_playerPointList = new List<Vector3>();
    private List<GameObject> m_playerObjList = new List<GameObject>();
    private List<MecanimBehaviour> m_mecanimList = new List<MecanimBehaviour>();
    private List<Transform> m_rightList = new List<Transform>();
    private List<Transform> m_wrongList = new List<Transform>();
    private List<Animation> m_cardAniList = new List<Animation>();
    private List<SpriteRenderer> m_cardSpriteList = new List<SpriteRenderer>();
    public void Init()
    {
        Transform tempTrans = GameObject.Find("QuestionMatch").transform.Find("player_skill").transform;
        m_playerTrans = GameObject.Find("QuestionMatch").transform.Find("player").transform;
        m_delayTrans = tempTrans.Find("boss_point");
        // A missing skill_N slot is skipped without a placeholder, so the card lists line up with
        // slot numbers only while every earlier slot exists.
        for (int i = 0; i < 4; i++)
        {
            Transform skillTrans = tempTrans.Find("skill_" + (i + 1) + "/skill_card");
            if (skillTrans)
            {
                Transform rightTrans = skillTrans.Find("Right");
                Transform wrongTrans = skillTrans.Find("Wrong");
                rightTrans.gameObject.SetActive(false);
                wrongTrans.gameObject.SetActive(false);
                m_rightList.Add(rightTrans);
                m_wrongList.Add(wrongTrans);
                m_cardAniList.Add(skillTrans.GetComponent<Animation>());
                m_cardSpriteList.Add(skillTrans.Find("Sprite").GetComponent<SpriteRenderer>());
            }
        }
    }
    public void UnInit()
    {
        if (m_playerPointList != null)
        {
            m_playerPointList.Clear();
            m_playerPointList = null;
        }
        if (m_playerObjList != null)
        {
            m_playerObjList.Clear();
            m_playerObjList = null;
        }
        if (m_mecanimList != null)
        {
            m_mecanimList.Clear();
            m_mecanimList = null;
        }
        if (m_rightList != null)
        {
            m_rightList.Clear();
            m_rightList = null;
        }
        if (m_wrongList != null)
        {
            m_wrongList.Clear();
            m_wrongList = null;
        }
        if (m_cardAniList != null)
        {
            m_cardAniList.Clear();
            m_cardAniList = null;
        }
        if (m_cardSpriteList != null)
        {
            m_cardSpriteList.Clear();
            m_cardSpriteList = null;
        }
    }
    public void GeneratePlayer(List<MatchPlayerInfo> matchPlayerList)
    {
        //清除原有角色
        for (int i = 0; i < m_playerObjList.Count; i++)
        {
            // Object.Destroy takes effect at the end of the frame; the references are cleared
            // right away.
            Object.Destroy(m_playerObjList[i]);
        }
        m_playerObjList.Clear();
        m_mecanimList.Clear();
        m_playerPointList.Clear();

        for (int i = 0; i < matchPlayerList.Count; i++)
        {
            int index = i;
            // Slot names follow list order (player_1, player_2, ...); a player without a matching
            // slot gets no model and no point.
            Transform tempTrans = m_playerTrans.Find("player_" + (i + 1));
            if (tempTrans)
            {
                m_playerPointList.Add(tempTrans.position);

                COMMON.Surface s = matchPlayerList[index].GetSurface();
                // Loading is asynchronous: m_playerObjList and m_mecanimList grow in completion
                // order, while m_playerPointList was filled in slot order.
                PlayerSkinManager.InstanceRoleModel(s, (obj) =>
                {
                    m_playerObjList.Add(obj);
                    obj.SetActive(true);
                    obj.name = s.Name;
                    Transform skillTrans = obj.transform;
                    skillTrans.gameObject.layer = 8;
                    skillTrans.SetParent(tempTrans);//挂载到角色坐标
                    skillTrans.localScale = Vector3.one;
                    skillTrans.localPosition = Vector3.down * 1.5f;
                    //修改角色材质
                    SkinnedMeshRenderer render = skillTrans.GetComponent<SkinnedMeshRenderer>();
                    // Reading .material gives this renderer its own material instance, so the
                    // shader change affects only this model.
                    render.material.shader = Shader.Find("TN/Diffuse");
                    //缓存角色动画
                    MecanimBehaviour mecanim = skillTrans.GetComponent<MecanimBehaviour>();
                    mecanim.m_animator = skillTrans.GetComponent<Animator>();
                    mecanim.PlayAnimation(MecanimBehaviour.AnimationKey.BattleIdle, true, 1f, false);
                    m_mecanimList.Add(mecanim);
                    //添加音频
                    if (skillTrans.gameObject.GetComponent<AudioSource>() == null)
                    {
                        skillTrans.gameObject.AddComponent<AudioSource>();
                    }
                },null,MecanimBehaviour.AnimationKey.Idle, true);
            }
        }
    }
    /// <summary>
    /// 角色入场动画
    /// </summary>
    public void PlayPlayerArriveAnimator(List<Transform> effectList)
    {
        // Each player's Arrive finish hides every entry of effectList, not just its own, so the
        // first model to finish clears all of them.
        for (int i = 0; i < m_playerObjList.Count; i++)
        {
            m_playerObjList[i].SetActive(true);

            //audio
            EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string, AudioSource>("SettingEvent.PlayLogicSound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, Common.Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(100013).AudioName, AssetSuffixEnum.ogg), GetPlayerAudio(i));

            //animator
            PlayPlayerAnimator(i, MecanimBehaviour.AnimationKey.Arrive, false, () =>
            {
                for (int j = 0; j < effectList.Count; j++)
                {
                    effectList[j].gameObject.SetActive(false);
                }
            });
        }
        // The 0.05-second scale tween to 1 serves as a short delay. When it completes, effect i is
        // moved onto player i's Bip001 bone at its origin and shown, so effectList needs at least
        // as many entries as there are models.
        m_playerTrans.DOScale(1f, 0.05f).SetEase(Ease.InSine).OnComplete(() =>
        {
            for (int i = 0; i < m_playerObjList.Count; i++)
            {
                Transform tempTrans = effectList[i];
                Transform tranSParent = tempTrans.parent;

                Transform playerTrans = m_playerObjList[i].transform;
                Transform rootTrans = playerTrans.Find("Bip001");
                tempTrans.SetParent(rootTrans);
                tempTrans.localPosition = Vector3.zero;
                tempTrans.gameObject.SetActive(true);
            }
        });
    }
    public void PlayPlayerAnimator(int index, MecanimBehaviour.AnimationKey animationKey, bool isLoop = false, System.Action callbackFun=null)
    {
        // index is a position in m_mecanimList, which follows load-completion order.
        MecanimBehaviour mecanim = m_mecanimList[index];
        if (mecanim)
        {
            mecanim.PlayAnimation(animationKey, true, 1f, false);
            // Looping clips register no finish handler, so callbackFun is never called for them.
            // One-shot clips return to BattleIdle before callbackFun runs.
            if (!isLoop)
            {
                mecanim.RegisterFinishCallback(animationKey, (m)=> {
                    m.PlayAnimation(MecanimBehaviour.AnimationKey.BattleIdle, true, 1f, false);
                    if (callbackFun!=null)
                    {
                        callbackFun();
                    }
                });
            }
        }
    }
    /// <summary>
    /// 获取玩家角色挂载点坐标
    /// </summary>
    public Vector3 GetPlayerPoint(int index)
    {
        return m_playerPointList[index];
    }
    /// <summary>
    /// 获取伤害coin的坐标
    /// </summary>
    public Vector2 GetPlayerDamagePos(RectTransform tran,int index)
    {
        // Projects the slot position into screen space with Camera.main, then into tran's local
        // space. An overlay canvas passes a null camera to RectTransformUtility, and other modes
        // pass the canvas's world camera.
        Vector3 worldPos = GetPlayerPoint(index);
        Canvas canvas = UI.UIManager.GetInstance().Canvas;
        Camera camera = canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
        Vector2 screenPoint = Camera.main.WorldToScreenPoint(worldPos);
        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tran, screenPoint, camera, out localPoint);
        return localPoint;
    }
    /// <summary>
    /// 获取角色音频
    /// </summary>
    public AudioSource GetPlayerAudio(int index)
    {
        // Adds an AudioSource on first use, so a loaded model always yields one.
        AudioSource audioSource = m_playerObjList[index].GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = m_playerObjList[index].AddComponent<AudioSource>();
        }
        return audioSource;
    }
    /// <summary>
    /// Puts players into slots in reverse: with three models, model 0 goes to player_3, model 1 to
    /// player_2 and model 2 to player_1. Each keeps its local y (the -1.5 offset from
    /// GeneratePlayer) with x and z zeroed, and its recorded point becomes the new slot position.
    /// </summary>
    public void AwardChangePlayerSteats()
    {
        int reduceTransForm = m_playerObjList.Count;
        for (int i = 0; i < m_playerObjList.Count; i++)
        {
            Transform slot = m_playerTrans.Find("player_" + reduceTransForm);
            reduceTransForm--;
            if (slot != null)
            {
                m_playerObjList[i].transform.SetParent(slot);
                m_playerObjList[i].transform.localPosition = new Vector3(0, m_playerObjList[i].transform.localPosition.y, 0);  //y局部坐标不变
                m_playerPointList[i] = slot.position;
            }
        }
    }
    /// <summary>
    /// 角色出技能
    /// </summary>
    public void ReleaseSkill(int topicId,int answer, bool isRight, int index, System.Action<Vector3> callbackFun)
    {
        string tempAniName = "skill_up";
        // For index 0 this gives skill_attack001.
        string tempAttackName = "skill_attack00" + (index + 1);
        Animation tempCardAni = m_cardAniList[index];
        // A missing or destroyed Animation at this index ends the call without invoking
        // callbackFun.
        if (!tempCardAni)
        {
            UnityEngine.Debug.LogError("目标下标不存在 --> " + index);
            return;
        }
        GameObject tempCardAniObj = tempCardAni.gameObject;
        GameObject tempRightObj = m_rightList[index].gameObject;
        GameObject tempWrongObj = m_wrongList[index].gameObject;
        GameObject tempSpriteObj = m_cardSpriteList[index].gameObject;
        tempCardAniObj.SetActive(true);
        tempCardAni.Play(tempAniName);
        //思路
        /*
		 * 根据题目id + answer获取图片资源路径
		 * 设置到对应的下标下
		 * 根据是否正确，播放资源
		 */
        string tempName = QuestionMatchParse.GetSprite(topicId, answer) + ".png";
        // The sprite is loaded by file name with an empty bundle name.
        string tempABName = string.Empty;
        ResourceLoader.ResourceManagerNew.GetInstance().LoadAssetAsync<Sprite>(tempName, tempABName, (res) =>
        {
            // On a failed load nothing further runs: callbackFun is not called and the card stays
            // active.
            if (res == null)
            {
                UnityEngine.Debug.LogError("资源加载失败：" + tempName);
                return;
            }
            tempSpriteObj.SetActive(true);
            m_cardSpriteList[index].sprite = res;

            // DOScaleX(2, 1f) on m_delayTrans works only as a one-second delay; once its X scale
            // is 2 the tween changes nothing. Its nested uses space out the verdict, the hiding
            // and the attack.
            m_delayTrans.DOScaleX(2, 1f).SetEase(Ease.InSine).OnComplete(() =>
            {
                //显示
                tempRightObj.SetActive(isRight);
                tempWrongObj.SetActive(!isRight);
                if (isRight)
                {
                    //播放音效
                    EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string>("SettingEvent.PlayEffectSound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, DataMgrBase<AudioFilesMgr>.instance.GetDataById(100005).AudioName + ".ogg");
                }
                else
                {
                    //玩家动画
                    PlayPlayerAnimator(index, MecanimBehaviour.AnimationKey.Wrong);
                    //播放音效
                    EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string>("SettingEvent.PlayEffectSound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, DataMgrBase<AudioFilesMgr>.instance.GetDataById(100004).AudioName + ".ogg");
                }

                m_delayTrans.DOScaleX(2, 1f).SetEase(Ease.InSine).OnComplete(() =>
                {
                    tempRightObj.SetActive(false);
                    tempWrongObj.SetActive(false);
                    tempSpriteObj.SetActive(false);
                    // A right answer plays the attack clip and sound, then after one more second
                    // hides the card and reports Vector3.zero. A wrong answer hides the card at
                    // once and reports the card's world position.
                    if (isRight)
                    {
                        tempCardAni.Play(tempAttackName);
                        //播放音效
                        EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string>("SettingEvent.PlayEffectSound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, Common.Utils.GetAssetName(DataMgrBase<AudioFilesMgr>.instance.GetDataById(100014).AudioName, AssetSuffixEnum.ogg));

                        m_delayTrans.DOScaleX(2, 1f).SetEase(Ease.InSine).OnComplete(() =>
                        {
                            tempCardAniObj.SetActive(false);
                            if (callbackFun != null)
                            {
                                callbackFun(Vector3.zero);
                            }
                        });
                    }
                    else
                    {
                        tempCardAniObj.SetActive(false);
                        if (callbackFun != null)
                        {
                            callbackFun(tempCardAniObj.transform.position);
                        }
                    }
                });
            });
        });
    }
}
