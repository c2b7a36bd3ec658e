// A plain stand-in for Unity's immediate-mode GUI, not Unity itself: each call is recorded for the
// text player's printed screen; Button and TextField answer the player's click and typing.
using System.Collections.Generic;

namespace UnityEngine {

public class Texture2D : Object {
    public int width { get; private set; }
    public int height { get; private set; }
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public class GUISkin : Object { }

public class GUIStyleState { public Texture2D background; }

public class GUIStyle {
    public GUIStyleState normal = new GUIStyleState();
    /// <summary>
    /// The style name is ignored and a blank style is returned, unlike Unity, which looks up that
    /// style in the current skin.
    /// </summary>
    public static implicit operator GUIStyle(string styleName) { return new GUIStyle(); }
}

public static class GUI {
    public static GUISkin skin;
    internal static readonly List<string> Drawn = new List<string>();
    internal static bool clicked;
    internal static string typed;
    internal static Rect? focus;

    static void Draw(string kind, Rect position, string content) { Drawn.Add(kind + " " + position + " " + content); }

    static string Name(Texture2D image) { return image == null ? "[none]" : "[" + image.name + "]"; }

    public static void Label(Rect position, string text, GUIStyle style = null) { Draw("Label", position, text); }
    public static void Label(Rect position, Texture2D image) { Draw("Label", position, Name(image)); }

    /// <summary>
    /// Typing never reaches a text area, so it always returns its input unchanged.
    /// </summary>
    public static string TextArea(Rect position, string text) {
        Draw("TextArea", position, text);
        return text;
    }

    public static bool Button(Rect position, string text, GUIStyle style = null) { return Press("Button", position, text); }
    public static bool Button(Rect position, Texture2D image, GUIStyle style = null) { return Press("Button", position, Name(image)); }

    static bool Press(string kind, Rect position, string content) {
        Draw(kind, position, content);
        return Hit(position);
    }

    // The frame's click is taken by the first control that it falls inside.
    static bool Hit(Rect position) {
        if (!clicked || !position.Contains(Input.mouseX, Input.mouseY)) return false;
        clicked = false;
        return true;
    }

    public static string TextField(Rect position, string text, int maxLength = int.MaxValue) {
        if (Hit(position)) focus = position;
        if (focus.Equals(position) && typed != null) {
            text = typed;
            typed = null;
        }
        if (text.Length > maxLength) text = text.Substring(0, maxLength);
        Draw("TextField", position, "\"" + text + "\"");
        return text;
    }
}
}
