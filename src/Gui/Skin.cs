/*
 * Builds on demand an IMGUI GUISkin and a set of 1x1 solid-color textures, then hands out the
 * skin, the textures and a family of derived label and button styles. Every public getter first
 * calls Ensure, which rebuilds everything when the skin or any of several key textures is missing
 * or destroyed. Derived styles are cloned from the base skin on first use and cached; a rebuild
 * clears them through InvalidateStyles so they are cloned again from the new skin. Build copies
 * its base styles from GUI.skin, which Unity allows only inside OnGUI, so the first call that
 * triggers a build must come from OnGUI code.
 */
using UnityEngine;

namespace UngodlyStreetsOfRogueAI.Gui
{
    /// <summary>
    /// Flat, dark, orange-accented skin for the config window. All textures are 1x1 solid colors so
    /// the whole UI ships without any image assets and tints its button/slider art cleanly.
    /// (IMGUI has no per-element corner radius; the look stays modern via generous padding, a single
    /// accent color and dim separators rather than beveled textures.)
    /// </summary>
    public static class Skin
    {
        /// <summary>
        /// The built skin; null until the first Build and replaced on each rebuild.
        /// </summary>
        private static GUISkin _skin;

        /// <summary>
        /// Textures created by Solid in Build; they live exactly as long as the skin and are
        /// destroyed together with it on a rebuild.
        /// </summary>
        private static Texture2D _window;
        private static Texture2D _header;
        private static Texture2D _panel;
        private static Texture2D _row;
        private static Texture2D _rowAlt;
        private static Texture2D _button;
        private static Texture2D _buttonHover;
        private static Texture2D _buttonActive;
        private static Texture2D _field;
        private static Texture2D _slider;
        private static Texture2D _thumb;
        private static Texture2D _accent;
        private static Texture2D _accentDim;
        private static Texture2D _good;
        private static Texture2D _bad;
        private static Texture2D _warn;
        private static Texture2D _badge;

        // Internal surface colors.
        private static readonly Color CWindow  = new Color(0.078f, 0.082f, 0.094f); // #141518 window bg
        private static readonly Color CHeader  = new Color(0.125f, 0.133f, 0.153f); // #202227 title bar
        private static readonly Color CPanel   = new Color(0.106f, 0.114f, 0.129f); // #1B1D21 group under header
        private static readonly Color CRow     = new Color(0.141f, 0.149f, 0.169f); // #24262B body row
        private static readonly Color CRowAlt  = new Color(0.118f, 0.125f, 0.145f); // #1E2025 alt body row
        private static readonly Color CButton  = new Color(0.192f, 0.204f, 0.231f); // #31343B
        private static readonly Color CButtonHi = new Color(0.255f, 0.271f, 0.306f); // #41454E
        /// <summary>
        /// Same orange as CThumb and CAccent; also used for pressed buttons and for the on state of
        /// button-styled controls.
        /// </summary>
        private static readonly Color CButtonAct = new Color(0.918f, 0.541f, 0.129f); // #EA8A21 chosen tab
        private static readonly Color CField   = new Color(0.059f, 0.063f, 0.075f); // #0F1013 input well
        private static readonly Color CSlider  = new Color(0.059f, 0.063f, 0.075f); // #0F1013 slider track
        private static readonly Color CThumb   = new Color(0.918f, 0.541f, 0.129f); // #EA8A21
        private static readonly Color CAccent  = new Color(0.918f, 0.541f, 0.129f); // #EA8A21
        private static readonly Color CAccentDim = new Color(0.404f, 0.259f, 0.106f); // #67421B
        private static readonly Color CGood    = new Color(0.298f, 0.729f, 0.325f); // #4CBA53
        private static readonly Color CBad     = new Color(0.902f, 0.298f, 0.263f); // #E64C43
        private static readonly Color CWarn    = new Color(0.957f, 0.769f, 0.212f); // #F4C436
        /// <summary>
        /// The only color with alpha below 1, so badge backgrounds let a little of what lies
        /// beneath show through.
        /// </summary>
        private static readonly Color CBadge   = new Color(0.051f, 0.055f, 0.063f, 0.94f); // #0D0E10 tooltip

