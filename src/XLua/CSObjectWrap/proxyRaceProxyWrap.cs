#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CsFunction;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using XLua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class proxyRaceProxyWrap 
    {
		
        public proxyRaceProxyWrap()
        {
        }
        public static void __Register(RealStatePtr L)
        {
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(proxy.RaceProxy);
            Utils.BeginObjectRegister(type, L, translator, 0, 10, 2, 2, -1);
            
			
			
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetRealTime", _m_GetRealTime);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "QuitRaceOffline", _m_QuitRaceOffline);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CommendedRequest", _m_CommendedRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReqGetRaceInfo", _m_ReqGetRaceInfo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNotify", _m_AddNotify);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveNotify", _m_RemoveNotify);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "JoinMatchRequest", _m_JoinMatchRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChooseGap", _m_ChooseGap);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RaceCollide", _m_RaceCollide);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChangeRoad", _m_ChangeRoad);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "raceInfo", _g_get_raceInfo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "raceSettle", _g_get_raceSettle);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "raceInfo", _s_set_raceInfo);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "raceSettle", _s_set_raceSettle);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					proxy.RaceProxy gen_ret = new proxy.RaceProxy();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.RaceProxy constructor!");
            
        }
        
		
        
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetRealTime(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        
                            float gen_ret = gen_to_be_invoked.GetRealTime(  );
                            LuaAPI.lua_pushnumber(L, gen_ret);
				            
                        
                        
                        
                        return 1;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_QuitRaceOffline(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        
                        gen_to_be_invoked.QuitRaceOffline(  );
                        
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CommendedRequest(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        
                        gen_to_be_invoked.CommendedRequest(  );
                        
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReqGetRaceInfo(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        
                        gen_to_be_invoked.ReqGetRaceInfo(  );
                        
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_AddNotify(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        
                        gen_to_be_invoked.AddNotify(  );
                        
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RemoveNotify(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        
                        gen_to_be_invoked.RemoveNotify(  );
                        
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_JoinMatchRequest(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        int _raceType = LuaAPI.xlua_tointeger(L, 2);
                        
                        gen_to_be_invoked.JoinMatchRequest( _raceType );
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ChooseGap(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        int _gapId = LuaAPI.xlua_tointeger(L, 2);
                        
                        gen_to_be_invoked.ChooseGap( _gapId );
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RaceCollide(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        int _colliType = LuaAPI.xlua_tointeger(L, 2);
                        float _speed = (float)LuaAPI.lua_tonumber(L, 3);
                        
                        gen_to_be_invoked.RaceCollide( _colliType, _speed );
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ChangeRoad(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                
                    
                    {
                        int _changeRoadType = LuaAPI.xlua_tointeger(L, 2);
                        
                        gen_to_be_invoked.ChangeRoad( _changeRoadType );
                        
                        
                        
                        return 0;
                    }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_raceInfo(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.raceInfo);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_raceSettle(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.raceSettle);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_raceInfo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.raceInfo = (RACE.RaceInfo)translator.GetObject(L, 2, typeof(RACE.RaceInfo));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_raceSettle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                proxy.RaceProxy gen_to_be_invoked = (proxy.RaceProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.raceSettle = (RACE.RaceSettle)translator.GetObject(L, 2, typeof(RACE.RaceSettle));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
    }
}
