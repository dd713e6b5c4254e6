/*
 * Plays animations on a child Animator through a request queue and a per-frame state machine,
 * firing begin, halt and finish callbacks registered per AnimationKey. PlayAnimation appends a
 * request; when halting, it first calls the current key's halt callback, clears the queue and
 * resets to Prepare. Each Update runs UpdateAnimation, which writes the queue head into the
 * Animator's "AnimKey" and "ValidLock" parameters and waits one frame. It then waits until layer 0
 * reaches the state named after the key, applies the speed and calls the begin callback. In Play
 * it counts scaled time to a finish threshold, calls the finish callback, then takes the next
 * request if any, or queues Idle when asked.
 */
using System.Collections.Generic;
using UnityEngine;

public class MecanimBehaviour : MonoBehaviour {
    public Animator m_animator;
    /// <summary>
    /// Key of the request taken from the queue or now playing. It is reset to NONE once its finish
    /// callback has run.
    /// </summary>
    public AnimationKey m_lastPlayAnimationKey = AnimationKey.NONE;
    public MecanimState m_mecanimState = MecanimState.None;
    /// <summary>
    /// Speed of the current request, written to m_animator.speed on entering Play. It scales the
    /// whole Animator, and the Play timers advance by deltaTime times this speed.
    /// </summary>
    public float m_fLastPlaySpeed = 1.0f;

    public AnimatorStateInfo m_curAnimatorStateInfo;
    /// <summary>
    /// Counts seconds since the request was sent to the Animator: plain deltaTime until Play, then
    /// deltaTime times Animator speed. It is compared against the finish threshold and m_totalTime.
    /// </summary>
    public float m_fPastNormalizedTime = 0; //目前过去了多久
    /// <summary>
    /// Set by SetAnimationTotalTime and cleared when a key finishes, so it covers one play. While
    /// it is set, the finish also fires once m_fPastNormalizedTime reaches m_totalTime, even before
    /// the normal threshold.
    /// </summary>
    public bool m_isUseTotalTime = false; //是否使用总时间（用于播放带保镖的动作）
    float m_totalTime; //需要用时
    /// <summary>
    /// Holds the last non-zero layer-0 transition duration. It is subtracted from the finish
    /// threshold, so the finish fires that much before the clip end or m_FinishTime.
    /// </summary>
    public float m_transitTime; //转换时间
    /// <summary>
    /// Optional early finish point, in seconds. It is used only when it lies above m_transitTime
    /// and below the clip length, and it is reset to 0 once reached, so it must be set again for
    /// each play.
    /// </summary>
    public float m_FinishTime = 0;//Attack动画的第二个事件触发时间 
    /// <summary>
    /// Advances exactly like m_fPastNormalizedTime. Its only job is to notice when the threshold is
    /// reached, so that m_FinishTime can be cleared.
    /// </summary>
    float m_FinishCurrentTime = 0;//动画开始到目前为止的时间 
    
    /// <summary>
    /// One queued PlayAnimation request: the key, the Animator speed to apply, and whether to fall
    /// back to Idle after it finishes.
    /// </summary>
    private class AnimationKeyInfo {
        public AnimationKey m_eKey;
        public float m_fSpeed = 1;
        public bool m_bFinishToIdle;

        public AnimationKeyInfo() {

        }

        public AnimationKeyInfo(AnimationKey eKey, float fSpeed, bool bFinishToIdle) {
            m_eKey = eKey;
            m_fSpeed = fSpeed;
            m_bFinishToIdle = bFinishToIdle;
        }
    }
    
    /// <summary>
    /// Copied from the request being played, then checked after the finish callback to decide
    /// whether Idle is queued.
    /// </summary>
    protected bool m_bFinishToIdle;
    /// <summary>
    /// Pending requests, played head first. Halting clears the list, and the Prepare step leaves
    /// the head in place while the Animator is still in transition.
    /// </summary>
    private LinkedList<AnimationKeyInfo> m_PreparePlayAnimationKeyList = new LinkedList<AnimationKeyInfo>();

