/*
 * Keeps one instance of each data proxy in a dictionary whose key is the text form of the proxy's
 * type. InitProxy destroys everything and then builds the full set, while ResetProxy replaces only
 * part of it. Both register each proxy through __InitProxy, which destroys any instance already
 * under that key and calls Init before storing the new one. Other code reaches proxies through
 * GetProxyByType, OnUpdate ticks each one, and OnDestory tears all of them down. ResetProxy leaves
 * the role data, route, network, login, common, handbook, game and asset module proxies in place,
 * so their state, such as GameProxy's IsFinishSave, carries over.
 */
using System.Collections.Generic;
using Core;
namespace proxy
{
    /// <summary>
    /// 数据代理管理器
    /// 负责数据代理的发现，获取，清理 等功能
    /// 游戏所有公开使用的数据代理，都需要在这里实例化，然后才可以使用
    /// </summary>
    public class ProxyManager : TSingleton<ProxyManager>
    {
        /// <summary>
        /// Keyed by typeof(T).ToString() of the generic argument given at registration, which is
        /// the namespace-qualified type name, and not by the instance's runtime type.
        /// </summary>
        private Dictionary<string, ProxyBase> m_proxyDic = new Dictionary<string, ProxyBase>();

        /// <summary>
        /// 用来实例化所有的数据代理
        /// </summary>
        public void InitProxy()
        {
            // Destroys and removes every current proxy first, so calling this again rebuilds from
            // empty.
            OnDestory();

            // Order matters for lookups. While a proxy's Init runs, only proxies registered before
            // it can be found, and it cannot find itself yet.
            RoleDataProxy roleDataProxy = new RoleDataProxy();
            __InitProxy<RoleDataProxy>(roleDataProxy);

            RouteProxy routeProxy = new RouteProxy();
            __InitProxy<RouteProxy>(routeProxy);

            NetworkProxy networkProxy = new NetworkProxy();
            __InitProxy<NetworkProxy>(networkProxy);

            LoginProxy loginProxy = new LoginProxy();
            __InitProxy<LoginProxy>(loginProxy);

            CommonProxy commonProxy = new CommonProxy();
            __InitProxy<CommonProxy>(commonProxy);

            HandbookProxy bookManualProxy = new HandbookProxy();
            __InitProxy<HandbookProxy>(bookManualProxy);

            GameProxy gameProxy = new GameProxy();
            __InitProxy<GameProxy>(gameProxy);

            OceanProxy oceanProxy = new OceanProxy();
            __InitProxy<OceanProxy>(oceanProxy);

            JoinMatchProxy joinMatchProxy = new JoinMatchProxy();
            __InitProxy<JoinMatchProxy>(joinMatchProxy);

            ParentCenterProxy parentCenterProxy = new ParentCenterProxy();
            __InitProxy<ParentCenterProxy>(parentCenterProxy);

            GMProxy gmProxy = new GMProxy();
            __InitProxy<GMProxy>(gmProxy);

            ClothesProxy mClothesProxy = new ClothesProxy();
            __InitProxy<ClothesProxy>(mClothesProxy);

            PracticeMainProxy practiceMainProxy = new PracticeMainProxy();
            __InitProxy<PracticeMainProxy>(practiceMainProxy);
            AssetModuleProxy assetModuleProxy = new AssetModuleProxy();
            __InitProxy<AssetModuleProxy>(assetModuleProxy);

            RaceProxy raceProxy = new RaceProxy();
            __InitProxy<RaceProxy>(raceProxy);

            GuideContentProxy guideContentProxy = new GuideContentProxy();
            __InitProxy<GuideContentProxy>(guideContentProxy);

            PurchaseProxy purchaseProxy = new PurchaseProxy();
            __InitProxy<PurchaseProxy>(purchaseProxy);

            GarbageProxy garbageProxy = new GarbageProxy();
            __InitProxy<GarbageProxy>(garbageProxy);

            ChatProxy chatProxy = new ChatProxy();
            __InitProxy<ChatProxy>(chatProxy);

            KnowledgeProxy knowledgeProxy = new KnowledgeProxy();
            __InitProxy<KnowledgeProxy>(knowledgeProxy);

            GiftProxy giftProxy = new GiftProxy();
            __InitProxy<GiftProxy>(giftProxy);

            TaskProxy taskProxy = new TaskProxy();
            __InitProxy<TaskProxy>(taskProxy);

            DeepSeaBossProxy deepSeaBossProxy = new DeepSeaBossProxy();
            __InitProxy<DeepSeaBossProxy>(deepSeaBossProxy);

            ActivityProxy activityProxy = new ActivityProxy();
            __InitProxy<ActivityProxy>(activityProxy);

            OceanLandProxy oceanLandProxy = new OceanLandProxy();
            __InitProxy<OceanLandProxy>(oceanLandProxy);

            QuestionPartProxy questionPartProxy = new QuestionPartProxy();
            __InitProxy<QuestionPartProxy>(questionPartProxy);
            ConnectStarProxy connectStarProxy = new ConnectStarProxy();
            __InitProxy<ConnectStarProxy>(connectStarProxy);
        }

