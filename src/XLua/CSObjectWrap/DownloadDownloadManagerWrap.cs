/*
 * Exposes Download.DownloadManager to Lua through XLua. __Register fills the type's metatables
 * with six instance methods and a constructor. Each static callback finds the ObjectTranslator
 * bound to the Lua state L, reads the target instance from stack slot 1 and its arguments from the
 * following slots, calls the manager, and pushes any result. Each callback returns the number of
 * values it left on the stack. A C# exception raised inside a callback is turned into a Lua error
 * whose message includes the exception text.
 */
using System;
using System.Collections.Generic;
using XLua;
using Download;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class DownloadDownloadManagerWrap 
    {
        public DownloadDownloadManagerWrap()
        {
		}
		
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Download.DownloadManager);
            // The 6 is the method count and must match the six RegisterFunc calls below. Adding or
            // removing an exposed method without updating it leaves the method table sized
            // wrongly.
            Utils.BeginObjectRegister(type, L, translator, 0, 6, 0, 0, -1); 

            // Index -3 addresses the method table that BeginObjectRegister left on the stack. Each
            // name becomes callable from Lua as obj:Name(...).
            Utils.RegisterFunc(L, -3, "StartDownload", (XLua.LuaDLL.lua_CSFunction)_m_StartDownload);
            Utils.RegisterFunc(L, -3, "StopDownload", (XLua.LuaDLL.lua_CSFunction)_m_StopDownload);
            Utils.RegisterFunc(L, -3, "GetTask", (XLua.LuaDLL.lua_CSFunction)_m_GetTask);
            Utils.RegisterFunc(L, -3, "ContainTask", (XLua.LuaDLL.lua_CSFunction)_m_ContainTask);
            Utils.RegisterFunc(L, -3, "GetCurDownloadTask", (XLua.LuaDLL.lua_CSFunction)_m_GetCurDownloadTask);
            Utils.RegisterFunc(L, -3, "IsTaskRunning", (XLua.LuaDLL.lua_CSFunction)_m_IsTaskRunning);

            // No custom indexers or base type are passed, so instance lookups only use the tables
            // filled above.
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);
            // __CreateInstance becomes the constructor that Lua reaches by calling the class
            // table. No static getters or setters are registered.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
            Utils.EndClassRegister(type, L, translator);
		}

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try 
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When Lua calls the class table, slot 1 holds that table itself, so a top of
                // exactly 1 means no constructor arguments were given. Any other count skips this
                // branch and reaches the invalid-arguments error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Download.DownloadManager gen_ret = new Download.DownloadManager();
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e) 
            {
                // Exceptions thrown by the DownloadManager constructor or by Push end up here
                // rather than escaping into native Lua code.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to Download.DownloadManager constructor!");
		}

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StartDownload(System.IntPtr L)
        {
            try 
            {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                
                {
                    // FastGetCSObj takes the self of a colon call from slot 1. If that slot holds
                    // some other object, the cast throws and the catch reports it as a Lua error.
                    Download.DownloadManager gen_to_be_invoked = (Download.DownloadManager)translator.FastGetCSObj(L, 1);
                    System.Collections.Generic.List<Download.DownloadTask> _taskList = (System.Collections.Generic.List<Download.DownloadTask>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Download.DownloadTask>));
                    // Lua functions in slots 3 to 5 are wrapped as C# delegates. The update
                    // delegate receives one int and two longs on each call.
                    System.Action<int, long, long> _updateAction = translator.GetDelegate<System.Action<int, long, long>>(L, 3);
                    System.Action _doneAction = translator.GetDelegate<System.Action>(L, 4);
                    System.Action _cancelAction = translator.GetDelegate<System.Action>(L, 5);
                    
                    // Nothing is pushed back, so the method returns 0 results to Lua.
                    gen_to_be_invoked.StartDownload( _taskList, _updateAction, _doneAction, _cancelAction );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StopDownload(System.IntPtr L)
        {
            try 
            {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                
                {
                    Download.DownloadManager gen_to_be_invoked = (Download.DownloadManager)translator.FastGetCSObj(L, 1);
                    
                    // Only the instance in slot 1 is read; any extra Lua arguments are ignored.
                    gen_to_be_invoked.StopDownload(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetTask(System.IntPtr L)
        {
            try 
            {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                
                {
                    Download.DownloadManager gen_to_be_invoked = (Download.DownloadManager)translator.FastGetCSObj(L, 1);
                    // lua_tostring converts a Lua number in slot 2 to its string form. A nil or
                    // absent argument gives no string, and that value goes straight to GetTask.
                    string strUrl = LuaAPI.lua_tostring(L, 2);
                    
                    Download.DownloadTask gen_ret = gen_to_be_invoked.GetTask( strUrl );
                    // The returned task is pushed as a Lua object, so exactly one value is
                    // returned even when no task matches.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ContainTask(System.IntPtr L)
        {
            try 
            {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                
                {
                    Download.DownloadManager gen_to_be_invoked = (Download.DownloadManager)translator.FastGetCSObj(L, 1);
                    string strUrl = LuaAPI.lua_tostring(L, 2);
                    
                    // Uses the same slot 2 string handling as GetTask, so numeric keys are
                    // compared in their string form.
                    bool gen_ret = gen_to_be_invoked.ContainTask( strUrl );
                    // The C# bool becomes a Lua boolean, which is the single result returned.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetCurDownloadTask(System.IntPtr L)
        {
            try 
            {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                
                {
                    Download.DownloadManager gen_to_be_invoked = (Download.DownloadManager)translator.FastGetCSObj(L, 1);
                    
                    Download.DownloadTask gen_ret = gen_to_be_invoked.GetCurDownloadTask(  );
                    // Pushes whatever GetCurDownloadTask yields as the one return value, whether
                    // or not a download is in progress.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsTaskRunning(System.IntPtr L)
        {
            try 
            {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                
                {
                    Download.DownloadManager gen_to_be_invoked = (Download.DownloadManager)translator.FastGetCSObj(L, 1);
                    
                    // Takes no arguments beyond self, and its bool result is pushed as a Lua
                    // boolean.
                    bool gen_ret = gen_to_be_invoked.IsTaskRunning(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) 
            {
                // As in the other callbacks, the exception text is appended to the message, so Lua
                // sees the full C# error.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
