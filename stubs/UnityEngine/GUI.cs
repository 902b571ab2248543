// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout): no screen; what a script
// draws in OnGUI is kept as text lines for the frame; no button is ever pressed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyle() { }
    }
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        /// <summary>The text drawn since the frame's OnGUI began.</summary>
        public static readonly List<string> Drawn = new List<string>();
        public static Color color = Color.white;
        public static bool enabled = true;

        internal static void BeginFrame() { Drawn.Clear(); }
        internal static void Draw(string text) { if (!string.IsNullOrEmpty(text)) Drawn.Add(text); }

        public static void Label(Rect r, string text) => Draw(text);
        public static void Label(Rect r, string text, GUIStyle style) => Draw(text);
        public static void Box(Rect r, string text) => Draw(text);
        /// <summary>
        /// Always returns false, so code guarded by a button never runs here; in Unity it returns
        /// true on the frame the button is clicked.
        /// </summary>
        public static bool Button(Rect r, string text) { Draw(text); return false; }
        public static bool Button(Rect r, string text, GUIStyle style) { Draw(text); return false; }
        public static string TextField(Rect r, string text, int maxLength) { Draw(text); return text; }
        public static void DrawTexture(Rect r, Texture image) { }
    }
    public static class GUILayoutUtility
    {
        /// <summary>
        /// Always an empty rectangle at the origin, unlike Unity, which gives the rectangle of the
        /// last layout control.
        /// </summary>
        public static Rect GetLastRect() => new Rect(0, 0, 0, 0);
    }

    public class Event
    {
        public static Event current = new Event();
        public Vector2 mousePosition;
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static void Label(string text, params GUILayoutOption[] o) => GUI.Draw(text);
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void BeginHorizontal(string style, params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void BeginVertical(string style, params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static Vector2 BeginScrollView(Vector2 pos, bool alwaysHorizontal, bool alwaysVertical, params GUILayoutOption[] o) => pos;
        public static void EndScrollView() { }
    }
}
