/*
 * Owns the prefabs and object pools for bullets and the six particle effects of this scene. Init
 * starts one asynchronous load per prefab and stores each result in a field when its callback
 * fires. Each Take method takes a wrapper from its pool and, only when that wrapper has no
 * transform yet, instantiates the prefab and caches the named particle system. Each Recycle method
 * returns a wrapper to its pool, and these methods are handed out as callbacks by the scene object
 * manager. Bullets are returned through the "RecycleBullet" event instead.
 */
using Abs;
using Core;
using ResourceLoader;
using UnityEngine;
using Common;

namespace OceanLand
{
    public class OceanLandPoolMgr : ILifecyle
    {
        #region prefab
        /// <summary>
        /// Each prefab field stays null until its load callback runs, and every Take method checks
        /// its field first.
        /// </summary>
        private GameObject BulletPrefab = null;
        private GameObject BossDiePrefab = null;
        private GameObject BossRuChangPrefab = null;
        private GameObject BossRuShuiPrefab = null;
        private GameObject BossTiaoYuePrefab = null;
        private GameObject PaoAttackPrefab = null;
        private GameObject PaoJiZhongPrefab = null;
        #endregion

        #region pool
        private ResourceManagerNew ResMgr = TSingleton<ResourceManagerNew>.GetInstance();
        /// <summary>
        /// Each pool pairs with exactly one Take and one Recycle method below; wrappers are plain
        /// objects until their first Take gives them a scene instance.
        /// </summary>
        private ObjPool<BulletWarp> BulletPool= new ObjPool<BulletWarp>(4, 4);
        private ObjPool<BossDieWarp> BossDiePool = new ObjPool<BossDieWarp>(1, 1);
        private ObjPool<BossRuChangWarp> BossRuChangPool = new ObjPool<BossRuChangWarp>(1, 1);
        private ObjPool<BossRuShuiWarp> BossRuShuiPool = new ObjPool<BossRuShuiWarp>(4, 4);
        private ObjPool<BossTiaoYueWarp> BossTiaoYuePool = new ObjPool<BossTiaoYueWarp>(4, 4);
        private ObjPool<PaoAttackWarp> PaoAttackPool = new ObjPool<PaoAttackWarp>(4, 4);
        private ObjPool<PaoJiZhongkWarp> PaoJiZhongPool = new ObjPool<PaoJiZhongkWarp>(4, 4);
        #endregion


        public OceanLandPoolMgr()
        {
        }

        /// <summary>
        /// Unsubscribes the bullet recycle event and drops the pool references; any Take or Recycle
        /// after this would dereference a null pool.
        /// </summary>
        public void Destroy()
        {
            EventDispatcher.RemoveEventListener<BulletWarp>("RecycleBullet", RecycleBullet);
            BulletPool = null;
            BossDiePool = null;
            BossRuChangPool = null;
            BossRuShuiPool = null;
            BossTiaoYuePool = null;
            PaoAttackPool = null;
            PaoJiZhongPool = null;
        }

        public void Init()
        {
            // The listener is added before the loads start, and InitPrefab returns before any
            // prefab may have arrived.
            EventDispatcher.AddEventListener<BulletWarp>("RecycleBullet", RecycleBullet);
            InitPrefab();
        }

        

