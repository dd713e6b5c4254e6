/*
 * Drives the question-match boss. It finds the boss, its effect anchor bones, the projectile nodes
 * and three scenery animators under the scene's QuestionMatch object, then plays the appearance,
 * attack, hit, anger, win and escape sequences on request. Body clips run through a
 * MecanimBehaviour added to the Boss001 child. When a clip finishes, the boss drops back to an
 * idle chosen by the shared QuestionMatchProxy anger flag at that moment. Effects come from the
 * match effect manager and are either parented to a boss bone or only activated. Init must run
 * before any other call, because every field is filled there.
 */
using Common;
using Core;
using DG.Tweening;
using proxy;
using System;
using UI;
using UnityEngine;

public class QuestionBossController
{
    /// <summary>
    /// Root boss object. Its own Animator moves the whole boss, and GetBossDamagePos projects its
    /// position to place damage numbers.
    /// </summary>
    private Transform m_bossTrans;
    private Transform m_bossChildTrans;
    private QuestionMatchProxy m_proxy;
    private Animator m_dummyBossAnimator;
    private Animator m_coralreef004Ani;
    private Animator m_coralreef016Ani;
    private Animator m_groupfish002Ani;
    private MecanimBehaviour m_bossMecanim;
    private AudioSource m_bossAudioSource;
    /// <summary>
    /// World position of the boss skill_point. It is cached on the first ReleaseSkill call and
    /// every later projectile reuses it, even if the boss has moved since.
    /// </summary>
    private Vector3 m_skillPoint;
    private Transform m_bossSkillTrans;
    private Transform m_angerAttackTrans;
    private Transform m_normalAttackTrans;
    /// <summary>
    /// Stays true until the first ReleaseSkill call has cached m_skillPoint.
    /// </summary>
    private bool m_isSaveSkillPoint = true;
    private Transform m_effectComeTrail;      // boss出现时 拖尾
    private Transform m_effectFlyTrail;       // boss飞走时 拖尾
    private Transform m_effectWinSpray;       // boss认输特效