    public delegate void MecanimBehaviourCallback(MecanimBehaviour curBehaviour);
    /// <summary>
    /// Per-key delegate chains. A key can map to null after all its callbacks are removed, which is
    /// why each invocation checks for null.
    /// </summary>
    private Dictionary<AnimationKey, MecanimBehaviourCallback> m_OnAnimationBeginCallBackTable = new Dictionary<AnimationKey, MecanimBehaviourCallback>();
    private Dictionary<AnimationKey, MecanimBehaviourCallback> m_OnAnimationHaltCallBackTable = new Dictionary<AnimationKey, MecanimBehaviourCallback>();
    private Dictionary<AnimationKey, MecanimBehaviourCallback> m_OnAnimationFinishCallBackTable = new Dictionary<AnimationKey, MecanimBehaviourCallback>();
    
    /// <summary>
    /// Moves Prepare (or Finish) -&gt; BeginTransition -&gt; Transitioning -&gt; Play -&gt; Finish,
    /// running one branch per Update. Prepare and Finish both take the next queued request.
    /// </summary>
    public enum MecanimState {
        None,
        Prepare, //准备动作 
        BeginTransition, //过渡对下一个动作
        Transitioning,
        Play,
        Finish,
    }

    /// <summary>
    /// The integer value goes into the Animator's "AnimKey" parameter, and ToString() is matched
    /// against layer-0 state names. Renaming or renumbering a member therefore changes which
    /// Animator state it drives.
    /// </summary>
    public enum AnimationKey {
        NONE = 0,
        Idle = 1,
        Float = 2,
        Swimming = 3,
        Attack = 4,
        Hit = 5,
        Arrive = 6,
        Wrong = 7,
        Win = 8,
        Faild = 9,
        AngerIdle = 10,
        AngerAttack = 11,
        AngerHit = 12,
        Accompany = 13,
        AngerFilp = 14,
        NormalFilp = 15,
        Anger = 16,
        Appearance = 17,
        Walk = 18,
        Run = 19,
        OceanIdle=20,
        Escape=21,
        BattleIdle=22,
        /// <summary>
        /// 冲击 向前
        /// </summary>
        Impact = 24,
        /// <summary>
        /// 冲击 向后
        /// </summary>
        Impact2=25,
        /// <summary>
        /// 变身
        /// </summary>
        Change=26,
        /// <summary>
        /// 骑摩托
        /// </summary>
        DriveMoto=27,
        /// <summary>
        /// 潜艇
        /// </summary>
        DriveSubmarine=28,
        /// <summary>
        /// boss攻击
        /// </summary>
        BossAttack=29,
        /// <summary>
        /// boss攻击后待机
        /// </summary>
        BossAttackIdle=30,
        /// <summary>
        /// boss受击
        /// </summary>
        BossHit=31,
        /// <summary>
        /// 转身
        /// </summary>
        TurnAround=32,
        /// <summary>
        /// boss失败
        /// </summary>
        BossFail=33,
        /// <summary>
        /// 战斗平局
        /// </summary>
        DrawGame=34,
        /// <summary>
        /// 上方悬崖跳远
        /// </summary>
        LeftJump=35,
        /// <summary>
        /// 下方悬崖跳远
        /// </summary>
        RightJump=36,
        /// <summary>
        /// 跳跃
        /// </summary>
        Dive=37,
        /// <summary>
        /// 跃出海面
        /// </summary>
        OutCrop=38,
        /// <summary>
        /// 死亡
        /// </summary>
        Die=39,
        /// <summary>
        /// 枪待机
        /// </summary>
        GunIdle=40,
        /// <summary>
        /// 枪攻击
        /// </summary>
        GunAttack=41,
        /// <summary>
        /// 热气球上的待机动画
        /// </summary>
        StandInHotAir=42,
        /// <summary>
        /// 枪攻击击中
        /// </summary>
        GunHit = 43,
    }

    /// <summary>
    /// 注册关键帧被触发的回调
    /// </summary>
    /// <param name="eAnimationKey"></param>
    /// <param name="callback"></param>
    public void RegisterFinishCallback(AnimationKey eAnimationKey, MecanimBehaviourCallback callback)
    {
        // When the key has no entry, the delegate is stored as given. For an existing key, one
        // copy is removed first, so registering the same callback twice leaves it in the chain
        // once.
        if (!m_OnAnimationFinishCallBackTable.ContainsKey(eAnimationKey))
        {
            m_OnAnimationFinishCallBackTable.Add(eAnimationKey, callback);
        }
        else
        {
            m_OnAnimationFinishCallBackTable[eAnimationKey] -= callback;
            m_OnAnimationFinishCallBackTable[eAnimationKey] += callback;
        }
    }
    
