// The start: it does the host's part and no more. It registers the two scenes as the Unity scenes
// would hold them, builds them in code (no scene files, no art: textures are blank placeholders)
// and starts the text player on "StartMenu".
using System;
using System.IO;
using UnityEngine;

public static class Program {

    public static void Main() {
        RegisterScenes();
        Player.Run("StartMenu", Console.In);
    }

    /// <summary>
    /// Only builders are stored here, and nothing is built until Player.Load runs one, so each load
    /// of a scene gets new objects. A scene name with no builder makes Player.Load throw.
    /// </summary>
    public static void RegisterScenes() {
        Player.Scenes["StartMenu"] = () => {
            StartMenuGUI menu = new GameObject("StartMenu").AddComponent<StartMenuGUI>();
            menu.gSkin = new GUISkin { name = "gSkin" };
            menu.backdrop = Blank("backdrop");
        };
        Player.Scenes["TheGame"] = BuildTheGame;
    }

    static void BuildTheGame() {
        GameObject ball = new GameObject("Ball01");
        ball.AddComponent<Renderer>().material.color = new Color(0, 0, 0);
        new GameObject("RTColorPicker").AddComponent<RTColorPicker>();
        new GameObject("ModelText") { tag = "ModelText" }.AddComponent<TextMesh>();
        ParticleAnimator particles = new GameObject("Particles").AddComponent<ParticleAnimator>();

        GameObject surface = new GameObject("DrawingSurface") { tag = "DrawingSurface" };
        surface.AddComponent<Renderer>();
        // MakePrefab takes the surface out of the scene's object list, so FindWithTag and the
        // frame loop skip it until a copy is made with Instantiate.
        Player.MakePrefab(surface);
        GameObject brush = new GameObject("PaintBrush") { tag = "PaintBrush" };
        GameObject pen = new GameObject("Pen") { tag = "Pen" };
        // The pen is parented before MakePrefab, so the recursion also takes the pen out of the
        // scene, and Instantiate of the brush copies the pen with it; only copies run Pen.Update.
        pen.transform.parent = brush.transform;
        pen.AddComponent<Pen>();
        Player.MakePrefab(brush);

        // All the game scripts share this one object, and the tests find GameState through its
        // MainCamera tag.
        GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
        GameState state = main.AddComponent<GameState>();
        state.drawingSurface = surface;
        state.paintBrush = brush;
        // words.txt is read from the program's base directory every time TheGame is built, and a
        // missing file throws there.
        state.WordDataBase = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "words.txt")));
        hudGUI hud = main.AddComponent<hudGUI>();
        hud.hudSkin = new GUISkin { name = "hudSkin" };
        hud.logo = Blank("logo");
        hud.star1 = Blank("star1");
        hud.star2 = Blank("star2");
        hud.star3 = Blank("star3");
        hud.star4 = Blank("star4");
        hud.star5 = Blank("star5");
        ArtGUI art = main.AddComponent<ArtGUI>();
        art.Skin = new GUISkin { name = "Skin" };
        art.ColorBoxBtnStyle = new GUIStyle();
        art.penIcon = Blank("penIcon");
        art.Ball01 = ball;
        art.ParticleSystem = particles;
    }

    /// <summary>
    /// The name is what the printed screen shows in brackets for a texture, such as [star5].
    /// </summary>
    static Texture2D Blank(string name) { return new Texture2D(64, 64) { name = name }; }
}