        private void InitPrefab()
        {
            // The asset name comes from Utils.GetAssetName, and the object name follows the
            // "games_boss03_{kind}_{name}" pattern, so the bullet resolves to
            // "games_boss03_model_shell" and the effects use "effect", such as
            // "games_boss03_effect_hd_boss_die".
            string BulletAssetName = Utils.GetAssetName("shell", AssetSuffixEnum.prefab);
            string BulletGoName = string.Format("games_boss03_{0}_{1}", "model", "shell");
            // The callback only assigns the field; if it has not run yet when a Take is called,
            // that Take logs an error.
            ResMgr.LoadAssetAsync<GameObject>(BulletAssetName, BulletGoName,(prefab) => {
                BulletPrefab = prefab;
            });

            string BossDieAssetName = Utils.GetAssetName("hd_boss_die", AssetSuffixEnum.prefab);
            string BossDieGoName = string.Format("games_boss03_{0}_{1}", "effect", "hd_boss_die");
            ResMgr.LoadAssetAsync<GameObject>(BossDieAssetName, BossDieGoName, (prefab) =>
            {
                BossDiePrefab = prefab;
            });

            string BossRuChangAssetName = Utils.GetAssetName("hd_boss_ruchang", AssetSuffixEnum.prefab);
            string BossRuChangGoName = string.Format("games_boss03_{0}_{1}", "effect", "hd_boss_ruchang");
            ResMgr.LoadAssetAsync<GameObject>(BossRuChangAssetName, BossRuChangGoName, (prefab) =>
            {
                BossRuChangPrefab = prefab;
            });

            string BossRuShuiAssetName = Utils.GetAssetName("hd_boss_rushui", AssetSuffixEnum.prefab);
            string BossRuShuiGoName = string.Format("games_boss03_{0}_{1}", "effect", "hd_boss_rushui");
            ResMgr.LoadAssetAsync<GameObject>(BossRuShuiAssetName, BossRuShuiGoName, (prefab) =>
            {
                BossRuShuiPrefab = prefab;
            });

            string BossTiaoYueAssetName = Utils.GetAssetName("hd_boss_tiaoyue", AssetSuffixEnum.prefab);
            string BossTiaoYueGoName = string.Format("games_boss03_{0}_{1}", "effect", "hd_boss_tiaoyue");
            ResMgr.LoadAssetAsync<GameObject>(BossTiaoYueAssetName, BossTiaoYueGoName, (prefab) =>
            {
                BossTiaoYuePrefab = prefab;
            });

            string PaoJiZhongAssetName = Utils.GetAssetName("pao_jizhong", AssetSuffixEnum.prefab);
            string PaoJiZhongGoName = string.Format("games_boss03_{0}_{1}", "effect", "pao_jizhong");
            ResMgr.LoadAssetAsync<GameObject>(PaoJiZhongAssetName, PaoJiZhongGoName, (prefab) =>
            {
                PaoJiZhongPrefab = prefab;
            });

            string PaoAttackAssetName = Utils.GetAssetName("pao_attack", AssetSuffixEnum.prefab);
            string PaoAttackGoName = string.Format("games_boss03_{0}_{1}", "effect", "pao_attack");
            ResMgr.LoadAssetAsync<GameObject>(PaoAttackAssetName, PaoAttackGoName, (prefab) =>
            {
                PaoAttackPrefab = prefab;
            });
        }


        /// <summary>
        /// Subscribed to the "RecycleBullet" event; the warp is cast with as, so a non-BulletWarp
        /// argument reaches the pool as null.
        /// </summary>
        private void RecycleBullet(IPoolEntity warp)
        {
            if (warp != null)
            {
                BulletWarp bulletWarp = warp as BulletWarp;
                BulletPool.Recyvle(bulletWarp);
            }
        }

        /// <summary>
        /// Log message: the bullet prefab has not finished async loading.
        /// </summary>
        public BulletWarp TakeBullet()
        {
            if (BulletPrefab == null)
            {
                Debug.LogError(string.Format("BulletPrefab 还未异步加载完成!"));
            }
            BulletWarp warp = BulletPool.Take();
            // A null Trans marks a wrapper that has never been taken before; later reuse keeps the
            // same instance, so Instantiate runs at most once per pooled wrapper.
            if (warp.Trans == null)
            {
                // Bullets need no particle lookup; only Trans is filled here.
                warp.Trans = GameObject.Instantiate(BulletPrefab).transform;
            }
            return warp;
        }

        public BossDieWarp TakeBossDie()
        {
            if (BossDiePrefab == null)
            {
                Debug.LogError(string.Format("BossDiePrefab 还未异步加载完成!"));
            }
            BossDieWarp warp = BossDiePool.Take();
            if (warp.Trans == null)
            {
                warp.Trans =GameObject.Instantiate(BossDiePrefab).transform;
                // The cached particle system is the child named "glow02"; callers may use
                // warp.ParticleSystem afterwards without another lookup.
                warp.ParticleSystem = ExtenComponent.FindComponent<ParticleSystem>(warp.Trans.gameObject, "glow02");
            }
            return warp;
        }

        /// <summary>
        /// Passed as an Action&lt;IPoolEntity&gt; recycle callback; the cast with as means a
        /// wrapper of another type reaches BossDiePool as null.
        /// </summary>
        public void RecycleBossDie(IPoolEntity warp)
        {
            if (warp != null)
            {
                BossDieWarp bossWarp = warp as BossDieWarp;
                BossDiePool.Recyvle(bossWarp);
            }
        }

        public BossRuChangWarp TakeBossRuChang()
        {
            if (BossRuChangPrefab == null)
            {
                Debug.LogError(string.Format("BossRuChangPrefab 还未异步加载完成!"));
            }
            BossRuChangWarp warp = BossRuChangPool.Take();
            if (warp.Trans == null)
            {
                warp.Trans = GameObject.Instantiate(BossRuChangPrefab).transform;
                // The entrance, dive and jump effects all cache a child named "shuihua01" from
                // their own prefabs.
                warp.ParticleSystem=ExtenComponent.FindComponent<ParticleSystem>(warp.Trans.gameObject, "shuihua01");
            }
            return warp;
        }

