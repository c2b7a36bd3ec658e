// A plain stand-in for the Unity player loop, not Unity itself: it runs frames of 0.1 s of game
// time, reads the player's commands and prints the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {

public static class Player {
    internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // Scenes by name, as the build settings would hold them; each builds its objects when loaded.
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
    public static string Scene { get; private set; }
    public static int TimeMs { get; private set; }
    internal static readonly List<GameObject> Objects = new List<GameObject>();
    internal static string LevelToLoad;

    internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int resumeAt; }
    static readonly List<Routine> _routines = new List<Routine>();

    internal static object Call(object target, MethodInfo method, object[] args) {
        // With DoNotWrapExceptions, an exception in a game script ends the run, unlike Unity,
        // which logs it and keeps going.
        return method == null ? null : method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static void Send(MonoBehaviour b, string message) { Call(b, b.GetType().GetMethod(message, Flags, Type.EmptyTypes), null); }

    // Runs a coroutine up to its next yield.
    internal static void Step(Routine r) {
        _routines.Remove(r);
        if (!r.body.MoveNext()) return;
        r.resumeAt = TimeMs + (r.body.Current is WaitForSeconds w ? w.ms : 1);
        _routines.Add(r);
    }

    public static void Load(string scene) {
        foreach (GameObject o in Objects) o.destroyed = true;
        Objects.Clear();
        _routines.Clear();
        GUI.focus = null;
        Scene = scene;
        LevelToLoad = null;
        Scenes[scene]();
    }

    // Takes an object and its children out of the scene, so that it serves as a prefab.
    public static void MakePrefab(GameObject o) {
        Objects.Remove(o);
        foreach (Transform child in o.transform.children) MakePrefab(child.gameObject);
    }

    /// <summary>
    /// Game time moves by a fixed 100 ms a frame and OnGUI runs once a frame, unlike Unity, which
    /// measures real frame time and calls OnGUI once per GUI event.
    /// </summary>
    public static void Frame() {
        TimeMs += 100;
        List<MonoBehaviour> behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.gameObject)) {
            b.started = true;
            Send(b, "Start");
        }
        foreach (MonoBehaviour b in behaviours.Where(b => b.gameObject)) Send(b, "Update");
        foreach (Routine r in _routines.Where(r => r.resumeAt <= TimeMs).ToList())
            if (r.owner.gameObject) Step(r); else _routines.Remove(r);
        GUI.Drawn.Clear();
        foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.gameObject)) Send(b, "OnGUI");
        GUI.clicked = false;
        if (LevelToLoad != null) Load(LevelToLoad);
    }

    // One command: click X Y, type TEXT, wait S or drag X1 Y1 X2 Y2; then one more frame and the screen.
    public static string Command(string line) {
        line = line.Trim();
        string[] p = line.Split(' ');
        float[] n = p.Skip(1).Select(s => float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
        if (p[0] == "click" && n.Length == 2) {
            Input.mouseX = n[0];
            Input.mouseY = n[1];
            GUI.clicked = true;
            GUI.focus = null;
            Frame();
        }
        else if (p[0] == "type" && line.Length > 4) GUI.typed = line.Substring(5);
        else if (p[0] == "wait" && n.Length == 1) for (int i = 0; i < Math.Round(n[0] * 10); i++) Frame();
        else if (p[0] == "drag" && n.Length == 4) {
            Input.held = true;
            for (int i = 0; i <= 10; i++) {
                Input.mouseX = n[0] + (n[2] - n[0]) * i / 10;
                Input.mouseY = n[1] + (n[3] - n[1]) * i / 10;
                Frame();
            }
            Input.held = false;
        }
        else return "commands: click X Y | type TEXT | wait S | drag X1 Y1 X2 Y2\n";
        Frame();
        return Print();
    }

    public static string Print() {
        StringBuilder s = new StringBuilder("== " + Scene + ", time " + (TimeMs / 1000.0).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " s\n");
        foreach (string d in GUI.Drawn) s.AppendLine("  " + d);
        foreach (GameObject o in Objects) {
            TextMesh mesh = o.GetComponent<TextMesh>();
            Renderer renderer = o.GetComponent<Renderer>();
            if (mesh != null) s.AppendLine("  TextMesh " + o.name + ": " + mesh.text);
            if (renderer != null)
                s.AppendLine("  " + o.name + " at " + o.transform.position + " scale " + o.transform.localScale + " color " + renderer.material.color);
        }
        return s.ToString();
    }

    public static void Run(string firstScene, TextReader input) {
        Load(firstScene);
        Frame();
        Console.Write(Print());
        for (string line = input.ReadLine(); line != null; line = input.ReadLine())
            Console.Write(Command(line));
    }
}
}