        /// <summary>
        /// 重启游戏后重置Proxy，目前只要有场景相关的都需要重置
        /// </summary>
        public void ResetProxy()
        {
            // Does not clear the dictionary. Each proxy listed here replaces the old instance
            // under the same key, which __InitProxy destroys, and every proxy not listed keeps
            // running unchanged.
            OceanProxy oceanProxy = new OceanProxy();
            __InitProxy<OceanProxy>(oceanProxy);

            JoinMatchProxy joinMatchProxy = new JoinMatchProxy();
            __InitProxy<JoinMatchProxy>(joinMatchProxy);

            ParentCenterProxy parentCenterProxy = new ParentCenterProxy();
            __InitProxy<ParentCenterProxy>(parentCenterProxy);

            GMProxy gmProxy = new GMProxy();
            __InitProxy<GMProxy>(gmProxy);

            ClothesProxy mClothesProxy = new ClothesProxy();
            __InitProxy<ClothesProxy>(mClothesProxy);

            PracticeMainProxy practiceMainProxy = new PracticeMainProxy();
            __InitProxy<PracticeMainProxy>(practiceMainProxy);

            RaceProxy raceProxy = new RaceProxy();
            __InitProxy<RaceProxy>(raceProxy);

            GuideContentProxy guideContentProxy = new GuideContentProxy();
            __InitProxy<GuideContentProxy>(guideContentProxy);

            PurchaseProxy purchaseProxy = new PurchaseProxy();
            __InitProxy<PurchaseProxy>(purchaseProxy);

            GarbageProxy garbageProxy = new GarbageProxy();
            __InitProxy<GarbageProxy>(garbageProxy);

            ChatProxy chatProxy = new ChatProxy();
            __InitProxy<ChatProxy>(chatProxy);

            KnowledgeProxy knowledgeProxy = new KnowledgeProxy();
            __InitProxy<KnowledgeProxy>(knowledgeProxy);

            GiftProxy giftProxy = new GiftProxy();
            __InitProxy<GiftProxy>(giftProxy);

            TaskProxy taskProxy = new TaskProxy();
            __InitProxy<TaskProxy>(taskProxy);

            DeepSeaBossProxy deepSeaBossProxy = new DeepSeaBossProxy();
            __InitProxy<DeepSeaBossProxy>(deepSeaBossProxy);

            ActivityProxy activityProxy = new ActivityProxy();
            __InitProxy<ActivityProxy>(activityProxy);

            OceanLandProxy oceanLandProxy = new OceanLandProxy();
            __InitProxy<OceanLandProxy>(oceanLandProxy);

            QuestionPartProxy questionPartProxy = new QuestionPartProxy();
            __InitProxy<QuestionPartProxy>(questionPartProxy);
            ConnectStarProxy connectStarProxy = new ConnectStarProxy();
            __InitProxy<ConnectStarProxy>(connectStarProxy);
        }

        /// <summary>
        /// 通过逻辑帧每帧都会调用
        /// </summary>
        public void OnUpdate(float deltaTime)
        {
            // Loops over a copy of the keys, so a proxy's OnUpdate may add or replace entries
            // without breaking the loop. Each key is looked up again when it is reached, so a
            // replaced proxy whose key comes later in the pass gets that tick.
            List<string> _proxyKey = new List<string>(m_proxyDic.Keys);
            for (int index = 0; index < _proxyKey.Count; ++index)
            {
                string key = _proxyKey[index];
                m_proxyDic[key].OnUpdate(deltaTime);
            }
        }

        /// <summary>
        /// 当退出游戏时调用
        /// </summary>
        public void OnDestory()
        {
            // Each proxy gets Destory before the dictionary is emptied, so later lookups fail
            // until proxies are registered again.
            foreach (var item in m_proxyDic)
            {
                item.Value.Destory();
            }
            m_proxyDic.Clear();
        }

        /// <summary>
        /// 根据当前数据代理名，获得数据代理类
        /// </summary>
        /// <returns></returns>
        public T GetProxyByType<T>() where T : ProxyBase
        {
            ProxyBase proxy = null;
            // A missing proxy logs an error and returns null instead of throwing. Callers that
            // dereference the result straight away, as GameProxy does, then fail at that call.
            if (m_proxyDic.TryGetValue(typeof(T).ToString(), out proxy))
            {
                return (T)proxy;
            }
            else
            {
                LoggerHelper.Error("未找到当前数据代理:" + typeof(T).ToString(), true);
                return null;
            }
        }

        /// <summary>
        /// T decides only the key; the instance passed in is the one that gets Init and is stored.
        /// </summary>
        private void __InitProxy<T>(ProxyBase proxy)
        {
            ProxyBase oldProxy = null;
            string strName = typeof(T).ToString();
            if (m_proxyDic.TryGetValue(strName, out oldProxy))
            {
                oldProxy.Destory();
            }

            proxy.Init();
            m_proxyDic[strName] = proxy;
        }
    }
}
