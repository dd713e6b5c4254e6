// Engine stand-in: the immediate-mode GUI (nothing is drawn, so no button is ever pressed) and Handheld.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) => false;
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) => false;
        public static string TextField(string text) => text;
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }
}
