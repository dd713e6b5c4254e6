// The start: stands in for the Unity player (first scene, frame loop, typed commands for screen and touch).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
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
                case "tap":
                    Report(Tap(rest), rest);
                    break;
                case "drag":
                    string[] ends = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                    if (ends.Length < 2) throw new FormatException("drag needs two paths");
                    Report(Drag(ends[0], ends[1]), rest);
                    break;
                case "send":
                    // What the device's host sends the player (UnitySendMessage), e.g. the TV remote's keys.
                    string[] msg = rest.Split(' ', 3);
                    GameObject target = Find(msg[0]);
                    if (target != null && msg.Length > 1) target.SendMessage(msg[1], msg.Length > 2 ? msg[2] : null);
                    if (target != null) Report(msg.Length > 1, msg[0]);
                    else NotFound(msg[0]);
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

        void NotFound(string path) => m_Out.WriteLine("no object at " + path);

        /// <summary>
        /// The active object at a path as <see cref="Tree"/> prints it, making nothing on the way (a
        /// blank scene's look-ups are the game's, not the user's). Steps are names split by '/';
        /// <c>name[n]</c> is the n-th active sibling of that name (from 1, plain name = [1]). Like
        /// GameObject.Find, the first step may be an object at any depth.
        /// </summary>
        public static GameObject Find(string path)
        {
            var steps = path.Split('/');
            foreach (var t in Active(SceneRoots().Select(r => r.transform)))
            {
                var found = t;
                for (int i = 0; i < steps.Length && found != null; i++)
                    found = i == 0 ? (Is(t, steps[0]) ? t : null) : Children(found).FirstOrDefault(c => Is(c, steps[i]));
                if (found != null) return found.gameObject;
            }
            return null;
        }

        static IEnumerable<Transform> Children(Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeInHierarchy);

        static IEnumerable<Transform> Active(IEnumerable<Transform> level) => level.Where(t => t.gameObject.activeInHierarchy).SelectMany(t => new[] { t }.Concat(Active(Children(t))));

        static IEnumerable<Transform> Siblings(Transform t) => t.parent != null ? Children(t.parent) : SceneRoots().Select(r => r.transform).Where(r => r.gameObject.activeInHierarchy);

        static bool Is(Transform t, string step)
        {
            var m = Regex.Match(step, @"^(.*)\[(\d+)\]$");
            string name = m.Success ? m.Groups[1].Value : step;
            return t.name == name && Siblings(t).Where(s => s.name == name).ToList().IndexOf(t) + 1 == (m.Success ? int.Parse(m.Groups[2].Value) : 1);
        }

        /// <summary>The step that names t in a path: its name, with [n] from the second same-named sibling on.</summary>
        static string Step(Transform t)
        {
            int n = Siblings(t).Where(s => s.name == t.name).ToList().IndexOf(t) + 1;
            return n > 1 ? t.name + "[" + n + "]" : t.name;
        }

        /// <summary>
        /// The active hierarchy, one object a line by path; Text shows its text, a skinned model its
        /// mesh (what it wears), a clickable object is marked. It only looks (GetComponents), so that
        /// blank objects do not grow components.
        /// </summary>
        public string Tree()
        {
            var sb = new StringBuilder();
            foreach (var root in SceneRoots()) Walk(root.transform, Step(root.transform), sb);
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
            foreach (var r in t.GetComponents<SkinnedMeshRenderer>())
                if (!string.IsNullOrEmpty(r.sharedMesh?.name)) sb.Append(" <").Append(r.sharedMesh.name).Append('>');
            if (Array.Exists(t.GetComponents<Component>(), c => c is InputField)) sb.Append(" [input]");
            else if (t.GetComponents<IPointerClickHandler>().Length > 0 || t.GetComponents<IPointerDownHandler>().Length > 0) sb.Append(" [click]");
            sb.Append('\n');
            foreach (var c in Children(t)) Walk(c, path + "/" + Step(c), sb);
        }

        /// <summary>Presses and releases the pointer on the object at the path, the way a tap does.</summary>
        public bool Click(string path)
        {
            var go = Find(path);
            if (go == null) { NotFound(path); return true; }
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
            var go = Find(path);
            if (go == null) { NotFound(path); return true; }
            var input = go.GetComponents<Component>().FirstOrDefault(c => c is InputField) as InputField;
            if (input == null) return false;
            input.text = text;
            input.onEndEdit.Invoke(input.text);
            RunFrame();
            return true;
        }

        /// <summary>
        /// Where the object is on screen: a UI object's rectangle centre through its canvas's camera, a
        /// 3D object's collider centre (else its position) through Camera.main; null when it is behind
        /// the camera or off the screen.
        /// </summary>
        static Vector2? ScreenPoint(GameObject go, out Camera camera)
        {
            var canvas = go.transform is RectTransform ? go.GetComponentInParent<Canvas>() : null;
            Vector3 p;
            if (canvas != null)
            {
                var root = canvas.rootCanvas;
                camera = root.renderMode == RenderMode.ScreenSpaceOverlay ? null : root.worldCamera;
                var rt = (RectTransform)go.transform;
                var world = rt.TransformPoint(rt.rect.center);
                // Without a camera the root canvas covers the screen, centred on it (as RectTransformUtility maps it back).
                if (camera == null) p = root.transform.InverseTransformPoint(world) + new Vector3(Screen.width / 2f, Screen.height / 2f, 1f);
                else p = camera.WorldToScreenPoint(world);
            }
            else
            {
                camera = Camera.main;
                if (camera == null) return null;
                var collider = Active(new[] { go.transform }).SelectMany(t => t.GetComponents<Collider>()).FirstOrDefault(c => c.enabled);
                p = camera.WorldToScreenPoint(collider != null ? collider.bounds.center : go.transform.position);
            }
            return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height ? (Vector2)p : (Vector2?)null;
        }

        static void Touch(TouchPhase phase, Vector2 position, Vector2 delta = default) =>
            Input.SetTouches(new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = delta });

        /// <summary>A finger down and up again on the object's screen point, one frame each, as the game's code reads touches (and the mouse).</summary>
        public bool Tap(string path)
        {
            var go = Find(path);
            if (go == null) { NotFound(path); return true; }
            var p = ScreenPoint(go, out _);
            if (p == null) { m_Out.WriteLine(path + " is not on the screen"); return true; }
            Touch(TouchPhase.Began, p.Value);
            RunFrame();
            Touch(TouchPhase.Ended, p.Value);
            RunFrame();
            return true;
        }

        public const int DragSteps = 10;

        /// <summary>
        /// A finger down on the first object, moved in steps (a frame each) to the second and lifted
        /// there: the pointer and drag handlers get the events in the order Unity's input module sends
        /// them, and the game's code reads the same touches.
        /// </summary>
        public bool Drag(string fromPath, string toPath)
        {
            GameObject from = Find(fromPath);
            if (from == null) { NotFound(fromPath); return true; }
            var a = ScreenPoint(from, out var camera);
            if (a == null) { m_Out.WriteLine(fromPath + " is not on the screen"); return true; }
            var data = new PointerEventData(EventSystem.current) { pointerId = 0, button = PointerEventData.InputButton.Left, position = a.Value, pressEventCamera = camera };
            data.pointerPress = ExecuteEvents.ExecuteHierarchy(from, data, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(from);
            var dragged = ExecuteEvents.GetEventHandler<IDragHandler>(from);
            bool any = dragged != null || data.pointerPress != null;
            Touch(TouchPhase.Began, a.Value);
            RunFrame();
            if (dragged != null)
            {
                // Once the drag begins, a press on another object than the dragged one is let go.
                if (data.pointerPress != dragged) { ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler); data.pointerPress = null; }
                ExecuteEvents.Execute(dragged, data, ExecuteEvents.beginDragHandler);
            }
            // The aim is looked up once the drag has begun, so it may be what the drag shows (a
            // puzzle piece's place); without it the finger is lifted where it went down.
            GameObject to = Find(toPath);
            var b = to == null ? null : ScreenPoint(to, out _);
            if (to == null) NotFound(toPath);
            else if (b == null) m_Out.WriteLine(toPath + " is not on the screen");
            for (int i = 1; i <= DragSteps; i++)
            {
                var p = Vector2.Lerp(a.Value, (b ?? a).Value, i / (float)DragSteps);
                data.delta = p - data.position;
                data.position = p;
                if (dragged != null) ExecuteEvents.Execute(dragged, data, ExecuteEvents.dragHandler);
                Touch(TouchPhase.Moved, p, data.delta);
                RunFrame();
            }
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            if (dragged != null) ExecuteEvents.Execute(dragged, data, ExecuteEvents.endDragHandler);
            Touch(TouchPhase.Ended, (b ?? a).Value);
            RunFrame();
            return any;
        }
    }
}