        /// <summary>
        /// Public text colors; Accent, Good, Bad and Warn below re-expose the private accent and
        /// status colors under public names.
        /// </summary>
        public static readonly Color TextBright = new Color(0.941f, 0.949f, 0.961f); // #F0F2F5
        public static readonly Color TextDim    = new Color(0.639f, 0.663f, 0.698f); // #A3A9B2
        public static readonly Color TextHelp   = new Color(0.729f, 0.749f, 0.780f); // #BABFC7

        public static readonly Color Accent = CAccent;
        public static readonly Color Good   = CGood;
        public static readonly Color Bad    = CBad;
        public static readonly Color Warn   = CWarn;

        // Public aliases for the UI that draws headers / panels explicitly.
        public static Texture2D PanelTex    { get { Ensure(); return _panel; } }
        /// <summary>
        /// Every alias calls Ensure first, so it returns a texture from the current build rather
        /// than a destroyed or not-yet-built one.
        /// </summary>
        public static Texture2D RowTex      { get { Ensure(); return _row; } }
        public static Texture2D RowAltTex   { get { Ensure(); return _rowAlt; } }
        public static Texture2D HeaderTex   { get { Ensure(); return _header; } }
        public static Texture2D AccentTex   { get { Ensure(); return _accent; } }
        public static Texture2D AccentDimTex { get { Ensure(); return _accentDim; } }
        public static Texture2D GoodTex     { get { Ensure(); return _good; } }
        public static Texture2D BadTex      { get { Ensure(); return _bad; } }
        public static Texture2D WarnTex     { get { Ensure(); return _warn; } }
        public static Texture2D BadgeTex    { get { Ensure(); return _badge; } }
        public static Texture2D FieldTex    { get { Ensure(); return _field; } }

        /// <summary>
        /// Makes a 1x1 RGBA32 texture without mipmaps holding one color; Apply uploads the pixel so
        /// it can be drawn, and HideAndDontSave also keeps it out of saved scenes. Clamp wrapping
        /// and point filtering keep the color uniform when the single pixel is stretched across a
        /// rect.
        /// </summary>
        private static Texture2D Solid(Color c)
        {
            var t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            t.SetPixel(0, 0, c);
            t.Apply();
            t.hideFlags = HideFlags.HideAndDontSave;
            t.wrapMode = TextureWrapMode.Clamp;
            t.filterMode = FilterMode.Point;
            return t;
        }

        /// <summary>
        /// Unity's bool conversion of an Object, and its != null on the skin, are false for
        /// destroyed objects too, so a texture freed elsewhere fails this check. Only the skin and
        /// seven of the textures are tested; losing any of them triggers a full rebuild.
        /// </summary>
        private static bool IsValid()
        {
            return _skin != null && _window && _panel && _button && _row && _field && _badge && _accent;
        }

        /// <summary>
        /// Runs on every getter; after the first build it costs only the IsValid checks.
        /// </summary>
        private static void Ensure()
        {
            if (IsValid()) return;
            Build();
        }

