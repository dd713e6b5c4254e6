// Stands in for XLua's LuaEnv: one Lua 5.4 state (KeraLua) with the CS table, require loaders and xlua.hotfix.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using KeraLua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        internal const string GetTableKey = "xlua.gettable";
        internal const string SetTableKey = "xlua.settable";

        // Arguments: the error mark, then the C# functions of ObjectTranslator.Init in that order.
        internal const string InitChunk = @"
local mark, import_type, base_meta, reflect_get, reflect_set, set_hotfix, private_accessible, searcher, gc, tostr, eq = ...
local error, rawget, rawset, setmetatable, type, tostring, pairs = error, rawget, rawset, setmetatable, type, tostring, pairs

local function check(a, ...)
    if a == mark then error((...), 0) end
    return a, ...
end
local function wrap(f)
    return function(...) return check(f(...)) end
end
import_type, base_meta, reflect_get, reflect_set = wrap(import_type), wrap(base_meta), wrap(reflect_get), wrap(reflect_set)
set_hotfix, private_accessible, tostr, eq = wrap(set_hotfix), wrap(private_accessible), wrap(tostr), wrap(eq)

local ns_mt = {}
function ns_mt.__index(t, k)
    if type(k) ~= 'string' then return nil end
    local fqn = rawget(t, '.fqn')
    fqn = fqn and fqn .. '.' .. k or k
    local v = import_type(fqn)
    if v == nil then
        v = setmetatable({['.fqn'] = fqn}, ns_mt)
        rawset(t, k, v)
    end
    return v
end
CS = setmetatable({}, ns_mt)

local function set_cs(name, cls)
    local t, fqn = CS, nil
    for part, dot in name:gmatch('([^%.]+)(%.?)') do
        if dot == '' then rawset(t, part, cls) return end
        fqn = fqn and fqn .. '.' .. part or part
        local n = rawget(t, part)
        if n == nil then
            n = setmetatable({['.fqn'] = fqn}, ns_mt)
            rawset(t, part, n)
        end
        t = n
    end
end

local H = {wrap = wrap, set_cs = set_cs, errorfunc = tostring}
function H.new_meta(tid)
    return {__tid = tid, __gc = gc, __tostring = tostr, __eq = eq}
end
function H.obj_index(methods, getters, tid)
    local base
    return function(o, k)
        local v = methods[k]
        if v ~= nil then return v end
        v = getters[k]
        if v ~= nil then return v(o) end
        if base == nil then base = base_meta(tid, '__index') or false end
        if base then return base(o, k) end
        return nil
    end
end
function H.obj_newindex(setters, tid)
    local base
    return function(o, k, v)
        local s = setters[k]
        if s ~= nil then return s(o, v) end
        if base == nil then base = base_meta(tid, '__newindex') or false end
        if base then return base(o, k, v) end
        error('no such field: ' .. tostring(k), 2)
    end
end
function H.cls_index(getters)
    return function(c, k)
        local g = getters[k]
        if g ~= nil then return g() end
        return nil
    end
end
function H.cls_newindex(setters)
    return function(c, k, v)
        local s = setters[k]
        if s ~= nil then return s(v) end
        error('no such static field: ' .. tostring(k), 2)
    end
end
function H.reflect_index(tid, static)
    local cache = {}
    return function(o, k)
        local v = cache[k]
        if v ~= nil then return v end
        local keep
        keep, v = reflect_get(tid, static, o, k)
        if keep then cache[k] = v end
        return v
    end
end
function H.reflect_newindex(tid, static)
    return function(o, k, v) reflect_set(tid, static, o, k, v) end
end

xlua = {import_type = import_type, private_accessible = private_accessible}
function xlua.hotfix(cls, name, fn)
    local t = type(name) == 'table' and name or {[name] = fn or false}
    for k, f in pairs(t) do
        local field = k == '.ctor' and '_c__Hotfix%d_ctor' or '__Hotfix%d_' .. k
        if type(f) ~= 'function' then f = nil end
        local i = 0
        while set_hotfix(cls, field:format(i), f) do i = i + 1 end
        if i == 0 then error('no hotfix field for ' .. tostring(k), 2) end
    end
    private_accessible(cls)
