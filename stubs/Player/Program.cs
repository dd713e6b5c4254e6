// The start: stands in for the Unity player (first scene, frame loop, typed commands for screen and touch).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OceanPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = Player.FindRepoRoot();
            string streaming = Path.Combine(root, "StreamingAssets");
            string persistent = Path.Combine(Path.GetTempPath(), "ocean-player", "persistent");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--streaming-assets") streaming = args[i + 1];
                else if (args[i] == "--persistent") persistent = args[i + 1];
                else { Console.Error.WriteLine("usage: Player [--streaming-assets DIR] [--persistent DIR]"); return 2; }
            }
            var player = new Player(streaming, persistent, Console.Out);
            player.BuildFirstScene();
            player.Run(Console.In);
            return 0;
        }
    }

    /// <summary>The Unity player's part: builds the first scene, runs frames and carries out typed commands.</summary>
    public sealed class Player
    {
        public const float FrameTime = 1f / 30f;
        readonly TextWriter m_Out;
        readonly List<GameObject> m_Pending = new List<GameObject>();
        double m_FrameStart;

        public Player(string streamingAssetsPath, string persistentDataPath, TextWriter output)
        {
            Directory.CreateDirectory(persistentDataPath);
            Application.streamingAssetsPath = Path.GetFullPath(streamingAssetsPath);
            Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
            m_Out = output;
        }

        public static string FindRepoRoot()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Builds the first scene the way its scene file would, in place of whatever ran before: every
        /// object is made first, then the roots come alive in order (Awake, OnEnable), so that
        /// look-ups by name find each other.
        /// </summary>
        public void BuildFirstScene()
        {
            PlayerLoop.Reset();
            var main = Root("Main");
            Add(main, "Main, Assembly-CSharp");

            var canvas = Root("UICanvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
            var normal = Child(canvas, "Root/NormalRoot");
            var download = Child(normal, "DownloadBaseData");
            download.SetActive(false);
            Child(download, "Progress", typeof(Image));
            Child(download, "Text", typeof(Text));
            var dialog = Child(download, "ImageDialog", typeof(Image));
            dialog.SetActive(false);
            Child(dialog, "Root/Content/ContentText", typeof(Text));
            foreach (var name in new[] { "RetryButton", "QuitButton" })
            {
                var button = Child(dialog, "Root/Buttons/" + name, typeof(Image), typeof(Button));
                Child(button, "Select", typeof(Image)).SetActive(false);
            }
            Add(download, "UI.DownloadBaseData, Assembly-CSharp");

            Root("EventSystem", typeof(EventSystem));
            Add(Root("Reporter"), "Reporter, Plugins");

            foreach (var go in m_Pending) go.SetActive(true);
            m_Pending.Clear();
        }

        GameObject Root(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            m_Pending.Add(go);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        static GameObject Child(GameObject parent, string path, params Type[] components)
        {
            var t = parent.transform;
            foreach (var part in path.Split('/'))
            {
                var next = t.Find(part);
                if (next == null)
                {
                    next = new GameObject(part, typeof(RectTransform)).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            foreach (var c in components) t.gameObject.AddComponent(c);
            return t.gameObject;
        }

        static void Add(GameObject go, string typeName)
        {
            var type = System.Type.GetType(typeName);
            if (type == null) Debug.LogError("Player: no component type " + typeName);
            else go.AddComponent(type);
        }

        public void RunFrame() => PlayerLoop.RunFrame();

        /// <summary>Runs frames at the player's pace for the given real time.</summary>
        public void RunFor(float seconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!PlayerLoop.quitRequested && clock.Elapsed.TotalSeconds < seconds) Frame();
        }

        void Frame()
        {
            RunFrame();
            double left = FrameTime - (Time.realtimeSinceStartupAsDouble - m_FrameStart);
            if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
            m_FrameStart = Time.realtimeSinceStartupAsDouble;
        }

        /// <summary>Runs frames and carries out the input's commands until quit or the input ends.</summary>
        public void Run(TextReader input)
        {
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();
            while (!PlayerLoop.quitRequested)
            {
                if (lines.TryTake(out var line))
                {
                    if (!Execute(line)) break;
                    continue;
                }
                if (lines.IsCompleted) break;
                Frame();
            }
            PlayerLoop.Quit();
        }

        /// <summary>Carries out one typed command; false when it asks to quit.</summary>
        public bool Execute(string line)
        {
            try { return Command(line.Trim()); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                m_Out.WriteLine("bad command: " + line + " (" + e.Message + ")");
                return true;
            }
        }

        bool Command(string line)
        {
            if (line.Length == 0 || line.StartsWith("#")) return true;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "quit":
                    return false;
                case "tree":
                    m_Out.Write(Tree());
                    break;
                case "wait":
                    RunFor(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "key":
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    RunFrame();
                    break;
                case "click":
                    Report(Click(rest), rest);
                    break;
                case "send":
                    // What the device's host sends the player (UnitySendMessage), e.g. the TV remote's keys.
                    string[] msg = rest.Split(' ', 3);
                    GameObject target = GameObject.Find(msg[0]);
                    if (target != null && msg.Length > 1) target.SendMessage(msg[1], msg.Length > 2 ? msg[2] : null);
                    Report(target != null && msg.Length > 1, msg[0]);
                    RunFrame();
                    break;
                case "type":
                    int s = rest.IndexOf(' ');
                    string path = s < 0 ? rest : rest.Substring(0, s);
                    Report(Type(path, s < 0 ? "" : rest.Substring(s + 1)), path);
                    break;
                default:
                    m_Out.WriteLine("unknown command: " + cmd);
                    break;
            }
            m_Out.Flush();
            return true;
        }

        void Report(bool ok, string path)
        {
            if (!ok) m_Out.WriteLine("nothing to do at " + path);
        }

        /// <summary>
        /// The active hierarchy, one object a line by path; Text shows its text, a clickable object is
        /// marked. It only looks (GetComponents), so that blank objects do not grow components.
        /// </summary>
        public string Tree()
        {
            var sb = new StringBuilder();
            foreach (var root in SceneRoots()) Walk(root.transform, root.name, sb);
            return sb.ToString();
        }

        static GameObject[] SceneRoots() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();

        static void Walk(Transform t, string path, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            sb.Append(path);
            foreach (var g in t.GetComponents<Graphic>())
            {
                var p = g.GetType().GetProperty("text", typeof(string));
                if (p != null) sb.Append(" \"").Append(((string)p.GetValue(g) ?? "").Replace("\n", "\\n")).Append('"');
            }
            if (Array.Exists(t.GetComponents<Component>(), c => c is InputField)) sb.Append(" [input]");
            else if (t.GetComponents<IPointerClickHandler>().Length > 0 || t.GetComponents<IPointerDownHandler>().Length > 0) sb.Append(" [click]");
            sb.Append('\n');
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), path + "/" + t.GetChild(i).name, sb);
        }

        /// <summary>Presses and releases the pointer on the object at the path, the way a tap does.</summary>
        public bool Click(string path)
        {
            var go = GameObject.Find(path);
            if (go == null) return false;
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 };
            bool any = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler) != null;
            any |= ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerUpHandler) != null;
            data.pointerPress = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            any |= ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerClickHandler) != null;
            RunFrame();
            return any;
        }

        /// <summary>Types text into the input field at the path and ends the edit.</summary>
        public bool Type(string path, string text)
        {
            var input = GameObject.Find(path)?.GetComponents<Component>().FirstOrDefault(c => c is InputField) as InputField;
            if (input == null) return false;
            input.text = text;
            input.onEndEdit.Invoke(input.text);
            RunFrame();
            return true;
        }
    }
}
