/*
 * Exposes CreatureEntityManager to Lua through xLua. __Register fills the per-instance method,
 * getter and setter tables and the class table. Each static callback below does the same three
 * things: it unpacks Lua stack slots into C# values, calls the matching member on the instance
 * read from slot 1, and pushes any result back. Every callback returns the number of values it
 * left on the Lua stack. Each one also catches C# exceptions and turns them into Lua errors, so
 * none escapes into native Lua code. None of these entries can be reached from Lua until
 * __Register has run on that state.
 */
namespace XLua.CSObjectWrap {
	using XLua;
	using LuaAPI = XLua.LuaDLL.Lua;
    /// <summary>
    /// Holds no state of its own; everything it offers is static, and the instance constructor does
    /// nothing.
    /// </summary>
    public class CreatureEntityManagerWrap {
		
		public CreatureEntityManagerWrap() {
		}
		
		/// <summary>
		/// Called with one Lua state. The Begin and End calls must bracket the RegisterFunc and
		/// RegisterObject calls, because Begin pushes the tables those calls index by negative
		/// offset and End installs them.
		/// </summary>
		public static void __Register(System.IntPtr L) {
			// Looks up the translator bound to this Lua state; the callbacks use it to turn Lua
			// userdata into C# objects and back.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(CreatureEntityManager);
			// The 0, 26, 7 and 1 are the metamethod, method, getter and setter counts, used to
			// presize the tables. They match the 26 RegisterFunc calls at -3, the 7 at -2 and the
			// 1 at -1 below, so adding or removing a member means updating them.
			Utils.BeginObjectRegister(type, L, translator, 0, 26, 7, 1, -1);
			
			// With the three tables pushed, -3 is the method table, -2 the getter table and -1 the
			// setter table. Each string is the exact key Lua code uses, so Lua sees the same
			// spellings as the C# members.
			Utils.RegisterFunc(L, -3, "Init", _m_Init);
			Utils.RegisterFunc(L, -3, "Destory", _m_Destory);
			Utils.RegisterFunc(L, -3, "StopLoadCreatureIEnumtor", _m_StopLoadCreatureIEnumtor);
			Utils.RegisterFunc(L, -3, "GetFishFlockEntityByUUID", _m_GetFishFlockEntityByUUID);
			Utils.RegisterFunc(L, -3, "GetPlantEntityByUUID", _m_GetPlantEntityByUUID);
			Utils.RegisterFunc(L, -3, "GetVehicleEntityByUUID", _m_GetVehicleEntityByUUID);
			Utils.RegisterFunc(L, -3, "GetVehicleEntityById", _m_GetVehicleEntityById);
			Utils.RegisterFunc(L, -3, "GetEntityById", _m_GetEntityById);
			Utils.RegisterFunc(L, -3, "AddShowTimeFish", _m_AddShowTimeFish);
			Utils.RegisterFunc(L, -3, "AddShowTimePlant", _m_AddShowTimePlant);
			Utils.RegisterFunc(L, -3, "AddShowTimeVehicle", _m_AddShowTimeVehicle);
			Utils.RegisterFunc(L, -3, "RemoveShowTimeFish", _m_RemoveShowTimeFish);
			Utils.RegisterFunc(L, -3, "RemoveShowTimePlant", _m_RemoveShowTimePlant);
			Utils.RegisterFunc(L, -3, "RemoveShowTimeVehicle", _m_RemoveShowTimeVehicle);
			Utils.RegisterFunc(L, -3, "ClearShowTimeFishTips", _m_ClearShowTimeFishTips);
			Utils.RegisterFunc(L, -3, "ClearShowTimePlantTips", _m_ClearShowTimePlantTips);
			Utils.RegisterFunc(L, -3, "ClearShowTimeVehicleTips", _m_ClearShowTimeVehicleTips);
			Utils.RegisterFunc(L, -3, "AddFoodTipsFish", _m_AddFoodTipsFish);
			Utils.RegisterFunc(L, -3, "RemoveFoodTipsFish", _m_RemoveFoodTipsFish);
			Utils.RegisterFunc(L, -3, "ClearFoodTips", _m_ClearFoodTips);
			Utils.RegisterFunc(L, -3, "AddEatenFish", _m_AddEatenFish);
			Utils.RegisterFunc(L, -3, "AddFish", _m_AddFish);
			Utils.RegisterFunc(L, -3, "StopAllFishMove", _m_StopAllFishMove);
			Utils.RegisterFunc(L, -3, "AddStaticPlant", _m_AddStaticPlant);
			Utils.RegisterFunc(L, -3, "AddVehicle", _m_AddVehicle);
			Utils.RegisterFunc(L, -3, "__CheckHuntingFoodFishEntity", _m___CheckHuntingFoodFishEntity);
			
			
			// Getter keys are read as field access on an instance, for example manager.EntityDic,
			// which runs the matching _g_get_ callback with the instance at slot 1.
			Utils.RegisterFunc(L, -2, "ShowTimeEntityDic", _g_get_ShowTimeEntityDic);
			Utils.RegisterFunc(L, -2, "FoodEntityDic", _g_get_FoodEntityDic);
			Utils.RegisterFunc(L, -2, "EntityDic", _g_get_EntityDic);
			Utils.RegisterFunc(L, -2, "ShowPlantEnityDic", _g_get_ShowPlantEnityDic);
			Utils.RegisterFunc(L, -2, "ShowVehicleEnityDic", _g_get_ShowVehicleEnityDic);
			Utils.RegisterFunc(L, -2, "VehicleEnityList", _g_get_VehicleEnityList);
			Utils.RegisterFunc(L, -2, "curInitFishCount", _g_get_curInitFishCount);
			
			// curInitFishCount is the only member with both a getter and a setter entry; the other
			// six getters have no setter entry.
			Utils.RegisterFunc(L, -1, "curInitFishCount", _s_set_curInitFishCount);
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Builds the class table Lua reaches as CreatureEntityManager, with __CreateInstance
		    // run when that table is called. The 2, 0 and 0 presize its field, static getter and
		    // static setter tables.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
			// -4 is the class field table. MaxInitFishCount is stored there as the fixed value 1
			// at registration, so Lua reads that stored number and no callback runs.
			Utils.RegisterObject(L, translator, -4, "MaxInitFishCount", 1);
			Utils.EndClassRegister(type, L, translator);
		}
		
		
		/// <summary>
		/// Runs when Lua calls the class table. Under Lua's call semantics slot 1 holds the class
		/// table itself, so a stack top of exactly 1 means no constructor arguments. Any other
		/// count falls through to the invalid-arguments error; for example,
		/// CreatureEntityManager(5) gives a top of 2.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L) {
			
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    CreatureEntityManager gen_ret = new CreatureEntityManager();
                    // Pushes the new instance as userdata so Lua can call the instance methods
                    // registered above on it.
                    translator.Push(L, gen_ret);
                    
