/*
 * Exposes proxy.RoleDataProxy to Lua through xLua. __Register fills the type's method, getter and
 * setter tables with static callbacks, and installs __CreateInstance so Lua can construct
 * instances by calling the class. Every callback has the same shape: it finds the ObjectTranslator
 * for the state, reads the RoleDataProxy from stack slot 1 (the receiver of a colon call), and
 * converts any further slots to C# values. It then calls the member and pushes any result. The
 * integer each callback returns is the number of values it left on the Lua stack. C# exceptions
 * thrown inside a callback are caught and raised to the Lua caller as a Lua error carrying the
 * exception text.
 */
using System;
using System.Collections.Generic;
using XLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    /// <summary>
    /// Has only static callbacks and an empty constructor. No instance or static field is kept, so
    /// each call works purely from the Lua stack and the translator found for that state.
    /// </summary>
    public class proxyRoleDataProxyWrap 
    {
        public proxyRoleDataProxyWrap()
        {
		}
		
        /// <summary>
        /// Registers in two phases. Instance members (methods, getters, setters) go between
        /// BeginObjectRegister and EndObjectRegister. The constructor goes between
        /// BeginClassRegister and EndClassRegister.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The translator is looked up from the state handle on every call rather than kept in
            // a field. Because the class holds nothing, the same callbacks work for whichever Lua
            // state invokes them.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The type object keys every registration below, so the tables filled here are the
			// ones Lua consults for RoleDataProxy instances.
			System.Type type = typeof(proxy.RoleDataProxy);
			// The four counts describe what follows: no metamethods, then 24 method, 25 getter and
			// 25 setter registrations. If a RegisterFunc call is added or removed, keep the
			// matching count in step with it.
			Utils.BeginObjectRegister(type, L, translator, 0, 24, 25, 25);
			
			// The string is the key Lua looks up, so obj:CurRoleData() reaches _m_CurRoleData.
			// Renaming a string changes the Lua-side name without touching proxy.RoleDataProxy,
			// and Lua names are case-sensitive.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CurRoleData", _m_CurRoleData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
			// The Lua key is spelled exactly as the C# method, so Lua code must call obj:Destory()
			// with this spelling.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Destory", _m_Destory);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNotify", _m_AddNotify);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveNotify", _m_RemoveNotify);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClearCurrRoleInfo", _m_ClearCurrRoleInfo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SaveData", _m_SaveData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsExistRole", _m_IsExistRole);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CanCreateRole", _m_CanCreateRole);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetRoleDataByID", _m_GetRoleDataByID);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ChangeSetCurRole", _m_ChangeSetCurRole);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCurRoleDataID", _m_GetCurRoleDataID);
			// A single Lua name covers the three C# AddRoleData overloads. _m_AddRoleData chooses
			// among them at call time by inspecting the argument's type.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddRoleData", _m_AddRoleData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitQuickSDKRoleInfo", _m_InitQuickSDKRoleInfo);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsStarEnough", _m_IsStarEnough);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ExpendStar", _m_ExpendStar);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsLearnedHandbook", _m_IsLearnedHandbook);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddLearnCreatureCount", _m_AddLearnCreatureCount);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddReviseCreatureCount", _m_AddReviseCreatureCount);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddRaceNumCount", _m_AddRaceNumCount);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddQuestionRight", _m_AddQuestionRight);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddQuestionAll", _m_AddQuestionAll);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddGoodsWithResID", _m_AddGoodsWithResID);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddMonsterReward", _m_AddMonsterReward);
			// Getter keys share their names with the setter keys below. Reading obj.TempAccount
			// uses the GETTER_IDX entry, and assigning obj.TempAccount = x uses the SETTER_IDX
			// entry of the same name.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "TempAccount", _g_get_TempAccount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TempToken", _g_get_TempToken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EmailAccount", _g_get_EmailAccount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EmailPassword", _g_get_EmailPassword);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Phone", _g_get_Phone);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PhoneToken", _g_get_PhoneToken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FacebookAccount", _g_get_FacebookAccount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "FacebookToken", _g_get_FacebookToken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "WeChatAccount", _g_get_WeChatAccount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "WeChatToken", _g_get_WeChatToken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuickAccount", _g_get_QuickAccount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuickToken", _g_get_QuickToken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ChannelAccount", _g_get_ChannelAccount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ChannelToken", _g_get_ChannelToken);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "QuickSDKGameRoleInfo", _g_get_QuickSDKGameRoleInfo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PlayerID", _g_get_PlayerID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RoleDataList", _g_get_RoleDataList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LastRoleID", _g_get_LastRoleID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BindingFacebook", _g_get_BindingFacebook);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BindingWeChat", _g_get_BindingWeChat);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BindingEmail", _g_get_BindingEmail);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BindingPhone", _g_get_BindingPhone);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AccountType", _g_get_AccountType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "AccountCreateEnum", _g_get_AccountCreateEnum);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LocalDataConfigFileName", _g_get_LocalDataConfigFileName);
            // Setters are registered for the same 25 names as the getters, so every property
            // exposed to Lua here can be both read and assigned from Lua.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TempAccount", _s_set_TempAccount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "TempToken", _s_set_TempToken);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EmailAccount", _s_set_EmailAccount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "EmailPassword", _s_set_EmailPassword);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Phone", _s_set_Phone);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PhoneToken", _s_set_PhoneToken);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FacebookAccount", _s_set_FacebookAccount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "FacebookToken", _s_set_FacebookToken);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "WeChatAccount", _s_set_WeChatAccount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "WeChatToken", _s_set_WeChatToken);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuickAccount", _s_set_QuickAccount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuickToken", _s_set_QuickToken);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ChannelAccount", _s_set_ChannelAccount);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ChannelToken", _s_set_ChannelToken);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "QuickSDKGameRoleInfo", _s_set_QuickSDKGameRoleInfo);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PlayerID", _s_set_PlayerID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "RoleDataList", _s_set_RoleDataList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LastRoleID", _s_set_LastRoleID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BindingFacebook", _s_set_BindingFacebook);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BindingWeChat", _s_set_BindingWeChat);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BindingEmail", _s_set_BindingEmail);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BindingPhone", _s_set_BindingPhone);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AccountType", _s_set_AccountType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "AccountCreateEnum", _s_set_AccountCreateEnum);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LocalDataConfigFileName", _s_set_LocalDataConfigFileName);
            
			// Closes the instance-member phase. The null arguments add no further callbacks beyond
			// the method, getter and setter entries registered above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Registers __CreateInstance as the callback that runs when Lua calls the type itself.
		    // The two zero counts match the absence of static getter and setter registrations
		    // before EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		/// <summary>
		/// Lua constructor: proxy.RoleDataProxy() creates a new instance and returns it. Only the
		/// parameterless form is accepted.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// When Lua calls the class, the stack holds only the class value the call was made
				// on, so a count of 1 means no arguments were given. proxy.RoleDataProxy(5) gives
				// a count of 2, skips this branch and reaches the argument error at the end.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					proxy.RoleDataProxy gen_ret = new proxy.RoleDataProxy();
					// Push converts the new object into a Lua value. Returning 1 tells Lua that
					// one result is on the stack.
					translator.Push(L, gen_ret);
					
					return 1;
				}
				
			} catch(System.Exception gen_e) {
				// Concatenating the exception calls its ToString, so the Lua error message carries
				// the exception type, message and stack trace, not just the message.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            
            // Reached only when the argument-count check fails. An exception inside the try has
            // already returned through the catch.
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.RoleDataProxy constructor!");
        }
		
		/// <summary>
		/// Lua: obj:CurRoleData() returns whatever RoleData the proxy reports as current. The
		/// result is converted with translator.Push, the same path used for the other object-typed
		/// results in this wrapper.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CurRoleData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 must hold the proxy, which a colon call supplies. Writing
                // obj.CurRoleData() with a dot leaves slot 1 without the receiver, so the cast or
                // the method call throws and the failure surfaces through the catch below.
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                RoleData gen_ret = gen_to_be_invoked.CurRoleData(  );
                translator.Push(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:Init(). No argument beyond the receiver is read, and 0 is returned so Lua sees
		/// no results. Extra arguments are ignored because the stack size is never checked.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.Init(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:Destory(). The shape is the same as Init: receiver only, nothing read from slot
		/// 2, and no value returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Destory(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.Destory(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddNotify(). The call is forwarded with no arguments and produces no results.
		/// An exception thrown by the C# method itself is caught just like one from reading the
		/// receiver.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddNotify(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.AddNotify(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:RemoveNotify(). Receiver-only callback with no results, built exactly like
		/// AddNotify.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveNotify(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.RemoveNotify(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:ClearCurrRoleInfo(). No arguments are read and no results are returned. The C#
		/// method's effect on the proxy is the only outcome.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearCurrRoleInfo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.ClearCurrRoleInfo(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:SaveData(). Receiver-only and no results. If SaveData throws, Lua gets an error
		/// rather than a return value, so the caller can only learn of a failure through pcall or
		/// an error handler.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SaveData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.SaveData(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:IsExistRole() returns the C# bool through lua_pushboolean, so Lua receives true
		/// or false and never nil.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsExistRole(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                bool gen_ret = gen_to_be_invoked.IsExistRole(  );
                LuaAPI.lua_pushboolean(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:CanCreateRole(). Receiver only, and one boolean pushed as the single result,
		/// the same way IsExistRole does it.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CanCreateRole(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                bool gen_ret = gen_to_be_invoked.CanCreateRole(  );
                LuaAPI.lua_pushboolean(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:GetRoleDataByID(id) reads the id from slot 2 and returns the RoleData found for
		/// it, converted with translator.Push.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetRoleDataByID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                // The id is read with lua_touint64 as an unsigned 64-bit value, unlike the int
                // reads used for counts and resource ids elsewhere in this wrapper.
                ulong _id = LuaAPI.lua_touint64(L, 2);
                
                RoleData gen_ret = gen_to_be_invoked.GetRoleDataByID( _id );
                translator.Push(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:ChangeSetCurRole(id) takes the same ulong id form as GetRoleDataByID and
		/// returns nothing. Ids pushed by GetCurRoleDataID or by the PlayerID and LastRoleID
		/// getters use lua_pushuint64, the counterpart of this read.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ChangeSetCurRole(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                ulong _id = LuaAPI.lua_touint64(L, 2);
                
                gen_to_be_invoked.ChangeSetCurRole( _id );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:GetCurRoleDataID() returns the current id as a ulong. It is pushed with
		/// lua_pushuint64 so Lua can pass it straight back to GetRoleDataByID or ChangeSetCurRole.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetCurRoleDataID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                ulong gen_ret = gen_to_be_invoked.GetCurRoleDataID(  );
                LuaAPI.lua_pushuint64(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddRoleData(x). Chooses between three C# overloads by the runtime type of the
		/// single argument. None of the branches returns a value to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddRoleData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
			    // The count includes the receiver, so obj:AddRoleData(x) gives 2.
			    // obj:AddRoleData() gives 1 and obj:AddRoleData(a, b) gives 3, and neither matches
			    // any branch below.
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The checks run in a fixed order: RoleData, then COMMON.Surface, then the
                // RepeatedField of Surface. The first type that accepts slot 2 wins, so a value
                // assignable to more than one of them always goes to the earliest overload.
                if(gen_param_count == 2&& translator.Assignable<RoleData>(L, 2)) 
                {
                    RoleData _roleData = (RoleData)translator.GetObject(L, 2, typeof(RoleData));
                    
                    gen_to_be_invoked.AddRoleData( _roleData );
                    
                    return 0;
                }
                // Reached only if slot 2 was not accepted as RoleData. The Surface overload adds a
                // role from a single Surface value.
                if(gen_param_count == 2&& translator.Assignable<COMMON.Surface>(L, 2)) 
                {
                    COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 2, typeof(COMMON.Surface));
                    
                    gen_to_be_invoked.AddRoleData( _surface );
                    
                    return 0;
                }
                // The last candidate: a Google.Protobuf RepeatedField of Surface is routed to the
                // list overload.
                if(gen_param_count == 2&& translator.Assignable<Google.Protobuf.Collections.RepeatedField<COMMON.Surface>>(L, 2)) 
                {
                    Google.Protobuf.Collections.RepeatedField<COMMON.Surface> _surfaceList = (Google.Protobuf.Collections.RepeatedField<COMMON.Surface>)translator.GetObject(L, 2, typeof(Google.Protobuf.Collections.RepeatedField<COMMON.Surface>));
                    
                    gen_to_be_invoked.AddRoleData( _surfaceList );
                    
                    return 0;
                }
            
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the count is not 2 or none of the three checks accepts slot 2. The
            // message names the class and method so the Lua error points at this call.
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.RoleDataProxy.AddRoleData!");
        }
		
		/// <summary>
		/// Lua: obj:InitQuickSDKRoleInfo(). Receiver-only with no results. Arguments after the
		/// receiver are ignored.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitQuickSDKRoleInfo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.InitQuickSDKRoleInfo(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:IsStarEnough(n). n is read from slot 2 as an int through xlua_tointeger, and
		/// the answer is pushed as a boolean.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsStarEnough(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _starNum = LuaAPI.xlua_tointeger(L, 2);
                
                bool gen_ret = gen_to_be_invoked.IsStarEnough( _starNum );
                LuaAPI.lua_pushboolean(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:ExpendStar(n). Reads an int from slot 2 like IsStarEnough, but also returns a
		/// boolean from the C# method, so Lua can branch on the result of the call itself.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ExpendStar(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _expend = LuaAPI.xlua_tointeger(L, 2);
                
                bool gen_ret = gen_to_be_invoked.ExpendStar( _expend );
                LuaAPI.lua_pushboolean(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:IsLearnedHandbook(id). The creature id is read as an int from slot 2, and one
		/// boolean result is returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsLearnedHandbook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _creatureId = LuaAPI.xlua_tointeger(L, 2);
                
                bool gen_ret = gen_to_be_invoked.IsLearnedHandbook( _creatureId );
                LuaAPI.lua_pushboolean(L, gen_ret);
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddLearnCreatureCount(n). n is read as an int from slot 2, and nothing is
		/// returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddLearnCreatureCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _num = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.AddLearnCreatureCount( _num );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddReviseCreatureCount(n). Same shape as AddLearnCreatureCount: one int from
		/// slot 2, no results.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddReviseCreatureCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _num = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.AddReviseCreatureCount( _num );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddRaceNumCount(). Unlike its neighbours it takes no argument, so anything Lua
		/// passes after the receiver is ignored.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddRaceNumCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                gen_to_be_invoked.AddRaceNumCount(  );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddQuestionRight(n). One int from slot 2 is forwarded, and no result is
		/// returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddQuestionRight(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _num = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.AddQuestionRight( _num );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddQuestionAll(n). Same form as AddQuestionRight: an int from slot 2 and no
		/// results.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddQuestionAll(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _num = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.AddQuestionAll( _num );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddGoodsWithResID(resId, num) puts resId at slot 2 and num at slot 3. Both are
		/// read as ints and forwarded in that order, so swapping them in Lua swaps them in C#.
		/// Neither the count nor the types of the arguments are checked.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddGoodsWithResID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _resId = LuaAPI.xlua_tointeger(L, 2);
                int _num = LuaAPI.xlua_tointeger(L, 3);
                
                gen_to_be_invoked.AddGoodsWithResID( _resId, _num );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		/// <summary>
		/// Lua: obj:AddMonsterReward(resId). The monster resource id is read as an int from slot 2,
		/// and no results are returned.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddMonsterReward(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                
                int _monsterResId = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.AddMonsterReward( _monsterResId );
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Getter callbacks: each pushes exactly one value inside the try and returns 1 after it.
        /// The return is reached only when nothing threw. String properties such as this one are
        /// pushed with lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TempAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.TempAccount);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.TempToken, pushed as a Lua string by the same path as TempAccount.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TempToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.TempToken);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.EmailAccount. One string is pushed and the single result is reported after
        /// the try.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EmailAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.EmailAccount);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.EmailPassword. The string value is handed to Lua as is, with no
        /// transformation in between.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EmailPassword(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.EmailPassword);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.Phone. The string property is pushed with lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Phone(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.Phone);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.PhoneToken, a string getter built exactly like Phone.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PhoneToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.PhoneToken);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.FacebookAccount. One string is pushed to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FacebookAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.FacebookAccount);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.FacebookToken, the string getter paired with FacebookAccount.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FacebookToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.FacebookToken);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.WeChatAccount. The string is pushed as the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_WeChatAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.WeChatAccount);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.WeChatToken, a string getter with the same shape as WeChatAccount.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_WeChatToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.WeChatToken);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.QuickAccount. One string is pushed to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuickAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.QuickAccount);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.QuickToken, pushed as a string.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuickToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.QuickToken);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.ChannelAccount. The string property is pushed with lua_pushstring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ChannelAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.ChannelAccount);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.ChannelToken, the last of the account and token string getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ChannelToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.ChannelToken);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.QuickSDKGameRoleInfo. It is an object-typed property, so translator.Push
        /// converts it instead of a typed LuaAPI push.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_QuickSDKGameRoleInfo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.QuickSDKGameRoleInfo);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.PlayerID, pushed with lua_pushuint64 to match the lua_touint64 read in its
        /// setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_PlayerID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushuint64(L, gen_to_be_invoked.PlayerID);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.RoleDataList. The List of RoleData is converted with translator.Push and
        /// returned as the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RoleDataList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.RoleDataList);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.LastRoleID, a ulong pushed with lua_pushuint64 like PlayerID.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LastRoleID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushuint64(L, gen_to_be_invoked.LastRoleID);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.BindingFacebook, pushed with lua_pushboolean so Lua sees true or false.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_BindingFacebook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.BindingFacebook);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.BindingWeChat. One boolean is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_BindingWeChat(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.BindingWeChat);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.BindingEmail, a boolean getter of the same form.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_BindingEmail(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.BindingEmail);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.BindingPhone, the last of the four boolean getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_BindingPhone(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.BindingPhone);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.AccountType. Its enum value goes through translator.Push, the counterpart of
        /// the translator.Get read in its setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AccountType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AccountType);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.AccountCreateEnum. Its proxy.CreateType value is also pushed through the
        /// translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_AccountCreateEnum(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.AccountCreateEnum);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Read of obj.LocalDataConfigFileName, pushed as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LocalDataConfigFileName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.LocalDataConfigFileName);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Setter callbacks: slot 1 is the proxy and slot 2 the value being assigned. Nothing is
        /// pushed, so each returns 0. String properties read slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TempAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TempAccount = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.TempToken = s. The string at slot 2 is stored on the proxy.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_TempToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.TempToken = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.EmailAccount = s, read from slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_EmailAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EmailAccount = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.EmailPassword = s. The string at slot 2 is assigned to the proxy as is.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_EmailPassword(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EmailPassword = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.Phone = s, read from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Phone(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Phone = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.PhoneToken = s, the string setter paired with Phone.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PhoneToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.PhoneToken = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.FacebookAccount = s. The string at slot 2 is stored.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_FacebookAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.FacebookAccount = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.FacebookToken = s, read with lua_tostring like the other string setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_FacebookToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.FacebookToken = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.WeChatAccount = s, read from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_WeChatAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.WeChatAccount = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.WeChatToken = s. The string at slot 2 is stored on the proxy.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_WeChatToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.WeChatToken = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.QuickAccount = s, read from slot 2 with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_QuickAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.QuickAccount = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.QuickToken = s, the string setter paired with QuickAccount.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_QuickToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.QuickToken = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.ChannelAccount = s, read from slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ChannelAccount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ChannelAccount = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.ChannelToken = s, the last of the string setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ChannelToken(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ChannelToken = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.QuickSDKGameRoleInfo = v converts slot 2 through translator.GetObject and
        /// then casts the result.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_QuickSDKGameRoleInfo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                // If GetObject yields an object of some other type, the cast throws
                // InvalidCastException, and the catch reports it to Lua instead of assigning.
                gen_to_be_invoked.QuickSDKGameRoleInfo = (quicksdk.GameRoleInfo)translator.GetObject(L, 2, typeof(quicksdk.GameRoleInfo));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.PlayerID = id. The id is read with lua_touint64 so the full unsigned
        /// 64-bit range pushed by the getter can be written back.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_PlayerID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.PlayerID = LuaAPI.lua_touint64(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.RoleDataList = list. Slot 2 is converted to a List of RoleData and
        /// replaces the property as a whole, rather than adding to the existing list.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_RoleDataList(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RoleDataList = (System.Collections.Generic.List<RoleData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<RoleData>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.LastRoleID = id, read as ulong like PlayerID.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LastRoleID(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.LastRoleID = LuaAPI.lua_touint64(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Boolean setters read slot 2 with lua_toboolean, which follows Lua truthiness: nil and
        /// false store false, and anything else stores true. For example, obj.BindingFacebook = 0
        /// stores true.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BindingFacebook(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.BindingFacebook = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.BindingWeChat = b, with the same truthiness rule as BindingFacebook.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BindingWeChat(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.BindingWeChat = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.BindingEmail = b. A Lua string or number here stores true.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BindingEmail(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.BindingEmail = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.BindingPhone = b, the last of the boolean setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BindingPhone(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.BindingPhone = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.AccountType = v. Enum-typed values are read through the translator rather
        /// than a LuaAPI call.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AccountType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                // The value is read into a local first because C# does not allow a property to be
                // passed as an out argument to translator.Get.
                Account.ACCOUNT_TYPE gen_value;
                translator.Get(L, 2, out gen_value);
                gen_to_be_invoked.AccountType = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.AccountCreateEnum = v, read the same way as AccountType.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_AccountCreateEnum(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                // A local receives the enum from translator.Get, and the property is assigned
                // afterwards. The out-parameter pattern is the same as in the AccountType setter.
                proxy.CreateType gen_value;
                translator.Get(L, 2, out gen_value);
                gen_to_be_invoked.AccountCreateEnum = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assignment obj.LocalDataConfigFileName = s. The string at slot 2 is read with
        /// lua_tostring and stored on the proxy.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LocalDataConfigFileName(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.RoleDataProxy gen_to_be_invoked = (proxy.RoleDataProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.LocalDataConfigFileName = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
