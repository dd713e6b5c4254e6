/*
 * Exposes proxy.PurchaseProxy instances to Lua scripts through xLua. __Register fills the type's
 * method, getter and setter tables and installs __CreateInstance as the constructor, and each
 * static callback below then serves one Lua-side member. Every callback follows the same path:
 * look up the ObjectTranslator for the Lua state, take the PurchaseProxy receiver from stack slot
 * 1, convert the later slots to C# arguments, call the member, push any result and return how many
 * values it pushed. No state is kept between calls, because the translator and the receiver are
 * looked up again each time. Any managed exception is caught and raised in Lua as a Lua error
 * carrying the exception text, so scripts see failures through Lua's own error handling, such as
 * pcall.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Each Lua-visible member of proxy.PurchaseProxy maps to one static callback here. The string
    /// names bound in __Register, not the C# method names, are what Lua scripts use, so changing a
    /// string renames the member for every script. Renaming a callback only requires updating its
    /// RegisterFunc line.
    /// </summary>
    public class proxyPurchaseProxyWrap
    {
        /// <summary>
        /// Instance registration is bracketed by BeginObjectRegister and EndObjectRegister, and
        /// class registration by BeginClassRegister and EndClassRegister. Every RegisterFunc call
        /// must sit between its Begin and End pair.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
        	// Static callbacks carry no instance state, so the translator bound to this particular
        	// Lua state is fetched from the pool on every entry.
        	ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(proxy.PurchaseProxy);
            // The last three counts size the method, getter and setter tables and match the
            // registrations below: 28 methods, 5 getters and 4 setters. Adding or removing a
            // RegisterFunc line should change the matching count. The leading 0 matches the fact
            // that no metamethods are registered in this file.
            Utils.BeginObjectRegister(type, L, translator, 0, 28, 5, 4);
            
            // Lua calls these entries with colon syntax, so the object arrives at slot 1 and real
            // arguments start at slot 2.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "HaveBuyGoods", _m_HaveBuyGoods);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetPurchaseData", _m_ResetPurchaseData);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetLever2SvipCount", _m_GetLever2SvipCount);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsPayedFirstMouth", _m_IsPayedFirstMouth);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsUnlockTopic", _m_IsUnlockTopic);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsUnlockVehicle", _m_IsUnlockVehicle);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsUnlockCreature", _m_IsUnlockCreature);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsUnlockRace", _m_IsUnlockRace);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RestoreApple", _m_RestoreApple);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RequestWXPay", _m_RequestWXPay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "HavePurchase", _m_HavePurchase);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveNotify", _m_RemoveNotify);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "AppleRechargeCheck", _m_AppleRechargeCheck);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "NotifyRechargeId", _m_NotifyRechargeId);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "PurchaseSdkTest", _m_PurchaseSdkTest);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RequestRechargeId", _m_RequestRechargeId);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "RequestPlaceOrder", _m_RequestPlaceOrder);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "QrCodePay", _m_QrCodePay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Destory", _m_Destory);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnSdkPayQrCodeCallback", _m_OnSdkPayQrCodeCallback);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetOrderInfo", _m_GetOrderInfo);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetScanQrCodeState", _m_GetScanQrCodeState);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetScanQrCode", _m_SetScanQrCode);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReqCancleRecharge", _m_ReqCancleRecharge);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowTrailNoticePanel", _m_ShowTrailNoticePanel);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartUserTrailTimer", _m_StartUserTrailTimer);
            
			
			// ExpirationTime has a getter but no setter, so Lua can read it but cannot assign it
			// through this type. The other four properties appear in both the getter and setter
			// tables.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurVipType", _g_get_CurVipType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExpirationTime", _g_get_ExpirationTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "isInTrail", _g_get_isInTrail);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "accountDay", _g_get_accountDay);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "accountTime", _g_get_accountTime);
			
			// Each setter receives the object at slot 1 and the value being assigned at slot 2.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurVipType", _s_set_CurVipType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "isInTrail", _s_set_isInTrail);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "accountDay", _s_set_accountDay);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "accountTime", _s_set_accountTime);
            
			// Instance registration closes here. The null arguments pass no further handlers
			// beyond the tables filled above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // __CreateInstance becomes the constructor. Nothing static is registered between this
		    // call and EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			Utils.EndClassRegister(type, L, translator);
        }
        
		/// <summary>
		/// Constructor callback. It must be static and carry MonoPInvokeCallback so native Lua code
		/// can call it through a function pointer on ahead-of-time compiled platforms. The same
		/// reason applies to every callback below.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// The only slot on a parameterless call is the class table the call came through,
				// so a top of exactly 1 means no constructor arguments were given. Passing one
				// argument makes the top 2, which skips this branch.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					proxy.PurchaseProxy gen_ret = new proxy.PurchaseProxy();
					// The new object is pushed as userdata, and returning 1 tells Lua that one
					// result is on the stack.
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
            catch(System.Exception gen_e) {
                // The exception's text is appended to the error message, which luaL_error raises
                // as a Lua error instead of letting the managed exception cross into native code.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count did not match, for example PurchaseProxy(5),
            // which gives a top of 2.
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.PurchaseProxy constructor!");
            
        }
        
        
        
        
        
        
        
        /// <summary>
        /// Shows the pattern for members with no arguments and no result: slot 1 is the receiver,
        /// nothing is pushed, and returning 0 tells Lua the call produced no values. Lua arguments
        /// beyond slot 1 are never read, so extra ones are silently ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // If slot 1 holds a C# object of another type, this cast throws, and the catch
                // below turns that into a Lua error. Calling with a dot instead of a colon shifts
                // every argument down one slot.
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.Init(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads one integer from slot 2 and returns a Lua boolean. Returning 1 tells Lua that one
        /// result sits on top of the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HaveBuyGoods(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // No type check comes before this conversion, unlike the overloaded
                    // RequestPlaceOrder, so slot 2 is taken as whatever xlua_tointeger makes of
                    // it.
                    int _goodIndex = LuaAPI.xlua_tointeger(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.HaveBuyGoods( _goodIndex );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ResetPurchaseData(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.ResetPurchaseData(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments and pushes the C# int result as a Lua integer, one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetLever2SvipCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    int gen_ret = gen_to_be_invoked.GetLever2SvipCount(  );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns a Lua boolean, one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsPayedFirstMouth(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    bool gen_ret = gen_to_be_invoked.IsPayedFirstMouth(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// IsUnlockTopic, IsUnlockVehicle, IsUnlockCreature and IsUnlockRace share one shape: an
        /// unchecked integer id at slot 2 and one boolean result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsUnlockTopic(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.IsUnlockTopic( _id );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsUnlockVehicle(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.IsUnlockVehicle( _id );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsUnlockCreature(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _id = LuaAPI.xlua_tointeger(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.IsUnlockCreature( _id );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as IsUnlockTopic. Only the local's name, _raceId, differs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsUnlockRace(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _raceId = LuaAPI.xlua_tointeger(L, 2);
                    
                        bool gen_ret = gen_to_be_invoked.IsUnlockRace( _raceId );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Passes slot 2 as a string. Under Lua's string conversion rules, a number argument
        /// arrives as its text form.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RestoreApple(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _ids = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.RestoreApple( _ids );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads two unchecked integers in order: slot 2 as _goodIndex and slot 3 as _num. Swapping
        /// them in a Lua call swaps them in C#.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestWXPay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _goodIndex = LuaAPI.xlua_tointeger(L, 2);
                    int _num = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.RequestWXPay( _goodIndex, _num );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HavePurchase(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    bool gen_ret = gen_to_be_invoked.HavePurchase(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards with no arguments. This wrapper does not track whether AddNotify was already
        /// called, so any pairing with RemoveNotify is left to PurchaseProxy.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddNotify(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.AddNotify(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards with no arguments, the counterpart registered alongside AddNotify.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveNotify(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.RemoveNotify(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 is read as a string and forwarded as the transaction argument, with no type check
        /// before the conversion.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AppleRechargeCheck(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _transaction = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.AppleRechargeCheck( _transaction );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 must convert to Core.Network.MessagePackage. The translator performs that
        /// conversion for the requested type, and the cast afterwards throws if the result is some
        /// other object, which the catch reports as a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_NotifyRechargeId(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    Core.Network.MessagePackage _msg = (Core.Network.MessagePackage)translator.GetObject(L, 2, typeof(Core.Network.MessagePackage));
                    
                    gen_to_be_invoked.NotifyRechargeId( _msg );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PurchaseSdkTest(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.PurchaseSdkTest(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Slot 2 follows Lua truthiness: only nil and false give false. RequestRechargeId(0)
        /// passes true, and omitting the argument passes false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestRechargeId(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    bool _isFirstEnter = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.RequestRechargeId( _isFirstEnter );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The only overloaded method in this type. It picks a C# overload by the stack count and
        /// the Lua types of the arguments, trying four branches in order and returning from the
        /// first match. Any other combination falls through to the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestPlaceOrder(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
            
            // The count includes the receiver, so a top of 3 means two Lua arguments.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Two numbers map to RequestPlaceOrder(int, int). For example,
                // obj:RequestPlaceOrder(3, 1) gives a top of 3 with numbers at slots 2 and 3. A
                // numeric string such as "1" has Lua type string, so it goes to the last branch
                // instead.
                if(gen_param_count == 3&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNUMBER))
                {
                    int _goodIndex = LuaAPI.xlua_tointeger(L, 2);
                    int _srcType = LuaAPI.xlua_tointeger(L, 3);
                    
                    gen_to_be_invoked.RequestPlaceOrder( _goodIndex, _srcType );
                    
                    
                    
                    return 0;
                }
                // A single number maps to RequestPlaceOrder(int), for example
                // obj:RequestPlaceOrder(3).
                if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER))
                {
                    int _goodIndex = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.RequestPlaceOrder( _goodIndex );
                    
                    
                    
                    return 0;
                }
                // A number, then nil or a string, then a number maps to the three-parameter
                // overload. obj:RequestPlaceOrder(2, "x", 1) lands here, and so does
                // obj:RequestPlaceOrder(2, nil, 1), because an explicit nil still counts toward
                // the top.
                if(gen_param_count == 4&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING) && (LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TNUMBER))
                {
                    int level = LuaAPI.xlua_tointeger(L, 2);
                    string _platInfo = LuaAPI.lua_tostring(L, 3);
                    int _payType = LuaAPI.xlua_tointeger(L, 4);
                    
                    gen_to_be_invoked.RequestPlaceOrder( level, _platInfo, _payType );
                    
                    
                    
                    return 0;
                }
                // A number and then nil or a string maps to RequestPlaceOrder(int, string). This
                // is reached by obj:RequestPlaceOrder(3, "abc") or obj:RequestPlaceOrder(3, nil).
                // A number in slot 3 never gets here, because the first branch already took it.
                if(gen_param_count == 3&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING))
                {
                    int _goodIndex = LuaAPI.xlua_tointeger(L, 2);
                    string _platInfo = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.RequestPlaceOrder( _goodIndex, _platInfo );
                    
                    
                    
                    return 0;
                }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // No branch matched, for example with a boolean argument or five Lua arguments. This
            // error is raised outside the try, so it carries no exception text.
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.PurchaseProxy.RequestPlaceOrder!");
        }
        
        /// <summary>
        /// Takes three arguments: an enum at slot 2 and two unchecked integers at slots 3 and 4.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_QrCodePay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // CLIENT.COMMON_MSG_ID is an enum type, so it is read through the translator
                    // rather than as a plain integer, and the translator decides which Lua forms
                    // it accepts.
                    CLIENT.COMMON_MSG_ID _recharge;translator.Get(L, 2, out _recharge);
                    int _goodIndex = LuaAPI.xlua_tointeger(L, 3);
                    int _srcType = LuaAPI.xlua_tointeger(L, 4);
                    
                    gen_to_be_invoked.QrCodePay( _recharge, _goodIndex, _srcType );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards to Destory. The wrapper does nothing to the Lua-side reference, so the userdata
        /// can still reach these callbacks afterwards.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Destory(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.Destory(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Registered like any other method, so Lua can call it directly with a string at slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnSdkPayQrCodeCallback(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    string _url = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.OnSdkPayQrCodeCallback( _url );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Converts slot 2 to RECHARGE.ResPlaceOrder, then pushes the returned channelsdk.OrderInfo
        /// through the translator because it is a C# object type. Returns one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetOrderInfo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    RECHARGE.ResPlaceOrder _res = (RECHARGE.ResPlaceOrder)translator.GetObject(L, 2, typeof(RECHARGE.ResPlaceOrder));
                    
                        channelsdk.OrderInfo gen_ret = gen_to_be_invoked.GetOrderInfo( _res );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Getter half of a pair with SetScanQrCode. Returns a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetScanQrCodeState(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    bool gen_ret = gen_to_be_invoked.GetScanQrCodeState(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetScanQrCode(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // Uses Lua truthiness, so SetScanQrCode(0) passes true. Only nil, false or a
                    // missing argument pass false.
                    bool _Val = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.SetScanQrCode( _Val );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Reads one unchecked integer from slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReqCancleRecharge(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    int _goodIndex = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.ReqCancleRecharge( _goodIndex );
                    
                    
                    
                    return 0;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards with no arguments and no result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowTrailNoticePanel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.ShowTrailNoticePanel(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Forwards with no arguments and no result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StartUserTrailTimer(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
            
            
                
                    gen_to_be_invoked.StartUserTrailTimer(  );
                    
                    
                    
                    return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Property getters push inside the try but return 1 after it. The exception path never
        /// reaches that return, because it leaves through luaL_error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CurVipType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // CurVipType is the enum type proxy.VipType, as the matching setter shows, so it
                // is pushed through the translator rather than with a primitive push.
                translator.Push(L, gen_to_be_invoked.CurVipType);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ExpirationTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // ExpirationTime is pushed with the unsigned 32-bit push, which matches a uint
                // property.
                LuaAPI.xlua_pushuint(L, gen_to_be_invoked.ExpirationTime);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_isInTrail(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // Pushes the field as a Lua boolean.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.isInTrail);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_accountDay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // accountDay uses the unsigned 64-bit push, and its setter reads with the matching
                // 64-bit conversion.
                LuaAPI.lua_pushuint64(L, gen_to_be_invoked.accountDay);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_accountTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // accountTime is handled the same way as accountDay, with the 64-bit unsigned push
                // and read.
                LuaAPI.lua_pushuint64(L, gen_to_be_invoked.accountTime);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setters return 0 because an assignment produces no Lua values.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_CurVipType(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // Reads the assigned value through the translator as proxy.VipType, the same path
                // used to read enum arguments for QrCodePay.
                proxy.VipType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.CurVipType = gen_value;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_isInTrail(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // Lua truthiness decides the stored value: obj.isInTrail = 0 stores true, and
                // obj.isInTrail = nil stores false.
                gen_to_be_invoked.isInTrail = LuaAPI.lua_toboolean(L, 2);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_accountDay(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // Converts slot 2 with the 64-bit unsigned reader that mirrors the getter's push.
                gen_to_be_invoked.accountDay = LuaAPI.lua_touint64(L, 2);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_accountTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                proxy.PurchaseProxy gen_to_be_invoked = (proxy.PurchaseProxy)translator.FastGetCSObj(L, 1);
                // Converts slot 2 with the same 64-bit unsigned reader used for accountDay.
                gen_to_be_invoked.accountTime = LuaAPI.lua_touint64(L, 2);
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
    }
}