end

table.insert(package.searchers, 2, wrap(searcher))
local reg = debug.getregistry()
reg['" + GetTableKey + @"'] = function(t, k) return t[k] end
reg['" + SetTableKey + @"'] = function(t, k, v) t[k] = v end
return H
";

        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        public IntPtr L;
        public readonly object luaEnvLock = new object();
        public ObjectTranslator translator;
        public int errorFuncRef;

        KeraLua.Lua lua;
        internal readonly List<CustomLoader> loaders = new List<CustomLoader>();

        public LuaEnv()
        {
            Type register = Type.GetType("XLua.CSObjectWrap.XLua_Gen_Initer_Register__, Assembly-CSharp");
            if (register != null)
                RuntimeHelpers.RunClassConstructor(register.TypeHandle);

            lua = new KeraLua.Lua { Encoding = Encoding.UTF8 };
            L = lua.Handle;
            translator = new ObjectTranslator(this, lua);
            ObjectTranslatorPool.Instance.Add(L, translator);
            translator.Init();
            translator.PushHelper(lua, "errorfunc");
            errorFuncRef = lua.Ref(LuaRegistry.Index);

            foreach (var initer in initers)
                initer(this, translator);
        }

        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
            initers.Add(initer);
        }

        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        // The package.searchers entry that asks the custom loaders for a module.
        internal int Search(IntPtr L)
        {
            // XLua's LuaEnv also installs searchers for built-in libraries, Resources and
            // StreamingAssets. Here this is the only searcher added, so besides Lua's standard
            // searchers, require finds modules only through loaders given to AddLoader.
            string name = LuaDLL.Lua.lua_tostring(L, 1);
            foreach (CustomLoader loader in loaders)
            {
                string path = name;
                byte[] bytes = loader(ref path);
                if (bytes == null)
                    continue;
                if (LuaDLL.Lua.State(L).LoadBuffer(bytes, "@" + path) != LuaStatus.OK)
                    return LuaDLL.Lua.luaL_error(L, "error loading module '" + name + "' from CustomLoader:\n\t" + LuaDLL.Lua.lua_tostring(L, -1));
                return 1;
            }
            LuaDLL.Lua.lua_pushstring(L, "\n\tno such file '" + name + "' in CustomLoaders!");
            return 1;
        }

        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            lock (luaEnvLock)
            {
                int oldTop = lua.GetTop();
                int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
                if (lua.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != LuaStatus.OK || lua.PCall(0, -1, errFunc) != LuaStatus.OK)
                    ThrowExceptionFromError(oldTop);
                var results = new object[lua.GetTop() - errFunc];
                for (int i = 0; i < results.Length; i++)
                    results[i] = translator.GetObject(L, errFunc + 1 + i, typeof(object));
                lua.SetTop(oldTop);
                return results;
            }
        }

        public void ThrowExceptionFromError(int oldTop)
        {
            // XLua's version rethrows the error value itself when it is a C# exception, and
            // otherwise uses its ToString. This stub reads only a string or number message, so any
            // other error value becomes "unknown Lua error".
            string err = LuaDLL.Lua.lua_tostring(L, -1) ?? "unknown Lua error";
            lua.SetTop(oldTop);
            throw new LuaException(err);
        }

        public void Dispose()
        {
            lock (luaEnvLock)
            {
                // XLua's Dispose throws InvalidOperationException while C# delegates backed by Lua
                // functions are still alive. This stub closes the state without that check, and a
                // second call returns here.
                if (lua == null)
                    return;
                lua.Close();
                ObjectTranslatorPool.Instance.Remove(L);
                lua = null;
                L = IntPtr.Zero;
            }
        }
    }
}