    /// <summary>
    /// 注册halt动作的中断回调
    /// </summary>
    /// <param name="eAnimationKey"></param>
    /// <param name="callback"></param>
    public void RegisterHaltCallback(AnimationKey eAnimationKey, MecanimBehaviourCallback callback)
    {
        // Same add-or-replace rule as the finish table: a repeated registration of one delegate
        // does not duplicate it.
        if (!m_OnAnimationHaltCallBackTable.ContainsKey(eAnimationKey))
        {
            m_OnAnimationHaltCallBackTable.Add(eAnimationKey, callback);
        }
        else
        {
            m_OnAnimationHaltCallBackTable[eAnimationKey] -= callback;
            m_OnAnimationHaltCallBackTable[eAnimationKey] += callback;
        }
    }

    /// <summary>
    /// 注册开始动作的回调函数
    /// </summary>
    /// <param name="eAnimationKey"></param>
    /// <param name="callback"></param>
    public void RegisterBeginCallback(AnimationKey eAnimationKey, MecanimBehaviourCallback callback)
    {
        // Same add-or-replace rule as the other two tables.
        if (!m_OnAnimationBeginCallBackTable.ContainsKey(eAnimationKey))
        {
            m_OnAnimationBeginCallBackTable.Add(eAnimationKey, callback);
        }
        else
        {
            m_OnAnimationBeginCallBackTable[eAnimationKey] -= callback;
            m_OnAnimationBeginCallBackTable[eAnimationKey] += callback;
        }
    }
    
    /// <summary>
    /// 撤销动作结束
    /// </summary>
    /// <param name="eAnimationKey"></param>
    /// <param name="callback"></param>
    public void UnRegisterFinishCallback(AnimationKey eAnimationKey, MecanimBehaviourCallback callback)
    {
        // Reads the entry through the indexer, so the key must have been registered first, or a
        // KeyNotFoundException is thrown. The entry stays in the table, possibly as null.
        m_OnAnimationFinishCallBackTable[eAnimationKey] -= callback;
    }

    /// <summary>
    /// 撤销动作中断
    /// </summary>
    /// <param name="eAnimationKey"></param>
    /// <param name="callback"></param>
    public void UnRegisterHaltCallback(AnimationKey eAnimationKey, MecanimBehaviourCallback callback)
    {
        // Same precondition as UnRegisterFinishCallback: the key must already have an entry.
        m_OnAnimationHaltCallBackTable[eAnimationKey] -= callback;
    }

    /// <summary>
    /// 撤销开始动作
    /// </summary>
    /// <param name="eAnimationKey"></param>
    /// <param name="callback"></param>
    public void UnRegisterBeginCallback(AnimationKey eAnimationKey, MecanimBehaviourCallback callback)
    {
        // Same precondition as UnRegisterFinishCallback: the key must already have an entry.
        m_OnAnimationBeginCallBackTable[eAnimationKey] -= callback;
    }

