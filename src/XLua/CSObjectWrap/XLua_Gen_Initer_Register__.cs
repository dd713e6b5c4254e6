namespace XLua.CSObjectWrap
{
    public class XLua_Gen_Initer_Register__ 
	{
        
        
        static XLua_Gen_Initer_Register__()
		{
		    // Runs once, before the first access to this class. LuaEnv instances run the
		    // registered initers when they are built, so a LuaEnv created before this class is
		    // first touched does not get these loaders or bridges.
		    XLua.LuaEnv.AddIniter(Init);
		}
		
		
        /// <summary>
        /// The registrations are spread over wrapInit0 to wrapInit3 only for size. Because every
        /// entry is lazy and keyed by its own type, the split and the order inside each method do
        /// not change behaviour. A new type can go in any of these methods.
        /// </summary>
        private static void wrapInit0(LuaEnv luaenv, ObjectTranslator translator)
		{
			// DelayWrapLoader stores a callback keyed by type and does not build anything now. The
			// type's Lua metatable is only built by its __Register when a script first uses that
			// type. This keeps startup cost independent of how many types are listed. A type
			// missing from every list can still be reached through xLua's reflection fallback, but
			// it does not get the generated wrapper's fast access.
			translator.DelayWrapLoader(typeof(object), SystemObjectWrap.__Register);
			// UnityEngine.Object is registered separately from System.Object. Each wrapped type in
			// a hierarchy gets its own loader.
			translator.DelayWrapLoader(typeof(UnityEngine.Object), UnityEngineObjectWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Vector2), UnityEngineVector2Wrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Vector3), UnityEngineVector3Wrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Vector4), UnityEngineVector4Wrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Quaternion), UnityEngineQuaternionWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Color), UnityEngineColorWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Ray), UnityEngineRayWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Bounds), UnityEngineBoundsWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Ray2D), UnityEngineRay2DWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Time), UnityEngineTimeWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.GameObject), UnityEngineGameObjectWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Component), UnityEngineComponentWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Behaviour), UnityEngineBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Transform), UnityEngineTransformWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Resources), UnityEngineResourcesWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.TextAsset), UnityEngineTextAssetWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Keyframe), UnityEngineKeyframeWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.AnimationCurve), UnityEngineAnimationCurveWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.AnimationClip), UnityEngineAnimationClipWrap.__Register);
			// MonoBehaviour, Behaviour and Component each have their own entry, the same way every
			// other wrapped type in the hierarchy does.
			translator.DelayWrapLoader(typeof(UnityEngine.MonoBehaviour), UnityEngineMonoBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.ParticleSystem), UnityEngineParticleSystemWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.SkinnedMeshRenderer), UnityEngineSkinnedMeshRendererWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Renderer), UnityEngineRendererWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Light), UnityEngineLightWrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Mathf), UnityEngineMathfWrap.__Register);
			// Only this closed generic List<int> gets a wrapper. Other List<T> instantiations used
			// from Lua are not covered by this entry.
			translator.DelayWrapLoader(typeof(System.Collections.Generic.List<int>), SystemCollectionsGenericList_1_SystemInt32_Wrap.__Register);
			translator.DelayWrapLoader(typeof(UnityEngine.Debug), UnityEngineDebugWrap.__Register);
			// The game's own types, from here on, use the same lazy registration as the engine
			// types above.
			translator.DelayWrapLoader(typeof(Main), MainWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.MainPanel), UIMainPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(AppLauncher), AppLauncherWrap.__Register);
			translator.DelayWrapLoader(typeof(AppConst), AppConstWrap.__Register);
			// The key is the game's Utils type, even though the wrapper class is named
			// XLuaUtilsWrap. Lookups go by the typeof key, not by the wrapper's name.
			translator.DelayWrapLoader(typeof(Utils), XLuaUtilsWrap.__Register);
			translator.DelayWrapLoader(typeof(SoundManager), SoundManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(CustomScenesManager), CustomScenesManagerWrap.__Register);
			// ResourceLoader.ILoadAgent is an interface. Registering a loader for it exposes its
			// members to Lua when a C# object is seen through this type. It does not let Lua
			// implement it, because that would need an entry in AddInterfaceBridgeCreator.
			translator.DelayWrapLoader(typeof(ResourceLoader.ILoadAgent), ResourceLoaderILoadAgentWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.AssetBundleLoadAgent), ResourceLoaderAssetBundleLoadAgentWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.AssetCache), ResourceLoaderAssetCacheWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.ResourceManagerNew), ResourceLoaderResourceManagerNewWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.GameObjectPool), ResourceLoaderGameObjectPoolWrap.__Register);
			translator.DelayWrapLoader(typeof(ResourceLoader.PoolManager), ResourceLoaderPoolManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(Download.DownloadManager), DownloadDownloadManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(Download.DownloadTask), DownloadDownloadTaskWrap.__Register);
			translator.DelayWrapLoader(typeof(Download.FileCopyManager), DownloadFileCopyManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(ZipController), ZipControllerWrap.__Register);
			translator.DelayWrapLoader(typeof(COMMON.CommonResult), COMMONCommonResultWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.MessageHeader), CoreNetworkMessageHeaderWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.MessagePackage), CoreNetworkMessagePackageWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.NetworkCommand), CoreNetworkNetworkCommandWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.NetworkHeart), CoreNetworkNetworkHeartWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.ReceiveMessageHeader), CoreNetworkReceiveMessageHeaderWrap.__Register);
            
		}
		
        /// <summary>
        /// More lazy loaders for networking, version, patching, role and UI types. These follow the
        /// same rules as wrapInit0.
        /// </summary>
        private static void wrapInit1(LuaEnv luaenv, ObjectTranslator translator)
		{
			translator.DelayWrapLoader(typeof(Core.Network.TCPClientWorker), CoreNetworkTCPClientWorkerWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.Network.UDPClientWorker), CoreNetworkUDPClientWorkerWrap.__Register);
			translator.DelayWrapLoader(typeof(Core.VersionManagerNew), CoreVersionManagerNewWrap.__Register);
			translator.DelayWrapLoader(typeof(PatcherPackager.BundleData), PatcherPackagerBundleDataWrap.__Register);
			translator.DelayWrapLoader(typeof(PatcherPackager.DeployData), PatcherPackagerDeployDataWrap.__Register);
			translator.DelayWrapLoader(typeof(PatcherPackager.ChannelData), PatcherPackagerChannelDataWrap.__Register);
			translator.DelayWrapLoader(typeof(PatcherPackager.PatchReport), PatcherPackagerPatchReportWrap.__Register);
			translator.DelayWrapLoader(typeof(ZipCompress.ZipFloClass), ZipCompressZipFloClassWrap.__Register);
			translator.DelayWrapLoader(typeof(ZipCompress.UnZipFloClass), ZipCompressUnZipFloClassWrap.__Register);
			translator.DelayWrapLoader(typeof(Patcher.PatcherConst), PatcherPatcherConstWrap.__Register);
			translator.DelayWrapLoader(typeof(PatcherPackager.PatcherUtility), PatcherPackagerPatcherUtilityWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.BalloonPanel), UIBalloonPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.BalloonItem), UIBalloonItemWrap.__Register);
			translator.DelayWrapLoader(typeof(MatchPlayerInfo), MatchPlayerInfoWrap.__Register);
			translator.DelayWrapLoader(typeof(MatchPlayerLibrary), MatchPlayerLibraryWrap.__Register);
			translator.DelayWrapLoader(typeof(RoleData), RoleDataWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.RoleDataProxy), proxyRoleDataProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(RoleLibrary), RoleLibraryWrap.__Register);
			translator.DelayWrapLoader(typeof(RoleManager), RoleManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(PlayerIconManager), PlayerIconManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(PlayerSkinManager), PlayerSkinManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(SkeletonAvatar), SkeletonAvatarWrap.__Register);
			translator.DelayWrapLoader(typeof(UCombineSkinnedMgr), UCombineSkinnedMgrWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.GuideContentProxy), proxyGuideContentProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.LoginProxy), proxyLoginProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.CreateRolePanel), UICreateRolePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.CreateRolePanelEquipItem), UICreateRolePanelEquipItemWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.LoginPanel), UILoginPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.RegisterAccountPanel), UIRegisterAccountPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.MapPanel), UIMapPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(MapPracticeItem), MapPracticeItemWrap.__Register);
			translator.DelayWrapLoader(typeof(MapProgressItem), MapProgressItemWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanDropDownItem), OceanDropDownItemWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.ParentCenterPanel), UIParentCenterPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.ParentCheckPanel), UIParentCheckPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.ParentCenterProxy), proxyParentCenterProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(AccountCastingItem), AccountCastingItemWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.AddictionToggleItem), UIAddictionToggleItemWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.AntiAddictionPanel), UIAntiAddictionPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.PracticeMainProxy), proxyPracticeMainProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeInterludePanel), PracticeInterludePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeMainPanel), PracticeMainPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeResultPanel), PracticeResultPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeTaskItem), PracticeTaskItemWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeTitleAppearPanel), PracticeTitleAppearPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(PracticeVideoPanel), PracticeVideoPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(TaskItem), TaskItemWrap.__Register);
			translator.DelayWrapLoader(typeof(SdkUnityManager), SdkUnityManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(AppSettings), AppSettingsWrap.__Register);
			translator.DelayWrapLoader(typeof(Food4PlantBubbleMoveComp), Food4PlantBubbleMoveCompWrap.__Register);
			translator.DelayWrapLoader(typeof(Food4PlantFeedMoveComp), Food4PlantFeedMoveCompWrap.__Register);
            
		}
		
        /// <summary>
        /// More lazy loaders for ocean-exploration entities, camera states and effects. These
        /// follow the same rules as wrapInit0.
        /// </summary>
        private static void wrapInit2(LuaEnv luaenv, ObjectTranslator translator)
		{
			translator.DelayWrapLoader(typeof(FoodFishMoveComp), FoodFishMoveCompWrap.__Register);
			translator.DelayWrapLoader(typeof(FoodPlanktonComp), FoodPlanktonCompWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookPanelBase), UIHandbookPanelBaseWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookPuzzlePanel), UIHandbookPuzzlePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookEat4PlantPanel), UIHandbookEat4PlantPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookEatPanel), UIHandbookEatPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookFoodPanel), UIHandbookFoodPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.HandbookFood4PlantPanel), UIHandbookFood4PlantPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(TrackMoveComp), TrackMoveCompWrap.__Register);
			translator.DelayWrapLoader(typeof(HandbookLibrary), HandbookLibraryWrap.__Register);
			translator.DelayWrapLoader(typeof(CreatureEntityManager), CreatureEntityManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(GamePlayerEntityManager), GamePlayerEntityManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(MicrophoneRecordManager), MicrophoneRecordManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanCameraController), OceanCameraControllerWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanPointManager), OceanPointManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanWorldManager), OceanWorldManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorFishFlock), ActorFishFlockWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorMyself), ActorMyselfWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorParent), ActorParentWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorPlant), ActorPlantWrap.__Register);
			translator.DelayWrapLoader(typeof(ActorPlayer), ActorPlayerWrap.__Register);
			translator.DelayWrapLoader(typeof(EnterGameForCamera), EnterGameForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(GuideMoveToTargetTopicForCamera), GuideMoveToTargetTopicForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(MoveToTargetFishForCamera), MoveToTargetFishForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(TransformForCamera), TransformForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(TransformToFishTransitionForCamera), TransformToFishTransitionForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(TransformToHumanTransitionForCamera), TransformToHumanTransitionForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(WatchLearningFishForCamera), WatchLearningFishForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(WatchAndRotateAroundMyselfForCamera), WatchAndRotateAroundMyselfForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(WatchMyselfForCamera), WatchMyselfForCameraWrap.__Register);
			translator.DelayWrapLoader(typeof(CameraStates), CameraStatesWrap.__Register);
			translator.DelayWrapLoader(typeof(CameraFSMMotion), CameraFSMMotionWrap.__Register);
			// Same as ILoadAgent. Lua can call ICameraState members on C# objects, but cannot
			// supply its own implementation, since no bridge is registered for this interface.
			translator.DelayWrapLoader(typeof(ICameraState), ICameraStateWrap.__Register);
			translator.DelayWrapLoader(typeof(ObstacleCheck), ObstacleCheckWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanBubbleEffect), OceanBubbleEffectWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanBubbleEffectManager), OceanBubbleEffectManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanEffectElement), OceanEffectElementWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanEffectManager), OceanEffectManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(FishEntityBehaviour), FishEntityBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(MecanimBehaviour), MecanimBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(PlayerEntityBehaviour), PlayerEntityBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(Porcupinefish), PorcupinefishWrap.__Register);
			translator.DelayWrapLoader(typeof(RacePlayerBehaviour), RacePlayerBehaviourWrap.__Register);
			translator.DelayWrapLoader(typeof(Entity.FishIdle), EntityFishIdleWrap.__Register);
			translator.DelayWrapLoader(typeof(Entity.FishLocalMove), EntityFishLocalMoveWrap.__Register);
			translator.DelayWrapLoader(typeof(Entity.FishFSMMotion), EntityFishFSMMotionWrap.__Register);
			translator.DelayWrapLoader(typeof(Entity.EntityParent), EntityEntityParentWrap.__Register);
			translator.DelayWrapLoader(typeof(FishElementEntity), FishElementEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(FishEntity), FishEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(FishFlockEntity), FishFlockEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(Entity.GamePlayerEntity), EntityGamePlayerEntityWrap.__Register);
            
		}
		
        /// <summary>
        /// More lazy loaders for the remaining entities, tips, purchase, race and Tutorial types.
        /// These follow the same rules as wrapInit0.
        /// </summary>
        private static void wrapInit3(LuaEnv luaenv, ObjectTranslator translator)
		{
			translator.DelayWrapLoader(typeof(MyselfEntity), MyselfEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(PlantEntity), PlantEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(Entity.PlayerEntity), EntityPlayerEntityWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.OceanProxy), proxyOceanProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(FishInfoTips), FishInfoTipsWrap.__Register);
			translator.DelayWrapLoader(typeof(FoodInfoTips), FoodInfoTipsWrap.__Register);
			translator.DelayWrapLoader(typeof(GamePlayerInfoTips), GamePlayerInfoTipsWrap.__Register);
			translator.DelayWrapLoader(typeof(InputController), InputControllerWrap.__Register);
			translator.DelayWrapLoader(typeof(OceanLearnPanel), OceanLearnPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.OceanPanel), UIOceanPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.OceanTransitionPanel), UIOceanTransitionPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(PlantInfoTips), PlantInfoTipsWrap.__Register);
			translator.DelayWrapLoader(typeof(TopicEntranceItem), TopicEntranceItemWrap.__Register);
			translator.DelayWrapLoader(typeof(TopicEntranceTitleItem), TopicEntranceTitleItemWrap.__Register);
			translator.DelayWrapLoader(typeof(purchase.PurchaseManager), purchasePurchaseManagerWrap.__Register);
			translator.DelayWrapLoader(typeof(purchase.PurchaseForIOS), purchasePurchaseForIOSWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.PurchasePanel), UIPurchasePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.PurchaseProxy), proxyPurchaseProxyWrap.__Register);
			// proxy.PurchaseEventsType gets its own loader like any class. If it is an enum, its
			// values reach Lua through its wrapper only after this entry's loader has run.
			translator.DelayWrapLoader(typeof(proxy.PurchaseEventsType), proxyPurchaseEventsTypeWrap.__Register);
			translator.DelayWrapLoader(typeof(purchase.PurchaseBase), purchasePurchaseBaseWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.PracticeItem), UIPracticeItemWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.FoodPracticePanel), UIFoodPracticePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.AppearanceItem), UIAppearanceItemWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.TrainItem), UITrainItemWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.AppearancePracticePanel), UIAppearancePracticePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.ClothesPanel), UIClothesPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.ClothesItem), UIClothesItemWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.ClothesProxy), proxyClothesProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(RaceBubble), RaceBubbleWrap.__Register);
			translator.DelayWrapLoader(typeof(RaceCameraController), RaceCameraControllerWrap.__Register);
			translator.DelayWrapLoader(typeof(RaceMgr), RaceMgrWrap.__Register);
			translator.DelayWrapLoader(typeof(RaceModules), RaceModulesWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.RacePanel), UIRacePanelWrap.__Register);
			translator.DelayWrapLoader(typeof(RacePlayer), RacePlayerWrap.__Register);
			translator.DelayWrapLoader(typeof(proxy.RaceProxy), proxyRaceProxyWrap.__Register);
			translator.DelayWrapLoader(typeof(UI.RaceResultPanel), UIRaceResultPanelWrap.__Register);
			translator.DelayWrapLoader(typeof(Tutorial.BaseClass), TutorialBaseClassWrap.__Register);
			// The enum is registered on its own, separately from the class that uses it.
			translator.DelayWrapLoader(typeof(Tutorial.TestEnum), TutorialTestEnumWrap.__Register);
			translator.DelayWrapLoader(typeof(Tutorial.DerivedClass), TutorialDerivedClassWrap.__Register);
			// A nested type needs its own entry. Registering Tutorial.DerivedClass does not
			// register Tutorial.DerivedClass.TestEnumInner.
			translator.DelayWrapLoader(typeof(Tutorial.DerivedClass.TestEnumInner), TutorialDerivedClassTestEnumInnerWrap.__Register);
			// Tutorial.ICalc is also registered only as a wrapped type, not as a bridge. A Lua
			// table cannot stand in for it.
			translator.DelayWrapLoader(typeof(Tutorial.ICalc), TutorialICalcWrap.__Register);
			// Tutorial.DerivedClassExtensions has its own wrapper entry like any other type.
			translator.DelayWrapLoader(typeof(Tutorial.DerivedClassExtensions), TutorialDerivedClassExtensionsWrap.__Register);
            
		}
		
		
		
		/// <summary>
		/// Initer passed to AddIniter. It takes the LuaEnv being set up and its ObjectTranslator,
		/// and fills that translator only. Each LuaEnv has its own translator, so this runs again
		/// for every new environment.
		/// </summary>
		static void Init(LuaEnv luaenv, ObjectTranslator translator)
		{
            
			
            // Each wrapInit call only records callbacks, so none of them fail on a type that
            // scripts never use. A failure can only show up later, inside that type's __Register,
            // on first use.
            wrapInit0(luaenv, translator);
            
			
            wrapInit1(luaenv, translator);
            
			
            wrapInit2(luaenv, translator);
            
			
            wrapInit3(luaenv, translator);
            
				
			// Interface bridges run the other way from the loaders above. They let a Lua table be
			// passed where C# expects the interface. C# then calls the bridge, and the bridge
			// calls into the table's Lua functions. Only the two interfaces listed here can be
			// implemented from Lua this way. Passing a table where any other interface is expected
			// cannot use a bridge from this class.
			translator.AddInterfaceBridgeCreator(typeof(System.Collections.IEnumerator), SystemCollectionsIEnumeratorBridge.__Create);
			// The type key has to be exactly CSCallLua.ItfD, the same type the C# side declares
			// its parameter or field as. A bridge registered for a base or derived interface would
			// not match it.
			translator.AddInterfaceBridgeCreator(typeof(CSCallLua.ItfD), CSCallLuaItfDBridge.__Create);
			
		}
		
		
	}
}
