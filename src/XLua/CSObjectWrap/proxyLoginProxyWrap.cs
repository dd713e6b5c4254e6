#if USE_UNI_LUA
using LuaAPI = UniLua.Lua;
using RealStatePtr = UniLua.ILuaState;
using LuaCSFunction = UniLua.CSharpFunctionDelegate;
#else
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
#endif

using XLua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class proxyLoginProxyWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(proxy.LoginProxy);
			Utils.BeginObjectRegister(type, L, translator, 0, 48, 10, 6);
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsGuest", _m_IsGuest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Destory", _m_Destory);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnUpdate", _m_OnUpdate);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddNotify", _m_AddNotify);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveNotify", _m_RemoveNotify);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsLoginedServer", _m_IsLoginedServer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetLoginedServer", _m_ResetLoginedServer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "IsChannelAccountType", _m_IsChannelAccountType);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetChannelAccountType", _m_GetChannelAccountType);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetPwdInBindingPhone", _m_SetPwdInBindingPhone);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginRequest", _m_LoginRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginWXRequest", _m_LoginWXRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SendLoginRequest", _m_SendLoginRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CheckAccType", _m_CheckAccType);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreateEmailRequest", _m_CreateEmailRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ModifyEmailTokenRequest", _m_ModifyEmailTokenRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnEmailValidRequest", _m_OnEmailValidRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnEmailCodeRequest", _m_OnEmailCodeRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ModifyPhoneTokenRequest", _m_ModifyPhoneTokenRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPhoneValidRequest", _m_OnPhoneValidRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPhoneCodeRequest", _m_OnPhoneCodeRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreatePhoneRequest", _m_CreatePhoneRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReturnRoleListRequest", _m_ReturnRoleListRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RoleListRequest", _m_RoleListRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RandomNameRequest", _m_RandomNameRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CreatRoleRequest", _m_CreatRoleRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReqLoginRoleAgain", _m_ReqLoginRoleAgain);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "EnterGame", _m_EnterGame);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "EnterGameScene", _m_EnterGameScene);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BindFacebookRequest", _m_BindFacebookRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BindingWeChatRequest", _m_BindingWeChatRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BindingPhoneRequest", _m_BindingPhoneRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BindingEmailRequest", _m_BindingEmailRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCurRoleIsFirstLogined", _m_GetCurRoleIsFirstLogined);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCodeRequest_LogOff", _m_GetCodeRequest_LogOff);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DeleteAccountRequest", _m_DeleteAccountRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "TakeBackAccountRequest", _m_TakeBackAccountRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "NotifyRechargeUrl", _m_NotifyRechargeUrl);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginRole", _m_LoginRole);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CleanLocalAccount", _m_CleanLocalAccount);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReconnectNetwork", _m_ReconnectNetwork);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReloginApp", _m_ReloginApp);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginWXCode", _m_LoginWXCode);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCodeRequest", _m_GetCodeRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "PhoneBindRequest", _m_PhoneBindRequest);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OfflineTryLogin", _m_OfflineTryLogin);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginWithVisitor_Local", _m_LoginWithVisitor_Local);
            
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "LoginCode", _g_get_LoginCode);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "LoginAcc", _g_get_LoginAcc);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurLoginRoleType", _g_get_CurLoginRoleType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ChangeRoleID", _g_get_ChangeRoleID);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurLoginSucState", _g_get_CurLoginSucState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurHttpServerState", _g_get_CurHttpServerState);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurAccountType", _g_get_CurAccountType);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurEmailCode", _g_get_CurEmailCode);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "rechargeCheckUrl", _g_get_rechargeCheckUrl);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "needLoginAccount", _g_get_needLoginAccount);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurLoginRoleType", _s_set_CurLoginRoleType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ChangeRoleID", _s_set_ChangeRoleID);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurLoginSucState", _s_set_CurLoginSucState);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "CurAccountType", _s_set_CurAccountType);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "rechargeCheckUrl", _s_set_rechargeCheckUrl);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "needLoginAccount", _s_set_needLoginAccount);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 2, 3, 3);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "GetMacAddress", _m_GetMacAddress_xlua_st_);
            
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "WSStartTime", _g_get_WSStartTime);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "IsServerDown", _g_get_IsServerDown);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "NoticeContent", _g_get_NoticeContent);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "WSStartTime", _s_set_WSStartTime);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "IsServerDown", _s_set_IsServerDown);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "NoticeContent", _s_set_NoticeContent);
            
			
			Utils.EndClassRegister(type, L, translator);
        }

        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    proxy.LoginProxy gen_ret = new proxy.LoginProxy();
					translator.Push(L, gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.LoginProxy constructor!");
            
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsGuest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                bool _value = LuaAPI.lua_toboolean(L, 2);
                
                gen_to_be_invoked.IsGuest( _value );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Init(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Init(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Destory(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.Destory(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnUpdate(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                float _deltaTime = (float)LuaAPI.lua_tonumber(L, 2);
                
                gen_to_be_invoked.OnUpdate( _deltaTime );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_AddNotify(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.AddNotify(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RemoveNotify(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RemoveNotify(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsLoginedServer(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                    
                    bool gen_ret = gen_to_be_invoked.IsLoginedServer(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ResetLoginedServer(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ResetLoginedServer(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_IsChannelAccountType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                Account.ACCOUNT_TYPE _type;translator.Get(L, 2, out _type);
                    
                    bool gen_ret = gen_to_be_invoked.IsChannelAccountType( _type );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetChannelAccountType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                    
                    Account.ACCOUNT_TYPE gen_ret = gen_to_be_invoked.GetChannelAccountType(  );
                    translator.Push(L, gen_ret);
                        
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SetPwdInBindingPhone(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.SetPwdInBindingPhone(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 2&& translator.Assignable<Account.ACCOUNT_TYPE>(L, 2)) 
                {
                    Account.ACCOUNT_TYPE _type;translator.Get(L, 2, out _type);
                    
                    gen_to_be_invoked.LoginRequest( _type );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 4&& translator.Assignable<Account.ACCOUNT_TYPE>(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING)) 
                {
                    Account.ACCOUNT_TYPE _type;translator.Get(L, 2, out _type);
                    string _phoneOrEmail = LuaAPI.lua_tostring(L, 3);
                    string _password = LuaAPI.lua_tostring(L, 4);
                    
                    gen_to_be_invoked.LoginRequest( _type, _phoneOrEmail, _password );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 5&& translator.Assignable<Account.ACCOUNT_TYPE>(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)&& (LuaAPI.lua_isnil(L, 4) || LuaAPI.lua_type(L, 4) == LuaTypes.LUA_TSTRING)&& (LuaAPI.lua_isnil(L, 5) || LuaAPI.lua_type(L, 5) == LuaTypes.LUA_TSTRING)) 
                {
                    Account.ACCOUNT_TYPE _type;translator.Get(L, 2, out _type);
                    bool _isSaveLoginAccount = LuaAPI.lua_toboolean(L, 3);
                    string _inputUser = LuaAPI.lua_tostring(L, 4);
                    string _inputPassword = LuaAPI.lua_tostring(L, 5);
                    
                    gen_to_be_invoked.LoginRequest( _type, _isSaveLoginAccount, _inputUser, _inputPassword );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.LoginProxy.LoginRequest!");
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginWXRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _code = LuaAPI.lua_tostring(L, 2);
                string _state = LuaAPI.lua_tostring(L, 3);
                string _lang = LuaAPI.lua_tostring(L, 4);
                
                gen_to_be_invoked.LoginWXRequest( _code, _state, _lang );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_SendLoginRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.SendLoginRequest(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CheckAccType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                Account.ACCOUNT_TYPE _type;translator.Get(L, 2, out _type);
                    
                    bool gen_ret = gen_to_be_invoked.CheckAccType( _type );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CreateEmailRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _Email = LuaAPI.lua_tostring(L, 2);
                string _Pwd = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.CreateEmailRequest( _Email, _Pwd );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ModifyEmailTokenRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _email = LuaAPI.lua_tostring(L, 2);
                string _openid = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.ModifyEmailTokenRequest( _email, _openid );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnEmailValidRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string Email = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.OnEmailValidRequest( Email );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnEmailCodeRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _Email = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.OnEmailCodeRequest( _Email );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ModifyPhoneTokenRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _phone = LuaAPI.lua_tostring(L, 2);
                string _openid = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.ModifyPhoneTokenRequest( _phone, _openid );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnPhoneValidRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string Phone = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.OnPhoneValidRequest( Phone );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnPhoneCodeRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _Phone = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.OnPhoneCodeRequest( _Phone );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CreatePhoneRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _Phone = LuaAPI.lua_tostring(L, 2);
                string _Pwd = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.CreatePhoneRequest( _Phone, _Pwd );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReturnRoleListRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ReturnRoleListRequest(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RoleListRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.RoleListRequest(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RandomNameRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                int _isMale = LuaAPI.xlua_tointeger(L, 2);
                int _isUseFaceTracking = LuaAPI.xlua_tointeger(L, 3);
                
                gen_to_be_invoked.RandomNameRequest( _isMale, _isUseFaceTracking );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CreatRoleRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                var gen_param_data = (RoleData)translator.GetObject(L, 2, typeof(RoleData));
                
                gen_to_be_invoked.CreatRoleRequest( gen_param_data );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReqLoginRoleAgain(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ReqLoginRoleAgain(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_EnterGame(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EnterGame(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_EnterGameScene(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.EnterGameScene(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BindFacebookRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _accessToken = LuaAPI.lua_tostring(L, 2);
                string _lang = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.BindFacebookRequest( _accessToken, _lang );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BindingWeChatRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _code = LuaAPI.lua_tostring(L, 2);
                string _state = LuaAPI.lua_tostring(L, 3);
                string _lang = LuaAPI.lua_tostring(L, 4);
                
                gen_to_be_invoked.BindingWeChatRequest( _code, _state, _lang );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BindingPhoneRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _phone = LuaAPI.lua_tostring(L, 2);
                string _pwd = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.BindingPhoneRequest( _phone, _pwd );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BindingEmailRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _email = LuaAPI.lua_tostring(L, 2);
                string _pwd = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.BindingEmailRequest( _email, _pwd );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetCurRoleIsFirstLogined(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                    
                    bool gen_ret = gen_to_be_invoked.GetCurRoleIsFirstLogined(  );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                
                
                return 1;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetCodeRequest_LogOff(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _account = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.GetCodeRequest_LogOff( _account );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DeleteAccountRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _account = LuaAPI.lua_tostring(L, 2);
                string _checkcode = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.DeleteAccountRequest( _account, _checkcode );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_TakeBackAccountRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _account = LuaAPI.lua_tostring(L, 2);
                string _checkcode = LuaAPI.lua_tostring(L, 3);
                
                gen_to_be_invoked.TakeBackAccountRequest( _account, _checkcode );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_NotifyRechargeUrl(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                var gen_param_msgPack = (Core.Network.MessagePackage)translator.GetObject(L, 2, typeof(Core.Network.MessagePackage));
                
                gen_to_be_invoked.NotifyRechargeUrl( gen_param_msgPack );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginRole(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.LoginRole(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_CleanLocalAccount(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.CleanLocalAccount(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReconnectNetwork(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ReconnectNetwork(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ReloginApp(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ReloginApp(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginWXCode(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string _code = LuaAPI.lua_tostring(L, 2);
                string _state = LuaAPI.lua_tostring(L, 3);
                bool _isSave = LuaAPI.lua_toboolean(L, 4);
                
                gen_to_be_invoked.LoginWXCode( _code, _state, _isSave );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetCodeRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                string useName = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.GetCodeRequest( useName );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PhoneBindRequest(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)&& (LuaAPI.lua_isnil(L, 3) || LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TSTRING)) 
                {
                    int _bindType = LuaAPI.xlua_tointeger(L, 2);
                    string _code = LuaAPI.lua_tostring(L, 3);
                    
                    gen_to_be_invoked.PhoneBindRequest( _bindType, _code );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    int _bindType = LuaAPI.xlua_tointeger(L, 2);
                    
                    gen_to_be_invoked.PhoneBindRequest( _bindType );
                    
                    
                    
                    return 0;
                }
                if(gen_param_count == 1) 
                {
                    
                    gen_to_be_invoked.PhoneBindRequest(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to proxy.LoginProxy.PhoneBindRequest!");
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OfflineTryLogin(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.OfflineTryLogin(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginWithVisitor_Local(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
            
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.LoginWithVisitor_Local(  );
                
                
                
                return 0;
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetMacAddress_xlua_st_(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
                {
                    
                        string gen_ret = proxy.LoginProxy.GetMacAddress(  );
                        LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                }
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_LoginCode(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.LoginCode);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_LoginAcc(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.LoginAcc);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_CurLoginRoleType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.CurLoginRoleType);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_ChangeRoleID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushuint64(L, gen_to_be_invoked.ChangeRoleID);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_CurLoginSucState(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.CurLoginSucState);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_CurHttpServerState(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.CurHttpServerState);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_CurAccountType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.CurAccountType);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_CurEmailCode(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.CurEmailCode);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_rechargeCheckUrl(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.rechargeCheckUrl);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_needLoginAccount(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.needLoginAccount);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_WSStartTime(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushnumber(L, proxy.LoginProxy.WSStartTime);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_IsServerDown(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushboolean(L, proxy.LoginProxy.IsServerDown);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_NoticeContent(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                LuaAPI.lua_pushstring(L, proxy.LoginProxy.NoticeContent);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_CurLoginRoleType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                proxy.LoginProxy.LoginRoleType gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.CurLoginRoleType = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_ChangeRoleID(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.ChangeRoleID = LuaAPI.lua_touint64(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_CurLoginSucState(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                proxy.LoginProxy.LoginSucState gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.CurLoginSucState = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_CurAccountType(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                Account.ACCOUNT_TYPE gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.CurAccountType = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_rechargeCheckUrl(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.rechargeCheckUrl = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_needLoginAccount(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy gen_to_be_invoked = (proxy.LoginProxy)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.needLoginAccount = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_WSStartTime(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy.WSStartTime = (float)LuaAPI.lua_tonumber(L, 1);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_IsServerDown(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy.IsServerDown = LuaAPI.lua_toboolean(L, 1);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_NoticeContent(RealStatePtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                proxy.LoginProxy.NoticeContent = LuaAPI.lua_tostring(L, 1);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
