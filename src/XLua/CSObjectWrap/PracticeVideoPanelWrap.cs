/*
 * Exposes PracticeVideoPanel to Lua scripts through xLua. __Register fills an object-side set of
 * tables with ten methods, thirteen field getters and thirteen field setters, then opens a
 * class-side table whose constructor is __CreateInstance. Each callback receives the Lua state
 * pointer, looks up the ObjectTranslator for that state, reads the target panel from stack slot 1
 * and any argument from later slots, then calls the method or reads or writes the field. It
 * returns how many results it left on the Lua stack. Any C# exception is caught and raised as a
 * Lua error carrying the exception text. The wrapper keeps no state of its own; Lua code reaches
 * these members only through the tables __Register builds.
 */
using System;
using XLua;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Static bridge between Lua and PracticeVideoPanel; every callback has the lua_CSFunction
    /// shape, taking the state pointer and returning the number of results it pushed.
    /// </summary>
    public class PracticeVideoPanelWrap
    {
        /// <summary>
        /// Holds no state; every binding member below is static and works only on what the Lua
        /// stack passes in.
        /// </summary>
        public PracticeVideoPanelWrap()
        {
        }
        
        /// <summary>
        /// Fills the object-side tables first, then the class-side table. The strings used as keys
        /// here are the names Lua code writes, so renaming a field or method on PracticeVideoPanel
        /// means changing both the key and the callback it maps to.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // Each Lua state has its own translator, found in the pool by the state pointer; it
            // maps Lua values to C# objects for that state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(PracticeVideoPanel);
            // The counts after the translator are 0 metamethods, 10 methods, 13 getters and 13
            // setters, matching the RegisterFunc calls below; keep them in step when entries are
            // added or removed.
            Utils.BeginObjectRegister(type, L, translator, 0, 10, 13, 13, -1);
            // Stack index -3 is the method table opened by BeginObjectRegister, so these ten names
            // become callable with colon syntax, for example panel:Init(go), which puts the panel
            // in slot 1.
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "Destroy", _m_Destroy);
            Utils.RegisterFunc(L, -3, "Show", _m_Show);
            Utils.RegisterFunc(L, -3, "AddNotify", _m_AddNotify);
            Utils.RegisterFunc(L, -3, "RemoveNotify", _m_RemoveNotify);
            Utils.RegisterFunc(L, -3, "OnUpdate", _m_OnUpdate);
            Utils.RegisterFunc(L, -3, "SetVideoProgression", _m_SetVideoProgression);
            Utils.RegisterFunc(L, -3, "OnVideoComplete", _m_OnVideoComplete);
            Utils.RegisterFunc(L, -3, "OnPointerDown", _m_OnPointerDown);
            Utils.RegisterFunc(L, -3, "OnPointerUp", _m_OnPointerUp);
            // Index -2 is the getter table: reading panel.m_titleObj in Lua runs
            // _g_get_m_titleObj, which reads the field at that moment rather than returning a
            // stored copy.
            Utils.RegisterFunc(L, -2, "m_titleObj", _g_get_m_titleObj);
            Utils.RegisterFunc(L, -2, "m_loadingEffect", _g_get_m_loadingEffect);
            Utils.RegisterFunc(L, -2, "m_titleText", _g_get_m_titleText);
            Utils.RegisterFunc(L, -2, "m_toolBar", _g_get_m_toolBar);
            Utils.RegisterFunc(L, -2, "m_screenRect", _g_get_m_screenRect);
            Utils.RegisterFunc(L, -2, "m_playBtn", _g_get_m_playBtn);
            Utils.RegisterFunc(L, -2, "m_videoPlayer", _g_get_m_videoPlayer);
            Utils.RegisterFunc(L, -2, "m_audioSource", _g_get_m_audioSource);
            Utils.RegisterFunc(L, -2, "m_rawImage", _g_get_m_rawImage);
            Utils.RegisterFunc(L, -2, "m_scenePauseBtn", _g_get_m_scenePauseBtn);
            Utils.RegisterFunc(L, -2, "m_closeBtn", _g_get_m_closeBtn);
            Utils.RegisterFunc(L, -2, "m_timeText", _g_get_m_timeText);
            Utils.RegisterFunc(L, -2, "m_progression", _g_get_m_progression);
            // Index -1 is the setter table, keyed by the same thirteen names as the getters, so an
            // assignment such as panel.m_playBtn = obj runs _s_set_m_playBtn.
            Utils.RegisterFunc(L, -1, "m_titleObj", _s_set_m_titleObj);
            Utils.RegisterFunc(L, -1, "m_loadingEffect", _s_set_m_loadingEffect);
            Utils.RegisterFunc(L, -1, "m_titleText", _s_set_m_titleText);
            Utils.RegisterFunc(L, -1, "m_toolBar", _s_set_m_toolBar);
            Utils.RegisterFunc(L, -1, "m_screenRect", _s_set_m_screenRect);
            Utils.RegisterFunc(L, -1, "m_playBtn", _s_set_m_playBtn);
            Utils.RegisterFunc(L, -1, "m_videoPlayer", _s_set_m_videoPlayer);
            Utils.RegisterFunc(L, -1, "m_audioSource", _s_set_m_audioSource);
            Utils.RegisterFunc(L, -1, "m_rawImage", _s_set_m_rawImage);
            Utils.RegisterFunc(L, -1, "m_scenePauseBtn", _s_set_m_scenePauseBtn);
            Utils.RegisterFunc(L, -1, "m_closeBtn", _s_set_m_closeBtn);
            Utils.RegisterFunc(L, -1, "m_timeText", _s_set_m_timeText);
            Utils.RegisterFunc(L, -1, "m_progression", _s_set_m_progression);
            // Closes the object registration with null for every optional handler, so member
            // lookups from Lua resolve through the three tables filled above.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Opens the class-side table with __CreateInstance as the constructor and zero static
            // getters and setters, so no static fields of PracticeVideoPanel are reachable here.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            // Nothing is registered between BeginClassRegister and this call, so the class table
            // gains no extra entries from this wrapper.
            Utils.EndClassRegister(type, L, translator);
        }
        
        /// <summary>
        /// Builds a new PracticeVideoPanel for a Lua constructor call. Only a stack holding exactly
        /// one value is accepted; if an extra argument is passed, lua_gettop returns 2, the if body
        /// is skipped and control reaches the invalid-arguments error at the end.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                // The translator is fetched inside the try, so a failed lookup is reported as a
                // Lua error instead of escaping as a C# exception.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                if (XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    // The instance comes from the parameterless constructor and is pushed so Lua
                    // receives a handle to it; returning 1 tells Lua that one result is on the
                    // stack.
                    PracticeVideoPanel gen_ret = new PracticeVideoPanel();
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch(System.Exception gen_e)
            {
                // An exception thrown while building or pushing becomes a Lua error whose message
                // is c# exception: followed by the exception text, which Lua code can catch with
                // pcall.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument-count check failed, since the catch block returns on
            // its own.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to PracticeVideoPanel constructor!");
            
        }
        
        /// <summary>
        /// Calls Init with a GameObject. Slot 1 is the panel the method is called on and slot 2 the
        /// argument; if slot 1 holds a C# object of another type the cast throws, and the catch
        /// turns that into a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    // GetObject converts slot 2 toward GameObject, and the explicit cast throws
                    // InvalidCastException when the converted value is some other type.
                    UnityEngine.GameObject _gameObject = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                    
                    gen_to_be_invoked.Init( _gameObject );
                    
                    
                    
                    // Init returns nothing, so zero results are reported back to Lua.
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Calls Destroy on the panel in slot 1; any extra Lua arguments are ignored because only
        /// slot 1 is read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Destroy(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.Destroy(  );
                    
                    
                    
                    // No return value from Destroy, so nothing is pushed and the count is 0.
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Calls Show with a UI.UIData from slot 2 and a callback from slot 3.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Show(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    // The explicit cast requires slot 2 to convert to UI.UIData; a mismatched
                    // value throws here, before Show runs.
                    UI.UIData data = (UI.UIData)translator.GetObject(L, 2, typeof(UI.UIData));
                    // GetDelegate turns the Lua function in slot 3 into a System.Action, so
                    // invoking onComplete from C# runs that Lua function.
                    System.Action onComplete = translator.GetDelegate<System.Action>(L, 3);
                    
                    gen_to_be_invoked.Show( data, onComplete );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Calls AddNotify on the panel in slot 1; it takes no arguments and returns none.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddNotify(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.AddNotify(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same stack shape as the AddNotify binding: the panel in slot 1, no arguments, zero
        /// results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveNotify(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.RemoveNotify(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Calls OnUpdate with the number in slot 2 narrowed to float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnUpdate(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    // lua_tonumber yields a double that is narrowed here to float; for example
                    // 0.02 arrives as the float nearest 0.02, and under the standard Lua API a
                    // value that is neither a number nor a numeric string yields 0.
                    float _deltaTime = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.OnUpdate( _deltaTime );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Calls SetVideoProgression with the number in slot 2 as a float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetVideoProgression(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    // The double-to-float narrowing matters for larger values: near 3600 the gap
                    // between adjacent floats is 2^-12, about 0.00024, so the value passed can
                    // differ from the Lua number by up to half that gap.
                    float _time = (float)XLua.LuaDLL.Lua.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.SetVideoProgression( _time );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Calls OnVideoComplete from Lua; the panel in slot 1 is all it reads, and no result is
        /// returned.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnVideoComplete(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    
                    gen_to_be_invoked.OnVideoComplete(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Passes a PointerEventData from slot 2 to OnPointerDown, so Lua can forward pointer input
        /// to the panel.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnPointerDown(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    // The cast requires slot 2 to convert to PointerEventData; any other C# type
                    // throws and becomes a Lua error.
                    UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)translator.GetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
                    
                    gen_to_be_invoked.OnPointerDown( eventData );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as the OnPointerDown binding, forwarding the PointerEventData in slot 2 to
        /// OnPointerUp.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnPointerUp(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    UnityEngine.EventSystems.PointerEventData eventData = (UnityEngine.EventSystems.PointerEventData)translator.GetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
                    
                    gen_to_be_invoked.OnPointerUp( eventData );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Getter shape shared by all thirteen below: read the field from the panel in slot 1, push
        /// it and report one result. The return 1 sits after the try, so it is reached only when
        /// both the lookup and the push succeeded; an exception returns early through luaL_error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_titleObj(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    // Push hands Lua the field's current value; each read goes back to the field,
                    // so Lua sees the latest assignment made from either side.
                    translator.Push(L, gen_to_be_invoked.m_titleObj);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_loadingEffect, the field its setter assigns as a GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_loadingEffect(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_loadingEffect);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_titleText, the field its setter assigns as a LocalizedText.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_titleText(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_titleText);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_toolBar, which the matching setter fills with a GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_toolBar(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_toolBar);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_screenRect, the field its setter assigns as a RectTransform.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_screenRect(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_screenRect);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_playBtn, which the matching setter fills with a GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_playBtn(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_playBtn);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_videoPlayer; Lua receives the VideoPlayer object itself, so calls made on it
        /// from Lua act on the panel's player.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_videoPlayer(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_videoPlayer);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_audioSource, the field its setter assigns as an AudioSource.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_audioSource(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_audioSource);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_rawImage, the field its setter assigns as a RawImage.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_rawImage(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_rawImage);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_scenePauseBtn, which the matching setter fills with a GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_scenePauseBtn(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_scenePauseBtn);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_closeBtn, which the matching setter fills with a GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_closeBtn(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_closeBtn);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_timeText, the field its setter assigns as a UnityEngine.UI.Text.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_timeText(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_timeText);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        /// <summary>
        /// Reads m_progression, the field its setter assigns as a Slider.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_m_progression(System.IntPtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                    PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                    translator.Push(L, gen_to_be_invoked.m_progression);
                } catch(System.Exception gen_e) {
                    return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
                }
                return 1;
        }
        
        
        /// <summary>
        /// Setter shape shared by all thirteen below: slot 1 is the panel and slot 2 the new value,
        /// converted to the field's type and assigned, with zero results returned. A value of the
        /// wrong type makes the cast throw before the assignment, so the field keeps its old value
        /// and Lua gets an error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_titleObj(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_titleObj = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_loadingEffect from slot 2, converted to GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_loadingEffect(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_loadingEffect = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_titleText from slot 2, converted to LocalizedText; the getter hands back
        /// whatever is stored here.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_titleText(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_titleText = (LocalizedText)translator.GetObject(L, 2, typeof(LocalizedText));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_toolBar from slot 2, converted to GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_toolBar(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_toolBar = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_screenRect from slot 2, converted to RectTransform.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_screenRect(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_screenRect = (UnityEngine.RectTransform)translator.GetObject(L, 2, typeof(UnityEngine.RectTransform));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_playBtn from slot 2, converted to GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_playBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_playBtn = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_videoPlayer from slot 2, converted to VideoPlayer; after this, the getter
        /// returns the new player.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_videoPlayer(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_videoPlayer = (UnityEngine.Video.VideoPlayer)translator.GetObject(L, 2, typeof(UnityEngine.Video.VideoPlayer));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_audioSource from slot 2, converted to AudioSource.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_audioSource(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_audioSource = (UnityEngine.AudioSource)translator.GetObject(L, 2, typeof(UnityEngine.AudioSource));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_rawImage from slot 2, converted to RawImage.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_rawImage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_rawImage = (UnityEngine.UI.RawImage)translator.GetObject(L, 2, typeof(UnityEngine.UI.RawImage));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_scenePauseBtn from slot 2, converted to GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_scenePauseBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_scenePauseBtn = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_closeBtn from slot 2, converted to GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_closeBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_closeBtn = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_timeText from slot 2, converted to UnityEngine.UI.Text.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_timeText(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_timeText = (UnityEngine.UI.Text)translator.GetObject(L, 2, typeof(UnityEngine.UI.Text));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns m_progression from slot 2, converted to Slider; like every setter here, it
        /// reports zero results to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_m_progression(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                PracticeVideoPanel gen_to_be_invoked = (PracticeVideoPanel)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.m_progression = (UnityEngine.UI.Slider)translator.GetObject(L, 2, typeof(UnityEngine.UI.Slider));
            } catch(System.Exception gen_e) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
    }
}
