/*
 * Defines the scene's entities and their EntityData payloads. Cannons and seated actors turn
 * toward the boss on "LookAtBoss". The cannon whose seat matches an answer raises CreatBulletGo
 * and passes along whether the answer was right. A bullet flies to the boss position it captured
 * at Init, then stops updating. Its Destroy recycles the pooled bullet and raises the hit-effect
 * event when the answer was right. A particle entity runs until its duration has passed and its
 * particles are dead, then hands its object back through a callback. An entity ends itself by
 * clearing IsUpdate.
 */
using System;
using Abs;
using Core;
using UnityEngine;

namespace OceanLand
{
    /// <summary>
    /// 场景相机
    /// </summary>
    public class CameraEntity : AbsEntity
    {
        public CameraEntity()
        {
        }

        public override void RegisterMsgHandler()
        {
        }
    }

    /// <summary>
    /// boss
    /// </summary>
    public class BossEntity : AbsEntity
    {
        public BossEntity()
        {
        }

        public override void RegisterMsgHandler()
        {
        }
    }

    public class PaoTaiEntityData : EntityData
    {
        public int Index { get; set; }
    }

    /// <summary>
    /// 炮台：跟踪的是座位节点，炮台模型在它的第0个子节点下，模型节点转向boss，炮弹从这里发出；
    /// 座位（1到4）上的角色答题时开炮，答对的炮弹击中boss
    /// </summary>
    public class PaoTaiEntity : AbsEntity
    {
        public PaoTaiEntity()
        {
        }

        public Transform FirePointTrans { get; private set; }

        public override void Init()
        {
            // Child 0 of the tracked seat node must be the cannon model; it is both what rotates
            // and where bullets start.
            FirePointTrans = (EntityData.TrackObj as GameObject).transform.GetChild(0);
            base.Init();
        }

        public override void RegisterMsgHandler()
        {
            RegisterMessage("LookAtBoss", LookAtBoss);
            RegisterMessage(TriggerMsg.OnActorAnswer, OnActorAnswer);
        }

        private void LookAtBoss(IBody body)
        {
            Transform target = (body as LookAtBoosNotify).Target;
            if (target != null)
            {
                // Only the model child turns, fully in 3D, so it can pitch toward the boss.
                FirePointTrans.LookAt(target);
            }
        }

        private void OnActorAnswer(IBody body)
        {
            ActorAnswerEffectNotify notify = body as ActorAnswerEffectNotify;
            // notify.Index is zero-based while seats run from 1 to 4, so notify index 0 matches
            // the cannon with Index 1.
            if (notify.Index + 1 == (EntityData as PaoTaiEntityData).Index)
            {
                // Wrong answers fire too; IsRight travels with the bullet and decides whether the
                // hit effect plays.
                EventDispatcher.TriggerEvent<bool, PaoTaiEntity>(TriggerMsg.CreatBulletGo, notify.IsRight, this);
            }
        }
    }

    public class ActorEntityData : EntityData
    {
        public int Index { get; set; }
    }

    /// <summary>
    /// 座位上的角色：只在水平面内转向boss
    /// </summary>
    public class ActorEntity : AbsEntity
    {
        public ActorEntity()
        {
        }

        public override void RegisterMsgHandler()
        {
            RegisterMessage("LookAtBoss", LookAtBoss);
        }

        private void LookAtBoss(IBody body)
        {
            Transform target = (body as LookAtBoosNotify).Target;
            if (target == null)
            {
                return;
            }
            Transform trans = (EntityData.TrackObj as GameObject).transform;
            Vector3 pos = target.position;
            // Setting the target's height to the actor's own keeps the turn horizontal: with the
            // boss at y 10 and the actor at y 0, the actor looks at a point with y 0.
            pos.y = trans.position.y;
            trans.LookAt(pos);
        }
    }

    public class BulletEntityData : EntityData
    {
        public BulletWarp BulletWarp { get; set; }
        public PaoTaiEntity PaoTaiEntity { get; set; }
        public bool IsRight { get; set; }
    }

    /// <summary>
    /// 炮弹：飞向boss，到达后回收；答对时在boss身上播放击中特效
    /// </summary>
    public class BulletEntity : AbsEntity
    {
        private const float Speed = 30f;
        private Vector3 m_targetPos;
        private BulletWarp m_bulletWarp;

        public BulletEntity()
        {
        }

        public override void Init()
        {
            m_bulletWarp = (EntityData as BulletEntityData).BulletWarp;
            // The target is captured once, so if the boss moves later the bullet still flies to
            // the old point.
            m_targetPos = OceanLandBehaviour.SceneObjMgr.BossModelTrans.position;
            base.Init();
        }

        public override void RegisterMsgHandler()
        {
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            Transform trans = m_bulletWarp.Trans;
            // MoveTowards never overshoots, so the bullet lands exactly on m_targetPos, which the
            // equality tests here and in Destroy rely on. At 30 units per second and a 0.02 s
            // frame, the bullet moves 0.6 units per frame.
            trans.position = Vector3.MoveTowards(trans.position, m_targetPos, Speed * deltaTime);
            if (trans.position == m_targetPos)
            {
                // 设为不再刷新后由管理器移除并销毁，销毁时回收炮弹；击中特效也在销毁时创建，
                // 因为管理器刷新实体时不能添加新实体
                IsUpdate = false;
            }
        }

        public override void Destroy()
        {
            BulletWarp warp = m_bulletWarp;
            // A bullet destroyed before it arrives, or one from a wrong answer, is recycled
            // without any hit effect.
            bool hit = warp != null && warp.Trans.position == m_targetPos && (EntityData as BulletEntityData).IsRight;
            m_bulletWarp = null;
            base.Destroy();
            if (warp != null)
            {
                // Clearing m_bulletWarp above means a second Destroy neither recycles again nor
                // raises a second hit.
                EventDispatcher.TriggerEvent<BulletWarp>("RecycleBullet", warp);
            }
            if (hit)
            {
                EventDispatcher.TriggerEvent(TriggerMsg.CreatPaoJiZhongParticleGo);
            }
        }
    }

    public class ParticleEntityData : EntityData
    {
        public IPoolEntity PoolEntityWarp { get; set; }
        public Action<IPoolEntity> RecycleCb { get; set; }
        public ParticleSystem ParticleSystem { get; set; }
    }

    /// <summary>
    /// 池中的特效：播放满一个时长并且粒子停止后交还对象池
    /// </summary>
    public class ParticleEntity : AbsEntity
    {
        private float m_playTime;
        private ParticleEntityData m_data;

        public ParticleEntity()
        {
        }

        public override void Init()
        {
            m_data = EntityData as ParticleEntityData;
            if (m_data.ParticleSystem != null)
            {
                // TrackObj is pointed at the particle system's object before base.Init runs.
                m_data.TrackObj = m_data.ParticleSystem.gameObject;
            }
            base.Init();
        }

        public override void RegisterMsgHandler()
        {
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            m_playTime += deltaTime;
            // Both conditions are needed: the main duration must have passed, and no particle in
            // this system or its children may still be alive.
            if (m_playTime >= m_data.ParticleSystem.main.duration && !m_data.ParticleSystem.IsAlive(true))
            {
                IsUpdate = false;
            }
        }

        public override void Destroy()
        {
            ParticleEntityData data = m_data;
            m_data = null;
            base.Destroy();
            if (data != null && data.RecycleCb != null)
            {
                // m_data is cleared first, so a repeated Destroy finds null and does not return
                // the object to the pool twice.
                data.RecycleCb(data.PoolEntityWarp);
            }
        }
    }
}