    public void Init()
    {
        // Every lookup uses a fixed hierarchy path below QuestionMatch, so renaming any of these
        // scene nodes breaks the methods that use the matching field. Only the Boss001 setup below
        // is guarded.
        GameObject questionMatch = GameObject.Find("QuestionMatch");
        m_bossTrans = questionMatch.transform.Find("Dummy_Boss");
        m_bossChildTrans = m_bossTrans.Find("boss/Boss001");
        m_effectComeTrail = m_bossTrans.Find("boss/Boss001/Bip001/Bip001 Pelvis/Bip001 Spine");
        m_effectFlyTrail = m_bossTrans.Find("boss/Boss001");
        m_effectWinSpray = m_bossTrans.Find("boss/Boss001/Bip001");
        m_bossSkillTrans = questionMatch.transform.Find("boss_skill");
        m_angerAttackTrans = m_bossSkillTrans.Find("anger_attack");
        m_normalAttackTrans = m_bossSkillTrans.Find("normal_attack");

        m_dummyBossAnimator = m_bossTrans.GetComponent<Animator>();
        m_coralreef016Ani = questionMatch.transform.Find("coralreef016_chuchang").GetComponent<Animator>();
        m_coralreef004Ani = questionMatch.transform.Find("coralreef004_chuchang").GetComponent<Animator>();
        m_groupfish002Ani = questionMatch.transform.Find("groupfish002_chuchang").GetComponent<Animator>();

        if (m_bossChildTrans)
        {
            // A MecanimBehaviour is added on each Init and wired to Boss001's own Animator.
            // PlayBossAnimator and PlayBossWinEffect rely on it, so they need Boss001 to have been
            // found.
            m_bossMecanim = m_bossChildTrans.gameObject.AddComponent<MecanimBehaviour>();
            m_bossMecanim.m_animator = m_bossChildTrans.GetComponent<Animator>();

            // An existing AudioSource is reused, and one is added only when none is present, so
            // GetBossAudio returns a source whenever Boss001 exists.
            m_bossAudioSource = m_bossChildTrans.gameObject.GetComponent<AudioSource>();
            if (m_bossAudioSource == null)
            {
                m_bossAudioSource = m_bossChildTrans.gameObject.AddComponent<AudioSource>();
            }
        }
        // Shared proxy whose anger flag picks the idle, attack and projectile variants throughout
        // this class.
        m_proxy= TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy>();
    }
    public void UnInit()
    {

    }
    public void PlayAppearance()
    {
        // The root animator moves the whole boss while Boss001 plays its own appearance clip, and
        // the three scenery animators start their entry clips in the same frame.
        m_dummyBossAnimator.Play("Dummy_Boss");

        m_coralreef004Ani.Play("fish_appear01");
        m_coralreef016Ani.Play("fish_appear02");
        m_groupfish002Ani.Play("fish_appear03");

        PlayBossAnimator(MecanimBehaviour.AnimationKey.Appearance);

        //拖尾
        GameObject comeTrail = QuestionMatchMgr.GetInstance().GetEffectMgr().GetEffect("effect_questionmatch",
           Utils.GetAssetName("boss_appearance_trail", AssetSuffixEnum.prefab));
        if (comeTrail != null)
        {
            // Passing false keeps the trail's local offset, so it snaps to the spine bone and
            // follows it. The flash effect below is not reparented and stays where the effect
            // manager placed it.
            comeTrail.transform.SetParent(m_effectComeTrail, false);
            comeTrail.SetActive(true);
        }
        //闪现
        GameObject comeEffect = QuestionMatchMgr.GetInstance().GetEffectMgr().GetEffect("effect_questionmatch",
          Utils.GetAssetName("boss_appearance_shachen", AssetSuffixEnum.prefab));
        if (comeEffect != null)
        {
            comeEffect.SetActive(true);
        }
    }
    private void PlayBossAnimator(MecanimBehaviour.AnimationKey animationKey, System.Action callbackFun = null)
    {
        // Starts the requested clip, then registers a finish callback that returns Boss001 to
        // AngerIdle or Idle. Anger is read when the clip ends, not when it starts, so an anger
        // notice during an attack makes the boss settle into the angry idle.
        m_bossMecanim.PlayAnimation(animationKey, true);
        m_bossMecanim.RegisterFinishCallback(animationKey, (MecanimBehaviour mecanim) =>
        {
            if (m_proxy.IsBossAngry())
            {
                mecanim.PlayAnimation(MecanimBehaviour.AnimationKey.AngerIdle, true);
            }
            else
            {
                mecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
            }
            // The caller's callback runs only after the idle clip has started, so it sees the boss
            // already back in idle.
            callbackFun?.Invoke();
        });
    }
    public void PlayBossAttackAnimator()
    {
       // For example, after the proxy has received a boss-anger notice this plays AngerAttack, and
       // before that plain Attack. Both return to idle through PlayBossAnimator.
       if (m_proxy.IsBossAngry())
        {
            PlayBossAnimator(MecanimBehaviour.AnimationKey.AngerAttack);
        }
        else
        {
            PlayBossAnimator(MecanimBehaviour.AnimationKey.Attack);
        }
    }
    public void PlayBossHit()
    {
        PlayBossAnimator(MecanimBehaviour.AnimationKey.Hit);
    }
    public void PlayBossAnger()
    {
        PlayBossAnimator(MecanimBehaviour.AnimationKey.Anger);
    }
    public void PlayBossWinEffect()
    {
        //喷血
        GameObject spray = QuestionMatchMgr.GetInstance().GetEffectMgr().GetEffect("effect_questionmatch",
            Utils.GetAssetName("boss_win_spray", AssetSuffixEnum.prefab));
        if (spray != null)
        {
            spray.transform.SetParent(m_effectWinSpray, false);
            spray.SetActive(true);
        }
        //碎壳
        GameObject shachen = QuestionMatchMgr.GetInstance().GetEffectMgr().GetEffect("effect_questionmatch",
          Utils.GetAssetName("boss_win_shachen", AssetSuffixEnum.prefab));
        if (shachen != null)
        {
            shachen.SetActive(true);
        }
        // Plays Win directly rather than through PlayBossAnimator, so no finish callback is
        // registered and the boss is not returned to an idle clip afterwards.
        m_bossMecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Win, true);
    }
    public void PlayBossEscape(System.Action callbackFun)
    {
        //飞走拖尾
       GameObject trail= QuestionMatchMgr.GetInstance().GetEffectMgr().GetEffect("effect_questionmatch",
            Utils.GetAssetName("boss_fly_trail", AssetSuffixEnum.prefab));
        if (trail != null)
        {
            trail.transform.SetParent(m_effectFlyTrail, false);
            trail.SetActive(true);
        }
        //飞走特效
        GameObject blast01 = QuestionMatchMgr.GetInstance().GetEffectMgr().GetEffect("effect_questionmatch",
         Utils.GetAssetName("boss_fly_blast_01", AssetSuffixEnum.prefab));
        if (blast01 != null)
        {
            blast01.SetActive(true);
        }
        GameObject blast02 = QuestionMatchMgr.GetInstance().GetEffectMgr().GetEffect("effect_questionmatch",
          Utils.GetAssetName("boss_fly_blast_02", AssetSuffixEnum.prefab));
        if (blast02 != null)
        {
            blast02.SetActive(true);
        }

        // The root escape clip and Boss001's Escape clip start together. callbackFun fires from
        // the Escape finish callback, after idle has resumed.
        m_dummyBossAnimator.Play("Dummy_Boss_escape");
        PlayBossAnimator(MecanimBehaviour.AnimationKey.Escape,callbackFun);
    }
    public void ReleaseSkill(Vector3 targetPoint,System.Action callbackFun=null)
    {
        // 播技能的时候把y重置到0，使技能对准玩家
        if (m_isSaveSkillPoint)
        {
            m_isSaveSkillPoint = false;
            // 只在第一次的时候保存bossSkill节点的初始化位置
            m_skillPoint = m_bossTrans.Find("boss/skill_point").position;
        }
        // Aims 1.5 units below the target: a target at (2, 3, 0) sends the projectile to (2, 1.5,
        // 0).
        Vector3 tempPlayerPoint = targetPoint- Vector3.up*1.5f;
        // The 0.08 s tween is a short lead-in. The projectile variant is chosen only when it
        // completes, so anger is read at that moment rather than at the call.
        m_bossSkillTrans.DOMoveY(0, 0.08f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (m_proxy.IsBossAngry())
            {
                // Scale tweens from the node's current scale toward 0.5 over the same 0.9 s as the
                // flight. It is not reset on completion, so later shots start at 0.5.
                m_angerAttackTrans.DOScale(0.5f, 0.9f);
                m_angerAttackTrans.position = m_skillPoint;
                m_angerAttackTrans.gameObject.SetActive(true);
                m_angerAttackTrans.DOMove(tempPlayerPoint, 0.9f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // The callback runs before the node is hidden and returned to its parent's
                    // origin, so the hit reaction starts on the frame the projectile arrives.
                    callbackFun?.Invoke();
                    m_angerAttackTrans.gameObject.SetActive(false);
                    m_angerAttackTrans.localPosition = Vector3.zero;
                });
            }
            else
            {
                // Same sequence as the angry branch, using the normal projectile node.
                m_normalAttackTrans.DOScale(0.5f, 0.9f);
                m_normalAttackTrans.position = m_skillPoint;
                m_normalAttackTrans.gameObject.SetActive(true);
                m_normalAttackTrans.DOMove(tempPlayerPoint, 0.9f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    callbackFun?.Invoke();
                    m_normalAttackTrans.gameObject.SetActive(false);
                    m_normalAttackTrans.localPosition = Vector3.zero;
                });
            }
        });
    }
    public AudioSource GetBossAudio()
    {
        return m_bossAudioSource;
    }
    public Vector2 GetBossDamagePos(RectTransform tran)
    {
        // Fixed world offset of (3.35, 5, 0), added to the boss position before projecting to the
        // screen.
        Vector3 tempVector = new Vector3(5.46f - 2.11f, 5f - 0f, 0);
        Vector3 bossPos = m_bossTrans.position;

        Canvas canvas = TSingletonM<UIManager>.GetInstance().Canvas; 
        // Unity expects a null camera for overlay canvases and the canvas camera otherwise when
        // mapping screen points into a RectTransform.
        Camera ui_cam = (canvas.renderMode == RenderMode.ScreenSpaceOverlay) ? null : canvas.worldCamera;

        // Projects the offset point through the main scene camera, then maps that screen point
        // into tran's local rectangle space, which is the returned value.
        Vector2 v = Camera.main.WorldToScreenPoint(bossPos + tempVector);
        Vector2 pt;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tran, v, ui_cam, out pt);
        return pt;
    }
}