        private static void Build()
        {
            // A rebuild first frees what the last build made, as HideAndDontSave keeps it from
            // ever being unloaded, and drops the derived styles cloned from it.
            foreach (Object old in new Object[] { _skin, _window, _header, _panel, _row, _rowAlt, _button, _buttonHover,
                _buttonActive, _field, _slider, _thumb, _accent, _accentDim, _good, _bad, _warn, _badge })
                if (old) Object.Destroy(old);
            InvalidateStyles();

            // Fresh textures, one per color constant; _thumb, _accent and _buttonActive hold the
            // same orange but are separate textures.
            _window       = Solid(CWindow);
            _header       = Solid(CHeader);
            _panel        = Solid(CPanel);
            _row          = Solid(CRow);
            _rowAlt       = Solid(CRowAlt);
            _button       = Solid(CButton);
            _buttonHover  = Solid(CButtonHi);
            _buttonActive = Solid(CButtonAct);
            _field        = Solid(CField);
            _slider       = Solid(CSlider);
            _thumb        = Solid(CThumb);
            _accent       = Solid(CAccent);
            _accentDim    = Solid(CAccentDim);
            _good         = Solid(CGood);
            _bad          = Solid(CBad);
            _warn         = Solid(CWarn);
            _badge        = Solid(CBadge);

            _skin = ScriptableObject.CreateInstance<GUISkin>();
            // The skin is HideAndDontSave as well, so it too persists until the destroy loop in
            // the next Build frees it.
            _skin.hideFlags = HideFlags.HideAndDontSave;

            // -- GUI.window

            _skin.window = new GUIStyle(GUI.skin.window);
            _skin.window.normal.background = _window;
            // onNormal is the focused window's state, so focused and unfocused windows look alike.
            _skin.window.onNormal.background = _window;
            _skin.window.normal.textColor = TextBright;
            _skin.window.onNormal.textColor = TextBright;
            _skin.window.border = new RectOffset(2, 2, 2, 2);
            _skin.window.padding = new RectOffset(10, 10, 24, 10); // top padding leaves room for our header bar
            _skin.window.fontSize = 13;
            _skin.window.fontStyle = FontStyle.Bold;
            _skin.window.alignment = TextAnchor.UpperCenter;

            // -- GUI.label

            _skin.label = new GUIStyle(GUI.skin.label);
            _skin.label.normal.textColor = TextBright;
            _skin.label.fontSize = 12;
            // Labels do not wrap by default; Help, OptionLabel and Wrap below turn wrapping back
            // on.
            _skin.label.wordWrap = false;
            _skin.label.padding = new RectOffset(2, 2, 2, 2);

            // -- GUI.box (used for the close pill)

            _skin.box = new GUIStyle(GUI.skin.box);
            _skin.box.normal.background = _panel;
            _skin.box.normal.textColor = TextBright;
            _skin.box.border = new RectOffset(2, 2, 2, 2);
            _skin.box.padding = new RectOffset(9, 9, 8, 8);
            _skin.box.fontSize = 12;

            // -- GUI.button

            _skin.button = new GUIStyle(GUI.skin.button);
            _skin.button.normal.background = _button;
            _skin.button.hover.background = _buttonHover;
            _skin.button.active.background = _buttonActive;
            // The on* states apply when a button-styled control is in its on state, such as a
            // toggle drawn with this style, and reuse the pressed orange.
            _skin.button.onNormal.background = _buttonActive;
            _skin.button.onHover.background = _buttonActive;
            _skin.button.onActive.background = _buttonActive;
            _skin.button.normal.textColor = TextBright;
            _skin.button.hover.textColor = Color.white;
            _skin.button.active.textColor = Color.white;
            _skin.button.onNormal.textColor = Color.white;
            _skin.button.onHover.textColor = Color.white;
            _skin.button.border = new RectOffset(2, 2, 2, 2);
            _skin.button.padding = new RectOffset(8, 8, 4, 4);
            _skin.button.margin = new RectOffset(2, 2, 2, 2);
            _skin.button.fontSize = 12;
            _skin.button.alignment = TextAnchor.MiddleCenter;

            // -- GUI.toggle

            _skin.toggle = new GUIStyle(GUI.skin.toggle);
            _skin.toggle.normal.textColor = TextBright;
            _skin.toggle.onNormal.textColor = TextBright;
            _skin.toggle.hover.textColor = Color.white;
            _skin.toggle.onHover.textColor = Color.white;
            _skin.toggle.fontSize = 12;
            // Left padding of 20 leaves room for the checkbox mark drawn at the left edge of the
            // toggle, keeping the text clear of it.
            _skin.toggle.padding = new RectOffset(20, 2, 2, 2);
            // Checkbox marks come from Unity's built-in toggle art.

            // -- GUI.textField

            _skin.textField = new GUIStyle(GUI.skin.textField);
            // Normal, focused and hover share the dark well texture, so a text field only changes
            // its text color when focused.
            _skin.textField.normal.background = _field;
            _skin.textField.focused.background = _field;
            _skin.textField.hover.background = _field;
            _skin.textField.normal.textColor = TextBright;
            _skin.textField.focused.textColor = Color.white;
            _skin.textField.border = new RectOffset(2, 2, 2, 2);
            _skin.textField.padding = new RectOffset(5, 5, 3, 3);
            _skin.textField.fontSize = 12;

            // -- GUI.horizontalSlider

            _skin.horizontalSlider = new GUIStyle(GUI.skin.horizontalSlider);
            _skin.horizontalSlider.normal.background = _slider;
            _skin.horizontalSlider.border = new RectOffset(0, 0, 0, 0);
            // The track is 10 high and the thumb below is 16, so the thumb stands out above and
            // below the track.
            _skin.horizontalSlider.fixedHeight = 10;
            _skin.horizontalSlider.margin = new RectOffset(2, 2, 8, 8);

            _skin.horizontalSliderThumb = new GUIStyle(GUI.skin.horizontalSliderThumb);
            _skin.horizontalSliderThumb.normal.background = _thumb;
            _skin.horizontalSliderThumb.hover.background = _thumb;
            _skin.horizontalSliderThumb.active.background = _thumb;
            _skin.horizontalSliderThumb.border = new RectOffset(0, 0, 0, 0);
            _skin.horizontalSliderThumb.fixedWidth = 12;
            _skin.horizontalSliderThumb.fixedHeight = 16;

            // -- Scrollbars

            _skin.verticalScrollbar = new GUIStyle(GUI.skin.verticalScrollbar);
            // The scrollbar track reuses the input-well texture, and its thumb follows the
            // button's normal, hover and pressed textures.
            _skin.verticalScrollbar.normal.background = _field;
            _skin.verticalScrollbar.fixedWidth = 12;

            _skin.verticalScrollbarThumb = new GUIStyle(GUI.skin.verticalScrollbarThumb);
            _skin.verticalScrollbarThumb.normal.background = _button;
            _skin.verticalScrollbarThumb.hover.background = _buttonHover;
            _skin.verticalScrollbarThumb.active.background = _buttonActive;
            _skin.verticalScrollbarThumb.fixedWidth = 12;

            // -- GUI.scrollview

            _skin.scrollView = new GUIStyle(GUI.skin.scrollView);
            _skin.scrollView.normal.background = _panel;
        }

