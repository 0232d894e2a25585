/*
 * Drives the barber scene through Player presses, waits and sends, then checks GameController and
 * GameManager state, active objects and captured console output. Tests reseed UnityEngine.Random
 * before loading, either through Load or directly, so the rolled targets come out the same on
 * every run. Match and MatchAll read the rolled target style and color from the controller and
 * replay the button sequence in Plans to reach them. Each tool gets a wait long enough to finish
 * before the next press. Log swaps Console.Out around an action to capture analytics, ads and
 * sound lines.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BarberTests
{
    /// <summary>
    /// Button-name prefixes for the three elements, indexed 0 to 2 in the same order as Plans and
    /// as the element index used by SetElement and the reflected fields in ToolMovesStyle.
    /// </summary>
    static readonly string[] Elements = { "Bak", "Musr", "Bred" };

    // The tool buttons that take each element from style 0 to the style at that index.
    static readonly string[][][] Plans =
    {
        new[] { new string[0], new[] { "Razor" }, new[] { "Razor", "Scissor" } },
        new[] { new string[0], new[] { "Scissor" }, new[] { "Scissor", "ElectroRazor" }, new[] { "Comb" }, new[] { "Scissor", "Comb" } },
        new[] { new string[0], new[] { "Scissor" }, new[] { "Scissor", "Razor" }, new[] { "Scissor", "Comb" }, new[] { "Scissor", "Razor", "Comb" } },
    };

    static GameController GC => GameController.Instance;
    /// <summary>
    /// First throws when no object has the name, so a misspelled button or marker name fails at the
    /// lookup instead of yielding null.
    /// </summary>
    static GameObject Obj(string name) => EngineHost.Objects.First(o => o.name == name);
    static string Text(string name) => Obj(name).GetComponent<Text>().text;
    /// <summary>
    /// True when the camera sits within 0.05 units of the named point, so callers must first wait
    /// long enough for any camera move to finish.
    /// </summary>
    static bool At(string point) => Vector3.Distance(Obj(point).transform.position, GC.camera.position) < 0.05f;

    /// <summary>
    /// The old writer is restored in finally, so a failing action cannot leave later output going
    /// to a discarded StringWriter.
    /// </summary>
    static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    static void Load(string difficulty, params string[] more)
    {
        // Seed 1 before every load makes the rolled targets identical across tests. The difficulty
        // is appended after the extra settings, so it is always the last argument passed to
        // Player.Load.
        UnityEngine.Random.InitState(1);
        Player.Load("barber", more.Append(difficulty).ToArray());
    }

    // Brings element e to its target style and color with the screen's buttons.
    static void Match(int e, int style, int color, int current)
    {
        // The sideburns have two selector buttons, ElementBak1 and ElementBak2, and element 0 uses
        // the first; the others are "Element" plus the prefix, such as ElementMusr.
        Player.Press(e == 0 ? "ElementBak1" : "Element" + Elements[e]);
        // Style 0 needs no tool, so the loop runs zero times. For Musr style 4 it presses
        // MusrScissor then MusrComb, each followed by a 1.6-second wait that outlasts the tool's
        // work time.
        foreach (var tool in Plans[e][style])
        {
            Player.Press(Elements[e] + tool);
            Player.Wait(1.6f);
        }
        // The spray step is skipped when the color already matches; otherwise the palette is
        // opened, the color picked, and 1.1 seconds allowed for it to apply.
        if (color != current)
        {
            Player.Press(Elements[e] + "Spray");
            Player.Press(Elements[e] + "Color" + color);
            Player.Wait(1.1f);
        }
    }

    static void MatchAll()
    {
        // Targets (the Over fields) and current colors (the Active fields) are read at call time,
        // so this must run after a load has rolled them.
        Match(0, GC.indexBakOver, GC.colorBakOver, GC.colorBakActive);
        Match(1, GC.indexMusrashesOver, GC.colorMusrashesOver, GC.colorMusrashesActive);
        Match(2, GC.indexBredsOver, GC.colorBredsOver, GC.colorBredsActive);
    }

    /// <summary>
    /// Only the shown markers are returned; TargetBak1 and TargetBak2 both belong to the sideburns.
    /// </summary>
    static string[] Markers() => new[] { "TargetBak1", "TargetBak2", "TargetMusr", "TargetBred" }.Where(n => Obj(n).activeSelf).ToArray();

    [Fact]
    public void RoundStartsWithTargetsByDifficultyOrTheTutorial()
    {
        // Difficulty d appears as level d+1 in the analytics line, and the shown markers must be
        // exactly those listed in targetDiffActive.
        for (int d = 0; d < 3; d++)
        {
            var log = Log(() => Load("GameDifficulty=" + d));
            Assert.Contains("analytics: start level " + (d + 1) + " mode 2", log);
            Assert.Equal(GC.targetDiffActive.Select(t => t.name).OrderBy(n => n), Markers().OrderBy(n => n));
            // Targeted elements: 1, 2 or 3, counting both sideburn markers as one.
            Assert.Equal(d + 1, Markers().Select(n => n.Substring(6, 3)).Distinct().Count());
            // A fresh round must not already count as won, and its countdown must be running.
            Assert.False(GC.IFWINStart());
            Assert.True(GC.isTimer);
        }

        // Seed 2's first pass matches the starting look, so a second pass rolls: one target picture stays.
        UnityEngine.Random.InitState(2);
        Player.Load("barber", "GameDifficulty=0");
        // Counts active objects whose grandparent is FaceGUI, which are the target pictures; this
        // seed must leave exactly one.
        Assert.Single(EngineHost.Objects, o => o.activeSelf && o.transform.parent?.parent == GC.FaceGUI);

        // Load appends IsTutor=1 in the difficulty slot, so no GameDifficulty is set; the log then
        // reports level -1 and mode 1.
        var tutor = Log(() => Load("IsTutor=1"));
        Assert.Contains("analytics: start level -1 mode 1", tutor);
        Assert.True(GameManager.Instance.popupTutor.activeSelf);
        // Reading exactly 45 after a second of play means the tutorial clock is not counting down;
        // the tutorial win check later expects 0:45 as well.
        Player.Wait(1);
        Assert.Equal(45, GC.timerG);
    }

    [Fact]
    public void ToolChangesTheStyleAfterItsWorkTimeAndMatchedMarkersHide()
    {
        UnityEngine.Random.InitState(2);
        Player.Load("barber", "GameDifficulty=2");
        // Seed 2 at difficulty 2 rolls beard style 4, which Plans reaches with Scissor, Razor and
        // Comb.
        Assert.Equal(4, GC.indexBredsOver);
        Player.Press("ElementBred");
        Player.Press("BredScissor");
        // The tool object appears at once and the instrument moves to the beard's point before any
        // style change.
        Assert.True(Obj("Scissor0").activeSelf);
        Assert.Equal(Obj("PointBred").transform.position, GC.instr.position);
        // Half a second in, the style is still 0, and by 1.1 seconds it is 1 with the scissor
        // hidden, so the work time lies between those two.
        Player.Wait(0.5f);
        Assert.Equal(0, GC.indexBredsActive);
        Player.Wait(0.6f);
        Assert.Equal(1, GC.indexBredsActive);
        Assert.False(Obj("Scissor0").activeSelf);
        Assert.True(Obj("BredBlond1").activeSelf);
        // Style 1 is not yet the target, so the beard marker still shows.
        Assert.True(Obj("TargetBred").activeSelf);

        Player.Press("BredRazor");
        Player.Wait(1.1f);
        Player.Press("BredComb");
        Player.Wait(1.1f);
        Player.Press("BredSpray");
        Player.Press("BredColor0");
        Player.Wait(1.1f);
        // With style and color both matched the beard marker hides, while the still unmatched
        // moustache marker stays.
        Assert.False(Obj("TargetBred").activeSelf);
        Assert.True(Obj("TargetMusr").activeSelf);
    }

    [Fact]
    public void SprayColorsShowHideAndRecolorTheElement()
    {
        Load("GameDifficulty=2");
        Player.Press("ElementMusr");
        // The palette stays hidden until the spray is picked; then all three swatches show.
        Assert.False(Obj("MusrColor0").activeSelf);
        Player.Press("MusrSpray");
        Assert.True(new[] { "MusrColor0", "MusrColor1", "MusrColor2" }.All(n => Obj(n).activeSelf));
        Player.Press("MusrColor2");
        // The picked swatch hides and SprayBlond shows at once, but the recolor, from MusrBlack to
        // MusrBlond, only lands after the 1.1-second wait.
        Assert.False(Obj("MusrColor2").activeSelf);
        Assert.True(Obj("SprayBlond").activeSelf);
        Player.Wait(1.1f);
        Assert.Equal(2, GC.colorMusrashesActive);
        Assert.True(Obj("MusrBlond").activeSelf);
        Assert.False(Obj("MusrBlack").activeSelf);
    }

    [Fact]
    public void WinZoomsOutRatesAndPays()
    {
        // Starting with 7 money, a three-star win pays 3 × 10, giving 37 and the "+30" label.
        Load("GameDifficulty=2", "MONEY=7");
        MatchAll();
        Assert.True(GC.isWin);
        // The win screen follows after a delay; 2.1 seconds covers the zoom-out to Zoom2 and the
        // popup.
        var log = Log(() => Player.Wait(2.1f));
        Assert.Contains("analytics: win level 3", log);
        Assert.True(At("Zoom2"));
        Assert.True(GameManager.Instance.popupWin.activeSelf);
        Assert.True(GameManager.Instance.starsEnabled.All(s => s.activeSelf));
        Assert.Equal(37, GameManager.Instance.MONEY);
        Assert.Equal("+30", Text("PlusMoney"));
        // TimeWin has its minutes fixed at 0 and shows the seconds left, truncated to an int.
        Assert.Equal("0:" + (int)GC.timerG, Text("TimeWin"));

        // In the tutorial a win pays nothing: money stays 7, the label reads "+ 0" with a space,
        // and the log reports tutorial completion instead of a level win.
        Load("GameDifficulty=0", "IsTutor=1", "MONEY=7");
        MatchAll();
        Assert.Contains("analytics: complete tutorial -1", Log(() => Player.Wait(2.1f)));
        Assert.Equal(new[] { "+ 0", "0:45" }, new[] { Text("PlusMoney"), Text("TimeWin") });
        Assert.Equal(7, GameManager.Instance.MONEY);
    }

    [Fact]
    public void ClockRunningOutLosesOnce()
    {
        Load("GameDifficulty=1");
        // Forty-seven seconds is past the difficulty-1 clock. Assert.Single checks that the loss
        // fires once, not on every frame after the clock reaches zero.
        var log = Log(() => Player.Wait(47));
        Assert.True(GameManager.Instance.popupLose.activeSelf);
        Assert.Single(log.Split('\n'), l => l == "lose");
        Assert.Contains("analytics: lose level 2", log);
    }

    [Fact]
    public void PauseRestartMenuAndShop()
    {
        Load("GameDifficulty=1");
        Player.Press("Pause");
        // While paused the timer stays put; Resume restores timeScale 1 and the countdown
        // continues.
        float left = GC.timerG;
        Player.Wait(1);
        Assert.Equal(left, GC.timerG);
        Player.Press("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GC.timerG < left);

        // Restart replaces the controller: Unity's overloaded == reports the destroyed old
        // instance as null, and GC then returns the new one.
        var first = GC;
        Player.Press("Pause");
        Player.Press("Restart");
        Assert.True(first == null);
        Assert.NotNull(GC);

        Player.Press("Pause");
        Player.Press("Shop");
        // Opening the shop from pause leaves no target markers shown, and MainMenu clears
        // GameController.Instance.
        Assert.Empty(Markers());
        Assert.True(GameManager.Instance.popupShop.activeSelf);
        Player.Press("MainMenu");
        Assert.Null(GC);

        Load("GameDifficulty=1");
        // WinLevel sent without an argument still starts the win flow; its ShopWin button stores
        // winShop=1 before leaving the game scene.
        Player.Send("MainActivityAdapter", "WinLevel");
        Player.Wait(2.1f);
        Player.Press("ShopWin");
        Assert.Equal(1, PlayerPrefs.GetInt("winShop"));
        Assert.Null(GC);
    }

    [Fact]
    public void CameraFollowsItsPaths()
    {
        Load("GameDifficulty=1");
        var cam = GC.cameraMove;
        // ZoomIn sets a three-point path and starts the move, and two seconds are enough to reach
        // its end; ZoomOut walks the same points in reverse.
        Player.Press("ZoomIn");
        Assert.Equal(new[] { "Zoom0", "Zoom1", "Zoom2" }, cam.PointsMas.Select(p => p.name));
        Assert.True(cam.isMove);
        Player.Wait(2);
        Assert.True(At("Zoom2"));
        Player.Press("ZoomOut");
        Assert.Equal(new[] { "Zoom2", "Zoom1", "Zoom0" }, cam.PointsMas.Select(p => p.name));
        Player.Wait(2);
        Assert.True(At("Zoom0"));
        // ZoomMinus2 replaces the path with the single Zoom2 point.
        Player.Send("MainCamera", "ZoomMinus2");
        Assert.Equal("Zoom2", cam.PointsMas.Single().name);

        // Each element button aims the camera at that element's marker and ends at that element's
        // first path point.
        foreach (var (button, target, path) in new[] { ("ElementBak1", "TargetBak1", "Bar1Pos1"),
            ("ElementBak2", "TargetBak2", "Bar2Pos1"), ("ElementMusr", "TargetMusr", "MusrPos1"), ("ElementBred", "TargetBred", "BredPos1") })
        {
            Player.Press(button);
            Player.Wait(2);
            Assert.Equal(target, cam.target.name);
            Assert.True(At(path));
        }
    }

    [Fact]
    public void NativeSideWinsTheLevel()
    {
        Load("GameDifficulty=2");
        // The native message with argument 1 sets isWin at once, and the popup follows after the
        // same 2.1-second delay as a played win.
        Player.Send("MainActivityAdapter", "WinLevel", "1");
        Assert.True(GC.isWin);
        Player.Wait(2.1f);
        Assert.True(GameManager.Instance.popupWin.activeSelf);
    }

    [Fact]
    public void AnimationEventsStopAndPlay()
    {
        Load("GameDifficulty=0");
        // AnimStop has no effect until AnimStopStart true has been sent; then the hipster animator
        // stops within 0.2 seconds, and AnimStopStart false restores speed 1.
        Player.Send("Hipster", "AnimStop", "0");
        Assert.Equal(1, GC.AnimatorHipster.speed);
        Player.Send("Hipster", "AnimStopStart", "true");
        Player.Send("Hipster", "AnimStop", "0");
        Player.Wait(0.2f);
        Assert.Equal(0, GC.AnimatorHipster.speed);
        Player.Send("Hipster", "AnimStopStart", "false");
        Assert.Equal(1, GC.AnimatorHipster.speed);
    }

    [Fact]
    public void ScreenScriptsSoundShowFlagAndAds()
    {
        // The game-scene load logs the ads flag. Pause plays the button sound, shows MainMenu and
        // Shop and marks the pause window active, and Resume hides and clears them again.
        Assert.Contains("ads: game scene flag True", Log(() => Load("GameDifficulty=0")));
        Assert.False(Obj("MainMenu").activeSelf);
        Assert.Contains("play ButtonSound", Log(() => Player.Press("Pause")));
        Assert.True(Obj("MainMenu").activeSelf && Obj("Shop").activeSelf);
        Assert.True(Obj("PopupPause").GetComponent<WindowCheck>().IsActive);
        Player.Press("Resume");
        Assert.False(Obj("MainMenu").activeSelf);
        Assert.False(Obj("PopupPause").GetComponent<WindowCheck>().IsActive);

        // The indicator messages take string arguments: "false" disables its Image, and the time
        // text shows the value as sent.
        Player.Send("AdsIndicator", "ShowIndicator", "false");
        Assert.False(Obj("AdsIndicator").GetComponent<Image>().enabled);
        Player.Send("AdsIndicator", "ShowTime", "3.5");
        Assert.Equal("3.5", Text("AdsTime"));
    }

    [Theory]
    [InlineData(0, 0, 0, 1)]
    [InlineData(0, 0, 1, 1)]
    [InlineData(0, 4, 1, 2)]
    [InlineData(0, 2, 1, 1)]
    [InlineData(1, 5, 1, 2)]
    [InlineData(1, 5, 4, 2)]
    [InlineData(1, 2, 0, 3)]
    [InlineData(1, 2, 1, 4)]
    [InlineData(1, 4, 0, 1)]
    [InlineData(1, 4, 3, 1)]
    [InlineData(1, 4, 2, 2)]
    [InlineData(1, 0, 0, 0)]
    [InlineData(2, 0, 1, 2)]
    [InlineData(2, 0, 3, 2)]
    [InlineData(2, 2, 1, 3)]
    [InlineData(2, 2, 2, 4)]
    [InlineData(2, 4, 0, 1)]
    [InlineData(2, 5, 1, 1)]
    public void ToolMovesStyle(int element, int tool, int from, int to)
    {
        // Sets the starting style by reflection, then applies one tool through SetElement,
        // SetInstrument and ElementsUpgrade without the timed flow. For example, element 1 with
        // tool 2 goes from 0 to 3 and from 1 to 4, and row (1, 0, 0, 0) shows a tool that leaves
        // the style unchanged.
        Load("GameDifficulty=2");
        var fields = new[] { "indexBakActive", "indexMusrashesActive", "indexBredsActive" };
        // GetField returns null for an unknown name, so a renamed field surfaces as a
        // NullReferenceException at SetValue.
        var field = typeof(GameController).GetField(fields[element]);
        field.SetValue(GC, from);
        GC.SetElement(element);
        GC.SetInstrument(tool);
        GC.ElementsUpgrade();
        Assert.Equal(to, field.GetValue(GC));
    }

    [Fact]
    public void SprayRecolorsAndSpinnerRestoresEachElement()
    {
        Load("GameDifficulty=2");
        for (int e = 0; e < 3; e++)
        {
            var name = new[] { "Bak", "Musrashes", "Breds" }[e];
            var index = typeof(GameController).GetField("index" + name + "Active");
            var color = typeof(GameController).GetField("color" + name + "Active");
            int defaultColor = (int)typeof(GameController).GetField("color" + name + "Default").GetValue(GC);
            GC.SetElement(e);
            // (defaultColor + 1) % 3 always differs from the default; for example, 2 wraps to 0.
            GC.SetColor((defaultColor + 1) % 3);
            GC.SetInstrument(1);
            GC.ElementsUpgrade();
            Assert.Equal((defaultColor + 1) % 3, color.GetValue(GC));
            // From style 2, instrument 3 must return the element to style 0 with its default
            // color, undoing the spray above.
            index.SetValue(GC, 2);
            GC.SetInstrument(3);
            GC.ElementsUpgrade();
            Assert.Equal((0, defaultColor), ((int)index.GetValue(GC), (int)color.GetValue(GC)));
        }
    }

    [Theory]
    [InlineData(10, 3)]
    [InlineData(5, 2)]
    [InlineData(4.9f, 1)]
    public void StarsByTimeLeft(float timeLeft, int stars)
    {
        Load("GameDifficulty=0", "MONEY=7");
        // Calling Win directly skips the round. Ten seconds left gives three stars, 5 gives two
        // and 4.9 gives one, so the two-star threshold includes exactly 5, and each star pays 10.
        GameManager.Instance.Win(timeLeft);
        Assert.Equal(stars, GameManager.Instance.starsEnabled.Count(s => s.activeSelf));
        // The disabled row shows the stars not earned, so the two rows together total three for
        // these cases.
        Assert.Equal(3 - stars, GameManager.Instance.starsDisabled.Count(s => s.activeSelf));
        Assert.Equal(7 + stars * 10, GameManager.Instance.MONEY);
    }
}
