/*
 * Turns the scene's event-driven spawn requests into managed entities. Init subscribes to four
 * creation events and wraps each incoming object and index (or pool wrapper) in a typed
 * entity-data object for AddEntity. It also registers fixed Camera and Boss entities and a
 * per-frame callback that points the PaoTai and Actor groups at the boss model. The small wrapper
 * classes below are the pooled units: BulletWarp holds a transform and rigidbody, and the
 * AbsParticleWarp subclasses each hold a transform and the particle system that effect plays.
 */
using System;
using UnityEngine;
using Core;
using Abs;

namespace OceanLand
{
    public class OceanLandEntityMgr : AbsEntityMgr
    {
        public OceanLandEntityMgr():base()
        {
        }
        /// <summary>
        /// Both the Camera and Boss entities read transforms from OceanLandBehaviour.SceneObjMgr,
        /// so the scene object manager's Init must have run before this one, or CameraTrans and
        /// BoosTrans are still null.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Event names and generic signatures must match the TriggerEvent calls exactly, and
            // must match the RemoveEventListener calls in Destroy, or a handler stays attached.
            EventDispatcher.AddEventListener<GameObject,int>("CreatPaoTaiEntity", CreatPaoTaiEntity);
            EventDispatcher.AddEventListener<GameObject,int>("CreatActorEntity", CreatActorEntity);
            EventDispatcher.AddEventListener<BulletWarp,PaoTaiEntity,bool>("CreatBulletEntity",CreatBulletEntity);
            EventDispatcher.AddEventListener<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", CreatParitcleEntity);
            
            AddEntity<CameraEntity>("Camera", new EntityData()
            {
                TrackObj = OceanLandBehaviour.SceneObjMgr.CameraTrans.gameObject
            });
            AddEntity<BossEntity>("Boss", new EntityData()
            {
                TrackObj = OceanLandBehaviour.SceneObjMgr.BoosTrans.gameObject
            });
            // LookAtBoss then runs every frame, so turrets and actors are re-aimed at the boss
            // model's current transform each frame.
            OceanLandBehaviour.UpdateFrameMgr.RegisterUpdateFrame(LookAtBoss);
        }
        public override void Destroy()
        {
            base.Destroy();
            EventDispatcher.RemoveEventListener<GameObject, int>("CreatPaoTaiEntity", CreatPaoTaiEntity);
            EventDispatcher.RemoveEventListener<GameObject, int>("CreatActorEntity", CreatActorEntity);
            EventDispatcher.RemoveEventListener<BulletWarp, PaoTaiEntity, bool>("CreatBulletEntity", CreatBulletEntity);
            EventDispatcher.RemoveEventListener<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", CreatParitcleEntity);
        }

        private void CreatPaoTaiEntity(GameObject obj,int index)
        {
            AddEntity<PaoTaiEntity>("PaoTai", new PaoTaiEntityData()
            {
                TrackObj=obj,
                Index = index
            });
        }

        private void CreatActorEntity(GameObject obj,int index)
        {
            AddEntity<ActorEntity>("Actor", new ActorEntityData()
            {
                TrackObj = obj,
                Index = index
            });
        }

        private void CreatBulletEntity(BulletWarp bulletWarp,PaoTaiEntity paoTaiEntity,bool isRight)
        {
            AddEntity<BulletEntity>("Bullet", new BulletEntityData()
            {
                TrackObj = bulletWarp.Trans.gameObject,
                BulletWarp=bulletWarp,
                PaoTaiEntity= paoTaiEntity,
                IsRight= isRight
            });
        }

        /// <summary>
        /// Every particle wrapper passes through here, so the warp is treated as an AbsParticleWarp
        /// to reach its ParticleSystem; the pool's recycle callback travels with the data so the
        /// entity can hand the wrapper back to the right pool.
        /// </summary>
        private void CreatParitcleEntity(IPoolEntity warp,Action<IPoolEntity> recycleCb)
        {
            AddEntity<ParticleEntity>("Particle", new ParticleEntityData()
            {
                PoolEntityWarp = warp,
                RecycleCb = recycleCb,
                ParticleSystem= (warp as AbsParticleWarp).ParticleSystem
            });
        }

        private void LookAtBoss()
        {
            // The same notify name goes to two groups, with one LookAtBoosNotify taken for each
            // group.
            NotifyGroup("LookAtBoss", "PaoTai", LookAtBoosNotify.Take(OceanLandBehaviour.SceneObjMgr.BossModelTrans));
            NotifyGroup("LookAtBoss", "Actor", LookAtBoosNotify.Take(OceanLandBehaviour.SceneObjMgr.BossModelTrans));
        }
    }
    /// <summary>
    /// Pooled bullet unit: Trans is filled lazily by OceanLandPoolMgr.TakeBullet the first time
    /// this instance is taken, and stays set across reuse.
    /// </summary>
    public class BulletWarp : IPoolEntity
    {
        public BulletWarp()
        {
        }
        public Transform Trans { get; set; }
        public Rigidbody Rigidbody { get; set; }
        public void Init()
        {
        }

        public void Recycle()
        {
            // Recycling leaves the object active and moves it to (10000, 10000, 10000); Init does
            // nothing, so whoever takes a bullet must set its position and rotation again.
            Trans.position = Vector3.one * 10000;
        }
    }

    /// <summary>
    /// Base for pooled effects; the pool manager fills Trans and ParticleSystem once, on first
    /// take, by finding a named child particle system in the instantiated prefab.
    /// </summary>
    public abstract class AbsParticleWarp : IPoolEntity
    {
        protected AbsParticleWarp()
        {
        }
        public Transform Trans { get; set; }
        public ParticleSystem ParticleSystem { get; set; }
  

        public virtual void Init()
        {
        }

        public virtual void Recycle()
        {
        }
    }


    public class BossDieWarp : AbsParticleWarp
    {
        public BossDieWarp()
        {
        }
    }

    public class BossRuChangWarp : AbsParticleWarp
    {
        public BossRuChangWarp()
        {
        }
    }

    public class BossRuShuiWarp : AbsParticleWarp
    {
        public BossRuShuiWarp()
        {
        }
    }

    public class BossTiaoYueWarp : AbsParticleWarp
    {
        public BossTiaoYueWarp()
        {
        }
    }

    public class PaoAttackWarp : AbsParticleWarp
    {
        public PaoAttackWarp()
        {
        }
    }

    public class PaoJiZhongkWarp : AbsParticleWarp
    {
        public PaoJiZhongkWarp()
        {
        }
    }
}
