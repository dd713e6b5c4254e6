#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CsFunction;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using System;
namespace XLua.CSObjectWrap
{
    public class EntityPlayerEntityWrap 	
	{
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Entity.PlayerEntity);
			Utils.BeginObjectRegister(type, L, translator, 0, 24, 24, 20, -1);
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Player2Fish", _m_Player2Fish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Fish2Player", _m_Fish2Player);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayerStartDrive", _m_PlayerStartDrive);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayerCancleDrive", _m_PlayerCancleDrive);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayerRentDriveOver", _m_PlayerRentDriveOver);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTargetShowFish", _m_GetTargetShowFish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "__HotAirBallonPart", _m___HotAirBallonPart);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartHunting", _m_StartHunting);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HuntingMove", _m_HuntingMove);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HuntingAutoMove", _m_HuntingAutoMove);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StopHunting", _m_StopHunting);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SaveTransformBeforeAccompany", _m_SaveTransformBeforeAccompany);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CancelAccompany", _m_CancelAccompany);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MoveForFSMForSwimming", _m_MoveForFSMForSwimming);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "MoveForFSM", _m_MoveForFSM);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HideHuntingSprint", _m_HideHuntingSprint);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Align2Camera", _m_Align2Camera);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetLocalRotationVerticalInput", _m_SetLocalRotationVerticalInput);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetLocalRotationHorizontalInput", _m_SetLocalRotationHorizontalInput);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsDeviceHotAirBallon", _m_IsDeviceHotAirBallon);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsDeviceOffRoad", _m_IsDeviceOffRoad);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDriveRoadMove", _m_OnDriveRoadMove);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayFishAnimation", _m_PlayFishAnimation);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CleanFishAniClip", _m_CleanFishAniClip);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "HuntingMaxSpeed", _g_get_HuntingMaxSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TargetCreatureConfig", _g_get_TargetCreatureConfig);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TargetVehicleConfig", _g_get_TargetVehicleConfig);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OriginGo", _g_get_OriginGo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Model", _g_get_Model);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ConfigBean", _g_get_ConfigBean);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FishGo", _g_get_FishGo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "VehicleGo", _g_get_VehicleGo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "VehicleControl", _g_get_VehicleControl);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FoodEntity", _g_get_FoodEntity);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CharacterCtrl", _g_get_CharacterCtrl);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsTransformState", _g_get_IsTransformState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsDriveState", _g_get_IsDriveState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "distanceTravelled", _g_get_distanceTravelled);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "vertexPath", _g_get_vertexPath);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "pathSumLen", _g_get_pathSumLen);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "HotAirPostion", _g_get_HotAirPostion);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_originGo", _g_get_m_originGo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_fishGo", _g_get_m_fishGo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_vehicleGo", _g_get_m_vehicleGo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_vehicleControl", _g_get_m_vehicleControl);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_fishAni", _g_get_m_fishAni);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_HotAirMoveFinish", _g_get_m_HotAirMoveFinish);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "NavAgent", _g_get_NavAgent);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "HuntingMaxSpeed", _s_set_HuntingMaxSpeed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TargetCreatureConfig", _s_set_TargetCreatureConfig);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TargetVehicleConfig", _s_set_TargetVehicleConfig);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Model", _s_set_Model);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ConfigBean", _s_set_ConfigBean);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FoodEntity", _s_set_FoodEntity);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CharacterCtrl", _s_set_CharacterCtrl);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsTransformState", _s_set_IsTransformState);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsDriveState", _s_set_IsDriveState);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "distanceTravelled", _s_set_distanceTravelled);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "vertexPath", _s_set_vertexPath);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "pathSumLen", _s_set_pathSumLen);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "HotAirPostion", _s_set_HotAirPostion);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_originGo", _s_set_m_originGo);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_fishGo", _s_set_m_fishGo);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_vehicleGo", _s_set_m_vehicleGo);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_vehicleControl", _s_set_m_vehicleControl);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_fishAni", _s_set_m_fishAni);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_HotAirMoveFinish", _s_set_m_HotAirMoveFinish);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "NavAgent", _s_set_NavAgent);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MaxVerticalAngle", Entity.PlayerEntity.MaxVerticalAngle);
			
			
			
			Utils.EndClassRegister(type, L, translator);
		}
		
		
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
			
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
					Entity.PlayerEntity gen_ret = new Entity.PlayerEntity();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Entity.PlayerEntity constructor!");
            
        }
        
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_Player2Fish(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        System.Action _callBack = translator.GetDelegate<System.Action>(L, 2);
                    
                    gen_to_be_invoked.Player2Fish( _callBack );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_Fish2Player(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        System.Action _callBack = translator.GetDelegate<System.Action>(L, 2);
                    
                    gen_to_be_invoked.Fish2Player( _callBack );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_PlayerStartDrive(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        System.Action _callBack = translator.GetDelegate<System.Action>(L, 2);
                    
                    gen_to_be_invoked.PlayerStartDrive( _callBack );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_PlayerCancleDrive(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        System.Action _callBack = translator.GetDelegate<System.Action>(L, 2);
                    
                    gen_to_be_invoked.PlayerCancleDrive( _callBack );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_PlayerRentDriveOver(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        System.Action _callBack = translator.GetDelegate<System.Action>(L, 2);
                    
                    gen_to_be_invoked.PlayerRentDriveOver( _callBack );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_GetTargetShowFish(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        bool _isImmediately = LuaAPI.lua_toboolean(L, 2);
                    
                        UnityEngine.GameObject gen_ret = gen_to_be_invoked.GetTargetShowFish( _isImmediately );
                        translator.Push(L, gen_ret);
                    
                    
                
                
                
                return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m___HotAirBallonPart(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        UnityEngine.Transform _targetNode = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
			        UnityEngine.Transform _movingPart = (UnityEngine.Transform)translator.GetObject(L, 3, typeof(UnityEngine.Transform));
                    
                    gen_to_be_invoked.__HotAirBallonPart( _targetNode, _movingPart );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_StartHunting(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        FishEntity _fishEntity = (FishEntity)translator.GetObject(L, 2, typeof(FishEntity));
                    
                    gen_to_be_invoked.StartHunting( _fishEntity );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_HuntingMove(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        UnityEngine.Vector3 _pose;translator.Get(L, 2, out _pose);
                    
                    gen_to_be_invoked.HuntingMove( _pose );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_HuntingAutoMove(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        UnityEngine.Vector3 _pose;translator.Get(L, 2, out _pose);
                    
                    gen_to_be_invoked.HuntingAutoMove( _pose );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_StopHunting(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        bool __isLoseFish = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.StopHunting( __isLoseFish );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_SaveTransformBeforeAccompany(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
                
                    gen_to_be_invoked.SaveTransformBeforeAccompany(  );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_CancelAccompany(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
                
                    gen_to_be_invoked.CancelAccompany(  );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_MoveForFSMForSwimming(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        Entity.EntityParent _entity = (Entity.EntityParent)translator.GetObject(L, 2, typeof(Entity.EntityParent));
                    
                    gen_to_be_invoked.MoveForFSMForSwimming( _entity );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_MoveForFSM(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        Entity.EntityParent _entity = (Entity.EntityParent)translator.GetObject(L, 2, typeof(Entity.EntityParent));
                    
                    gen_to_be_invoked.MoveForFSM( _entity );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_HideHuntingSprint(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
                
                    gen_to_be_invoked.HideHuntingSprint(  );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_Align2Camera(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
                
                    gen_to_be_invoked.Align2Camera(  );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_SetLocalRotationVerticalInput(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        float yInput = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.SetLocalRotationVerticalInput( yInput );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_SetLocalRotationHorizontalInput(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        float xInput = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.SetLocalRotationHorizontalInput( xInput );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_IsDeviceHotAirBallon(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
            
                
                    bool gen_ret = gen_to_be_invoked.IsDeviceHotAirBallon(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                
                
                
                return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_IsDeviceOffRoad(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
            
                
                    bool gen_ret = gen_to_be_invoked.IsDeviceOffRoad(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                
                
                
                return 1;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_OnDriveRoadMove(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
                
                    gen_to_be_invoked.OnDriveRoadMove(  );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_PlayFishAnimation(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
			
                
			        string animaName = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.PlayFishAnimation( animaName );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _m_CleanFishAniClip(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
            
                
                    gen_to_be_invoked.CleanFishAniClip(  );
                    
                
                
                
                return 0;
            } catch (Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_HuntingMaxSpeed(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.HuntingMaxSpeed);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_TargetCreatureConfig(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TargetCreatureConfig);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_TargetVehicleConfig(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.TargetVehicleConfig);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_OriginGo(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.OriginGo);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_Model(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.Model);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_ConfigBean(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ConfigBean);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_FishGo(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.FishGo);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_VehicleGo(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.VehicleGo);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_VehicleControl(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.VehicleControl);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_FoodEntity(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.FoodEntity);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_CharacterCtrl(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.CharacterCtrl);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_IsTransformState(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsTransformState);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_IsDriveState(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsDriveState);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_distanceTravelled(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.distanceTravelled);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_vertexPath(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.vertexPath);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_pathSumLen(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.pathSumLen);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_HotAirPostion(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector3(L, gen_to_be_invoked.HotAirPostion);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_m_originGo(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_originGo);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_m_fishGo(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_fishGo);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_m_vehicleGo(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_vehicleGo);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_m_vehicleControl(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_vehicleControl);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_m_fishAni(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_fishAni);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_m_HotAirMoveFinish(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.m_HotAirMoveFinish);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _g_get_NavAgent(RealStatePtr L)
        {
		    try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.NavAgent);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_HuntingMaxSpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.HuntingMaxSpeed = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_TargetCreatureConfig(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TargetCreatureConfig = (OceanCreatureBean)translator.GetObject(L, 2, typeof(OceanCreatureBean));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_TargetVehicleConfig(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TargetVehicleConfig = (VehicleBaseBean)translator.GetObject(L, 2, typeof(VehicleBaseBean));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_Model(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Model = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_ConfigBean(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ConfigBean = (RoleBaseBean)translator.GetObject(L, 2, typeof(RoleBaseBean));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_FoodEntity(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.FoodEntity = (FishEntity)translator.GetObject(L, 2, typeof(FishEntity));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_CharacterCtrl(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.CharacterCtrl = (UnityEngine.CharacterController)translator.GetObject(L, 2, typeof(UnityEngine.CharacterController));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_IsTransformState(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsTransformState = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_IsDriveState(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsDriveState = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_distanceTravelled(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.distanceTravelled = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_vertexPath(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.vertexPath = (PathCreation.VertexPath)translator.GetObject(L, 2, typeof(PathCreation.VertexPath));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_pathSumLen(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.pathSumLen = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_HotAirPostion(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.HotAirPostion = gen_value;
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_m_originGo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_originGo = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_m_fishGo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_fishGo = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_m_vehicleGo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_vehicleGo = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_m_vehicleControl(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_vehicleControl = (VehicleControl)translator.GetObject(L, 2, typeof(VehicleControl));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_m_fishAni(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_fishAni = (UnityEngine.Animation)translator.GetObject(L, 2, typeof(UnityEngine.Animation));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_m_HotAirMoveFinish(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_HotAirMoveFinish = LuaAPI.lua_toboolean(L, 2);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        static int _s_set_NavAgent(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Entity.PlayerEntity gen_to_be_invoked = (Entity.PlayerEntity)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.NavAgent = (UnityEngine.AI.NavMeshAgent)translator.GetObject(L, 2, typeof(UnityEngine.AI.NavMeshAgent));
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
