/*
 * Exposes MecanimBehaviour objects to Lua scripts through xLua. __Register builds the Lua-side
 * type: it binds nine instance methods, nine field getters and nine field setters to static
 * callbacks, then installs __CreateInstance as the constructor. Every callback takes the same
 * path: it finds the ObjectTranslator for the Lua state, reads the target object from stack slot
 * 1, converts the other slots into C# values, calls or assigns on the object, and pushes any
 * result back. The integer each callback returns is the number of values it left on the Lua stack.
 * A C# exception is caught and raised in Lua as an error string, so the calling script sees the
 * failure.
 */
using System;
using XLua.LuaDLL;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and an empty constructor. All state lives in the wrapped
    /// MecanimBehaviour objects and in the translator for each Lua state.
    /// </summary>
    public class MecanimBehaviourWrap 
    {
        public MecanimBehaviourWrap()
        {
		} 
        
        /// <summary>
        /// Runs once for a Lua state while the type is set up. RegisterFunc writes into the tables
        /// that the Begin call prepared, addressed by METHOD_IDX, GETTER_IDX and SETTER_IDX. Every
        /// object-level registration must therefore stay between BeginObjectRegister and
        /// EndObjectRegister.
        /// </summary>
        public static void __Register (System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(MecanimBehaviour);
            // The three 9s size the method, getter and setter tables and match the registrations
            // that follow. The leading 0 matches the absence of metamethods. Adding or removing a
            // member means changing the matching count here as well.
            Utils.BeginObjectRegister(type, L, translator, 0, 9, 9, 9, -1);
            
			
			
			
			
			
			
			
			
			
            
			// The string is the key Lua code uses, as in obj:PlayAnimation(key). Each key maps to
			// the static callback that unpacks that call from the stack.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterFinishCallback", _m_RegisterFinishCallback);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterHaltCallback", _m_RegisterHaltCallback);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RegisterBeginCallback", _m_RegisterBeginCallback);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterFinishCallback", _m_UnRegisterFinishCallback);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterHaltCallback", _m_UnRegisterHaltCallback);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnRegisterBeginCallback", _m_UnRegisterBeginCallback);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayAnimation", _m_PlayAnimation);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAnimationTotalTime", _m_SetAnimationTotalTime);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetLastPlayAnimationKey", _m_GetLastPlayAnimationKey);
			
			// Getters and setters share the field names. Reading obj.m_FinishTime in Lua runs
			// _g_get_m_FinishTime, and assigning to it runs _s_set_m_FinishTime.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_animator", _g_get_m_animator);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_lastPlayAnimationKey", _g_get_m_lastPlayAnimationKey);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_mecanimState", _g_get_m_mecanimState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_fLastPlaySpeed", _g_get_m_fLastPlaySpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_curAnimatorStateInfo", _g_get_m_curAnimatorStateInfo);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_fPastNormalizedTime", _g_get_m_fPastNormalizedTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_isUseTotalTime", _g_get_m_isUseTotalTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_transitTime", _g_get_m_transitTime);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_FinishTime", _g_get_m_FinishTime);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_animator", _s_set_m_animator);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_lastPlayAnimationKey", _s_set_m_lastPlayAnimationKey);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_mecanimState", _s_set_m_mecanimState);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_fLastPlaySpeed", _s_set_m_fLastPlaySpeed);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_curAnimatorStateInfo", _s_set_m_curAnimatorStateInfo);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_fPastNormalizedTime", _s_set_m_fPastNormalizedTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_isUseTotalTime", _s_set_m_isUseTotalTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_transitTime", _s_set_m_transitTime);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_FinishTime", _s_set_m_FinishTime);
            
            // Closes the instance-level registration opened by BeginObjectRegister above.
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // Class-level registration. __CreateInstance becomes the function that runs when Lua
            // calls the type itself. No static methods, getters or setters are added before
            // EndClassRegister.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
			
            
			
			
			
			
            Utils.EndClassRegister(type, L, translator);
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When Lua calls the class, the class table sits in slot 1. A stack height of
                // exactly 1 therefore means no constructor arguments. Any extra argument skips
                // this branch and ends in the invalid-arguments error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    MecanimBehaviour gen_ret = new MecanimBehaviour();
                    // Push wraps the new object as a Lua value, and returning 1 reports that
                    // single result.
                    translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Converts the C# exception into a Lua error that carries the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the stack height is not 1, that is, when the constructor got
            // arguments.
            return LuaAPI.luaL_error(L, "invalid arguments to MecanimBehaviour constructor!");
            
        }
        
		
        
		
        
		
        
		
        
		
        
		
        
		
        
        
        
        /// <summary>
        /// Expects a colon call, obj:RegisterFinishCallback(key, fn). Slot 1 is the object, slot 2
        /// an AnimationKey and slot 3 a Lua function. Nothing is pushed back, so it returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RegisterFinishCallback(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // FastGetCSObj resolves slot 1 to the C# object. A different type there fails the
                // cast, and a missing object fails the call below. Both exceptions reach the catch
                // and become Lua errors.
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
                // Unlike PlayAnimation, nothing checks the Lua type of slot 2 first. Converting it
                // is left entirely to translator.Get.
                MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                // GetDelegate adapts the Lua function in slot 3 to the MecanimBehaviourCallback
                // type the C# method takes.
                MecanimBehaviour.MecanimBehaviourCallback _cb = translator.GetDelegate<MecanimBehaviour.MecanimBehaviourCallback>(L, 3);
                
                gen_to_be_invoked.RegisterFinishCallback( _eMecanimKey, _cb );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same stack layout and flow as _m_RegisterFinishCallback, but forwards to
        /// RegisterHaltCallback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RegisterHaltCallback(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
                MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                MecanimBehaviour.MecanimBehaviourCallback _cb = translator.GetDelegate<MecanimBehaviour.MecanimBehaviourCallback>(L, 3);
                
                gen_to_be_invoked.RegisterHaltCallback( _eMecanimKey, _cb );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same stack layout and flow as _m_RegisterFinishCallback, but forwards to
        /// RegisterBeginCallback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RegisterBeginCallback(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
                MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                MecanimBehaviour.MecanimBehaviourCallback _cb = translator.GetDelegate<MecanimBehaviour.MecanimBehaviourCallback>(L, 3);
                
                gen_to_be_invoked.RegisterBeginCallback( _eMecanimKey, _cb );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Mirror of the finish registration wrapper. It reads the same three slots and builds the
        /// slot 3 delegate the same way. UnRegisterFinishCallback then decides how that delegate is
        /// matched against the callbacks it holds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UnRegisterFinishCallback(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
                MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                MecanimBehaviour.MecanimBehaviourCallback _cb = translator.GetDelegate<MecanimBehaviour.MecanimBehaviourCallback>(L, 3);
                
                gen_to_be_invoked.UnRegisterFinishCallback( _eMecanimKey, _cb );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same three slots as the other callback wrappers, forwarded to UnRegisterHaltCallback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UnRegisterHaltCallback(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
                MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                MecanimBehaviour.MecanimBehaviourCallback _cb = translator.GetDelegate<MecanimBehaviour.MecanimBehaviourCallback>(L, 3);
                
                gen_to_be_invoked.UnRegisterHaltCallback( _eMecanimKey, _cb );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same three slots as the other callback wrappers, forwarded to UnRegisterBeginCallback.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UnRegisterBeginCallback(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
                MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                MecanimBehaviour.MecanimBehaviourCallback _cb = translator.GetDelegate<MecanimBehaviour.MecanimBehaviourCallback>(L, 3);
                
                gen_to_be_invoked.UnRegisterBeginCallback( _eMecanimKey, _cb );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Resolves the four PlayAnimation overloads by stack height and Lua types, trying the
        /// longest form first. The first branch whose count and types both match makes the call and
        /// pushes its bool result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_PlayAnimation(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
			    // The count includes the object in slot 1. A call with N arguments therefore gives
			    // N + 1 here.
			    int gen_param_count = LuaAPI.lua_gettop(L);
            
                {
                    // The full form, obj:PlayAnimation(key, loop, speed, useTime), needs height 5,
                    // booleans in slots 3 and 5 and a number in slot 4. The checks are strict: nil
                    // or 1 in a boolean slot matches no branch and ends in the invalid-arguments
                    // error.
                    if(gen_param_count == 5&& translator.Assignable<MecanimBehaviour.AnimationKey>(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 5))
                    {
                        MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                        bool _loop = LuaAPI.lua_toboolean(L, 3);
                        // Lua numbers are doubles and the cast narrows them to float. 1.5 stays
                        // exact, while 0.1 becomes the nearest float value.
                        float _speed = (float)LuaAPI.lua_tonumber(L, 4);
                        bool _isUseTime = LuaAPI.lua_toboolean(L, 5);
                        
                        bool gen_ret = gen_to_be_invoked.PlayAnimation( _eMecanimKey, _loop, _speed, _isUseTime );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                        return 1;
                    }
                    
                }
                
                {
                    // Example: obj:PlayAnimation(key, true, 2) gives height 4. It fails the first
                    // test and matches here, calling the three-parameter form with loop true and
                    // speed 2.0f.
                    if(gen_param_count == 4&& translator.Assignable<MecanimBehaviour.AnimationKey>(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 4))
                    {
                        MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                        bool _loop = LuaAPI.lua_toboolean(L, 3);
                        float _speed = (float)LuaAPI.lua_tonumber(L, 4);
                        
                        bool gen_ret = gen_to_be_invoked.PlayAnimation( _eMecanimKey, _loop, _speed );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                        return 1;
                    }
                    
                }
                
                {
                    // Height 3 means a key plus a loop flag, and the flag must be a real Lua
                    // boolean.
                    if(gen_param_count == 3&& translator.Assignable<MecanimBehaviour.AnimationKey>(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                        bool _loop = LuaAPI.lua_toboolean(L, 3);
                        
                        bool gen_ret = gen_to_be_invoked.PlayAnimation( _eMecanimKey, _loop );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                        return 1;
                    }
                    
                }
                
                {
                    // Height 2 means only the key. Assignable still rejects a slot 2 value the
                    // translator can't treat as an AnimationKey.
                    if(gen_param_count == 2&& translator.Assignable<MecanimBehaviour.AnimationKey>(L, 2))
                    {
                        MecanimBehaviour.AnimationKey _eMecanimKey;translator.Get(L, 2, out _eMecanimKey);
                    
                        bool gen_ret = gen_to_be_invoked.PlayAnimation( _eMecanimKey );
                        LuaAPI.lua_pushboolean(L, gen_ret);
                        return 1;
                    }
                    
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when no branch matched. Examples are wrong types, a call with no key (height
            // 1), or more than four arguments (height above 5).
            return LuaAPI.luaL_error(L, "invalid arguments to MecanimBehaviour.PlayAnimation!");
        }
        
        /// <summary>
        /// Reads slot 2 with no type check. lua_tonumber converts numeric strings and gives 0 for
        /// anything else, so obj:SetAnimationTotalTime(nil) passes 0.0f instead of raising an
        /// error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetAnimationTotalTime(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
            
                float _time = (float)LuaAPI.lua_tonumber(L, 2);
                
                gen_to_be_invoked.SetAnimationTotalTime( _time );
                
                
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes only the object. The returned AnimationKey is pushed through the translator, which
        /// gives Lua its enum value, and 1 reports that value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetLastPlayAnimationKey(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
            
                
                {
                    MecanimBehaviour.AnimationKey gen_ret = gen_to_be_invoked.GetLastPlayAnimationKey(  );
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        /// <summary>
        /// Getter called with the object in slot 1; it pushes the current Animator reference stored
        /// in the field. The return 1 sits after the try, so it runs only when no exception was
        /// raised as a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_animator(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_animator);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// Pushes the enum field through the translator, the same way GetLastPlayAnimationKey
        /// returns its result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_lastPlayAnimationKey(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_lastPlayAnimationKey);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// Pushes the MecanimState enum field through the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_mecanimState(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_mecanimState);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// Float fields go straight onto the stack with lua_pushnumber. The value is widened to a
        /// Lua number without the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_fLastPlaySpeed(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_fLastPlaySpeed);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// AnimatorStateInfo is a struct, so Lua gets a copy. Changing that copy in Lua leaves the
        /// field as it was; to update the field, assign a whole value through
        /// _s_set_m_curAnimatorStateInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_curAnimatorStateInfo(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.m_curAnimatorStateInfo);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// Pushes the float as a plain Lua number, the same way as m_fLastPlaySpeed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_fPastNormalizedTime(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_fPastNormalizedTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// Pushes the bool as a Lua boolean, so scripts can test it directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_isUseTotalTime(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.m_isUseTotalTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// Plain float field, pushed as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_transitTime(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_transitTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        /// <summary>
        /// Plain float field, pushed as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_m_FinishTime(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.m_FinishTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
            
        }
        
        
        /// <summary>
        /// Setter called for obj.m_animator = value. Slot 1 is the object and slot 2 the new value,
        /// fetched as an Animator through the translator. Returning 0 pushes nothing back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_animator(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_animator = (UnityEngine.Animator)translator.GetObject(L, 2, typeof(UnityEngine.Animator));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Enum setter: translator.Get fills gen_value from slot 2, and the field is assigned only
        /// after that conversion succeeds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_lastPlayAnimationKey(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                MecanimBehaviour.AnimationKey gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.m_lastPlayAnimationKey = (MecanimBehaviour.AnimationKey)gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same pattern as the AnimationKey setter, converting slot 2 to a MecanimState.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_mecanimState(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                MecanimBehaviour.MecanimState gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.m_mecanimState = (MecanimBehaviour.MecanimState)gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// No type check here: lua_tonumber turns a value that isn't a number into 0, so assigning
        /// nil stores 0.0f.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_fLastPlaySpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_fLastPlaySpeed = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces the whole struct. This is how Lua code writes back a copy it read and changed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_curAnimatorStateInfo(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                UnityEngine.AnimatorStateInfo gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.m_curAnimatorStateInfo = (UnityEngine.AnimatorStateInfo)gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Same conversion as m_fLastPlaySpeed: non-numeric input stores 0.0f.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_fPastNormalizedTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_fPastNormalizedTime = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// lua_toboolean follows Lua truth rules, where only nil and false give false. Assigning 0
        /// from Lua therefore stores true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_isUseTotalTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_isUseTotalTime = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Float setter with no type check; a non-numeric value stores 0.0f.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_transitTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_transitTime = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Float setter with no type check; a non-numeric value stores 0.0f.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_m_FinishTime(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                MecanimBehaviour gen_to_be_invoked = (MecanimBehaviour)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_FinishTime = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
