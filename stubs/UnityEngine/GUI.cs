// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout): no screen; what a script
// draws in OnGUI is kept as text lines for the frame, and a button the host clicks by its label
// answers true once.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; } }
    }
    public class GUIStyleState { public Color textColor = Color.white; public Texture2D background; }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class GUIContent
    {
        public string text; public Texture image;
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public override string ToString() => text;
    }
    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
    }
    public sealed class GUILayoutOption { }

    public static class GUI
    {
        /// <summary>The text drawn since the frame's OnGUI began.</summary>
        public static readonly List<string> Drawn = new List<string>();
        static readonly HashSet<string> clicks = new HashSet<string>();
        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;
        public static Color contentColor = Color.white;
        public static bool enabled = true;
        public static int depth;
        public static GUISkin skin = new GUISkin();

        /// <summary>Makes the next button drawn with this label answer true.</summary>
        public static void Click(string label) => clicks.Add(label);
        internal static void BeginFrame() { Drawn.Clear(); }
        internal static void Draw(string text) { if (!string.IsNullOrEmpty(text)) Drawn.Add(text); }
        internal static bool Pressed(string text) => enabled && text != null && clicks.Remove(text);

        public static void Label(Rect r, string text) => Draw(text);
        public static void Label(Rect r, string text, GUIStyle style) => Draw(text);
        public static void Label(Rect r, GUIContent content) => Draw(content?.text);
        public static void Label(Rect r, GUIContent content, GUIStyle style) => Draw(content?.text);
        public static void Box(Rect r, string text) => Draw(text);
        public static void Box(Rect r, string text, GUIStyle style) => Draw(text);
        public static bool Button(Rect r, string text) { Draw(text); return Pressed(text); }
        public static bool Button(Rect r, string text, GUIStyle style) { Draw(text); return Pressed(text); }
        public static bool Button(Rect r, Texture image) => false;
        public static string TextField(Rect r, string text) { Draw(text); return text; }
        public static string TextField(Rect r, string text, int maxLength) { Draw(text); return text; }
        public static string TextField(Rect r, string text, GUIStyle style) { Draw(text); return text; }
        public static void DrawTexture(Rect r, Texture image) { }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
    }
    public static class GUILayoutUtility
    {
        public static Rect GetLastRect() => new Rect(0, 0, 0, 0);
    }

    public enum EventType { MouseDown, MouseUp, Repaint, Layout }
    public class Event
    {
        public static Event current = new Event();
        public Vector2 mousePosition;
        public EventType type = EventType.Repaint;
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();
        public static GUILayoutOption MinWidth(float w) => new GUILayoutOption();
        public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption();
        public static void Label(string text, params GUILayoutOption[] o) => GUI.Draw(text);
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) => GUI.Draw(text);
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] o) => GUI.Draw(content?.text);
        public static void Label(Texture image, params GUILayoutOption[] o) { }
        public static void Box(string text, params GUILayoutOption[] o) => GUI.Draw(text);
        public static bool Button(string text, params GUILayoutOption[] o) { GUI.Draw(text); return GUI.Pressed(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Draw(text); return GUI.Pressed(text); }
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { GUI.Draw(content?.text); return GUI.Pressed(content?.text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] o) { GUI.Draw(text); return GUI.Pressed(text) ? !value : value; }
        public static string TextField(string text, params GUILayoutOption[] o) { GUI.Draw(text); return text; }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] o) { GUI.Draw(text); return text; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] o) { }
        public static void BeginHorizontal(string style, params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { }
        public static void BeginVertical(string style, params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 pos, params GUILayoutOption[] o) => pos;
        public static Vector2 BeginScrollView(Vector2 pos, GUIStyle style, params GUILayoutOption[] o) => pos;
        public static Vector2 BeginScrollView(Vector2 pos, bool alwaysHorizontal, bool alwaysVertical, params GUILayoutOption[] o) => pos;
        public static void EndScrollView() { }
    }
}
