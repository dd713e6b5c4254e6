/*
 * Boots the sea-land boss scene as a Unity component. Awake creates and initialises the config,
 * pool, scene-object, per-frame and entity managers in that order, then subscribes to actor-answer
 * events. The first four managers sit in static properties so entities can reach them;
 * BulletEntity, for example, reads SceneObjMgr.BossModelTrans. Each Update runs the registered
 * frame callbacks before the entities update, and FixedUpdate forwards the fixed step. OnDestroy
 * unsubscribes first, then destroys the managers in reverse order of creation and clears every
 * reference.
 */
using Core;
using UnityEngine;

namespace OceanLand
{
    /// <summary>
    /// 海陆boss场景的入口：创建并驱动场景的配置、对象池、场景物体、逐帧和实体管理器
    /// </summary>
    public class OceanLandBehaviour : MonoBehaviour
    {
        public static OceanLandConfigMgr ConfigMgr { get; private set; }
        public static OceanLandPoolMgr PoolMgr { get; private set; }
        public static OceanLandSceneObjMgr SceneObjMgr { get; private set; }
        public static UpdateFrameMgr UpdateFrameMgr { get; private set; }

        private OceanLandEntityMgr m_entityMgr;

        /// <summary>
        /// 实体管理器要用到场景物体和逐帧管理器，所以最后创建
        /// </summary>
        private void Awake()
        {
            ConfigMgr = new OceanLandConfigMgr();
            ConfigMgr.Init();
            PoolMgr = new OceanLandPoolMgr();
            PoolMgr.Init();
            SceneObjMgr = new OceanLandSceneObjMgr();
            SceneObjMgr.Init();
            UpdateFrameMgr = new UpdateFrameMgr();
            UpdateFrameMgr.Init();
            m_entityMgr = new OceanLandEntityMgr();
            m_entityMgr.Init();
            EventDispatcher.AddEventListener<ActorAnswerEffectNotify>(TriggerMsg.OnActorAnswer, OnActorAnswer);
        }

        /// <summary>
        /// An answer reaches the cannons; the player's own fires.
        /// </summary>
        private void OnActorAnswer(ActorAnswerEffectNotify notify)
        {
            // Answers go only to the "PaoTai" group, and each cannon checks the seat index itself.
            m_entityMgr.NotifyGroup(TriggerMsg.OnActorAnswer, "PaoTai", notify);
        }

        private void Update()
        {
            UpdateFrameMgr.OnUpdate();
            m_entityMgr.OnUpdate(Time.deltaTime);
        }

        private void FixedUpdate()
        {
            m_entityMgr.OnFiexUpdate(Time.fixedDeltaTime);
        }

        private void OnDestroy()
        {
            // Unsubscribing comes first because OnActorAnswer uses m_entityMgr, which is nulled
            // below.
            EventDispatcher.RemoveEventListener<ActorAnswerEffectNotify>(TriggerMsg.OnActorAnswer, OnActorAnswer);
            m_entityMgr.Destroy();
            UpdateFrameMgr.Destroy();
            SceneObjMgr.Destroy();
            PoolMgr.Destroy();
            ConfigMgr.Destroy();
            m_entityMgr = null;
            // Nulling the statics means later callers cannot reach a manager that has already been
            // destroyed.
            UpdateFrameMgr = null;
            SceneObjMgr = null;
            PoolMgr = null;
            ConfigMgr = null;
        }
    }
}