    /// <summary>
    /// With bHalt, queued requests are dropped and the new one starts from Prepare on the next
    /// Update; without it, the request waits until the current key finishes. fAnimationSpeed
    /// becomes the whole Animator's speed, and bFinishToIdle queues Idle afterwards if nothing else
    /// waits.
    /// </summary>
    public bool PlayAnimation(AnimationKey eAnimationKey, bool bHalt = true, float fAnimationSpeed = 1, bool bFinishToIdle = false) {
        // Returns false only when NONE is requested while the current key is NONE. A NONE request
        // during a play still halts it and is queued like any other key.
        if (m_lastPlayAnimationKey == eAnimationKey && eAnimationKey == AnimationKey.NONE) {
            return false;
        }
        if (bHalt) {
            MecanimBehaviourCallback callBack = null;
            // Uses the key current at call time. That key is NONE after a finish, so a halt
            // between plays reaches only callbacks registered for NONE.
            if (m_OnAnimationHaltCallBackTable.TryGetValue(m_lastPlayAnimationKey, out callBack)) {
                if (callBack != null) {
                    callBack(this);
                }
            }
            m_PreparePlayAnimationKeyList.Clear();
            m_mecanimState = MecanimState.Prepare;
        }

        m_PreparePlayAnimationKeyList.AddLast(new AnimationKeyInfo(eAnimationKey, fAnimationSpeed, bFinishToIdle));
        if (bHalt) {
            m_mecanimState = MecanimState.Prepare;
        }
        return true;
    }
    /// <summary>
    /// 设置haul时间
    /// </summary>
    /// <param name="totalTime"></param>
    public void SetAnimationTotalTime(float totalTime)
    {
        // The flag is cleared by the next finish, so if this is set while another key is still
        // playing, that key's finish uses it up.
        m_totalTime = totalTime;
        m_isUseTotalTime = true;
    }
    /// <summary>
    /// Each call runs one branch. A request is picked up on frame 1 and moves to BeginTransition;
    /// frame 2 only moves it to Transitioning. From frame 3 the Transitioning check repeats until
    /// the Animator shows the target state, and then Play counts toward the finish.
    /// </summary>
    private void UpdateAnimation() {
        if (m_mecanimState == MecanimState.Prepare || m_mecanimState == MecanimState.Finish) {
            // An empty queue leaves the state unchanged, so a finished object stays in Finish and
            // the Animator keeps its last state until a request arrives.
            if (m_PreparePlayAnimationKeyList.Count == 0) {
                return;
            }
            // The head's values are copied before the transition check, so GetLastPlayAnimationKey
            // reports the pending key while the Animator is busy. The head is removed only when no
            // transition is running.
            m_lastPlayAnimationKey = m_PreparePlayAnimationKeyList.First.Value.m_eKey;
            m_bFinishToIdle = m_PreparePlayAnimationKeyList.First.Value.m_bFinishToIdle;
            m_fLastPlaySpeed = m_PreparePlayAnimationKeyList.First.Value.m_fSpeed;
            if (m_animator.IsInTransition(0)) {
                return;
            }
            m_PreparePlayAnimationKeyList.RemoveFirst();
            //这句 一定要最后调，不然通知到main里的state的时候，还如果马上执行里面的方法时，里面的key为空，找不到state
            m_animator.SetBool("ValidLock", true);
            // The enum's integer value selects the target state. ValidLock is cleared again once
            // that state is reached.
            m_animator.SetInteger("AnimKey", (int)m_lastPlayAnimationKey);
            m_mecanimState = MecanimState.BeginTransition;
            // Both timers restart here, so frames spent in the two transition steps count toward
            // the finish threshold.
            m_fPastNormalizedTime = 0;
            m_FinishCurrentTime = 0;
        }
        else if (m_mecanimState == MecanimState.BeginTransition) {
            // Spends exactly one frame here before the Animator state is inspected.
            m_mecanimState = MecanimState.Transitioning;
            m_fPastNormalizedTime += Time.deltaTime;
            m_FinishCurrentTime += Time.deltaTime;
        }
        else if (m_mecanimState == MecanimState.Transitioning) {
            // During a transition, UpdateCurAnimatorState reads the destination state, so the name
            // test checks where the Animator is heading. Play starts once that name equals the
            // key's enum name, or once the Animator is no longer in transition.
            UpdateCurAnimatorState();
            //动作不是想要的，并且还在过渡阶段
            if (!m_curAnimatorStateInfo.IsName(m_lastPlayAnimationKey.ToString()) && m_animator.IsInTransition(0) == true) {
                return;
            }

            m_animator.SetBool("ValidLock", false);
            // Speed is applied only here, so the transition into the state runs at the previous
            // speed.
            m_animator.speed = m_fLastPlaySpeed;
            m_mecanimState = MecanimState.Play;
            UpdateCurAnimatorState();
            MecanimBehaviourCallback callBack = null;
            if (m_OnAnimationBeginCallBackTable.TryGetValue(m_lastPlayAnimationKey, out callBack)) {
                if (callBack != null) {
                    callBack(this);
                }
            }
            m_fPastNormalizedTime += Time.deltaTime;
            m_FinishCurrentTime += Time.deltaTime;
        }
        else if (m_mecanimState == MecanimState.Play) {
            UpdateCurAnimatorState();
            // Holds the elapsed seconds at which the finish fires. Example: clip length 2.0 and
            // m_transitTime 0.25; m_FinishTime 1.0 gives 0.75, while m_FinishTime 0 or above 2.0
            // gives 1.75.
            float finish = 0;
            //第二个事件时间小于动作总时间，并且大于转换时间
            if(m_FinishTime< m_curAnimatorStateInfo.length&& m_FinishTime- m_transitTime>0)
            {
                finish = m_FinishTime - m_transitTime;
            }
            //其他情况按动作总时间减去转换时间
            else if (m_FinishTime> m_curAnimatorStateInfo.length && m_FinishTime - m_transitTime > 0&& m_FinishTime >0)
            {
                finish = m_curAnimatorStateInfo.length - m_transitTime;
            }
            else
            {
                finish = m_curAnimatorStateInfo.length - m_transitTime;
            }
                // On the frame the threshold is reached, m_FinishTime is cleared. The check below
                // still compares against this frame's finish value, so the finish callback runs on
                // that same frame.
                if (m_FinishCurrentTime< finish)
                {
                    m_FinishCurrentTime += Time.deltaTime * m_animator.speed;
                }
                else
                {
                    m_FinishTime = 0;
                }

            // Below the threshold, the timer advances and the method returns. With a total time
            // set, that return is skipped once m_totalTime is reached, so the finish fires at
            // whichever comes first. Example: with finish 1.75 and total 0.5, it fires on the
            // frame the timer reaches 0.5.
            if (m_fPastNormalizedTime < finish ) {
                m_fPastNormalizedTime += Time.deltaTime * m_animator.speed;
                if (m_isUseTotalTime)
                {
                    if (m_fPastNormalizedTime < m_totalTime)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
                
            }
      
            MecanimBehaviourCallback callBack = null;
            // An entry that has become null is logged as an error, while a key with no entry
            // finishes silently.
            if(m_OnAnimationFinishCallBackTable.TryGetValue(m_lastPlayAnimationKey, out callBack)) {
                if (callBack != null) {
                    callBack(this);
                }
                else {
                    Debug.LogError("没有回调:" + m_lastPlayAnimationKey);
                }
            }
            // Clearing the key and the total-time flag ends this play. From Finish, the next
            // Update takes the next queued request, if there is one.
            m_lastPlayAnimationKey = AnimationKey.NONE;
            m_mecanimState = MecanimState.Finish;
            m_isUseTotalTime = false;
            if (m_bFinishToIdle) {
                //最后动画播放完成,最近输入队列中没有动作要执行
                if (m_PreparePlayAnimationKeyList.Count == 0) {
                    // Idle is queued at speed 1 with no fall-back of its own, and only when
                    // nothing else waits, so queued requests take priority.
                    AnimationKeyInfo info = new AnimationKeyInfo(AnimationKey.Idle, 1.0f, false);
                    m_PreparePlayAnimationKeyList.AddLast(info);
                    m_mecanimState = MecanimState.Prepare;
                }
            }
        }
    }

    /// <summary>
    /// Reads layer 0 only: the destination state while in transition, otherwise the current one.
    /// m_transitTime is overwritten only by a non-zero duration, so it keeps the last transition's
    /// value between transitions.
    /// </summary>
    private void UpdateCurAnimatorState() {
        if (m_animator.IsInTransition(0)) {
            m_curAnimatorStateInfo = m_animator.GetNextAnimatorStateInfo(0);
        } else {
            m_curAnimatorStateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        }
        AnimatorTransitionInfo transInfo = m_animator.GetAnimatorTransitionInfo(0);
        if (transInfo.duration != 0) {
            m_transitTime = transInfo.duration;
        }
    }

    /// <summary>
    /// Returns NONE between a finish and the next request being taken from the queue.
    /// </summary>
    public AnimationKey GetLastPlayAnimationKey() {
        return m_lastPlayAnimationKey;
    }

    #region Unity相关
    /// <summary>
    /// Needs an Animator on this object or a child. The first one found is cached, and its state is
    /// read once so that m_curAnimatorStateInfo and m_transitTime start filled.
    /// </summary>
    private void Awake() {
        m_animator = gameObject.GetComponentInChildren<Animator>();
        UpdateCurAnimatorState();
    }

    // Update is called once per frame
    void Update() {
        // The state machine advances only here, so each state step takes at least one frame.
        UpdateAnimation();
    }
    #endregion
}
