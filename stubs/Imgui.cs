// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle and the types they take), and
// for KeyCode. Nothing is rendered: each pass records the controls drawn (kind, text, value, row) so the host
// can print them, and the host's clicks and typing are handed to the next pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// These members are numbered in order from zero. In Unity, KeyCode values have fixed codes (A
    /// is 97, for example), so integer casts differ here.
    /// </summary>
    public enum KeyCode
    {
        None,
        Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Minus, LeftBracket, RightBracket, Backslash, Semicolon, Quote, BackQuote, Comma, Period, Slash,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        // Mouse buttons, then joystick buttons, come after every keyboard key.
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public enum TextureFormat { RGBA32 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear }
    public enum FontStyle { Normal, Bold }
    public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter, MiddleRight }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public TextureWrapMode wrapMode;
        public FilterMode filterMode;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
        /// <summary>
        /// These do nothing here. In Unity, SetPixel stores the colour and Apply uploads the pixels
        /// to the texture.
        /// </summary>
        public void SetPixel(int x, int y, Color c) { }
        public void Apply() { }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(),
            focused = new GUIStyleState(), onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState();
        public RectOffset border = new RectOffset(), padding = new RectOffset(), margin = new RectOffset();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public float fixedWidth, fixedHeight;
        public string name = "";

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); focused = Copy(other.focused);
            onNormal = Copy(other.onNormal); onHover = Copy(other.onHover); onActive = Copy(other.onActive);
            border = other.border; padding = other.padding; margin = other.margin;
            fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; name = other.name;
        }

        static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }

        /// <summary>
        /// This makes a blank style that carries only the name. Unity instead looks the name up in
        /// the current skin's styles.
        /// </summary>
        public static implicit operator GUIStyle(string styleName) { return new GUIStyle { name = styleName }; }
    }

    public class GUISkin : ScriptableObject
    {
        public GUIStyle window = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle(), button = new GUIStyle(),
            toggle = new GUIStyle(), textField = new GUIStyle(), horizontalSlider = new GUIStyle(),
            horizontalSliderThumb = new GUIStyle(), verticalScrollbar = new GUIStyle(),
            verticalScrollbarThumb = new GUIStyle(), scrollView = new GUIStyle();
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        /// <summary>One control drawn in a pass. Row groups the controls of one horizontal group.</summary>
        public class Control
        {
            public string Kind, Text, Value;
            public int Row;
            public bool Enabled;
        }

        public delegate void WindowFunction(int id);

        static readonly GUISkin _defaultSkin = new GUISkin();
        static GUISkin _skin;
        public static GUISkin skin { get { return _skin ? _skin : _defaultSkin; } set { _skin = value; } }
        public static Color color = Color.white;
        public static bool enabled = true;
        public static Matrix4x4 matrix;

        /// <summary>The controls drawn in the last pass.</summary>
        public static readonly List<Control> Drawn = new List<Control>();
        static readonly List<Control> _drawing = new List<Control>();
        static readonly List<string> _clicks = new List<string>(), _clicking = new List<string>();
        static readonly Dictionary<int, string> _typed = new Dictionary<int, string>(), _typing = new Dictionary<int, string>();
        static int _row, _horizontal, _fields;

        /// <summary>The user's click: the first enabled button or toggle with this text acts once in the next pass.</summary>
        public static void Click(string text) { _clicks.Add(text); }

        /// <summary>The user's typing: the Nth text field (from 1) of the next pass returns this text.</summary>
        public static void Type(int field, string text) { _typed[field] = text; }

        internal static void BeginPass()
        {
            _drawing.Clear();
            _clicking.Clear(); _clicking.AddRange(_clicks); _clicks.Clear();
            _typing.Clear(); foreach (var kv in _typed) _typing[kv.Key] = kv.Value; _typed.Clear();
            _row = 0; _horizontal = 0; _fields = 0;
            color = Color.white; enabled = true;
        }

        internal static void EndPass()
        {
            Drawn.Clear();
            Drawn.AddRange(_drawing);
        }

        internal static void Record(string kind, string text, string value)
        {
            if (_horizontal == 0) _row++;
            _drawing.Add(new Control { Kind = kind, Text = text, Value = value, Row = _row, Enabled = enabled });
        }

        internal static void BeginRow() { if (_horizontal++ == 0) _row++; }
        internal static void EndRow() { if (_horizontal > 0) _horizontal--; }

        internal static bool Clicked(string text) { return enabled && _clicking.Remove(text); }

        internal static string Typed(string current)
        {
            _fields++;
            string t;
            return _typing.TryGetValue(_fields, out t) ? t : current;
        }

        internal static int FieldNumber { get { return _fields; } }

        /// <summary>
        /// This calls the window function at once and returns the rect unchanged. In Unity, window
        /// functions run later in their own pass and the returned rect follows any dragging.
        /// </summary>
        public static Rect Window(int id, Rect rect, WindowFunction func, string title)
        {
            Record("window", title, null);
            func(id);
            return rect;
        }

        public static void DragWindow(Rect rect) { }
        public static void DrawTexture(Rect rect, Texture tex) { }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, GUI.skin.button, options); }
        /// <summary>
        /// The result is true when a queued Click names this text. In Unity, it is true on a mouse
        /// release over the button.
        /// </summary>
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            bool clicked = GUI.Clicked(text);
            GUI.Record("button", text, null);
            return clicked;
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (GUI.Clicked(text)) value = !value;
            GUI.Record("toggle", text, value ? "on" : "off");
            return value;
        }

        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text, null); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label", text, null); }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            string result = GUI.Typed(text);
            GUI.Record("field", GUI.FieldNumber.ToString(), result);
            return result;
        }

        /// <summary>
        /// Here min and max are ignored and the value is returned unchanged. In Unity, the slider
        /// can be dragged and its result is clamped to the range.
        /// </summary>
        public static float HorizontalSlider(float value, float min, float max, params GUILayoutOption[] options)
        {
            GUI.Record("slider", null, value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
            return value;
        }

        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { GUI.BeginRow(); }
        public static void EndHorizontal() { GUI.EndRow(); }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// The scroll position is returned as given. In Unity, it is updated by scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysHorizontal, bool alwaysVertical, params GUILayoutOption[] options) { return scroll; }
        public static void EndScrollView() { }
        public static void BeginArea(Rect area) { }
        public static void EndArea() { }

        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetRect(float width, float height, params GUILayoutOption[] options) { return new Rect(0, 0, width, height); }
    }
}