        /// <summary>Returns the shared IMGUI skin (lazily built on first use, idempotent).</summary>
        public static GUISkin Get()
        {
            Ensure();
            return _skin;
        }

        // -- Derived styles -------------------------------------------------------------

        public static GUIStyle Title
        {
            get
            {
                Ensure();
                // Cloned from _skin.label only after Ensure, so it picks up the current base
                // label; the cached copy is reused until InvalidateStyles clears it. The other
                // derived styles follow the same pattern.
                if (_title == null)
                {
                    _title = new GUIStyle(_skin.label);
                    _title.fontSize = 15;
                    _title.fontStyle = FontStyle.Bold;
                    // Accent-colored text, as in Section and Value.
                    _title.normal.textColor = CAccent;
                    _title.alignment = TextAnchor.MiddleLeft;
                }
                return _title;
            }
        }

        public static GUIStyle Section
        {
            get
            {
                Ensure();
                if (_section == null)
                {
                    _section = new GUIStyle(_skin.label);
                    _section.fontSize = 13;
                    _section.fontStyle = FontStyle.Bold;
                    _section.normal.textColor = CAccent;
                    _section.padding = new RectOffset(4, 4, 6, 4);
                }
                return _section;
            }
        }

        public static GUIStyle Help
        {
            get
            {
                Ensure();
                if (_help == null)
                {
                    _help = new GUIStyle(_skin.label);
                    _help.fontSize = 11;
                    // Wraps, unlike the base label, so long help text flows onto several lines
                    // within the given width.
                    _help.wordWrap = true;
                    _help.normal.textColor = TextHelp;
                    _help.padding = new RectOffset(8, 8, 4, 6);
                }
                return _help;
            }
        }

