/*
 * Exposes MyselfEntity objects to Lua scripts through xLua. __Register fills the tables for one
 * Lua state, mapping Lua names to static callbacks for 33 methods, 14 property readers and 7
 * property writers, and adds a class table whose only constructor is __CreateInstance. Every
 * callback finds the ObjectTranslator for the state it is given, takes the target object from
 * stack slot 1, converts the remaining slots into C# arguments, calls the matching member, pushes
 * any result and returns the number of values it pushed. Members with two overloads choose one by
 * argument count and Lua types. A C# exception in any callback becomes a Lua error carrying the
 * exception text, so Lua code can catch it with pcall.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// The class holds no fields, and every member except the empty constructor is static. All
    /// per-object data lives in the MyselfEntity instances that the translator hands to the
    /// callbacks.
    /// </summary>
    public class MyselfEntityWrap
    {
        
        /// <summary>
        /// Nothing in this class uses an instance of the wrapper. MyselfEntity objects are created
        /// through __CreateInstance, not here.
        /// </summary>
        public MyselfEntityWrap()
        {
        }
        
        /// <summary>
        /// The calls run in Begin/End pairs. Each Begin opens the tables that the following
        /// RegisterFunc calls fill, and the matching End closes them, so any new registration must
        /// sit between the right pair.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
			// The translator is looked up from the state pointer rather than stored, so this class
			// keeps no reference to any Lua environment between calls.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(MyselfEntity);
			// After the translator come four counts: 0, 33, 14 and 7. They equal the registrations
			// below: no metamethods, 33 METHOD_IDX lines, 14 GETTER_IDX lines and 7 SETTER_IDX
			// lines. Adding or removing a RegisterFunc call means changing the matching count
			// here.
			Utils.BeginObjectRegister(type, L, translator, 0, 33, 14, 7, -1);
			// Each Lua name is the C# member name exactly as spelled. A Lua call such as
			// entity:Move(v) finds _m_Move through this table and arrives with entity in slot 1
			// and v in slot 2.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateModel", _m_CreateModel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnUpdate", _m_OnUpdate);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReleaseModel", _m_ReleaseModel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Move", _m_Move);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StopMove", _m_StopMove);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StopMoveImmediately", _m_StopMoveImmediately);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RecoverPlayerModel", _m_RecoverPlayerModel);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnCrashAriWall", _m_OnCrashAriWall);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowDetectorEffect", _m_ShowDetectorEffect);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HideDetectorEffect", _m_HideDetectorEffect);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Player2Fish", _m_Player2Fish);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Fish2Player", _m_Fish2Player);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayerStartDrive", _m_PlayerStartDrive);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayerStartDriveImmediately", _m_PlayerStartDriveImmediately);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetSeatTrans", _m_GetSeatTrans);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayerCancleDrive", _m_PlayerCancleDrive);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PlayerCancleDriveImmediately", _m_PlayerCancleDriveImmediately);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowObstructEff", _m_ShowObstructEff);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetEntityEuler", _m_ResetEntityEuler);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AdjustPlayer", _m_AdjustPlayer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Jump2TopicReq", _m_Jump2TopicReq);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "WatchCreature", _m_WatchCreature);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Jump2Race", _m_Jump2Race);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Jump2MapDoor", _m_Jump2MapDoor);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Jump2NearestVehicle", _m_Jump2NearestVehicle);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Jump2Vehicle", _m_Jump2Vehicle);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "TvTouchVehicleAjust", _m_TvTouchVehicleAjust);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "__Jum2Pos", _m___Jum2Pos);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GenerateTrailEffect", _m_GenerateTrailEffect);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetVelocity", _m_ResetVelocity);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetMpIsFull", _m_GetMpIsFull);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsMpEnoughTransform", _m_IsMpEnoughTransform);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReCreateModelForChangeSex", _m_ReCreateModelForChangeSex);				
			// Getters and setters go into separate tables, so a property can be readable without
			// being writable. Speed, EnergySlot, MaxMp, RestoreSpeed, TransformEnegyRestoreSpeed,
			// IsFish and JumpTargetTrans get no SETTER_IDX entry below, which makes them read-only
			// from Lua.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MoveDirection", _g_get_MoveDirection);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "NeedToMove", _g_get_NeedToMove);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Speed", _g_get_Speed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "EnergySlot", _g_get_EnergySlot);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MaxMp", _g_get_MaxMp);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RestoreSpeed", _g_get_RestoreSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "TransformEnegyRestoreSpeed", _g_get_TransformEnegyRestoreSpeed);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LastQuaternion", _g_get_LastQuaternion);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsFish", _g_get_IsFish);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Mp", _g_get_Mp);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OceanBornPos", _g_get_OceanBornPos);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "OceanBornRot", _g_get_OceanBornRot);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsReadingTopic", _g_get_IsReadingTopic);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "JumpTargetTrans", _g_get_JumpTargetTrans);
			
			// Only these seven names accept assignment from Lua. Each one also has a getter above,
			// so every writable property is readable too.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "MoveDirection", _s_set_MoveDirection);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "NeedToMove", _s_set_NeedToMove);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "LastQuaternion", _s_set_LastQuaternion);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Mp", _s_set_Mp);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OceanBornPos", _s_set_OceanBornPos);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "OceanBornRot", _s_set_OceanBornRot);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsReadingTopic", _s_set_IsReadingTopic);
            // Passing null for all five handler arguments adds no index or assignment logic beyond
            // the tables filled above.
            Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // The class table gets __CreateInstance as its creator. Nothing is registered between
            // this call and EndClassRegister, so Lua sees no static members on it.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.EndClassRegister(type, L, translator);
        }
        
        
		
		
		/// <summary>
		/// The attribute marks the static method as a callback for native Lua code. Ahead-of-time
		/// Unity builds such as IL2CPP need this on any method handed to Lua as a C function, which
		/// is why every callback below carries it.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// Only the one value already on the stack for a call with no arguments is
				// accepted. Any constructor argument raises the count above 1, skips this branch
				// and ends at the invalid-arguments error after the try block.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					MyselfEntity gen_ret = new MyselfEntity();
					// Push gives Lua a reference to the new object that the translator tracks.
					// Returning 1 tells Lua that one result is on the stack.
					translator.Push(L, gen_ret);
                    
					return 1;
				}
				
			}
			catch(System.Exception gen_e) {
				// String concatenation calls the exception's ToString, so the Lua error message
				// holds the exception type, message and C# stack trace after the "c# exception:"
				// prefix.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // This line is reached only when the count check fails, because the success branch
            // returns first and an exception returns from the catch.
            return LuaAPI.luaL_error(L, "invalid arguments to MyselfEntity constructor!");
            
        }
		
		
        
		
        
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CreateModel(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                // Slot 1 is the object the method was called on, the left side of
                // entity:CreateModel(). The cast throws if slot 1 holds some other C# type, and
                // the catch turns that into a Lua error.
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // No slot past 1 is read, so extra Lua arguments are ignored rather than
                    // rejected. Every single-slot wrapper below behaves the same way.
                    gen_to_be_invoked.CreateModel(  );
                    
                    
                    
                    // Returning 0 reports no results, so the Lua call evaluates to nothing even
                    // though values are still on the stack.
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnUpdate(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // lua_tonumber returns a double, which is narrowed to float here. A value that is
                // neither a number nor a numeric string, including a missing argument, reads as 0,
                // so a bad argument runs the update with zero elapsed time instead of raising an
                // error. For example, entity:OnUpdate(0.016) passes 0.016f, while
                // entity:OnUpdate("x") passes 0.
                float _deltaTime = (float)LuaAPI.lua_tonumber(L, 2);
                
                    
                    gen_to_be_invoked.OnUpdate( _deltaTime );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReleaseModel(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // Like CreateModel, this wrapper reads only slot 1 and pushes nothing; all of
                    // the work happens inside MyselfEntity.ReleaseModel.
                    gen_to_be_invoked.ReleaseModel(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Move(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // translator.Get fills a local Vector3 from the Lua value in slot 2. Vector3 is a
                // struct, so the entity gets its own copy, and later changes to the Lua value do
                // not reach it.
                UnityEngine.Vector3 _dir;translator.Get(L, 2, out _dir);
                
                    
                    gen_to_be_invoked.Move( _dir );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StopMove(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // StopMove and StopMoveImmediately are separate names bound to separate
                    // callbacks. Neither takes arguments, so the Lua caller picks between them
                    // only by the name it uses.
                    gen_to_be_invoked.StopMove(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StopMoveImmediately(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // This wrapper has the same shape as StopMove, with no argument reads and no
                    // result. It does no check of whether a move is in progress, so calling it
                    // while idle still reaches the C# method.
                    gen_to_be_invoked.StopMoveImmediately(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RecoverPlayerModel(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // The wrapper takes no arguments and returns nothing; whatever
                    // RecoverPlayerModel restores is decided entirely inside MyselfEntity.
                    gen_to_be_invoked.RecoverPlayerModel(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnCrashAriWall(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // The registered Lua name must match this exact spelling. Slot 2 is converted to a
                // Vector3 in the same way Move reads its direction.
                UnityEngine.Vector3 _moveVec;translator.Get(L, 2, out _moveVec);
                
                    
                    gen_to_be_invoked.OnCrashAriWall( _moveVec );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowDetectorEffect(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // This call is paired with HideDetectorEffect below. Neither wrapper tracks
                    // whether the effect is showing, so calling either one twice simply calls the
                    // C# method twice.
                    gen_to_be_invoked.ShowDetectorEffect(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HideDetectorEffect(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // This mirrors ShowDetectorEffect, with only slot 1 read and no value returned
                    // to Lua.
                    gen_to_be_invoked.HideDetectorEffect(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Player2Fish(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // GetDelegate turns the Lua function in slot 2 into a System.Action. That Lua
                // function runs only when MyselfEntity invokes the Action, which may happen after
                // this callback has already returned.
                System.Action _cb = translator.GetDelegate<System.Action>(L, 2);
                
                    
                    gen_to_be_invoked.Player2Fish( _cb );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Fish2Player(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // The callback is read exactly as in Player2Fish. IsFish has no setter registered,
                // so Lua can only read it and cannot assign it directly.
                System.Action _cb = translator.GetDelegate<System.Action>(L, 2);
                
                    
                    gen_to_be_invoked.Fish2Player( _cb );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlayerStartDrive(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // Like the other callback-taking methods, this reads one System.Action from slot 2
                // and pushes nothing. Any completion signal reaches Lua only through that
                // delegate.
                System.Action _cb = translator.GetDelegate<System.Action>(L, 2);
                
                    
                    gen_to_be_invoked.PlayerStartDrive( _cb );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlayerStartDriveImmediately(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // This is a separate registration from PlayerStartDrive with identical argument
                // handling, so the two differ only in which C# method is invoked.
                System.Action _cb = translator.GetDelegate<System.Action>(L, 2);
                
                    
                    gen_to_be_invoked.PlayerStartDriveImmediately( _cb );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetSeatTrans(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // GetObject fetches slot 2 as a GameObject, and the cast throws if a different C#
                // type comes back.
                UnityEngine.GameObject _creatureGo = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                // The integer seat value is read from slot 3 with xlua_tointeger.
                int _player_slot = LuaAPI.xlua_tointeger(L, 3);
                // The enum is converted from slot 4 through the translator, like the struct
                // arguments elsewhere.
                SexEnum _sex;translator.Get(L, 4, out _sex);
                
                    // Slots 2, 3 and 4 are read in the same order as the C# parameters, so Lua
                    // must call entity:GetSeatTrans(go, slot, sex) with the arguments in that
                    // order.
                    UnityEngine.Transform gen_ret = gen_to_be_invoked.GetSeatTrans( _creatureGo, _player_slot, _sex );
                    // Push hands Lua a reference to the returned Transform, and returning 1 makes
                    // it the call's single result.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlayerCancleDrive(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // The drive-cancel wrapper reads its callback from slot 2 just like
                // PlayerStartDrive, with no other arguments.
                System.Action _cb = translator.GetDelegate<System.Action>(L, 2);
                
                    
                    gen_to_be_invoked.PlayerCancleDrive( _cb );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PlayerCancleDriveImmediately(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // The immediate variant has its own registration and the same single-delegate
                // argument; only the C# method it calls differs.
                System.Action _cb = translator.GetDelegate<System.Action>(L, 2);
                
                    
                    gen_to_be_invoked.PlayerCancleDriveImmediately( _cb );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowObstructEff(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // Slot 2 is read as a Vector3 and copied into a local before the call, as in
                // OnCrashAriWall.
                UnityEngine.Vector3 _moveVec;translator.Get(L, 2, out _moveVec);
                
                    
                    gen_to_be_invoked.ShowObstructEff( _moveVec );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ResetEntityEuler(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // The wrapper takes no arguments, so any orientation it resets comes from
                    // state already held inside MyselfEntity.
                    gen_to_be_invoked.ResetEntityEuler(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AdjustPlayer(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // There are no arguments and no result; slot 1 alone selects the entity to
                    // adjust.
                    gen_to_be_invoked.AdjustPlayer(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Jump2TopicReq(IntPtr L)
        {
		
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
			
            
			// The argument count, self included, picks the overload. The type checks then guard
			// each branch, because a value of the wrong Lua type would otherwise be silently
			// converted.
			int gen_param_count = LuaAPI.lua_gettop(L);
            
            // For entity:Jump2TopicReq(5, true), the count is 3 with a number and a boolean, so
            // this branch calls Jump2TopicReq(5, true).
            if(gen_param_count == 3&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN))
            {
                int _read_story_id = LuaAPI.xlua_tointeger(L, 2);
                bool _needJump = LuaAPI.lua_toboolean(L, 3);
                
                gen_to_be_invoked.Jump2TopicReq( _read_story_id, _needJump );
                
                
                
                return 0;
            }
            // For entity:Jump2TopicReq(5), the count is 2, so this branch runs. For
            // entity:Jump2TopicReq("5"), the type is LUA_TSTRING rather than LUA_TNUMBER, so no
            // branch matches even though the string looks numeric.
            if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER))
            {
                int _read_story_id = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.Jump2TopicReq( _read_story_id );
                
                
                
                return 0;
            }
            
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // The invalid-arguments error is reached when no branch matched. Examples are a wrong
            // count, such as three arguments, or a wrong type, such as a number in the boolean
            // slot.
            return LuaAPI.luaL_error(L, "invalid arguments to MyselfEntity.Jump2TopicReq!");
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_WatchCreature(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // The cast to Entity.EntityParent throws if GetObject returns some other type, and
                // the catch reports that to Lua.
                Entity.EntityParent _parent = (Entity.EntityParent)translator.GetObject(L, 2, typeof(Entity.EntityParent));
                
                    
                    gen_to_be_invoked.WatchCreature( _parent );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Jump2Race(IntPtr L)
        {
		
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
			
            
			// The count includes the object in slot 1, so a call with no arguments gives a count
			// of 1 and a call with one argument gives 2.
			int gen_param_count = LuaAPI.lua_gettop(L);
            
            // entity:Jump2Race(true) takes this branch. entity:Jump2Race(nil) has a count of 2 but
            // a nil type, so it matches neither branch and raises the invalid-arguments error.
            if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN))
            {
                bool _needJump = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.Jump2Race( _needJump );
                
                
                
                return 0;
            }
            // A call with no extra arguments reaches the parameterless C# overload.
            if(gen_param_count == 1)
            {
                
                gen_to_be_invoked.Jump2Race(  );
                
                
                
                return 0;
            }
            
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // This line is reached only when neither branch matched, for example when the second
            // argument is a number or a third argument is passed.
            return LuaAPI.luaL_error(L, "invalid arguments to MyselfEntity.Jump2Race!");
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Jump2MapDoor(IntPtr L)
        {
		
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
			
            
			int gen_param_count = LuaAPI.lua_gettop(L);
            
            // Dispatch works as in Jump2Race. entity:Jump2MapDoor(false) takes this branch and
            // entity:Jump2MapDoor() takes the one below; a number as the second argument matches
            // neither and raises the error.
            if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN))
            {
                bool _needJump = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.Jump2MapDoor( _needJump );
                
                
                
                return 0;
            }
            if(gen_param_count == 1)
            {
                
                gen_to_be_invoked.Jump2MapDoor(  );
                
                
                
                return 0;
            }
            
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to MyselfEntity.Jump2MapDoor!");
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Jump2NearestVehicle(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // There are no arguments and no result; any choice of which vehicle is nearest
                    // is made inside MyselfEntity.
                    gen_to_be_invoked.Jump2NearestVehicle(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Jump2Vehicle(IntPtr L)
        {
		
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
			
            
			int gen_param_count = LuaAPI.lua_gettop(L);
            
            // Each branch checks an exact count, so their order cannot change which overload a
            // call picks. entity:Jump2Vehicle(7, false) calls Jump2Vehicle(7, false), and
            // entity:Jump2Vehicle(7) falls to the branch below.
            if(gen_param_count == 3&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) && (LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN))
            {
                // A non-integral number such as 7.5 still passes the LUA_TNUMBER check; the int
                // the method receives is whatever xlua_tointeger produces from it.
                int _id = LuaAPI.xlua_tointeger(L, 2);
                bool _needJump = LuaAPI.lua_toboolean(L, 3);
                
                gen_to_be_invoked.Jump2Vehicle( _id, _needJump );
                
                
                
                return 0;
            }
            if(gen_param_count == 2&& (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER))
            {
                int _id = LuaAPI.xlua_tointeger(L, 2);
                
                gen_to_be_invoked.Jump2Vehicle( _id );
                
                
                
                return 0;
            }
            
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to MyselfEntity.Jump2Vehicle!");
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_TvTouchVehicleAjust(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // Two Vector3 values are read from slots 2 and 3 in the C# parameter order.
                UnityEngine.Vector3 _tvpos;translator.Get(L, 2, out _tvpos);
                // Both arguments have the same type, so swapping them in Lua passes the type
                // conversion and silently swaps the positions.
                UnityEngine.Vector3 _tvForwardPos;translator.Get(L, 3, out _tvForwardPos);
                
                    
                    gen_to_be_invoked.TvTouchVehicleAjust( _tvpos, _tvForwardPos );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m___Jum2Pos(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                // The position is read from slot 2 as a Vector3.
                UnityEngine.Vector3 _pos;translator.Get(L, 2, out _pos);
                // The rotation is read from slot 3 as a Quaternion. Both values are copied into
                // locals before the call.
                UnityEngine.Quaternion _qua;translator.Get(L, 3, out _qua);
                
                    
                    gen_to_be_invoked.__Jum2Pos( _pos, _qua );
                    
                    
                    
                    return 0;
                
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GenerateTrailEffect(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // Only the entity in slot 1 is used, and nothing is returned to Lua.
                    gen_to_be_invoked.GenerateTrailEffect(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ResetVelocity(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // There are no arguments; the wrapper just forwards the call to the entity in
                    // slot 1.
                    gen_to_be_invoked.ResetVelocity(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetMpIsFull(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // The C# bool is returned directly from MyselfEntity.
                    bool gen_ret = gen_to_be_invoked.GetMpIsFull(  );
                    // lua_pushboolean gives Lua true or false rather than a number, and returning
                    // 1 makes it the call's value.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    return 1;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_IsMpEnoughTransform(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // Like GetMpIsFull, this pushes one Lua boolean and returns 1, with no
                    // arguments read.
                    bool gen_ret = gen_to_be_invoked.IsMpEnoughTransform(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    return 1;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReCreateModelForChangeSex(IntPtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // There are no arguments or results; any re-creation order of model parts is
                    // handled by MyselfEntity.
                    gen_to_be_invoked.ReCreateModelForChangeSex(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        /// <summary>
        /// The _g_get_ callbacks serve property reads. In each one, return 1 sits after the try
        /// block, so it is reached only when the push succeeded; on failure the catch returns the
        /// error instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MoveDirection(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// A C# property of struct type returns a copy. Lua therefore gets a separate
				// Vector3, and changing its fields in Lua does not change the entity unless the
				// value is assigned back through the setter.
				translator.PushUnityEngineVector3(L, gen_to_be_invoked.MoveDirection);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_NeedToMove(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// Lua receives a real boolean, so NeedToMove tests directly in a Lua if statement.
				LuaAPI.lua_pushboolean(L, gen_to_be_invoked.NeedToMove);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Speed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// Speed is pushed with lua_pushnumber as a Lua number. It has no setter, so Lua
				// can read it but not assign it.
				LuaAPI.lua_pushnumber(L, gen_to_be_invoked.Speed);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EnergySlot(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// Integer-valued properties are pushed with xlua_pushinteger, so Lua sees an
				// integer. EnergySlot is read-only from Lua.
				LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.EnergySlot);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MaxMp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// MaxMp is read-only here while Mp has a setter, so Lua can change the current
				// value but not the maximum.
				LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MaxMp);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_RestoreSpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// RestoreSpeed is pushed with xlua_pushinteger, unlike Speed, which goes through
				// lua_pushnumber.
				LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RestoreSpeed);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_TransformEnegyRestoreSpeed(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// This property is also read-only from Lua and is pushed as an integer.
				LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.TransformEnegyRestoreSpeed);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_LastQuaternion(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// Quaternion has its own dedicated push, like Vector3, and LastQuaternion is one
				// of the seven writable properties.
				translator.PushUnityEngineQuaternion(L, gen_to_be_invoked.LastQuaternion);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsFish(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// Lua can only read IsFish, because no setter is registered for it.
				LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsFish);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Mp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// Mp is read as an integer here and can be written back through _s_set_Mp.
				LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Mp);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OceanBornPos(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// OceanBornPos is pushed as a Vector3 copy and pairs with OceanBornRot below; both
				// have setters.
				translator.PushUnityEngineVector3(L, gen_to_be_invoked.OceanBornPos);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OceanBornRot(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// OceanBornRot is pushed as a Quaternion copy, matching the push used for
				// LastQuaternion.
				translator.PushUnityEngineQuaternion(L, gen_to_be_invoked.OceanBornRot);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsReadingTopic(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The flag is pushed as a Lua boolean and can be changed through
				// _s_set_IsReadingTopic.
				LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsReadingTopic);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_JumpTargetTrans(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The general Push is used for the class-typed Transform, so Lua gets a reference.
				// Changes Lua makes through it act on the same Unity object.
				translator.Push(L, gen_to_be_invoked.JumpTargetTrans);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
		
        
        
        
        
        /// <summary>
        /// The _s_set_ callbacks handle property assignment. They read the new value from slot 2,
        /// since slot 1 is the object, and return 0 because an assignment yields no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MoveDirection(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The Lua value is converted into a local Vector3 before it is assigned, so the
				// entity stores its own copy.
				UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.MoveDirection = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_NeedToMove(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// lua_toboolean treats every value except nil and false as true. So
				// entity.NeedToMove = 0 sets the property to true, and so does assigning any
				// string or table.
				gen_to_be_invoked.NeedToMove = LuaAPI.lua_toboolean(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_LastQuaternion(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The Lua value is converted to a Quaternion and stored; the getter above hands
				// back a copy of it.
				UnityEngine.Quaternion gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.LastQuaternion = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Mp(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The integer is stored as given. This wrapper does no check against MaxMp or
				// zero, so any bound would have to come from the Mp property itself.
				gen_to_be_invoked.Mp = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OceanBornPos(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The Vector3 from slot 2 replaces the stored position as a whole.
				UnityEngine.Vector3 gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.OceanBornPos = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OceanBornRot(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The Quaternion from slot 2 replaces the stored rotation, using the same
				// conversion as LastQuaternion.
				UnityEngine.Quaternion gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.OceanBornRot = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsReadingTopic(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
                MyselfEntity gen_to_be_invoked = (MyselfEntity)translator.FastGetCSObj(L, 1);
			
				// The same truthiness rule as NeedToMove applies, so only nil or false clears the
				// flag.
				gen_to_be_invoked.IsReadingTopic = LuaAPI.lua_toboolean(L, 2);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
    }
}
