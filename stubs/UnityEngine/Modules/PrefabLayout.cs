// Engine stand-in: prefabs built from plain layouts (Layouts/<asset>.txt beside this assembly) instead of Unity's serialized prefab files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A layout holds what the code needs of a prefab: one object a line, children indented under
    /// their parent, the first line the root. A line is the object's name, then items after "|":
    /// <c>hidden</c>, <c>layer=Name</c>, <c>pos=x,y,z</c>, <c>scale=x,y,z</c>, <c>tag=Name</c>, or a
    /// component: its type's name and its fields, <c>field=value</c>. A value is a path from the
    /// component's object ("." itself, ".." its parent) when the field holds an object or component
    /// of the prefab, the name of a blank asset for other assets, items split by ";" for a list,
    /// "x,y,z" for a vector, else a number, word or enum name ("..." keeps spaces). Every object
    /// stays blank: what the layout lacks is made on look-up.
    /// </summary>
    static class PrefabLayout
    {
        static readonly string s_Folder = Path.Combine(Path.GetDirectoryName(typeof(PrefabLayout).Assembly.Location), "Layouts");
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static GameObject Build(string name)
        {
            string file = Path.Combine(s_Folder, name + ".txt");
            if (!File.Exists(file)) return null;
            var nodes = new List<KeyValuePair<GameObject, string[]>>();
            var open = new List<KeyValuePair<int, Transform>>();
            foreach (var line in File.ReadAllLines(file))
            {
                string text = line.Trim();
                if (text.Length == 0 || text[0] == '#') continue;
                int indent = line.Length - line.TrimStart().Length;
                string[] items = text.Split('|');
                var go = GameObject.Blank(nodes.Count == 0 ? name : items[0].Trim(), true);
                if (nodes.Count == 0) go.MakeAsset();
                else
                {
                    while (open.Count > 1 && open[open.Count - 1].Key >= indent) open.RemoveAt(open.Count - 1);
                    if (open[open.Count - 1].Key >= indent) throw new FormatException(file + ": only the first line may be unindented: " + text);
                    go.transform.AttachTo(open[open.Count - 1].Value);
                }
                open.Add(new KeyValuePair<int, Transform>(indent, go.transform));
                nodes.Add(new KeyValuePair<GameObject, string[]>(go, items));
            }
            var fields = new List<KeyValuePair<Component, List<string>>>();
            foreach (var node in nodes)
                for (int i = 1; i < node.Value.Length; i++)
                {
                    var words = Words(node.Value[i]);
                    if (words.Count > 0) Apply(node.Key, words, fields);
                }
            // Fields are set only after every line has made its object and components, so a path
            // may name an object or component from a later line.
            foreach (var f in fields)
                for (int i = 1; i < f.Value.Count; i++)
                {
                    int eq = f.Value[i].IndexOf('=');
                    if (eq < 0) throw new FormatException(file + ": expected field=value: " + f.Value[i]);
                    Set(f.Key, f.Value[i].Substring(0, eq), f.Value[i].Substring(eq + 1));
                }
            return nodes[0].Key;
        }

        static void Apply(GameObject go, List<string> words, List<KeyValuePair<Component, List<string>>> fields)
        {
            string w = words[0];
            int eq = w.IndexOf('=');
            string key = eq < 0 ? w : w.Substring(0, eq), value = eq < 0 ? null : w.Substring(eq + 1);
            switch (key)
            {
                case "hidden": go.m_ActiveSelf = false; return;
                case "layer": go.layer = int.TryParse(value, out int l) ? l : LayerMask.NameToLayer(value); return;
                case "tag": go.tag = value; return;
                case "pos": go.transform.localPosition = (Vector3)Value(typeof(Vector3), value, null); return;
                case "scale": go.transform.localScale = (Vector3)Value(typeof(Vector3), value, null); return;
            }
            fields.Add(new KeyValuePair<Component, List<string>>(go.AddComponent(ComponentType(w)), words));
        }

        // Splits on blanks, keeping a "quoted" stretch (quotes dropped) in its word.
        static List<string> Words(string s)
        {
            var r = new List<string>();
            var w = new System.Text.StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in s)
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(c) && !quoted) { if (any) r.Add(w.ToString()); w.Clear(); any = false; }
                else { w.Append(c); any = true; }
            }
            if (any) r.Add(w.ToString());
            return r;
        }

        static Type ComponentType(string name)
        {
            lock (s_Types)
            {
                if (s_Types.TryGetValue(name, out var found)) return found;
                var matches = new List<Type>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.IsDynamic) continue;
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (var t in types)
                        if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) matches.Add(t);
                }
                if (matches.Count != 1) throw new FormatException("Layout component type " + name + ": " + matches.Count + " types have that name");
                return s_Types[name] = matches[0];
            }
        }

        static void Set(Component c, string key, string value)
        {
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = c.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(key, Any);
                if (f != null) { f.SetValue(c, Value(f.FieldType, value, c.transform)); return; }
                var p = t.GetProperty(key, Any);
                if (p != null && p.CanWrite) { p.SetValue(c, Value(p.PropertyType, value, c.transform)); return; }
            }
            throw new FormatException("Layout: " + c.GetType().Name + " has no field " + key);
        }

        static object Value(Type type, string s, Transform at)
        {
            bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            if (type.IsArray || list)
            {
                var e = list ? type.GetGenericArguments()[0] : type.GetElementType();
                var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                foreach (var item in s.Split(';')) items.Add(Value(e, item.Trim(), at));
                if (list) return items;
                var a = Array.CreateInstance(e, items.Count);
                items.CopyTo(a, 0);
                return a;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A path that names no object throws here, rather than making a blank object the
                // way other look-ups do.
                var t = s == "." ? at : at.FindNoCreate(s);
                if (t == null) throw new FormatException("Layout: no object " + s + " from " + at.name);
                return type == typeof(GameObject) ? t.gameObject : t.gameObject.GetComponent(type, true);
            }
            if (typeof(Object).IsAssignableFrom(type)) return Blank.Asset(s, type);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                var n = Array.ConvertAll(s.Split(','), x => float.Parse(x, CultureInfo.InvariantCulture));
                float At(int i, float d) => i < n.Length ? n[i] : d;
                if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
                if (type == typeof(Vector3)) return n.Length == 1 ? Vector3.one * n[0] : new Vector3(At(0, 0), At(1, 0), At(2, 0));
                return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
            }
            if (type.IsEnum) return Enum.Parse(type, s);
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }
    }
}
