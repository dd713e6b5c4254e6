namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no instance state, since every member is static. It hands Init to LuaEnv, and when
    /// Init runs it records which game types have generated wrappers and which interfaces have
    /// bridge factories.
    /// </summary>
    public class XLua_Gen_Initer_Register__ 
	{
        
        
        /// <summary>
        /// A C# static constructor runs once, before the type is first used, so Init is passed to
        /// LuaEnv.AddIniter at most once per process. If nothing ever touches this class, Init is
        /// never handed over and none of the listings below take effect.
        /// </summary>
        static XLua_Gen_Initer_Register__()
		{
		    XLua.LuaEnv.AddIniter(Init);
		}
		
		
        /// <summary>
        /// Receives the environment and its translator unchanged from Init, but only the translator
        /// is used. Each line pairs a type with the __Register method of that type's generated
        /// wrapper.
        /// </summary>
        private static void wrapInit0(LuaEnv luaenv, ObjectTranslator translator)
		{
			// DelayWrapLoader stores a callback keyed by type and does not build anything now. The
			// type's Lua metatable is only built by its __Register when a script first uses that
			// type. This keeps startup cost independent of how many types are listed. A type
			// missing from every list can still be reached through xLua's reflection fallback, but
			// it does not get the generated wrapper's fast access.
			// The game's own types, from here on, use the same lazy registration as the engine
			// types above.
			translator.DelayWrapLoader(typeof(CustomScenesManager), CustomScenesManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.AssetBundleLoadAgent), ResourceLoaderAssetBundleLoadAgentWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.AssetCache), ResourceLoaderAssetCacheWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.GameObjectPool), ResourceLoaderGameObjectPoolWrap.__Register);
			translator.DelayWrapLoader(typeof(Download.DownloadManager), DownloadDownloadManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.NetworkHeart), CoreNetworkNetworkHeartWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.ReceiveMessageHeader), CoreNetworkReceiveMessageHeaderWrap.__Register);
            
		}
		
        /// <summary>
        /// Second batch of the same pairing. Adding a type means adding one line here or in any
        /// other batch. The type and its wrapper's __Register must name each other, because nothing
        /// here checks that the pair matches.
        /// </summary>
        private static void wrapInit1(LuaEnv luaenv, ObjectTranslator translator)
		{
			translator.DelayWrapLoader(typeof(Core.VersionManagerNew), CoreVersionManagerNewWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.BalloonPanel), UIBalloonPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.BalloonItem), UIBalloonItemWrap.__Register);
			translator.DelayWrapLoader(typeof(RoleData), RoleDataWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.RoleDataProxy), proxyRoleDataProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(PlayerIconManager), PlayerIconManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(PlayerSkinManager), PlayerSkinManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.GuideContentProxy), proxyGuideContentProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.LoginProxy), proxyLoginProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.LoginPanel), UILoginPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.RegisterAccountPanel), UIRegisterAccountPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanDropDownItem), OceanDropDownItemWrap.__Register);
			translator.DelayWrapLoader(typeof(AccountCastingItem), AccountCastingItemWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeInterludePanel), PracticeInterludePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeVideoPanel), PracticeVideoPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(TaskItem), TaskItemWrap.__Register);
			translator.DelayWrapLoader(typeof(Food4PlantBubbleMoveComp), Food4PlantBubbleMoveCompWrap.__Register);
			translator.DelayWrapLoader(typeof(Food4PlantFeedMoveComp), Food4PlantFeedMoveCompWrap.__Register);
            
		}
		
        /// <summary>
        /// Third batch. The batches share nothing but the translator, so splitting the list into
        /// four methods creates no dependency between them.
        /// </summary>
        private static void wrapInit2(LuaEnv luaenv, ObjectTranslator translator)
		{
			translator.DelayWrapLoader(typeof(FoodFishMoveComp), FoodFishMoveCompWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookPuzzlePanel), UIHandbookPuzzlePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookEat4PlantPanel), UIHandbookEat4PlantPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookEatPanel), UIHandbookEatPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookFoodPanel), UIHandbookFoodPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookFood4PlantPanel), UIHandbookFood4PlantPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(TrackMoveComp), TrackMoveCompWrap.__Register);
			translator.DelayWrapLoader(typeof(CreatureEntityManager), CreatureEntityManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorFishFlock), ActorFishFlockWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorMyself), ActorMyselfWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorParent), ActorParentWrap.__Register);
			translator.DelayWrapLoader(typeof(ObstacleCheck), ObstacleCheckWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanBubbleEffect), OceanBubbleEffectWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanBubbleEffectManager), OceanBubbleEffectManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanEffectElement), OceanEffectElementWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanEffectManager), OceanEffectManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(MecanimBehaviour), MecanimBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(PlayerEntityBehaviour), PlayerEntityBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(Porcupinefish), PorcupinefishWrap.__Register);
            
		}
		
        /// <summary>
        /// Last batch, with thirteen registrations. When it returns, Init moves on to the interface
        /// bridges.
        /// </summary>
        private static void wrapInit3(LuaEnv luaenv, ObjectTranslator translator)
		{
			translator.DelayWrapLoader(typeof(MyselfEntity), MyselfEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(Entity.PlayerEntity), EntityPlayerEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(FishInfoTips), FishInfoTipsWrap.__Register);
			translator.DelayWrapLoader(typeof(FoodInfoTips), FoodInfoTipsWrap.__Register);
			translator.DelayWrapLoader(typeof(TopicEntranceItem), TopicEntranceItemWrap.__Register);
			translator.DelayWrapLoader(typeof(TopicEntranceTitleItem), TopicEntranceTitleItemWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.PurchaseProxy), proxyPurchaseProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.PurchaseEventsType), proxyPurchaseEventsTypeWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.AppearancePracticePanel), UIAppearancePracticePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.ClothesProxy), proxyClothesProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.RacePanel), UIRacePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.RaceProxy), proxyRaceProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.RaceResultPanel), UIRaceResultPanelWrap.__Register);
            
		}
		
		
		
		/// <summary>
		/// The signature matches what AddIniter accepts, so LuaEnv can call it with an environment
		/// and that environment's translator. It fills the translator's lazy type table batch by
		/// batch and then adds the interface bridges.
		/// </summary>
		static void Init(LuaEnv luaenv, ObjectTranslator translator)
		{
            
			
            // The four batch calls run in sequence before any bridge is added. Each call only
            // records callbacks, so no wrapper is built while Init runs.
            wrapInit0(luaenv, translator);
            
			
            wrapInit1(luaenv, translator);
            
			
            wrapInit2(luaenv, translator);
            
			
            wrapInit3(luaenv, translator);
            
				
			// Interface bridges work in the opposite direction from the wrappers. The translator
			// maps the interface type to a factory, and __Create builds a C# object that
			// implements the interface on top of a Lua table. This lets Lua code be passed where
			// C# expects System.Collections.IEnumerator.
			translator.AddInterfaceBridgeCreator(typeof(System.Collections.IEnumerator), SystemCollectionsIEnumeratorBridge.__Create);
			// Same registration for CSCallLua.ItfD. An interface with no creator listed here has
			// no generated bridge to be built from.
			translator.AddInterfaceBridgeCreator(typeof(CSCallLua.ItfD), CSCallLuaItfDBridge.__Create);
			
		}
		
		
	}
}
