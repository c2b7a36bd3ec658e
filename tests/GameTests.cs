/*
 * Plays the start's scenes end to end through Player.Command strings and checks what the printed
 * screen, the objects and some statics show. The constructor registers the scenes, resets the
 * static fields that outlive a scene load (the player's names, the trial count and length, and the
 * pen size and colour) and loads StartMenu. Dispose puts the trial count and length back to 60.
 * The helpers run commands and keep the last screen, poll until a text shows up, and read the ball
 * colour, the model word and private GameState fields by reflection. Click positions use the same
 * coordinates as the Rects in the printed screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the start's scenes through the player's commands, with 6 trials of 1 second.
/// </summary>
public class GameTests : IDisposable {

    /// <summary>
    /// The swatch Rects checked in CustomColorsShowAsSwatchesInThePicker put the picker at (100,
    /// 100), so HexField falls in the text field at (110, 125, 200, 25), and OK and Cancel fall in
    /// the buttons at (110, 160) and (215, 160).
    /// </summary>
    const string Swatch = "click 280 20", HexField = "click 150 130", OK = "click 120 170", Cancel = "click 240 170";
    const string Star3 = "click 490 720", Next = "click 810 730";

    public GameTests() {
        Program.RegisterScenes();
        StartMenuGUI.firstName = StartMenuGUI.lastName = string.Empty;
        GameState.numTrials = 6;
        GameState.trialTime = 1;
        Pen.penSize = 1;
        Pen.penColor = new Color(0, 0, 0);
        Player.Load("StartMenu");
    }

    public void Dispose() {
        GameState.numTrials = 60;
        GameState.trialTime = 60;
    }

    /// <summary>
    /// Only the screen printed after the last command is returned; the screens before it are
    /// dropped.
    /// </summary>
    static string Run(params string[] commands) {
        string screen = null;
        foreach (string c in commands) screen = Player.Command(c);
        return screen;
    }

    // A word slot that has had its share is redrawn next frame, so a trial may start a little late.
    static string WaitFor(string text) {
        string screen = Run("wait 0.5");
        // After at most 201 waits of 0.5 s, about 100 s of game time, it gives up and returns the
        // last screen, so the caller's assertion reports the failure.
        for (int i = 0; i < 200 && !screen.Contains(text); i++) screen = Run("wait 0.5");
        return screen;
    }

    /// <summary>
    /// Clicks the first-name field, types, clicks the last-name field, types, then presses Play.
    /// </summary>
    static string Play() { return Run("click 300 450", "type Ada", "click 600 450", "type Lovelace", "click 512 580"); }

    static Color Ball() { return GameObject.Find("Ball01").GetComponent<Renderer>().material.color; }

    static string Word() { return GameObject.FindWithTag("ModelText").GetComponent<TextMesh>().text; }

    static T Field<T>(string name) {
        GameState state = GameObject.FindWithTag("MainCamera").GetComponent<GameState>();
        // The field is looked up by name at run time, so renaming a private GameState field breaks
        // the tests only when they run.
        return (T)typeof(GameState).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(state);
    }

    [Fact]
    public void StartMenuTakesTheNameAndPlayNeedsBoth() {
        Assert.Contains("Draw a picture to describe the word!", Run("wait 0"));
        // The 31-character name is cut to its first 20 by the field's maxLength, and Play does
        // nothing while the last name is still empty.
        Run("click 300 450", "type Ada Augusta Byron King Lovelace", "click 512 580");
        Assert.Equal("Ada Augusta Byron Ki", StartMenuGUI.firstName);
        Assert.Equal("StartMenu", Player.Scene);
        Run("click 600 450", "type Lovelace", "click 512 580");
        Assert.Equal("TheGame", Player.Scene);
    }

    [Fact]
    public void TrialCountsDownTakesARatingAndGoesOnWithNext() {
        Play();
        string[] words = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "words.txt")).Split('\n');
        Assert.Contains(Word(), words);
        Assert.Contains("Ready", Run("wait 0.5"));
        Assert.Contains("Set", Run("wait 1"));
        Assert.Contains("Draw!", Run("wait 1"));
        Assert.Contains("Time: 1 Sec", Run("wait 1"));
        Assert.Contains("Time's Up!", Run("wait 2"));
        Assert.Contains("[star5]", Run("wait 2"));
        // The surface is fetched before the rating, so the test can check that this one is
        // destroyed (its bool turns false) while a new surface and brush take its place.
        GameObject surface = GameObject.FindWithTag("DrawingSurface");
        Assert.DoesNotContain("[star5]", Run(Star3));
        // Star3 stores rating 3 in slot 0, the first trial.
        Assert.Equal(3, Field<int[]>("_responseData")[0]);
        Assert.False(surface);
        Assert.True(GameObject.FindWithTag("DrawingSurface") && GameObject.FindWithTag("PaintBrush"));
        string screen = Run("wait 1", Next);
        Assert.Contains("Trial: 2/6", screen);
        Assert.Contains(Word(), words);
    }

    [Fact]
    public void GameEndsAfterTheLastTrialAndShowsEachWordItsShare() {
        Play();
        string[] shown = new string[6];
        for (int i = 0; i < 6; i++) {
            WaitFor("[star3]");
            shown[i] = Word();
            Run(Star3);
            if (i < 5) Assert.Contains("Next", Run("wait 1"));
            Run(Next);
        }
        string screen = Run("wait 1");
        Assert.Contains("GAME OVER!", screen);
        Assert.DoesNotContain("Next", screen);
        Assert.DoesNotContain("GAME OVER!", Run("wait 3"));
        Assert.Equal("Idle", GameObject.FindWithTag("MainCamera").GetComponent<GameState>().GetState());
        // Six different words, each shown numTrials / 6 times: once here.
        Assert.All(Field<int[]>("_modelCount"), count => Assert.Equal(1, count));
        Assert.Equal(6, shown.Distinct().Count());
    }

    [Fact]
    public void PickerSetsBallColorAndCancelPutsItBack() {
        Play();
        Assert.Contains("Cancel", Run(Swatch));
        // The click gives the field focus, and the typed text is taken on the next frame; 33, 66
        // and CC are 51, 102 and 204, which divided by 255 give 0.2, 0.4 and 0.8.
        Run(HexField, "type 3366CC");
        Assert.Equal(new Color(0.2f, 0.4f, 0.8f), Ball());
        // The field keeps its focus, so this text reaches it too, but it is not valid hex, so the
        // colour stays.
        Run("type 33ZZCC");
        Assert.Equal(new Color(0.2f, 0.4f, 0.8f), Ball());
        Assert.DoesNotContain("Cancel", Run(Cancel));
        // Cancel puts back the black that BuildTheGame gave the ball.
        Assert.Equal(new Color(0, 0, 0), Ball());
        Run(Swatch, HexField, "type 3366CC80");
        Assert.DoesNotContain("Cancel", Run(OK));
        // The alpha byte 80 is 128, so alpha is 128 / 255.
        Assert.Equal(new Color(0.2f, 0.4f, 0.8f, 128 / 255f), Ball());
    }

    [Fact]
    public void CustomColorsShowAsSwatchesInThePicker() {
        string directory = Environment.CurrentDirectory;
        // The file is written into a fresh directory made current, and the picker is expected to
        // load its custom colours from there.
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
        try {
            File.WriteAllText("custom_colors.txt", "FF0000\nnot a colour\n00FF0080\n");
            Play();
            string screen = Run(Swatch);
            // The bad line is skipped, so the two colours fill swatch slots 0 and 1 at x = 110 +
            // 35 * i, and slot 2 at x = 180 stays empty.
            Assert.Contains("(110, 200, 30, 30) FF0000", screen);
            Assert.Contains("(145, 200, 30, 30) 00FF0080", screen);
            Assert.DoesNotContain("(180, 200", screen);
            Run("click 120 210");
            Assert.Equal(new Color(1, 0, 0), Ball());
        }
        finally {
            Environment.CurrentDirectory = directory;
        }
    }

    /// <summary>
    /// Each Sphere line is a dot that a Pen has left, as listed by Print.
    /// </summary>
    static string[] Dots(string screen) { return screen.Split('\n').Where(l => l.Contains("Sphere at")).ToArray(); }

    [Fact]
    public void DragDrawsDotsOnTheSurfaceAndTheRatingClearsThem() {
        Play();
        Assert.Equal("(4.0, 1.0, 5.0)", GameObject.FindWithTag("DrawingSurface").transform.localScale.ToString());
        string[] dots = Dots(Run("drag 300 300 500 300"));
        // A drag runs 11 frames, i = 0 to 10, with the button held, so it leaves one dot per
        // frame; the y of 300 becomes 768 - 300 = 468.
        Assert.Equal(11, dots.Length);
        Assert.Contains("Sphere at (300.0, 468.0, 0.0)", dots[0]);
        Assert.Contains("Sphere at (500.0, 468.0, 0.0)", dots[10]);
        WaitFor("[star3]");
        // Rating destroys the surface, and the dots go with it as its children.
        Assert.Empty(Dots(Run(Star3)));
    }

    [Fact]
    public void ToolbarButtonsSetTheSizeOfTheDotsThatFollow() {
        Play();
        // Each click hits one toolbar size button, and a drag of zero length leaves all its dots
        // at one spot; Last is the newest.
        Assert.Contains("scale (0.5, 0.5, 0.5)", Dots(Run("click 87 27", "drag 300 300 300 300")).Last());
        Assert.Contains("scale (4.0, 4.0, 4.0)", Dots(Run("click 140 20", "drag 300 300 300 300")).Last());
        Assert.Contains("scale (1.0, 1.0, 1.0)", Dots(Run("click 110 25", "drag 300 300 300 300")).Last());
    }

    [Fact]
    public void PickedColorDrawsAfterOKInThisTrialAndTheNextButNotAfterCancel() {
        // Pen.penColor is static, so the red picked with OK is expected to carry over to the next
        // trial's new pen, and the green that was cancelled is not.
        const string Red = "color RGBA(1.000, 0.000, 0.000, 1.000)";
        Play();
        Run(Swatch, HexField, "type FF0000", OK);
        Run(Swatch, HexField, "type 00FF00", Cancel);
        Assert.Contains(Red, Dots(Run("drag 300 300 310 300")).Last());
        WaitFor("[star3]");
        Run(Star3, "wait 1", Next);
        Assert.Contains(Red, Dots(Run("drag 300 300 310 300")).Last());
    }
}
