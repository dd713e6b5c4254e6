/*
 * Exposes RoleData to Lua through xLua. __Register fills the instance method, getter and setter
 * tables for the type, plus a class table whose only registered entry is the static New; calling
 * the class table itself raises an error. Every instance callback follows one path: find the
 * ObjectTranslator bound to the Lua state, take the RoleData from stack slot 1 through Self, read
 * any argument from slot 2 onward, call or assign the C# member, and push any result back. The int
 * a callback returns is the number of values it left on the Lua stack, and any C# exception is
 * caught and turned into a Lua error by Fail.
 */
using System;
using System.Collections.Generic;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Static holder of the Lua-callable entry points. It keeps no state of its own: each call
    /// looks the translator up again from the Lua state pointer it is given, so the same callbacks
    /// serve any Lua state that has run __Register.
    /// </summary>
    public class RoleDataWrap
    {
        /// <summary>
        /// Installs RoleData's bindings into the given Lua state. The Begin and End calls must
        /// bracket the RegisterFunc calls, because the Begin calls leave on the stack the tables
        /// that the negative indexes below address.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(RoleData);
            // The counts 9, 49 and 49 equal the number of methods, getters and setters registered
            // below. Keep them in step with those blocks when a member is added or removed; -1 is
            // passed as the type id.
            Utils.BeginObjectRegister(type, L, translator, 0, 9, 49, 49, -1);

            // While the object tables are open, the setter table is on top of the stack, the
            // getter table below it and the method table below that. That is why methods go to -3,
            // getters to -2 and setters to -1.
            Utils.RegisterFunc(L, -3, "Init", _m_Init);
            Utils.RegisterFunc(L, -3, "UpdateWithRoleBaseInfo", _m_UpdateWithRoleBaseInfo);
            Utils.RegisterFunc(L, -3, "UpdateWithSurface", _m_UpdateWithSurface);
            Utils.RegisterFunc(L, -3, "UpdateWithExtendInfo", _m_UpdateWithExtendInfo);
            Utils.RegisterFunc(L, -3, "UpdateWithRaceInfo", _m_UpdateWithRaceInfo);
            Utils.RegisterFunc(L, -3, "UpdateWithStudyReport", _m_UpdateWithStudyReport);
            Utils.RegisterFunc(L, -3, "ClearConsoleGameModeList", _m_ClearConsoleGameModeList);
            Utils.RegisterFunc(L, -3, "IsBoy", _m_IsBoy);
            Utils.RegisterFunc(L, -3, "GetRoleId", _m_GetRoleId);

            // Getters are keyed by the field names Lua reads, so role.level in Lua runs
            // _g_get_level. Each of these 49 names also appears in the setter block below, so
            // every field listed is both readable and writable from Lua.
            Utils.RegisterFunc(L, -2, "roleId", _g_get_roleId);
            Utils.RegisterFunc(L, -2, "name", _g_get_name);
            Utils.RegisterFunc(L, -2, "sex", _g_get_sex);
            Utils.RegisterFunc(L, -2, "job", _g_get_job);
            Utils.RegisterFunc(L, -2, "age", _g_get_age);
            Utils.RegisterFunc(L, -2, "prefabRootStr", _g_get_prefabRootStr);
            Utils.RegisterFunc(L, -2, "abName", _g_get_abName);
            Utils.RegisterFunc(L, -2, "surface", _g_get_surface);
            Utils.RegisterFunc(L, -2, "createType", _g_get_createType);
            Utils.RegisterFunc(L, -2, "equipDic", _g_get_equipDic);
            Utils.RegisterFunc(L, -2, "learnHandbookList", _g_get_learnHandbookList);
            Utils.RegisterFunc(L, -2, "bookList", _g_get_bookList);
            Utils.RegisterFunc(L, -2, "bookUnixList", _g_get_bookUnixList);
            Utils.RegisterFunc(L, -2, "practiceDataDic", _g_get_practiceDataDic);
            Utils.RegisterFunc(L, -2, "topicList", _g_get_topicList);
            Utils.RegisterFunc(L, -2, "knowledgeList", _g_get_knowledgeList);
            Utils.RegisterFunc(L, -2, "firstTopicID", _g_get_firstTopicID);
            Utils.RegisterFunc(L, -2, "bWelcomeVoiceOver", _g_get_bWelcomeVoiceOver);
            Utils.RegisterFunc(L, -2, "needResetGuide", _g_get_needResetGuide);
            Utils.RegisterFunc(L, -2, "bFinishGuide", _g_get_bFinishGuide);
            Utils.RegisterFunc(L, -2, "guideEventDic", _g_get_guideEventDic);
            Utils.RegisterFunc(L, -2, "guideStepList", _g_get_guideStepList);
            Utils.RegisterFunc(L, -2, "level", _g_get_level);
            Utils.RegisterFunc(L, -2, "coin", _g_get_coin);
            Utils.RegisterFunc(L, -2, "gold", _g_get_gold);
            Utils.RegisterFunc(L, -2, "shell", _g_get_shell);
            Utils.RegisterFunc(L, -2, "star", _g_get_star);
            Utils.RegisterFunc(L, -2, "exp", _g_get_exp);
            Utils.RegisterFunc(L, -2, "questionAll", _g_get_questionAll);
            Utils.RegisterFunc(L, -2, "questionRight", _g_get_questionRight);
            Utils.RegisterFunc(L, -2, "raceNum", _g_get_raceNum);
            Utils.RegisterFunc(L, -2, "raceNumAll", _g_get_raceNumAll);
            Utils.RegisterFunc(L, -2, "today_learn_time", _g_get_today_learn_time);
            Utils.RegisterFunc(L, -2, "today_learn_creature", _g_get_today_learn_creature);
            Utils.RegisterFunc(L, -2, "today_encyclopedia", _g_get_today_encyclopedia);
            Utils.RegisterFunc(L, -2, "today_star", _g_get_today_star);
            Utils.RegisterFunc(L, -2, "today_topic_practice", _g_get_today_topic_practice);
            Utils.RegisterFunc(L, -2, "today_race_num", _g_get_today_race_num);
            Utils.RegisterFunc(L, -2, "today_words", _g_get_today_words);
            Utils.RegisterFunc(L, -2, "today_english", _g_get_today_english);
            Utils.RegisterFunc(L, -2, "topic_practice", _g_get_topic_practice);
            Utils.RegisterFunc(L, -2, "race_num", _g_get_race_num);
            Utils.RegisterFunc(L, -2, "encyclopedia", _g_get_encyclopedia);
            Utils.RegisterFunc(L, -2, "english", _g_get_english);
            Utils.RegisterFunc(L, -2, "words", _g_get_words);
            Utils.RegisterFunc(L, -2, "learn_creature", _g_get_learn_creature);
            Utils.RegisterFunc(L, -2, "learn_day", _g_get_learn_day);
            Utils.RegisterFunc(L, -2, "practiceCorrectCount", _g_get_practiceCorrectCount);
            Utils.RegisterFunc(L, -2, "practiceAllCount", _g_get_practiceAllCount);

            // Setter keys match the getter keys one for one. An assignment such as role.coin = 5
            // in Lua is routed to _s_set_coin, which finds the object in slot 1 and the new value
            // in slot 2.
            Utils.RegisterFunc(L, -1, "roleId", _s_set_roleId);
            Utils.RegisterFunc(L, -1, "name", _s_set_name);
            Utils.RegisterFunc(L, -1, "sex", _s_set_sex);
            Utils.RegisterFunc(L, -1, "job", _s_set_job);
            Utils.RegisterFunc(L, -1, "age", _s_set_age);
            Utils.RegisterFunc(L, -1, "prefabRootStr", _s_set_prefabRootStr);
            Utils.RegisterFunc(L, -1, "abName", _s_set_abName);
            Utils.RegisterFunc(L, -1, "surface", _s_set_surface);
            Utils.RegisterFunc(L, -1, "createType", _s_set_createType);
            Utils.RegisterFunc(L, -1, "equipDic", _s_set_equipDic);
            Utils.RegisterFunc(L, -1, "learnHandbookList", _s_set_learnHandbookList);
            Utils.RegisterFunc(L, -1, "bookList", _s_set_bookList);
            Utils.RegisterFunc(L, -1, "bookUnixList", _s_set_bookUnixList);
            Utils.RegisterFunc(L, -1, "practiceDataDic", _s_set_practiceDataDic);
            Utils.RegisterFunc(L, -1, "topicList", _s_set_topicList);
            Utils.RegisterFunc(L, -1, "knowledgeList", _s_set_knowledgeList);
            Utils.RegisterFunc(L, -1, "firstTopicID", _s_set_firstTopicID);
            Utils.RegisterFunc(L, -1, "bWelcomeVoiceOver", _s_set_bWelcomeVoiceOver);
            Utils.RegisterFunc(L, -1, "needResetGuide", _s_set_needResetGuide);
            Utils.RegisterFunc(L, -1, "bFinishGuide", _s_set_bFinishGuide);
            Utils.RegisterFunc(L, -1, "guideEventDic", _s_set_guideEventDic);
            Utils.RegisterFunc(L, -1, "guideStepList", _s_set_guideStepList);
            Utils.RegisterFunc(L, -1, "level", _s_set_level);
            Utils.RegisterFunc(L, -1, "coin", _s_set_coin);
            Utils.RegisterFunc(L, -1, "gold", _s_set_gold);
            Utils.RegisterFunc(L, -1, "shell", _s_set_shell);
            Utils.RegisterFunc(L, -1, "star", _s_set_star);
            Utils.RegisterFunc(L, -1, "exp", _s_set_exp);
            Utils.RegisterFunc(L, -1, "questionAll", _s_set_questionAll);
            Utils.RegisterFunc(L, -1, "questionRight", _s_set_questionRight);
            Utils.RegisterFunc(L, -1, "raceNum", _s_set_raceNum);
            Utils.RegisterFunc(L, -1, "raceNumAll", _s_set_raceNumAll);
            Utils.RegisterFunc(L, -1, "today_learn_time", _s_set_today_learn_time);
            Utils.RegisterFunc(L, -1, "today_learn_creature", _s_set_today_learn_creature);
            Utils.RegisterFunc(L, -1, "today_encyclopedia", _s_set_today_encyclopedia);
            Utils.RegisterFunc(L, -1, "today_star", _s_set_today_star);
            Utils.RegisterFunc(L, -1, "today_topic_practice", _s_set_today_topic_practice);
            Utils.RegisterFunc(L, -1, "today_race_num", _s_set_today_race_num);
            Utils.RegisterFunc(L, -1, "today_words", _s_set_today_words);
            Utils.RegisterFunc(L, -1, "today_english", _s_set_today_english);
            Utils.RegisterFunc(L, -1, "topic_practice", _s_set_topic_practice);
            Utils.RegisterFunc(L, -1, "race_num", _s_set_race_num);
            Utils.RegisterFunc(L, -1, "encyclopedia", _s_set_encyclopedia);
            Utils.RegisterFunc(L, -1, "english", _s_set_english);
            Utils.RegisterFunc(L, -1, "words", _s_set_words);
            Utils.RegisterFunc(L, -1, "learn_creature", _s_set_learn_creature);
            Utils.RegisterFunc(L, -1, "learn_day", _s_set_learn_day);
            Utils.RegisterFunc(L, -1, "practiceCorrectCount", _s_set_practiceCorrectCount);
            Utils.RegisterFunc(L, -1, "practiceAllCount", _s_set_practiceAllCount);

            // The five optional arguments are all null, so instance access for RoleData is defined
            // only by the three tables filled above.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // __CreateInstance becomes the handler for calling the class table, so RoleData(...)
            // from Lua raises an error. The class table, addressed at -4 while it is open, gets
            // New as its only registered entry, and that is the way Lua obtains an instance.
            Utils.BeginClassRegister(type, L, __CreateInstance, 2, 0, 0);
            Utils.RegisterFunc(L, -4, "New", _m_New_xlua_st_);
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Shared by every instance callback. It fetches the translator for this Lua state and
        /// hands it back through the out parameter for later argument conversions. It then casts
        /// the object in slot 1, where xLua places the receiver for both colon calls and field
        /// access, to RoleData.
        /// </summary>
        private static RoleData Self(IntPtr L, out ObjectTranslator translator)
        {
            translator = ObjectTranslatorPool.Instance.Find(L);
            // An object of another C# type in slot 1 makes this cast throw. The calling callback
            // catches that exception and reports it as a Lua error.
            return (RoleData)translator.FastGetCSObj(L, 1);
        }

        /// <summary>
        /// Turns a caught exception into a Lua error. The message is the "c# exception:" prefix
        /// followed by the exception's ToString text, which carries its type, message and stack
        /// trace.
        /// </summary>
        private static int Fail(IntPtr L, Exception e)
        {
            // Every catch block in this class returns this value directly, in place of its normal
            // result count.
            return LuaAPI.luaL_error(L, "c# exception:" + e);
        }

        /// <summary>
        /// Raises a Lua error instead of building an object, so Lua code must use New to get a
        /// RoleData.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            return LuaAPI.luaL_error(L, "RoleData does not have a constructor!");
        }

        #region methods

        /// <summary>
        /// Static entry reached as RoleData.New() from Lua. It reads no Lua arguments and does not
        /// use Self, because there is no receiver in slot 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_New_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The object comes from RoleData's own New factory, so any setup that factory does
                // applies to instances made from Lua.
                RoleData created = RoleData.New();
                // Push wraps the C# object for Lua. Later field reads and writes on it go through
                // the getter and setter tables registered above.
                translator.Push(L, created);
                return 1;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// Called with colon syntax, role:Init(baseInfo, knowledgeInfo, raceInfo), so the three
        /// arguments sit in slots 2 to 4 behind the receiver in slot 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_Init(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                RoleData role = Self(L, out translator);
                // All three arguments are converted before Init runs. If any conversion throws,
                // Init is never called, and the error reaches Lua through Fail.
                ROLE.RoleBaseInfo baseInfo = (ROLE.RoleBaseInfo)translator.GetObject(L, 2, typeof(ROLE.RoleBaseInfo));
                ROLE.RoleKnowledgeInfo knowledgeInfo = (ROLE.RoleKnowledgeInfo)translator.GetObject(L, 3, typeof(ROLE.RoleKnowledgeInfo));
                ROLE.RaceInfo raceInfo = (ROLE.RaceInfo)translator.GetObject(L, 4, typeof(ROLE.RaceInfo));
                // Returns 0 because Init gives Lua no value back.
                role.Init(baseInfo, knowledgeInfo, raceInfo);
                return 0;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// Each UpdateWith callback reads exactly one argument, from slot 2, converted to the
        /// parameter type of the matching RoleData method. Extra Lua arguments are never read, and
        /// nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_UpdateWithRoleBaseInfo(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                RoleData role = Self(L, out translator);
                role.UpdateWithRoleBaseInfo((ROLE.RoleBaseInfo)translator.GetObject(L, 2, typeof(ROLE.RoleBaseInfo)));
                return 0;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// The slot-2 value is converted to COMMON.Surface, the same type the surface setter
        /// accepts. role:UpdateWithSurface(s) passes it to the RoleData method, while role.surface
        /// = s only replaces the field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_UpdateWithSurface(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                RoleData role = Self(L, out translator);
                role.UpdateWithSurface((COMMON.Surface)translator.GetObject(L, 2, typeof(COMMON.Surface)));
                return 0;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// The argument is converted to ROLE.RoleKnowledgeInfo, the type Init takes in slot 3, so
        /// Lua can pass the same kind of object it gave Init.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_UpdateWithExtendInfo(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                RoleData role = Self(L, out translator);
                role.UpdateWithExtendInfo((ROLE.RoleKnowledgeInfo)translator.GetObject(L, 2, typeof(ROLE.RoleKnowledgeInfo)));
                return 0;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// Takes a ROLE.RaceInfo from slot 2, the type Init takes in slot 4.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_UpdateWithRaceInfo(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                RoleData role = Self(L, out translator);
                role.UpdateWithRaceInfo((ROLE.RaceInfo)translator.GetObject(L, 2, typeof(ROLE.RaceInfo)));
                return 0;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// Only slot 2 is read, converted to ROLE.StudyReportV2 before the method runs. The
        /// callback pushes nothing back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_UpdateWithStudyReport(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                RoleData role = Self(L, out translator);
                role.UpdateWithStudyReport((ROLE.StudyReportV2)translator.GetObject(L, 2, typeof(ROLE.StudyReportV2)));
                return 0;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// Takes nothing beyond the receiver and returns no values. The translator from Self goes
        /// unused here, but the out parameter still has to be supplied.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_ClearConsoleGameModeList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                Self(L, out translator).ClearConsoleGameModeList();
                return 0;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// Pushes the method's bool as a Lua boolean and returns 1 for that single value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_IsBoy(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                LuaAPI.lua_pushboolean(L, Self(L, out translator).IsBoy());
                return 1;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        /// <summary>
        /// GetRoleId's result goes through lua_pushuint64, the same push the roleId getter uses, so
        /// Lua gets the same kind of value from either route.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_GetRoleId(IntPtr L)
        {
            try
            {
                ObjectTranslator translator;
                LuaAPI.lua_pushuint64(L, Self(L, out translator).GetRoleId());
                return 1;
            }
            catch (Exception e) { return Fail(L, e); }
        }

        #endregion

        #region getters

        /// <summary>
        /// Every getter reads a field from the slot-1 object and pushes exactly one value. roleId
        /// is pushed as a 64-bit unsigned value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_roleId(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushuint64(L, Self(L, out t).roleId); }
            catch (Exception e) { return Fail(L, e); }
            // This return sits after the try, so it is reached only when no exception occurred. On
            // failure the catch has already returned Fail's result instead.
            return 1;
        }

        /// <summary>
        /// Strings are pushed with lua_pushstring, and the name setter reads them back with
        /// lua_tostring.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_name(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushstring(L, Self(L, out t).name); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Enum fields such as sex go through the translator's Push rather than a raw number push,
        /// so the translator decides the enum's Lua form. The setter reads it back with the
        /// matching Get&lt;SexEnum&gt;.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_sex(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.sex); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// job uses xlua_pushinteger, the signed path shared with firstTopicID, shell, star and the
        /// two practice counts. The unsigned counters use xlua_pushuint instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_job(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushinteger(L, Self(L, out t).job); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// age is pushed with xlua_pushuint, matching the xlua_touint its setter uses.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_age(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).age); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// A string field handled with the same lua_pushstring and lua_tostring pair as name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_prefabRootStr(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushstring(L, Self(L, out t).prefabRootStr); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// abName is also a string field, read and written the same way as prefabRootStr.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_abName(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushstring(L, Self(L, out t).abName); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// surface is an object value pushed through the translator, the same route the collection
        /// getters below take.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_surface(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.surface); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// createType is a proxy.CreateType enum. It is pushed via Push and set via
        /// Get&lt;proxy.CreateType&gt;, the same pairing as sex.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_createType(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.createType); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Collection getters push the field's current value through the translator. Here the
        /// setter expects a Dictionary keyed by EquipType with ClothesBean values.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_equipDic(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.equipDic); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// learnHandbookList is a List&lt;int&gt; on the setter side, the same list type as
        /// knowledgeList and guideStepList.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_learnHandbookList(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.learnHandbookList); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// bookList is set as a List&lt;uint&gt;, while bookUnixList below is a List&lt;ulong&gt;;
        /// the two are separate fields with different element types.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_bookList(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.bookList); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Pushes the List&lt;ulong&gt; held in bookUnixList.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_bookUnixList(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.bookUnixList); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// practiceDataDic maps int keys to PracticeData values in its setter's declared type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_practiceDataDic(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.practiceDataDic); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// topicList holds ROLE.Topic elements, the only list here whose elements are objects
        /// rather than numbers.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_topicList(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.topicList); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// knowledgeList is a List&lt;int&gt;, like learnHandbookList and guideStepList.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_knowledgeList(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.knowledgeList); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// firstTopicID is a signed int pushed with xlua_pushinteger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_firstTopicID(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushinteger(L, Self(L, out t).firstTopicID); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// The three flag getters push Lua booleans. The value seen here after a Lua assignment
        /// reflects how lua_toboolean in the setter mapped that input.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_bWelcomeVoiceOver(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushboolean(L, Self(L, out t).bWelcomeVoiceOver); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Same boolean push as bWelcomeVoiceOver.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_needResetGuide(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushboolean(L, Self(L, out t).needResetGuide); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Same boolean push as the other two flags.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_bFinishGuide(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushboolean(L, Self(L, out t).bFinishGuide); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// guideEventDic's setter declares proxy.GuideEventType keys with proxy.GuideEventState
        /// values.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_guideEventDic(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.guideEventDic); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// guideStepList is a List&lt;int&gt;, the same type as knowledgeList.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_guideStepList(IntPtr L)
        {
            try { ObjectTranslator t; RoleData role = Self(L, out t); t.Push(L, role.guideStepList); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// level is unsigned and pushed with xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_level(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).level); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// roleId, coin, gold and exp are the four fields pushed with lua_pushuint64; their setters
        /// all read back with lua_touint64.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_coin(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushuint64(L, Self(L, out t).coin); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Same 64-bit unsigned push as coin.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_gold(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushuint64(L, Self(L, out t).gold); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// shell is signed and uses xlua_pushinteger, unlike the unsigned level just above.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_shell(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushinteger(L, Self(L, out t).shell); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// star is a signed field pushed with xlua_pushinteger, whereas today_star below is
        /// unsigned and uses xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_star(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushinteger(L, Self(L, out t).star); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Another 64-bit unsigned field, paired with lua_touint64 in its setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_exp(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.lua_pushuint64(L, Self(L, out t).exp); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// questionAll and questionRight are both unsigned and pushed with xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_questionAll(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).questionAll); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_questionRight(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).questionRight); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// raceNum and raceNumAll are unsigned. raceNum is a different field from race_num further
        /// on, with its own getter and setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_raceNum(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).raceNum); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_raceNumAll(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).raceNumAll); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Every today_ counter, from today_learn_time to today_english, is unsigned and pushed
        /// with xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_learn_time(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_learn_time); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// today_learn_creature and learn_creature are separate fields; reading one tells nothing
        /// about the other.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_learn_creature(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_learn_creature); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned daily counter with a separate total field, encyclopedia.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_encyclopedia(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_encyclopedia); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// today_star is unsigned here, while star is signed, so the two use different push calls.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_star(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_star); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned daily counter alongside the separate topic_practice field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_topic_practice(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_topic_practice); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// today_race_num is its own unsigned field, separate from race_num, raceNum and
        /// raceNumAll.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_race_num(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_race_num); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned daily counter alongside the separate words field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_words(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_words); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned daily counter alongside the separate english field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_today_english(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).today_english); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// topic_practice and the counters after it through learn_day are unsigned, pushed with
        /// xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_topic_practice(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).topic_practice); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// race_num is separate from raceNum above. The wrapper keeps the two independent, each
        /// with its own getter and setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_race_num(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).race_num); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned total pushed with xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_encyclopedia(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).encyclopedia); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned total pushed with xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_english(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).english); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned total pushed with xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_words(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).words); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Unsigned total pushed with xlua_pushuint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_learn_creature(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).learn_creature); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// learn_day is unsigned, like the totals before it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_learn_day(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushuint(L, Self(L, out t).learn_day); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// practiceCorrectCount and practiceAllCount are signed ints pushed with xlua_pushinteger,
        /// unlike the unsigned question counters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_practiceCorrectCount(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushinteger(L, Self(L, out t).practiceCorrectCount); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        /// <summary>
        /// Signed counterpart of practiceCorrectCount.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_practiceAllCount(IntPtr L)
        {
            try { ObjectTranslator t; LuaAPI.xlua_pushinteger(L, Self(L, out t).practiceAllCount); }
            catch (Exception e) { return Fail(L, e); }
            return 1;
        }

        #endregion

        #region setters

        /// <summary>
        /// Every setter reads the new value from slot 2, assigns it to the slot-1 object's field
        /// and returns 0, because nothing is pushed back. roleId is read with lua_touint64, the
        /// counterpart of its getter's push.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_roleId(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).roleId = LuaAPI.lua_touint64(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// lua_tostring also accepts a Lua number and yields its text, so role.name = 12 stores
        /// "12".
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_name(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).name = LuaAPI.lua_tostring(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// The Lua value is converted by Get&lt;SexEnum&gt; into a local before the field is
        /// touched. If that conversion throws, sex keeps its old value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_sex(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                SexEnum sex;
                t.Get<SexEnum>(L, 2, out sex);
                role.sex = sex;
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// xlua_tointeger reads a signed integer. The same call serves firstTopicID, shell, star
        /// and both practice counts.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_job(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).job = LuaAPI.xlua_tointeger(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// age is read with xlua_touint, matching the unsigned push in its getter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_age(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).age = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Read through lua_tostring like name, so numbers become their text form.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_prefabRootStr(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).prefabRootStr = LuaAPI.lua_tostring(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// abName is stored from lua_tostring in the same way as prefabRootStr.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_abName(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).abName = LuaAPI.lua_tostring(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Assigns the converted COMMON.Surface straight to the field. This does not call
        /// UpdateWithSurface, so only the field changes.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_surface(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.surface = (COMMON.Surface)t.GetObject(L, 2, typeof(COMMON.Surface));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Follows the same pattern as sex: Get&lt;proxy.CreateType&gt; fills a local, and the
        /// field is assigned only if that call returns.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_createType(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                proxy.CreateType createType;
                t.Get<proxy.CreateType>(L, 2, out createType);
                role.createType = createType;
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// The whole dictionary field is replaced by the converted slot-2 value. Existing entries
        /// are not merged with it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_equipDic(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.equipDic = (Dictionary<EquipType, ClothesBean>)t.GetObject(L, 2, typeof(Dictionary<EquipType, ClothesBean>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Replaces learnHandbookList with the slot-2 value converted to List&lt;int&gt;.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_learnHandbookList(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.learnHandbookList = (List<int>)t.GetObject(L, 2, typeof(List<int>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Converts to List&lt;uint&gt;; bookUnixList below needs List&lt;ulong&gt; instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_bookList(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.bookList = (List<uint>)t.GetObject(L, 2, typeof(List<uint>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Replaces bookUnixList with a List&lt;ulong&gt; built from or taken as the slot-2 value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_bookUnixList(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.bookUnixList = (List<ulong>)t.GetObject(L, 2, typeof(List<ulong>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Replaces the whole int-to-PracticeData map. Individual entries cannot be set through
        /// this call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_practiceDataDic(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.practiceDataDic = (Dictionary<int, PracticeData>)t.GetObject(L, 2, typeof(Dictionary<int, PracticeData>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Replaces topicList with a List&lt;ROLE.Topic&gt; from slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_topicList(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.topicList = (List<ROLE.Topic>)t.GetObject(L, 2, typeof(List<ROLE.Topic>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Uses the same List&lt;int&gt; conversion as learnHandbookList and guideStepList.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_knowledgeList(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.knowledgeList = (List<int>)t.GetObject(L, 2, typeof(List<int>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// firstTopicID is read as a signed integer with xlua_tointeger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_firstTopicID(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).firstTopicID = LuaAPI.xlua_tointeger(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// lua_toboolean follows Lua truth rules, where only nil and false count as false. So
        /// role.bWelcomeVoiceOver = 0 stores true, and assigning nil stores false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_bWelcomeVoiceOver(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).bWelcomeVoiceOver = LuaAPI.lua_toboolean(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Same truth rule as bWelcomeVoiceOver: any value other than nil or false sets the flag.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_needResetGuide(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).needResetGuide = LuaAPI.lua_toboolean(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Same truth rule again, so an empty string or 0 from Lua sets bFinishGuide to true.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_bFinishGuide(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).bFinishGuide = LuaAPI.lua_toboolean(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Replaces the guide event map wholesale with a Dictionary of proxy.GuideEventType to
        /// proxy.GuideEventState.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_guideEventDic(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.guideEventDic = (Dictionary<proxy.GuideEventType, proxy.GuideEventState>)t.GetObject(L, 2, typeof(Dictionary<proxy.GuideEventType, proxy.GuideEventState>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Replaces guideStepList with the slot-2 value converted to List&lt;int&gt;.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_guideStepList(IntPtr L)
        {
            try
            {
                ObjectTranslator t;
                RoleData role = Self(L, out t);
                role.guideStepList = (List<int>)t.GetObject(L, 2, typeof(List<int>));
            }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// level is read with xlua_touint, matching its unsigned getter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_level(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).level = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// coin, gold and exp use lua_touint64, like roleId.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_coin(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).coin = LuaAPI.lua_touint64(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Same 64-bit unsigned read as coin.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_gold(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).gold = LuaAPI.lua_touint64(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// shell is signed and read with xlua_tointeger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_shell(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).shell = LuaAPI.xlua_tointeger(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// star is signed here, while today_star's setter uses xlua_touint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_star(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).star = LuaAPI.xlua_tointeger(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// exp is read as a 64-bit unsigned value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_exp(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).exp = LuaAPI.lua_touint64(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// questionAll and questionRight are set independently. Nothing here keeps questionRight at
        /// or below questionAll.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_questionAll(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).questionAll = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read with xlua_touint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_questionRight(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).questionRight = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// raceNum and raceNumAll are set independently, and neither changes race_num or
        /// today_race_num.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_raceNum(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).raceNum = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read with xlua_touint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_raceNumAll(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).raceNumAll = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// The today_ counters are plain assignments. Nothing in this wrapper resets them or links
        /// them to their totals, so Lua must update both if it wants them in step.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_learn_time(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_learn_time = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read with xlua_touint; learn_creature is not touched.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_learn_creature(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_learn_creature = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read; encyclopedia is set separately.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_encyclopedia(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_encyclopedia = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// today_star is read unsigned with xlua_touint, while star uses xlua_tointeger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_star(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_star = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read; topic_practice is set separately.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_topic_practice(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_topic_practice = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read; race_num and raceNum stay as they were.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_race_num(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_race_num = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read; words is set separately.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_words(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_words = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned read; english is set separately.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_today_english(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).today_english = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// topic_practice and the fields after it through learn_day are all read with xlua_touint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_topic_practice(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).topic_practice = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// race_num is written here only; raceNum has its own setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_race_num(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).race_num = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned total, assigned directly.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_encyclopedia(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).encyclopedia = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned total, assigned directly.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_english(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).english = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned total, assigned directly.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_words(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).words = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Unsigned total, assigned directly.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_learn_creature(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).learn_creature = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// learn_day is unsigned, read with xlua_touint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_learn_day(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).learn_day = LuaAPI.xlua_touint(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// The two practice counts are signed and read with xlua_tointeger. Nothing here keeps
        /// practiceCorrectCount at or below practiceAllCount.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_practiceCorrectCount(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).practiceCorrectCount = LuaAPI.xlua_tointeger(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        /// <summary>
        /// Signed read matching practiceAllCount's xlua_pushinteger getter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_practiceAllCount(IntPtr L)
        {
            try { ObjectTranslator t; Self(L, out t).practiceAllCount = LuaAPI.xlua_tointeger(L, 2); }
            catch (Exception e) { return Fail(L, e); }
            return 0;
        }

        #endregion
    }
}