        public static GUIStyle Value
        {
            get
            {
                Ensure();
                if (_value == null)
                {
                    _value = new GUIStyle(_skin.label);
                    _value.fontSize = 12;
                    _value.fontStyle = FontStyle.Bold;
                    _value.normal.textColor = CAccent;
                    // Right aligned, so values sit against the right edge of their rect.
                    _value.alignment = TextAnchor.MiddleRight;
                }
                return _value;
            }
        }

        public static GUIStyle Tab
        {
            get
            {
                Ensure();
                if (_tab == null)
                {
                    // Cloned from the skin's button, so a tab keeps the button's hover and pressed
                    // textures and changes only font size, padding and margin.
                    _tab = new GUIStyle(_skin.button);
                    _tab.fontSize = 11;
                    _tab.padding = new RectOffset(6, 6, 5, 5);
                    _tab.margin = new RectOffset(1, 1, 1, 1);
                }
                return _tab;
            }
        }

        public static GUIStyle TabOn
        {
            get
            {
                Ensure();
                if (_tabOn == null)
                {
                    // Cloned through the Tab getter rather than the field, which builds Tab first
                    // if needed; normal and hover then take the pressed orange so the chosen tab
                    // stays highlighted.
                    _tabOn = new GUIStyle(Tab);
                    _tabOn.normal.background = _buttonActive;
                    _tabOn.hover.background = _buttonActive;
                    _tabOn.normal.textColor = Color.white;
                    _tabOn.fontStyle = FontStyle.Bold;
                }
                return _tabOn;
            }
        }

        public static GUIStyle Badge
        {
            get
            {
                Ensure();
                if (_badgeStyle == null)
                {
                    _badgeStyle = new GUIStyle(_skin.label);
                    _badgeStyle.fontSize = 11;
                    // The only derived label style with its own background: the slightly
                    // transparent badge texture.
                    _badgeStyle.normal.background = _badge;
                    _badgeStyle.normal.textColor = TextDim;
                    _badgeStyle.padding = new RectOffset(8, 8, 5, 5);
                    _badgeStyle.alignment = TextAnchor.MiddleLeft;
                }
                return _badgeStyle;
            }
        }

        public static GUIStyle Group
        {
            get
            {
                Ensure();
                if (_group == null)
                {
                    // Also a button clone, with dim text that GroupOn replaces with white on the
                    // accent texture.
                    _group = new GUIStyle(_skin.button);
                    _group.fontSize = 12;
                    _group.fontStyle = FontStyle.Bold;
                    _group.padding = new RectOffset(8, 8, 5, 5);
                    _group.margin = new RectOffset(2, 2, 2, 2);
                    _group.normal.textColor = TextDim;
                }
                return _group;
            }
        }

        public static GUIStyle GroupOn
        {
            get
            {
                Ensure();
                if (_groupOn == null)
                {
                    // Built from the Group getter, as TabOn is from Tab; it uses _accent, whose
                    // color matches _buttonActive, as a separate texture.
                    _groupOn = new GUIStyle(Group);
                    _groupOn.normal.background = _accent;
                    _groupOn.hover.background = _accent;
                    _groupOn.normal.textColor = Color.white;
                    _groupOn.hover.textColor = Color.white;
                }
                return _groupOn;
            }
        }

