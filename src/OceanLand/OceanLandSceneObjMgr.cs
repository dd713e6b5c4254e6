/*
 * Finds the scene's fixed anchors and builds the visible GameObjects that gameplay events request.
 * Init caches the camera, boss, boss model and four numbered turret and actor positions, then
 * subscribes to "Creat…Go" events. Each handler loads or takes an object from
 * OceanLandBehaviour.PoolMgr, positions it, then fires the matching "Creat…Entity" event so the
 * entity manager can wrap it. Effects are sent with the pool's recycle method as a callback. Init
 * must run before any of these events and before the entity manager reads BoosTrans and
 * CameraTrans.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

#region
using Core;
using proxy;
using ResourceLoader;
using COMMON;
using QUESTION;
using Abs;
using Common;
#endregion

namespace OceanLand
{
    public class OceanLandSceneObjMgr : ILifecyle
    {
        public OceanLandSceneObjMgr()
        {
        }

        private OceanLandProxy OceanLandProxy;
        /// <summary>
        /// Keyed 1 to 4 from the children "Pos1" to "Pos4" of PaoTaiPanel; each position's child 0
        /// holds the turret model and child 1 holds the player avatar.
        /// </summary>
        private Dictionary<int, Transform> PaoTaiTransDic;
        public Dictionary<int, Transform> ActorTransDic;
        /// <summary>
        /// Records each instantiated turret by index so a second CreatPaoTai call for an index
        /// whose load has already finished does nothing.
        /// </summary>
        private Dictionary<int, GameObject> PaoTaiGameObjDic;

        private ResourceManagerNew ResMgr = TSingleton<ResourceManagerNew>.GetInstance();

        /// <summary>
        /// Boss root; BossModelTrans is its child "Dummy001", which supplies positions and rotation
        /// for the effects and the look-at target.
        /// </summary>
        public Transform BoosTrans { get; private set; }
        public Transform BossModelTrans { get; private set; }
        public Transform CameraTrans { get; private set; }
        public AudioSource bossAudioSource;

        /// <summary>
        /// Event names and signatures mirror Init exactly; the dictionaries are only cleared here,
        /// so the objects they referenced are left in the scene.
        /// </summary>
        public void Destroy()
        {
            EventDispatcher.RemoveEventListener("CreatActorsGo", CreatActor);
            EventDispatcher.RemoveEventListener("CreatPaoTaiGo", CreatPaoTai);
            EventDispatcher.RemoveEventListener<bool, PaoTaiEntity>("CreatBulletGo", CreatBulletGo);
            EventDispatcher.RemoveEventListener("CreatBossRuChangParticleGo", CreatBossRuChangParticleGo);
            EventDispatcher.RemoveEventListener("CreatBossDieParticleGo", CreatBossDieParticleGo);
            EventDispatcher.RemoveEventListener("CreatBossDiveParticleGo", CreatBossDiveParticleGo);
            EventDispatcher.RemoveEventListener("CreatBossChuShuiParticleGo", CreatBossTiaoYueParticleGo);
            EventDispatcher.RemoveEventListener("CreatPaoJiZhongParticleGo", CreatBossJiZhongParticleGo);
            PaoTaiTransDic.Clear();
            ActorTransDic.Clear();
            PaoTaiGameObjDic.Clear();
        }

        public void Init()
        {
            // Fetched once here; CreatActor reads players through this proxy.
            OceanLandProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanLandProxy>();

            EventDispatcher.AddEventListener("CreatActorsGo", CreatActor);
            EventDispatcher.AddEventListener("CreatPaoTaiGo", CreatPaoTai);
            EventDispatcher.AddEventListener<bool,PaoTaiEntity>("CreatBulletGo", CreatBulletGo);
            EventDispatcher.AddEventListener("CreatBossRuChangParticleGo", CreatBossRuChangParticleGo);
            EventDispatcher.AddEventListener("CreatBossDieParticleGo", CreatBossDieParticleGo);
            EventDispatcher.AddEventListener("CreatBossDiveParticleGo", CreatBossDiveParticleGo);
            EventDispatcher.AddEventListener("CreatBossChuShuiParticleGo", CreatBossTiaoYueParticleGo);
            EventDispatcher.AddEventListener("CreatPaoJiZhongParticleGo", CreatBossJiZhongParticleGo);

            PaoTaiTransDic = new Dictionary<int, Transform>();
            ActorTransDic = new Dictionary<int, Transform>();
            PaoTaiGameObjDic = new Dictionary<int, GameObject>();
            // Every anchor is found by an absolute scene path under "boss03".
            CameraTrans = GameObject.Find("boss03/Camera").transform;
            BoosTrans = GameObject.Find("boss03/island_boss").transform;
            if (BoosTrans == null)
            {
                Debug.LogError("BoosTrans == null");
            }
            bossAudioSource = BoosTrans.GetComponent<AudioSource>();
            BossModelTrans = BoosTrans.Find("Dummy001");
            Transform PaoTaiHolder = GameObject.Find("boss03/Scene/ship/PaoTaiPanel").transform;
            Transform ActorHolder = GameObject.Find("boss03/Scene/ship/ActorPanel").transform;
            // The loop runs for i = 1, 2, 3 and 4, so both dictionaries get exactly four entries
            // and the spawn loops below use the same range.
            for (int i = 1; i < 5; i++)
            {
                Transform paoTai = PaoTaiHolder.Find("Pos" + i);
                PaoTaiTransDic.Add(i, paoTai);
                Transform actor = ActorHolder.Find("Pos" + i);
                ActorTransDic.Add(i, actor);
            }
        }

        private void CreatPaoTai()
        {
            for (int i = 1; i < 5; i++)
            {
                CreatPaoTai(i);
            }
        }

        /// <summary>
        /// Builds one avatar per player slot 1 to 4 through PlayerSkinManager, which calls back
        /// with the created GameObject; the bool out value from GetQuestionPlayer is discarded.
        /// </summary>
        private void CreatActor()
        {
            for (int i = 1; i < 5; i++)
            {
                bool _;
                QuestionPlayer player = OceanLandProxy.GetQuestionPlayer(i, out _);
                Surface surface = player.Player;
                // The callback may run after the loop moves on, and the for-loop variable is
                // shared across iterations, so i is copied into a per-iteration local that the
                // lambda captures.
                int index = i;
                PlayerSkinManager.InstanceRoleModel(surface, (GameObject obj) =>
                {
                    Transform avatar = obj.transform;
                    obj.SetActive(true);
                    // The avatar is parented under child 1 of the turret position, not under
                    // ActorTransDic, and its local transform is reset so it sits at that anchor.
                    avatar.SetParent(PaoTaiTransDic[index].GetChild(1));
                    avatar.localPosition = Vector3.zero;
                    avatar.localEulerAngles = Vector3.zero;
                    avatar.localScale = Vector3.one;
                    EventDispatcher.TriggerEvent("CreatActorEntity", obj, index);

                }, null, MecanimBehaviour.AnimationKey.Idle, true);
            }
        }

        /// <summary>
        /// Loads the turret prefab for one slot and places it under child 0 of that slot's
        /// position, then fires "CreatPaoTaiEntity" with the position object rather than the turret
        /// instance.
        /// </summary>
        private void CreatPaoTai(int index)
        {
            if (!PaoTaiGameObjDic.ContainsKey(index))
            {
                string paoTaiName = "island_boss_paotai01";
                // Slots 1 and 2 use "island_boss_paotai01" and slots 3 and 4 use
                // "island_boss_paotai02"; index 3 gives "games_boss03_model_island_boss_paotai02".
                if( index>2)
                {
                    paoTaiName = "island_boss_paotai02";
                }
                string AssetName = Utils.GetAssetName(paoTaiName, AssetSuffixEnum.prefab);
                ResMgr.LoadAssetAsync<GameObject>(AssetName, "games_boss03_model_"+ paoTaiName, (prefab) =>
                {
                    GameObject paotai = GameObject.Instantiate(prefab);
                    Transform holder = PaoTaiTransDic[index].GetChild(0);
                    paotai.transform.SetParent(holder);
                    paotai.transform.localEulerAngles = Vector3.zero;
                    paotai.transform.localScale = Vector3.one;
                    paotai.transform.localPosition = Vector3.zero;
                    // Adding to the dictionary inside the callback means ContainsKey only sees the
                    // turret once its load has finished.
                    PaoTaiGameObjDic.Add(index, paotai);
                    EventDispatcher.TriggerEvent("CreatPaoTaiEntity", PaoTaiTransDic[index].gameObject, index);
                });
            }
        }

        /// <summary>
        /// Uses the turret's fire point world position and rotation for the bullet, then spawns a
        /// muzzle effect at the same point.
        /// </summary>
        private void CreatBulletGo(bool isRight,PaoTaiEntity paoTaiEntity)
        {
            Vector3 Localpos = paoTaiEntity.FirePointTrans.position;
            Quaternion rotation = paoTaiEntity.FirePointTrans.rotation;
            BulletWarp bulletWarp = OceanLandBehaviour.PoolMgr.TakeBullet();
            bulletWarp.Trans.transform.position = Localpos;
            bulletWarp.Trans.transform.rotation = rotation;
            // The pooled bullet is scaled to 2 on each axis every time it is taken, so its scale
            // does not depend on what happened while it was in use.
            bulletWarp.Trans.transform.localScale = new Vector3(2, 2, 2);
            EventDispatcher.TriggerEvent("CreatBulletEntity", bulletWarp, paoTaiEntity, isRight);

            PaoAttackWarp warp= OceanLandBehaviour.PoolMgr.TakePaoAttack();
            warp.Trans.position = Localpos;
            warp.Trans.rotation = Quaternion.identity;
            // This effect is started with Play(true), which includes child systems, while the boss
            // effects below restart through an enable cycle.
            warp.ParticleSystem.Play(true);
            Action<IPoolEntity> cb = OceanLandBehaviour.PoolMgr.RecyclePaoAttack;
            EventDispatcher.TriggerEvent<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", warp, cb);
        }

        private void CreatBossRuChangParticleGo()
        {
            // Boss effects use the boss model's x and z with y forced to 0.
            Vector3 pos = new Vector3(BossModelTrans.position.x, 0, BossModelTrans.position.z);
            BossRuChangWarp warp= OceanLandBehaviour.PoolMgr.TakeBossRuChang();
            warp.Trans.position = pos;
            warp.Trans.rotation = Quaternion.identity;
            // Toggling off and on forces an enable cycle even when the pooled object is still
            // active from its last use.
            warp.Trans.gameObject.SetActive(false);
            warp.Trans.gameObject.SetActive(true);
            Action<IPoolEntity> cb = OceanLandBehaviour.PoolMgr.RecycleBossRuChang;
            EventDispatcher.TriggerEvent<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", warp, cb);
        }

        private void CreatBossDieParticleGo()
        {
            // The death effect is shifted 2 units along z from the boss model; a model at (3, 8,
            // -5) gives (3, 0, -3).
            Vector3 pos = new Vector3(BossModelTrans.position.x, 0, BossModelTrans.position.z+2);
            BossDieWarp warp = OceanLandBehaviour.PoolMgr.TakeBossDie();
            warp.Trans.position = pos;
            warp.Trans.rotation = Quaternion.identity;
            warp.Trans.gameObject.SetActive(false);
            warp.Trans.gameObject.SetActive(true);
            Action<IPoolEntity> cb = OceanLandBehaviour.PoolMgr.RecycleBossDie;
            EventDispatcher.TriggerEvent<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", warp, cb);
        }

        private void CreatBossDiveParticleGo()
        {
            Vector3 pos = new Vector3(BossModelTrans.position.x, 0, BossModelTrans.position.z);
            BossRuShuiWarp warp = OceanLandBehaviour.PoolMgr.TakeBossRuShui();
            warp.Trans.position = pos;
            warp.Trans.rotation = Quaternion.identity;
            warp.Trans.gameObject.SetActive(false);
            warp.Trans.gameObject.SetActive(true);
            Action<IPoolEntity> cb = OceanLandBehaviour.PoolMgr.RecycleBossRuShui;
            EventDispatcher.TriggerEvent<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", warp, cb);
        }

        /// <summary>
        /// Subscribed to "CreatBossChuShuiParticleGo"; the spawn is deferred through TimerHeap with
        /// a first argument of 300, and the boss position is read when the timer fires, not when
        /// the event arrives.
        /// </summary>
        private void CreatBossTiaoYueParticleGo()
        {
            TimerHeap.AddTimer(300, 0, () =>
            {
                Vector3 pos = new Vector3(BossModelTrans.position.x, 0, BossModelTrans.position.z);
                BossTiaoYueWarp warp = OceanLandBehaviour.PoolMgr.TakeBossTiaoYue();
                warp.Trans.position = pos;
                warp.Trans.rotation = Quaternion.identity;
                warp.Trans.gameObject.SetActive(false);
                warp.Trans.gameObject.SetActive(true);
                Action<IPoolEntity> cb = OceanLandBehaviour.PoolMgr.RecycleBossTiaoYue;
                EventDispatcher.TriggerEvent<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", warp, cb);
            });
        }

        /// <summary>
        /// Places the hit effect at a fixed point, with x jittered by a random value in [-0.5,
        /// 0.5]; a jitter of 0.2 gives (-0.23, 5, -12.85). Its rotation is copied from the boss
        /// model.
        /// </summary>
        private void CreatBossJiZhongParticleGo()
        {
            float range = 0.5f;
            float x = UnityEngine.Random.Range(-range,range);
            float y = UnityEngine.Random.Range(-range, range);
            Vector3 pos = new Vector3(-0.43f + x, 5, -12.85f);

            PaoJiZhongkWarp warp = OceanLandBehaviour.PoolMgr.TakePaoJiZhong();
            warp.Trans.position = pos;
            warp.Trans.rotation = BossModelTrans.rotation;
            warp.Trans.gameObject.SetActive(false);
            warp.Trans.gameObject.SetActive(true);
            Action<IPoolEntity> cb = OceanLandBehaviour.PoolMgr.RecyclePaoJiZhong;
            EventDispatcher.TriggerEvent<IPoolEntity, Action<IPoolEntity>>("CreatParticleEntity", warp, cb);
        }

    }
}
