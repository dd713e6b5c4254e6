#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CSharpFunctionDelegate;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using System;
using System.Collections.Generic;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class TrackMoveCompWrap 
    {
        
        private static LuaCSFunction __Hotfix0_ctor = null;
        private static LuaCSFunction __Hotfix0_m_StartAutoMove = null;
        private static LuaCSFunction __Hotfix0_m_ChangeNextPoint = null;
        private static LuaCSFunction __Hotfix0_m_ChangeTargetPoint = null;
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type __type = typeof(TrackMoveComp);
            
            Utils.BeginObjectRegister(__type, L, translator, 0, 3, 0, 0);
            
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "StartAutoMove", _m_StartAutoMove);
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "ChangeNextPoint", _m_ChangeNextPoint);
            Utils.RegisterFunc(L, Utils.OBJ_META_IDX, "ChangeTargetPoint", _m_ChangeTargetPoint);
			
			
            Utils.EndObjectRegister(__type, L, translator, null, null, null,
                    null, null);

            Utils.BeginClassRegister(__type, L, __CreateInstance, 1, 0, 0);
            
            
            
            
            Utils.EndClassRegister(__type, L, translator);
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                {
                    if(LuaAPI.lua_gettop(L) == 1)
                    {
                        
                        TrackMoveComp __cl_gen_ret = new TrackMoveComp();
                        translator.Push(L, __cl_gen_ret);
                        return 1;
                    }
                    
                }
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to TrackMoveComp constructor!");
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_StartAutoMove(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TrackMoveComp gen_to_be_invoked = (TrackMoveComp)translator.FastGetCSObj(L, 1);
                
            
                System.Collections.Generic.List<UnityEngine.Vector3> points = (System.Collections.Generic.List<UnityEngine.Vector3>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
                
                    
                {
                    
                    gen_to_be_invoked.StartAutoMove( points );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ChangeNextPoint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TrackMoveComp gen_to_be_invoked = (TrackMoveComp)translator.FastGetCSObj(L, 1);
                
            
            
                {
                    
                    gen_to_be_invoked.ChangeNextPoint(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ChangeTargetPoint(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                TrackMoveComp gen_to_be_invoked = (TrackMoveComp)translator.FastGetCSObj(L, 1);
                
            
                UnityEngine.Transform tf = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                
                    
                {
                    
                    gen_to_be_invoked.ChangeTargetPoint( tf );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        
        
    }
}
