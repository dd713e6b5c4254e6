/*
 * Plays the boss's appearance, attack and hit animations through a MecanimBehaviour on the scene
 * object called boss. If that component is missing it is added, and its Animator is taken from the
 * children. Each play registers a finish callback that returns the boss to Idle. Without the boss
 * object or an Animator, every play call does nothing.
 */
using UnityEngine;

/// <summary>
/// 深海boss战的boss：出场、吐球和受击动作，动作播完回到待机
/// </summary>
public class DeepSeaBossController
{
    private MecanimBehaviour m_bossMecanim;

    public void Init()
    {
        GameObject bossObj = GameObject.Find("boss");
        if (bossObj != null)
        {
            m_bossMecanim = bossObj.GetComponent<MecanimBehaviour>();
            if (m_bossMecanim == null)
            {
                m_bossMecanim = bossObj.AddComponent<MecanimBehaviour>();
            }
            if (m_bossMecanim.m_animator == null)
            {
                m_bossMecanim.m_animator = bossObj.GetComponentInChildren<Animator>();
            }
        }
    }

    public void UnInit()
    {
        // After UnInit, play calls return early until Init runs again.
        m_bossMecanim = null;
    }

    public void PlayAppearance()
    {
        PlayBossAnimator(MecanimBehaviour.AnimationKey.Appearance);
    }

    public void PlaySpitBall()
    {
        PlayBossAnimator(MecanimBehaviour.AnimationKey.BossAttack);
    }

    public void PlayHit()
    {
        PlayBossAnimator(MecanimBehaviour.AnimationKey.BossHit);
    }

    private void PlayBossAnimator(MecanimBehaviour.AnimationKey animationKey)
    {
        if (m_bossMecanim == null || m_bossMecanim.m_animator == null)
        {
            return;
        }
        m_bossMecanim.PlayAnimation(animationKey, true);
        m_bossMecanim.RegisterFinishCallback(animationKey, (MecanimBehaviour mecanim) =>
        {
            mecanim.PlayAnimation(MecanimBehaviour.AnimationKey.Idle, true);
        });
    }
}
