// A plain stand-in for the Unity engine, not Unity itself: only the types and members that the
// project's scripts call, enough for them to run in the text player (Player.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
    public string name;
    internal bool destroyed;

    // false for null and for destroyed objects, as in Unity
    public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

    /// <summary>
    /// Unity delays destruction to the end of the frame and also removes components passed to
    /// Destroy; this stub removes a GameObject at once and ignores anything else.
    /// </summary>
    public static void Destroy(Object o) {
        if (o is GameObject go && go) go.Remove();
    }

    // Copies a prefab (or a scene object) with its children and components into the scene.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
        // The rotation argument is ignored, and only GameObjects can be copied, unlike Unity.
        GameObject copy = Copy((GameObject)(Object)original, null);
        copy.transform.position = position;
        return (T)(Object)copy;
    }

    static GameObject Copy(GameObject source, Transform parent) {
        GameObject go = new GameObject(source.name + (parent == null ? "(Clone)" : "")) { tag = source.tag };
        go.transform.localScale = source.transform.localScale;
        go.transform.position = source.transform.position;
        go.transform.parent = parent;
        foreach (Component c in source.components.Where(c => !(c is Transform)))
            go.components.Add(c.CopyTo(go));
        foreach (Transform child in source.transform.children)
            Copy(child.gameObject, go.transform);
        return go;
    }
}

public class GameObject : Object {
    public string tag = "Untagged";
    internal readonly List<Component> components = new List<Component>();
    public Transform transform { get { return (Transform)components[0]; } }

    public GameObject(string name) {
        this.name = name;
        components.Add(new Transform { gameObject = this });
        Player.Objects.Add(this);
    }

    internal void Remove() {
        destroyed = true;
        Player.Objects.Remove(this);
        foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
    }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

    public T GetComponentInChildren<T>() where T : Component {
        return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// A message that no component handles is silently dropped, unlike Unity, which logs an error
    /// by default.
    /// </summary>
    public void SendMessage(string methodName, object value = null) {
        foreach (Component c in components.ToList()) {
            MethodInfo m = c.GetType().GetMethod(methodName, Player.Flags);
            if (m != null) Player.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public static GameObject Find(string name) { return Player.Objects.FirstOrDefault(o => o.name == name); }
    /// <summary>
    /// An undefined tag gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindWithTag(string tag) { return Player.Objects.FirstOrDefault(o => o.tag == tag); }
    public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

    public static GameObject CreatePrimitive(PrimitiveType type) {
        GameObject go = new GameObject(type.ToString());
        // Unity's primitive also gets a mesh filter and a collider; this one only gets a Renderer.
        go.AddComponent<Renderer>();
        return go;
    }
}

public enum PrimitiveType { Sphere }

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

    internal Component CopyTo(GameObject go) {
        // The shallow copy makes a cloned Renderer share its Material with the original, whereas
        // Unity's material gives each instance its own.
        Component c = (Component)MemberwiseClone();
        c.gameObject = go;
        return c;
    }
}

public class Transform : Component {
    /// <summary>
    /// Setting parent here keeps position as it is, and moving a parent does not move its children,
    /// unlike Unity's world and local positions.
    /// </summary>
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal readonly List<Transform> children = new List<Transform>();
    Transform _parent;
    public Transform parent {
        get { return _parent; }
        set { _parent?.children.Remove(this); _parent = value; _parent?.children.Add(this); }
    }
}

public class MonoBehaviour : Component {
    internal bool started;

    public void StartCoroutine(IEnumerator routine) { Player.Step(new Player.Routine { owner = this, body = routine }); }

    public void StartCoroutine(string methodName) {
        if (Player.Call(this, GetType().GetMethod(methodName, Player.Flags), null) is IEnumerator e) StartCoroutine(e);
    }
}

public class WaitForSeconds {
    internal readonly int ms;
    public WaitForSeconds(float seconds) { ms = (int)Math.Round(seconds * 1000); }
}

public class Material : Object { public Color color = new Color(1, 1, 1); }

public class Renderer : Component {
    public Material material = new Material();
}

public class TextMesh : Component { public string text; }
public class Light : Component { }
public class Camera : Component { }

public class ParticleAnimator : Component {
    Color[] _colors = new Color[5];
    public Color[] colorAnimation { get { return (Color[])_colors.Clone(); } set { _colors = (Color[])value.Clone(); } }
}

public class TextAsset : Object {
    public string text { get; private set; }
    public TextAsset(string text) { this.text = text; }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a); }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
}

public struct Quaternion { public static Quaternion identity { get { return new Quaternion(); } } }

public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
    public override string ToString() { return "(" + x + ", " + y + ", " + width + ", " + height + ")"; }
}

public static class RenderSettings { public static Color ambientLight; }

public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, LinuxPlayer }

public static class Application {
    public static bool isWebPlayer { get { return false; } }
    public static RuntimePlatform platform {
        get { return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
    }
    // The scene is swapped at the end of the frame.
    public static void LoadLevel(string name) { Player.LevelToLoad = name; }
}

public static class Screen {
    /// <summary>
    /// The size is fixed, unlike Unity, which reports the window size.
    /// </summary>
    public static int width { get { return 1024; } }
    public static int height { get { return 768; } }
}

public static class Random {
    static readonly System.Random _random = new System.Random();
    public static int Range(int min, int max) { return _random.Next(min, max); }
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
}

public static class Input {
    internal static bool held;
    internal static float mouseX, mouseY;
    public static bool GetMouseButton(int button) { return button == 0 && held; }
    // Unity's screen coordinates start at the bottom left.
    public static Vector3 mousePosition { get { return new Vector3(mouseX, Screen.height - mouseY, 0); } }
}
}