                    // One result, the new instance, is left on the stack.
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                // luaL_error raises a Lua error and does not return normally; the return only
                // satisfies the C# signature.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached only when the argument-count check fails without an exception.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to CreatureEntityManager constructor!");
        }
        
		/// <summary>
		/// Init takes a count from slot 2 as an integer and a completion callback from slot 3 as a
		/// System.Action.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // FastGetCSObj resolves the userdata at slot 1 to its C# object. If that object is
			    // some other type, the cast throws and the catch reports it as a Lua error; every
			    // instance callback below starts this way.
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    // Lua's integer conversion gives 0 for a value that is not a number, so a
                    // missing or nil count reaches Init as 0.
                    int _count = LuaDLL.Lua.xlua_tointeger(L, 2);
                    // GetDelegate adapts the Lua value at slot 3 to System.Action, so C# code can
                    // invoke the Lua function as an ordinary delegate.
                    System.Action _finishCallBack = translator.GetDelegate<System.Action>(L, 3);
                    
                    gen_to_be_invoked.Init( _count, _finishCallBack );
                    
                    
                    
                    // Init returns nothing, so no values are left for Lua.
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Reads only the receiver; extra Lua arguments are ignored because no slot past 1 is read.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Destory(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.Destory(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Same receiver-only shape as Destory; nothing is pushed, so the Lua call yields no
		/// values.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StopLoadCreatureIEnumtor(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.StopLoadCreatureIEnumtor(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Looks up an entity by an unsigned id in slot 2 and returns it to Lua as the single
		/// result.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetFishFlockEntityByUUID(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    // xlua_touint converts the Lua number at slot 2 to uint. The same conversion
                    // feeds GetPlantEntityByUUID, GetVehicleEntityByUUID and GetEntityById below.
                    uint uuid = LuaAPI.xlua_touint(L, 2);
                    
                        FishFlockEntity gen_ret = gen_to_be_invoked.GetFishFlockEntityByUUID( uuid );
                        // Push wraps the returned entity so Lua receives it as an object; a null
                        // return reaches Lua as nil.
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // Exactly one value, the looked-up entity or nil, is on the stack.
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Same as the fish lookup, but the result is a PlantEntity.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPlantEntityByUUID(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    uint uuid = LuaAPI.xlua_touint(L, 2);
                    
                        PlantEntity gen_ret = gen_to_be_invoked.GetPlantEntityByUUID( uuid );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Vehicle lookup by uint id; compare GetVehicleEntityById below, which takes a signed int.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetVehicleEntityByUUID(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    uint uuid = LuaAPI.xlua_touint(L, 2);
                    
                        VehicleEntity gen_ret = gen_to_be_invoked.GetVehicleEntityByUUID( uuid );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetVehicleEntityById(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    // Unlike the UUID lookups, the id is read with xlua_tointeger as a signed int,
                    // so the two vehicle lookups take differently typed keys from Lua.
                    int id = LuaAPI.xlua_tointeger(L, 2);
                    
                        VehicleEntity gen_ret = gen_to_be_invoked.GetVehicleEntityById( id );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Reads a uint id like the UUID lookups, but its result is typed Entity.EntityParent
		/// rather than a fish, plant or vehicle type.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetEntityById(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    uint uuid = LuaAPI.xlua_touint(L, 2);
                    
                        Entity.EntityParent gen_ret = gen_to_be_invoked.GetEntityById( uuid );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// The three AddShowTime and three RemoveShowTime callbacks share one shape: a string at
		/// slot 2, a uint key at slot 3, and nothing returned.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddShowTimeFish(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    // lua_tostring also accepts a Lua number and gives its text form, so passing
                    // 12 yields the string "12".
                    string name = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.AddShowTimeFish( name, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Plant counterpart of AddShowTimeFish, with the same argument slots.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddShowTimePlant(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.AddShowTimePlant( name, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Vehicle counterpart of AddShowTimeFish, with the same argument slots.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddShowTimeVehicle(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.AddShowTimeVehicle( name, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Takes name and key in the same slots as AddShowTimeFish.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveShowTimeFish(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.RemoveShowTimeFish( name, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Plant counterpart of RemoveShowTimeFish, with the same slots.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveShowTimePlant(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.RemoveShowTimePlant( name, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Vehicle counterpart of RemoveShowTimeFish, with the same slots.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveShowTimeVehicle(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.RemoveShowTimeVehicle( name, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// The three ClearShowTime...Tips callbacks read only the receiver and return nothing.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearShowTimeFishTips(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.ClearShowTimeFishTips(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Plant variant of the clear call; receiver only.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearShowTimePlantTips(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.ClearShowTimePlantTips(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Vehicle variant of the clear call; receiver only.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearShowTimeVehicleTips(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.ClearShowTimeVehicleTips(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// The food-tip callbacks read a string assetPath at slot 2 and a uint key at slot 3, the
		/// same slots the show-time callbacks use.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddFoodTipsFish(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    string assetPath = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.AddFoodTipsFish( assetPath, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Mirror of AddFoodTipsFish, with identical argument slots.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveFoodTipsFish(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    string assetPath = LuaAPI.lua_tostring(L, 2);
                    uint key = LuaAPI.xlua_touint(L, 3);
                    
                    gen_to_be_invoked.RemoveFoodTipsFish( assetPath, key );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Receiver only, like the show-time clear callbacks.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClearFoodTips(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.ClearFoodTips(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		/// <summary>
		/// The one overloaded method here: C# has AddEatenFish(GameObject) and
		/// AddEatenFish(FishFlockEntity), and this callback picks one at run time from the Lua
		/// argument.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddEatenFish(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
            
            
                // The count includes the receiver, so a call with one argument gives 2.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // The checks run in order and the first match wins. For example, a FishFlockEntity
                // fails this GameObject test and is handled by the next branch.
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.GameObject>(L, 2)) 
                {
                    UnityEngine.GameObject go = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                    
                    gen_to_be_invoked.AddEatenFish( go );
                    
                    
                    
                    return 0;
                }
                // Reached only when slot 2 is not assignable to GameObject.
                if(gen_param_count == 2&& translator.Assignable<FishFlockEntity>(L, 2)) 
                {
                    FishFlockEntity fish = (FishFlockEntity)translator.GetObject(L, 2, typeof(FishFlockEntity));
                    
                    gen_to_be_invoked.AddEatenFish( fish );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Any other argument count, or an argument of neither type, ends here; for example, a
            // call with no argument gives a count of 1.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to CreatureEntityManager.AddEatenFish!");
        }
        
		/// <summary>
		/// The argument order is key at slot 2, then the entity at slot 3, which is the reverse of
		/// the string-then-key order the tip callbacks use.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddFish(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    uint key = LuaAPI.xlua_touint(L, 2);
                    // Unlike AddEatenFish, no type check runs before this conversion.
                    FishFlockEntity fish = (FishFlockEntity)translator.GetObject(L, 3, typeof(FishFlockEntity));
                    
                    gen_to_be_invoked.AddFish( key, fish );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Passes one flag from slot 2 to StopAllFishMove.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_StopAllFishMove(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    // lua_toboolean follows Lua truthiness: only nil and false give false. So a
                    // Lua 0 passes true, and a missing argument passes false.
                    bool isStop = LuaAPI.lua_toboolean(L, 2);
                    
                    gen_to_be_invoked.StopAllFishMove( isStop );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Same key-then-object layout as AddFish, with a PlantEntity at slot 3.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddStaticPlant(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    uint key = LuaAPI.xlua_touint(L, 2);
                    PlantEntity plant = (PlantEntity)translator.GetObject(L, 3, typeof(PlantEntity));
                    
                    gen_to_be_invoked.AddStaticPlant( key, plant );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Same key-then-object layout as AddFish, with a VehicleEntity at slot 3.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddVehicle(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    uint key = LuaAPI.xlua_touint(L, 2);
                    VehicleEntity vehicle = (VehicleEntity)translator.GetObject(L, 3, typeof(VehicleEntity));
                    
                    gen_to_be_invoked.AddVehicle( key, vehicle );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Lua reaches this member under the key __CheckHuntingFoodFishEntity registered above; it
		/// takes only the receiver.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m___CheckHuntingFoodFishEntity(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
            
                
                {
                    
                    gen_to_be_invoked.__CheckHuntingFoodFishEntity(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Each getter reads the instance from slot 1 and pushes one member value. The return of 1
        /// sits after the try because luaL_error in the catch does not return normally.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ShowTimeEntityDic(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                // The dictionary is pushed through the translator as a C# object, not converted
                // into a Lua table.
                translator.Push(L, gen_to_be_invoked.ShowTimeEntityDic);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// FoodEntityDic is read-only from Lua, since no setter entry exists for it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_FoodEntityDic(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.FoodEntityDic);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// EntityDic getter, using the same push path as ShowTimeEntityDic.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_EntityDic(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.EntityDic);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// ShowPlantEnityDic getter, using the same push path as ShowTimeEntityDic.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ShowPlantEnityDic(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ShowPlantEnityDic);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// ShowVehicleEnityDic getter, using the same push path as ShowTimeEntityDic.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ShowVehicleEnityDic(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.ShowVehicleEnityDic);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes VehicleEnityList the same way as the dictionaries, through the translator.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_VehicleEnityList(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.VehicleEnityList);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// curInitFishCount is pushed with xlua_pushinteger, so Lua receives a plain number, not an
        /// object handle.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_curInitFishCount(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.curInitFishCount);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setter: slot 1 is the instance and slot 2 the new value, as in manager.curInitFishCount
        /// = 3.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_curInitFishCount(System.IntPtr L) {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    CreatureEntityManager gen_to_be_invoked = (CreatureEntityManager)translator.FastGetCSObj(L, 1);
                // xlua_tointeger turns a non-number into 0, so assigning nil from Lua sets the
                // count to 0.
                gen_to_be_invoked.curInitFishCount = LuaAPI.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters leave no results on the stack.
            return 0;
        }
        
    }
}