        public static GUIStyle OptionLabel
        {
            get
            {
                Ensure();
                if (_optionLabel == null)
                {
                    _optionLabel = new GUIStyle(_skin.label);
                    _optionLabel.fontSize = 12;
                    _optionLabel.wordWrap = true;
                    _optionLabel.alignment = TextAnchor.MiddleLeft;
                    _optionLabel.padding = new RectOffset(4, 8, 3, 3);
                }
                return _optionLabel;
            }
        }

        public static GUIStyle StatusHead
        {
            get
            {
                Ensure();
                if (_statusHead == null)
                {
                    _statusHead = new GUIStyle(_skin.label);
                    _statusHead.fontSize = 12;
                    _statusHead.fontStyle = FontStyle.Bold;
                    _statusHead.padding = new RectOffset(2, 2, 1, 1);
                }
                return _statusHead;
            }
        }

        public static GUIStyle StatusLabel
        {
            get
            {
                Ensure();
                if (_statusLabel == null)
                {
                    _statusLabel = new GUIStyle(_skin.label);
                    _statusLabel.fontSize = 11;
                    _statusLabel.fontStyle = FontStyle.Bold;
                    // Right aligned with extra right padding while StatusValue has extra left
                    // padding, so a label and its value placed side by side keep a small gap.
                    _statusLabel.alignment = TextAnchor.MiddleRight;
                    _statusLabel.padding = new RectOffset(2, 8, 1, 1);
                }
                return _statusLabel;
            }
        }

        public static GUIStyle StatusValue
        {
            get
            {
                Ensure();
                if (_statusValue == null)
                {
                    _statusValue = new GUIStyle(_skin.label);
                    _statusValue.fontSize = 11;
                    _statusValue.fontStyle = FontStyle.Bold;
                    _statusValue.padding = new RectOffset(3, 2, 1, 1);
                }
                return _statusValue;
            }
        }

        public static GUIStyle Mono
        {
            get
            {
                Ensure();
                if (_mono == null)
                {
                    _mono = new GUIStyle(_skin.label);
                    _mono.fontSize = 11;
                    // Small dim text in the base label font.
                    _mono.normal.textColor = TextDim;
                    _mono.alignment = TextAnchor.MiddleLeft;
                    _mono.padding = new RectOffset(2, 2, 1, 1);
                }
                return _mono;
            }
        }

        public static GUIStyle Wrap
        {
            get
            {
                Ensure();
                if (_wrap == null)
                {
                    _wrap = new GUIStyle(_skin.label);
                    _wrap.fontSize = 12;
                    _wrap.wordWrap = true;
                    _wrap.normal.textColor = TextBright;
                    _wrap.padding = new RectOffset(4, 4, 3, 3);
                }
                return _wrap;
            }
        }

        /// <summary>
        /// Cache fields for the derived styles; null means not yet cloned or cleared by
        /// InvalidateStyles, and each getter rebuilds its own on the next access.
        /// </summary>
        private static GUIStyle _title, _section, _help, _value, _tab, _tabOn, _badgeStyle, _mono, _wrap,
            _group, _groupOn, _statusHead, _statusLabel, _statusValue, _optionLabel;

        /// <summary>Reset lazily-built derived styles so they re-clone from the (rebuilt) base skin.</summary>
        public static void InvalidateStyles()
        {
            // Only the references are dropped: GUIStyle is a plain managed class, not a Unity
            // Object, so unlike the textures it needs no Destroy.
            _title = _section = _help = _value = _tab = _tabOn = _badgeStyle = _mono = _wrap = null;
            _group = _groupOn = _statusHead = _statusLabel = _statusValue = _optionLabel = null;
        }

        /// <summary>Fills a rect with the given solid texture (no-op-safe).</summary>
        public static void Fill(Rect r, Texture2D tex)
        {
            // The == null test on a Texture2D uses Unity's Object comparison, so both a null and a
            // destroyed texture return without drawing.
            if (tex == null) return;
            // DrawTexture stretches the single pixel over the rect, giving a solid fill in that
            // color.
            GUI.DrawTexture(r, tex);
        }
    }
}
