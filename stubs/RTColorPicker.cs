// A small working replacement for the RTColorPicker asset, which is not here: written from its
// caller ArtGUI, with only the members that ArtGUI calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class RGBColor {
    public float r, g, b, a;
    public RGBColor(Color c) { r = c.r; g = c.g; b = c.b; a = c.a; }
    public Color ToUnityColor() { return new Color(r, g, b, a); }
}

public delegate void ColorChangeHandler(RGBColor color, string tag);
public delegate void ColorCloseHandler(RGBColor oldColor, RGBColor newColor);

public class RTColorPicker : MonoBehaviour {

    public event ColorChangeHandler OnColorChangeEvent;
    public event ColorCloseHandler OnColorOKEvent;
    public event ColorCloseHandler OnColorCancelEvent;

    float _x, _y;
    bool _open;
    Material _material;
    Color _oldColor;
    string _hex;
    readonly List<Color> _customColors = new List<Color>();

    public void SetPos(float x, float y) { _x = x; _y = y; }

    // One colour a line as hex RRGGBB or RRGGBBAA; a bad line is skipped.
    public void LoadCustomColors(string text) {
        foreach (string line in text.Split('\n')) {
            Color c;
            if (TryParseHex(line.Trim(), out c)) _customColors.Add(c);
        }
    }

    public bool ColorSampleBox(Rect rect, Color color, bool isButton) {
        if (isButton) return GUI.Button(rect, ToHex(color));
        GUI.Label(rect, ToHex(color));
        return false;
    }

    public void Show(Material material) {
        _material = material;
        _oldColor = material.color;
        _hex = ToHex(_oldColor);
        _open = true;
    }

    void OnGUI() {
        if (!_open) return;
        int rows = (_customColors.Count + 5) / 6;
        GUI.Label(new Rect(_x, _y, 220, 110 + 35 * rows), "Color Picker", "window");
        string text = GUI.TextField(new Rect(_x + 10, _y + 25, 200, 25), _hex);
        Color c;
        if (text != _hex && TryParseHex(text, out c)) SetColor(c);
        _hex = text;
        if (GUI.Button(new Rect(_x + 10, _y + 60, 95, 30), "OK")) {
            _open = false;
            if (OnColorOKEvent != null) OnColorOKEvent(new RGBColor(_oldColor), new RGBColor(_material.color));
        }
        if (GUI.Button(new Rect(_x + 115, _y + 60, 95, 30), "Cancel")) {
            Color newColor = _material.color;
            _material.color = _oldColor;
            _open = false;
            if (OnColorCancelEvent != null) OnColorCancelEvent(new RGBColor(_oldColor), new RGBColor(newColor));
        }
        for (int i = 0; _open && i < _customColors.Count; i++) {
            if (ColorSampleBox(new Rect(_x + 10 + 35 * (i % 6), _y + 100 + 35 * (i / 6), 30, 30), _customColors[i], true)) {
                SetColor(_customColors[i]);
                _hex = ToHex(_customColors[i]);
            }
        }
    }

    void SetColor(Color c) {
        _material.color = c;
        if (OnColorChangeEvent != null) OnColorChangeEvent(new RGBColor(c), string.Empty);
    }

    static string ToHex(Color c) {
        string hex = Byte(c.r) + Byte(c.g) + Byte(c.b);
        return c.a >= 1 ? hex : hex + Byte(c.a);
    }

    static string Byte(float v) { return ((int)Math.Round(Math.Clamp(v, 0, 1) * 255)).ToString("X2"); }

    static bool TryParseHex(string hex, out Color c) {
        uint v;
        c = new Color();
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out v)) return false;
        if (hex.Length == 6) v = (v << 8) | 0xFF;
        c = new Color((v >> 24) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
        return true;
    }
}