        /// <summary>
        /// Used as the recycle callback for the entrance effect spawned by the scene object
        /// manager.
        /// </summary>
        public void RecycleBossRuChang(IPoolEntity warp)
        {
            if (warp != null)
            {
                BossRuChangWarp boosWarp = warp as BossRuChangWarp;
                BossRuChangPool.Recyvle(boosWarp);
            }
        }

        public BossRuShuiWarp TakeBossRuShui()
        {
            if (BossRuShuiPrefab == null)
            {
                Debug.LogError(string.Format("BossRuShuiPrefab 还未异步加载完成!"));
            }
            BossRuShuiWarp warp = BossRuShuiPool.Take();

            if (warp.Trans == null)
            {
                warp.Trans = GameObject.Instantiate(BossRuShuiPrefab).transform;
                warp.ParticleSystem = ExtenComponent.FindComponent<ParticleSystem>(warp.Trans.gameObject, "shuihua01");
            }
            return warp;
        }

        /// <summary>
        /// Recycle callback for the dive effect.
        /// </summary>
        public void RecycleBossRuShui(IPoolEntity warp)
        {
            if (warp != null)
            {
                BossRuShuiWarp boosWarp = warp as BossRuShuiWarp;
                BossRuShuiPool.Recyvle(boosWarp);
            }
        }

        public BossTiaoYueWarp TakeBossTiaoYue()
        {
            if (BossTiaoYuePrefab == null)
            {
                Debug.LogError(string.Format("BossTiaoYuePrefab 还未异步加载完成!"));
            }
            BossTiaoYueWarp warp = BossTiaoYuePool.Take();

            if (warp.Trans == null)
            {
                warp.Trans = GameObject.Instantiate(BossTiaoYuePrefab).transform;
                warp.ParticleSystem = ExtenComponent.FindComponent<ParticleSystem>(warp.Trans.gameObject, "shuihua01");
            }
            return warp;
        }

        /// <summary>
        /// Recycle callback for the jump effect, spawned under the "CreatBossChuShuiParticleGo"
        /// event.
        /// </summary>
        public void RecycleBossTiaoYue(IPoolEntity warp)
        {
            if (warp != null)
            {
                BossTiaoYueWarp bossWarp = warp as BossTiaoYueWarp;
                BossTiaoYuePool.Recyvle(bossWarp);
            }
        }

        public PaoAttackWarp TakePaoAttack()
        {
            if (PaoAttackPrefab == null)
            {
                Debug.LogError(string.Format("PaoAttackPrefab 还未异步加载完成!"));
            }
            PaoAttackWarp warp = PaoAttackPool.Take();
            if (warp.Trans == null)
            {
                warp.Trans = GameObject.Instantiate(PaoAttackPrefab).transform;
                // The muzzle effect caches its "baodian" child, which CreatBulletGo plays directly
                // with Play(true).
                warp.ParticleSystem = ExtenComponent.FindComponent<ParticleSystem>(warp.Trans.gameObject, "baodian");
            }
            return warp;
        }

        /// <summary>
        /// Recycle callback handed out with each muzzle effect spawned alongside a bullet.
        /// </summary>
        public void RecyclePaoAttack(IPoolEntity warp)
        {
            if (warp != null)
            {
                PaoAttackWarp paoWarp = warp as PaoAttackWarp;
                PaoAttackPool.Recyvle(paoWarp);
            }
        }

        public PaoJiZhongkWarp TakePaoJiZhong()
        {
            if (PaoJiZhongPrefab == null)
            {
                Debug.LogError(string.Format("PaoJiZhongPrefab 还未异步加载完成!"));
            }
            PaoJiZhongkWarp warp = PaoJiZhongPool.Take();
            if (warp.Trans == null)
            {
                warp.Trans = GameObject.Instantiate(PaoJiZhongPrefab).transform;
                // The hit effect caches its "baozha" child, and its wrappers come back through
                // RecyclePaoJiZhong.
                warp.ParticleSystem = ExtenComponent.FindComponent<ParticleSystem>(warp.Trans.gameObject, "baozha");
            }
            return warp;
        }

        /// <summary>
        /// Recycle callback for the hit effect spawned by CreatBossJiZhongParticleGo.
        /// </summary>
        public void RecyclePaoJiZhong(IPoolEntity warp)
        {
            if (warp != null)
            {
                PaoJiZhongkWarp boosWarp = warp as PaoJiZhongkWarp;
                PaoJiZhongPool.Recyvle(boosWarp);
            }
        }
    }
}
