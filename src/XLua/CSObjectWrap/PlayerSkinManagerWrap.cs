/*
 * Gives Lua a constructor and two static entry points on PlayerSkinManager, InstanceRoleModel and
 * ChangeEquipment, each with several C# overloads. Lua has no overloading, so each callback counts
 * the stack slots and tests each slot's type. It tries the overloads in a fixed order and calls
 * the first one whose count and types fit. A match returns 0 with nothing pushed, and no match
 * ends in a Lua error naming the method. When the C# overloads change, these branch lists must
 * change with them.
 */
using System;
using UnityEngine;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class PlayerSkinManagerWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(PlayerSkinManager);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // 3 is one more than the two static functions registered below.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "InstanceRoleModel", _m_InstanceRoleModel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ChangeEquipment", _m_ChangeEquipment_xlua_st_);
            
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Exactly one stack slot is accepted. A constructor call with arguments reaches
                // the "invalid arguments to PlayerSkinManager constructor" error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    PlayerSkinManager gen_ret = new PlayerSkinManager();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to PlayerSkinManager constructor!");
            
        }
        
		
        
		
        
        
        
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InstanceRoleModel_xlua_st_(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
            
            
            // The overloads are told apart first by this count and then by the type of each slot.
            // The Surface-based branches are tried before the RoleData ones, so a value assignable
            // to both would take the Surface path.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            // The five-slot form needs slot 5 to be an actual Lua boolean, not just something
            // truthy. Passing nil there still leaves five slots, matches neither five-slot test,
            // and ends in the "invalid arguments" error.
            if(gen_param_count == 5 && (translator.Assignable<COMMON.Surface>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)) && (translator.Assignable<MecanimBehaviour.AnimationKey>(L, 4)) && LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TBOOLEAN)
            {
                COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 1, typeof(COMMON.Surface));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                UnityEngine.GameObject _parent = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                // AnimationKey is read with translator.Get into an out variable, while the
                // reference arguments around it use GetObject and a cast.
                MecanimBehaviour.AnimationKey _animationKey;translator.Get(L, 4, out _animationKey);
                // The branch test already required a boolean in slot 5, so lua_toboolean yields
                // exactly the flag Lua passed.
                bool _overrideAsyncLoad = LuaAPI.lua_toboolean(L, 5);
                
                PlayerSkinManager.InstanceRoleModel( _surface, _onCompleted, _parent, _animationKey, _overrideAsyncLoad );
                
                
                
                return 0;
            }
            // Four slots: a call such as (surface, onCompleted, parent, key) lands here and calls
            // the C# overload that takes no async-load flag.
            if(gen_param_count == 4 && (translator.Assignable<COMMON.Surface>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)) && (translator.Assignable<MecanimBehaviour.AnimationKey>(L, 4)))
            {
                COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 1, typeof(COMMON.Surface));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                UnityEngine.GameObject _parent = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                MecanimBehaviour.AnimationKey _animationKey;translator.Get(L, 4, out _animationKey);
                
                PlayerSkinManager.InstanceRoleModel( _surface, _onCompleted, _parent, _animationKey );
                
                
                
                return 0;
            }
            // Each shorter form drops one more trailing argument. Because the counts differ, at
            // most one Surface branch can fit a given call.
            if(gen_param_count == 3 && (translator.Assignable<COMMON.Surface>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)))
            {
                COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 1, typeof(COMMON.Surface));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                UnityEngine.GameObject _parent = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                
                PlayerSkinManager.InstanceRoleModel( _surface, _onCompleted, _parent );
                
                
                
                return 0;
            }
            // The minimum accepted form is a Surface plus an Action<GameObject>. A single argument
            // matches no branch at all.
            if(gen_param_count == 2 && (translator.Assignable<COMMON.Surface>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)))
            {
                COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 1, typeof(COMMON.Surface));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                
                PlayerSkinManager.InstanceRoleModel( _surface, _onCompleted );
                
                
                
                return 0;
            }
            // The RoleData forms repeat the four Surface forms in the same order and are reached
            // only when slot 1 failed the Surface test for that count.
            if(gen_param_count == 5 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)) && (translator.Assignable<MecanimBehaviour.AnimationKey>(L, 4)) && LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TBOOLEAN)
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                UnityEngine.GameObject _parent = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                MecanimBehaviour.AnimationKey _animationKey;translator.Get(L, 4, out _animationKey);
                bool _overrideAsyncLoad = LuaAPI.lua_toboolean(L, 5);
                
                PlayerSkinManager.InstanceRoleModel( _role, _onCompleted, _parent, _animationKey, _overrideAsyncLoad );
                
                
                
                return 0;
            }
            if(gen_param_count == 4 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)) && (translator.Assignable<MecanimBehaviour.AnimationKey>(L, 4)))
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                UnityEngine.GameObject _parent = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                MecanimBehaviour.AnimationKey _animationKey;translator.Get(L, 4, out _animationKey);
                
                PlayerSkinManager.InstanceRoleModel( _role, _onCompleted, _parent, _animationKey );
                
                
                
                return 0;
            }
            if(gen_param_count == 3 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)))
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                UnityEngine.GameObject _parent = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                
                PlayerSkinManager.InstanceRoleModel( _role, _onCompleted, _parent );
                
                
                
                return 0;
            }
            // The last chance for a two-slot call. If slot 2 is not assignable to
            // Action<GameObject>, control falls to the error after the try block.
            if(gen_param_count == 2 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<System.Action<UnityEngine.GameObject>>(L, 2)))
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                System.Action<UnityEngine.GameObject> _onCompleted = translator.GetDelegate<System.Action<UnityEngine.GameObject>>(L, 2);
                
                PlayerSkinManager.InstanceRoleModel( _role, _onCompleted );
                
                
                
                return 0;
            }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no branch matched, for example six arguments, or a RoleData followed by
            // something other than a callback.
            return LuaAPI.luaL_error(L, "invalid arguments to PlayerSkinManager.InstanceRoleModel!");
        }
        
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ChangeEquipment_xlua_st_(RealStatePtr L)
        {
            try {
            
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
            
            
            // ChangeEquipment has six forms in three pairs: Surface with equipment, RoleData with
            // equipment, and RoleData with an EquipType before the equipment. Each pair has a
            // version with and without a trailing boolean.
            int gen_param_count = LuaAPI.lua_gettop(L);
            
            // For three slots, the boolean test on slot 3 separates the forms. A call (role, type,
            // equipment) has a GameObject in slot 3, so it fails this test and the RoleData one
            // below and reaches the last branch.
            if(gen_param_count == 3 && (translator.Assignable<COMMON.Surface>(L, 1)) && (translator.Assignable<UnityEngine.GameObject>(L, 2)) && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN)
            {
                COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 1, typeof(COMMON.Surface));
                UnityEngine.GameObject _equipment = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                bool _overrideAsyncLoad = LuaAPI.lua_toboolean(L, 3);
                
                    PlayerSkinManager.ChangeEquipment( _surface, _equipment, _overrideAsyncLoad );
                    
                
                
                
                return 0;
            }
            // Two slots with a Surface first: the equipment object is passed on without a flag.
            if(gen_param_count == 2 && (translator.Assignable<COMMON.Surface>(L, 1)) && (translator.Assignable<UnityEngine.GameObject>(L, 2)))
            {
                COMMON.Surface _surface = (COMMON.Surface)translator.GetObject(L, 1, typeof(COMMON.Surface));
                UnityEngine.GameObject _equipment = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                
                    PlayerSkinManager.ChangeEquipment( _surface, _equipment );
                    
                
                
                
                return 0;
            }
            // A call (role, equipment, true) lands here: slot 1 fails the Surface test above, and
            // slot 3 is a boolean.
            if(gen_param_count == 3 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<UnityEngine.GameObject>(L, 2)) && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN)
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                UnityEngine.GameObject _equipment = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                bool _overrideAsyncLoad = LuaAPI.lua_toboolean(L, 3);
                
                    PlayerSkinManager.ChangeEquipment( _role, _equipment, _overrideAsyncLoad );
                    
                
                
                
                return 0;
            }
            if(gen_param_count == 2 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<UnityEngine.GameObject>(L, 2)))
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                UnityEngine.GameObject _equipment = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                
                    PlayerSkinManager.ChangeEquipment( _role, _equipment );
                    
                
                
                
                return 0;
            }
            // Only this branch accepts four slots, so a four-argument call that fails these tests
            // reaches the "invalid arguments" error.
            if(gen_param_count == 4 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<EquipType>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)) && LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TBOOLEAN)
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                // EquipType is read with Get into an out variable, the same way AnimationKey is
                // read in InstanceRoleModel.
                EquipType _type;translator.Get(L, 2, out _type);
                UnityEngine.GameObject _equipment = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                bool _overrideAsyncLoad = LuaAPI.lua_toboolean(L, 4);
                
                    PlayerSkinManager.ChangeEquipment( _role, _type, _equipment, _overrideAsyncLoad );
                    
                
                
                
                return 0;
            }
            // A three-slot call whose slot 3 is a GameObject ends up here after failing both
            // boolean checks above.
            if(gen_param_count == 3 && (translator.Assignable<RoleData>(L, 1)) && (translator.Assignable<EquipType>(L, 2)) && (translator.Assignable<UnityEngine.GameObject>(L, 3)))
            {
                RoleData _role = (RoleData)translator.GetObject(L, 1, typeof(RoleData));
                EquipType _type;translator.Get(L, 2, out _type);
                UnityEngine.GameObject _equipment = (UnityEngine.GameObject)translator.GetObject(L, 3, typeof(UnityEngine.GameObject));
                
                    PlayerSkinManager.ChangeEquipment( _role, _type, _equipment );
                    
                
                
                
                return 0;
            }
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no form matched, for example a single argument or a Surface paired with
            // an EquipType.
            return LuaAPI.luaL_error(L, "invalid arguments to PlayerSkinManager.ChangeEquipment!");
        }
        
		
		
		
		
    }
}
