/*
 * Exposes Core.VersionManagerNew to Lua through xLua. __Register fills the object's method table
 * with thirteen static C functions and a read-only NeedReboot getter, and installs
 * __CreateInstance as the constructor for the class table. Each wrapper finds the ObjectTranslator
 * bound to the Lua state and takes the instance from stack slot 1. It then converts the remaining
 * slots to C# values, calls the instance method of the same name and pushes any result back,
 * returning the count of values pushed. Any C# exception becomes a Lua error carrying the
 * exception text. Wrappers that take callbacks return nothing to Lua; their outcomes arrive only
 * through the Lua function that GetDelegate wraps.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    public class CoreVersionManagerNewWrap
    {
        public static void __Register(IntPtr L)
        {
			// The translator is looked up per Lua state, so the same one converts values for every
			// wrapper registered below.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Core.VersionManagerNew);
			// The counts 0, 13, 1, 0 are the meta-method, method, getter and setter counts. The 13
			// and the 1 equal the METHOD_IDX and GETTER_IDX registrations that follow, so keep
			// them in step when members are added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 13, 1, 0);
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetlocalPatchDataConfig", _m_GetlocalPatchDataConfig);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetLatestPatchData", _m_GetLatestPatchData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetServerDeployDataConfig", _m_GetServerDeployDataConfig);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckVersion", _m_CheckVersion);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "NeedCopyToPersistentDataPath", _m_NeedCopyToPersistentDataPath);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnzipFileToPersistentDataPath", _m_UnzipFileToPersistentDataPath);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadStreamingAssetPathPatchData", _m_LoadStreamingAssetPathPatchData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", _m_Release);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DeleteDll", _m_DeleteDll);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RenameDll", _m_RenameDll);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBaseDataState", _m_GetBaseDataState);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBaseDataVersion", _m_GetBaseDataVersion);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CompareVersionString", _m_CompareVersionString);
			
			// NeedReboot is registered as a getter, so Lua reads it as a field (obj.NeedReboot)
			// rather than calling it. The setter count above is 0, so no setter exists here.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "NeedReboot", _g_get_NeedReboot);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			// __CreateInstance becomes the constructor run when Lua calls the class table. No
			// static members are registered between this call and EndClassRegister.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
            try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// The class table itself occupies the single slot, so only a call with no
				// arguments is accepted. For example, VersionManagerNew() passes, while
				// VersionManagerNew(x) leaves two values and falls through to the
				// invalid-arguments error below.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					Core.VersionManagerNew gen_ret = new Core.VersionManagerNew();
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(Exception gen_e) {
				// luaL_error raises a Lua error instead of returning normally; the return
				// statement only satisfies the C# rule that every path returns. The message
				// includes the exception's full ToString text, stack trace included.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            return LuaAPI.luaL_error(L, "invalid arguments to Core.VersionManagerNew constructor!");
            
        }
        
		
		
		
		
		
		/// <summary>
		/// Slot 1 must hold a VersionManagerNew, so Lua calls these wrappers with colon syntax, as
		/// in obj:GetlocalPatchDataConfig(). Any arguments after self are ignored because only slot
		/// 1 is read. The PatchData result is pushed through the translator as one return value.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetlocalPatchDataConfig(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                {
                    
                        PatcherPackager.PatchData gen_ret = gen_to_be_invoked.GetlocalPatchDataConfig(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as the wrapper above: nothing after self is read, and one PatchData result is
        /// returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetLatestPatchData(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                {
                    
                        PatcherPackager.PatchData gen_ret = gen_to_be_invoked.GetLatestPatchData(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Returns DeployData rather than PatchData, again as a single value with no arguments
        /// read.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetServerDeployDataConfig(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                {
                    
                        PatcherPackager.DeployData gen_ret = gen_to_be_invoked.GetServerDeployDataConfig(  );
                        translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CheckVersion(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                // GetDelegate wraps the Lua function in slot 2 as an Action<bool>. The wrapper
                // returns 0 values, so the check's outcome reaches Lua only when CheckVersion
                // invokes that delegate.
                System.Action<bool> _action = (System.Action<bool>)translator.GetDelegate<System.Action<bool>>(L, 2);
                    
                gen_to_be_invoked.CheckVersion( _action );
                    
                return 0;
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_NeedCopyToPersistentDataPath(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                // As with CheckVersion, the answer comes back only through the wrapped callback,
                // never as a return value.
                System.Action<bool> _action = (System.Action<bool>)translator.GetDelegate<System.Action<bool>>(L, 2);
                    
                gen_to_be_invoked.NeedCopyToPersistentDataPath( _action );
                    
                return 0;
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UnzipFileToPersistentDataPath(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                // Slot 2 is converted to PatchData and slot 3 to an Action<bool>. A PatchData
                // obtained from GetlocalPatchDataConfig or GetLatestPatchData has the required
                // type and can be passed straight back.
                PatcherPackager.PatchData _data = (PatcherPackager.PatchData)translator.GetObject(L, 2, typeof(PatcherPackager.PatchData));
                System.Action<bool> _action = (System.Action<bool>)translator.GetDelegate<System.Action<bool>>(L, 3);
                    
                    // The wrapper does not advance the returned IEnumerator. PushAny hands the
                    // enumerator object itself to Lua, so any steps it holds run only as the
                    // caller drives it.
                    System.Collections.IEnumerator gen_ret = gen_to_be_invoked.UnzipFileToPersistentDataPath( _data, _action );
                    translator.PushAny(L, gen_ret);
                    
                
                
                return 1;
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadStreamingAssetPathPatchData(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                // This callback is a plain Action with no argument, unlike the Action<bool> used
                // by the version checks.
                System.Action _action = (System.Action)translator.GetDelegate<System.Action>(L, 2);
                    
                gen_to_be_invoked.LoadStreamingAssetPathPatchData( _action );
                    
                return 0;
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Release(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                {
                    // Only self is read, and nothing is pushed back.
                    gen_to_be_invoked.Release(  );

                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_DeleteDll(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                {
                    // Same form as Release: no arguments after self and no return value.
                    gen_to_be_invoked.DeleteDll(  );

                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RenameDll(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
            
			    // The count includes self in slot 1. For example, obj:RenameDll(path, ext) gives 3
			    // and obj:RenameDll(path, ext, fn) gives 4.
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                {
                    // The four-value overload is tried first. Slots 2 and 3 must each be nil or an
                    // actual Lua string, and type checking rejects a number even though Lua could
                    // convert it. Slot 4 must be assignable to Action.
                    if(gen_param_count == 4&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& translator.Assignable<System.Action>(L, 4)) 
                    {
                        string _fpath = LuaAPI.lua_tostring(L, 2);
                        string _extStr = LuaAPI.lua_tostring(L, 3);
                        System.Action _action = (System.Action)translator.GetDelegate<System.Action>(L, 4);
                        
                        gen_to_be_invoked.RenameDll( _fpath, _extStr, _action );
                        
                        
                        
                        return 0;
                    }
                    // Without a callback the two-string overload is used. Any other count or
                    // argument type skips both branches and ends at the invalid-arguments error
                    // after the try block.
                    if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                    {
                        string _fpath = LuaAPI.lua_tostring(L, 2);
                        string _extStr = LuaAPI.lua_tostring(L, 3);
                        
                        gen_to_be_invoked.RenameDll( _fpath, _extStr );
                        
                        
                        
                        return 0;
                    }
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when neither overload test matched, since both branches return on
            // success.
            return LuaAPI.luaL_error(L, "invalid arguments to Core.VersionManagerNew.RenameDll!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetBaseDataState(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                {
                    
                        // The int result is pushed as a Lua integer, so Lua sees it as a number.
                        int gen_ret = gen_to_be_invoked.GetBaseDataState(  );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetBaseDataVersion(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
			    
                {
                    
                        // The string result is pushed with lua_pushstring as a Lua string.
                        string gen_ret = gen_to_be_invoked.GetBaseDataVersion(  );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CompareVersionString(IntPtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
            
            
            
			    
                    // Unlike RenameDll, these slots are not type-checked; whatever lua_tostring
                    // yields for slots 2 and 3 is passed on directly.
                    string oldVersion = LuaAPI.lua_tostring(L, 2);
                    string newVersion = LuaAPI.lua_tostring(L, 3);
                    
                    {
                        
                            // The int produced by CompareVersionString is returned to Lua
                            // unchanged.
                            int gen_ret = gen_to_be_invoked.CompareVersionString( oldVersion, newVersion );
                            LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        return 1;
                    }
                
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
        
		
        
        
        
        /// <summary>
        /// The value is read fresh each time Lua indexes NeedReboot. A failing read inside the try
        /// becomes a Lua error, and the return after the block counts the single boolean pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_NeedReboot(IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Core.VersionManagerNew gen_to_be_invoked = (Core.VersionManagerNew)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.NeedReboot);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
		
		
    }
}
