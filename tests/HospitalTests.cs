/*
 * Plays the hospital scene with pointer clicks, swipes, presses and waits, then checks wounds,
 * panels, texts and PlayerPrefs. Open backs out with UnZoom when needed, then clicks the body
 * sub-part's point and the wound's pulse position. Use picks an instrument, swipes it across the
 * wound and waits out its animation and cooldown. Heal chains Use over the controller's per-type
 * instrument list and taps the first patch point. Tutorial loads with a CurrLevel place fixed
 * wounds, such as 9, 16 and 27 at level 2, and most tests rely on those numbers.
 */
using System.IO;
using System.Linq;
using Example;
using GameCore.Shop;
using OperateNowHospital;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using HospitalController = OperateNowHospital.GameController;

public class HospitalTests
{
    static GameObject Obj(string name) => EngineHost.Objects.First(o => o.name == name);
    static Wound Wound(int k) => Obj("Wound_" + k).GetComponent<Wound>();
    static string Text(string name) => Obj(name).GetComponent<Text>().text;
    /// <summary>
    /// Splits Player.Show's screen listing into lines such as "button Instrument_Needle (off)",
    /// which the assertions filter by prefix.
    /// </summary>
    static string[] Lines() => Player.Show().Split('\n');
    /// <summary>
    /// Only active objects carrying a Wound are returned, in EngineHost.Objects order.
    /// </summary>
    static Wound[] Active() => EngineHost.Objects.Select(o => o.GetComponent<Wound>()).Where(w => w != null && w.gameObject.activeSelf).ToArray();

    // From any view: the wound's sub-part by its point, then the wound by its pulse point.
    static void Open(Wound w)
    {
        // Sub-part points show only in the overview (Zoom hides Point_Ankle), so a zoomed view is
        // left first.
        if (Obj("UnZoom").activeSelf)
        {
            Player.Press("UnZoom");
        }
        var point = Obj("Point_" + w.bodySubPart).transform.position;
        Player.Click(point.x, point.y);
        Player.Click(w.GetPosition().x, w.GetPosition().y);
    }

    static void Swipe(Wound w, float dy = 40)
    {
        // dy defaults to 40; a 10-unit swipe does not count as an operation.
        Player.Swipe(w.GetPosition().x, w.GetPosition().y, dy);
    }

    // Swipes with the instrument, then waits out its tweens and the cooldown.
    static void Use(Wound w, InstrumentType instrument)
    {
        Player.Press("Instrument_" + instrument);
        Swipe(w);
        // Two seconds cover the instrument's tweens and the once-per-second swipe cooldown, so the
        // next Use is not ignored.
        Player.Wait(2);
    }

    static void Heal(int k)
    {
        Open(Wound(k));
        // Each instrument in the wound type's list advances progress by one, after which the wound
        // accepts its patch.
        foreach (var instrument in HospitalController.instrumentsByWound[Wound(k).woundType])
        {
            Use(Wound(k), instrument);
        }
        // Patch points are named by wound number and index, and only index 0 is used.
        var patch = Obj("PatchPoint_" + k + "_0").transform.position;
        Player.Click(patch.x, patch.y);
    }

    [Fact]
    public void SetUpPicksWoundsByDifficultyOrTheTutorial()
    {
        // Seed 1 at difficulty 2 must give no two active wounds sharing both sub-part and type.
        Random.InitState(1);
        Player.Load("hospital", "GameDifficulty=2");
        var wounds = Active();
        // Three per body part, but the torso has only two distinct sub-part and type pairs.
        Assert.Equal(new[] { 3, 2, 3 }, new[] { BodyPart.Leg, BodyPart.Torso, BodyPart.Hand }
            .Select(p => wounds.Count(w => HospitalController.subPartsByParts[w.bodySubPart] == p)));
        Assert.Equal(wounds.Length, wounds.Select(w => (w.bodySubPart, w.woundType)).Distinct().Count());
        // Exactly the sub-parts holding a wound show their WoundsPoint, one per sub-part.
        var shown = EngineHost.Objects.Select(o => o.GetComponent<WoundsPoint>()).Where(p => p != null && p.gameObject.activeSelf);
        Assert.Equal(wounds.Select(w => w.bodySubPart).Distinct().OrderBy(s => s), shown.Select(p => p.bodySubPart).OrderBy(s => s));

        // Tutorial level 2 always places wounds 9, 16 and 27, with level 2, no lost lives and 0:59
        // shown.
        Player.Load("hospital", "IsTutor=1", "CurrLevel=2");
        Assert.Equal(new[] { "Wound_9", "Wound_16", "Wound_27" }, Active().Select(w => w.name));
        Assert.True(Obj("TutorPanel").activeSelf);
        Assert.Equal(new[] { "2", "0", "0:59" }, new[] { Text("Level"), Text("LostLifes"), Text("Time") });
    }

    [Fact]
    public void PartIsPickedByItsPointOrZoomAndLeftByUnZoom()
    {
        Player.Load("hospital", "IsTutor=1", "CurrLevel=1");
        // Screen point 1650,100 lies on the ankle point; clicking it zooms in and lists only that
        // part's Scratch wound, plus UnZoom.
        Player.Click(1650, 100);
        Assert.Equal(new[] { "button Wound_Scratch" }, Lines().Where(l => l.StartsWith("button Wound_")));
        Assert.Contains("button UnZoom", Lines());
        Player.Wait(1);
        // After a second the camera has reached CamPoint_Ankle.
        Assert.Equal(Obj("CamPoint_Ankle").transform.position, Camera.main.transform.position);

        // UnZoom hides the wound buttons and shows the sub-part points again, and Zoom returns to
        // the same part.
        Player.Press("UnZoom");
        Assert.DoesNotContain(Lines(), l => l.StartsWith("button Wound_"));
        Assert.True(Obj("Point_Ankle").activeSelf);

        Player.Press("Zoom");
        Assert.Single(Lines(), l => l.StartsWith("button Wound_"));
        Assert.False(Obj("Point_Ankle").activeSelf);
    }

    [Fact]
    public void WoundIsPickedByItsButtonOrPulsePoint()
    {
        Player.Load("hospital", "IsTutor=1", "CurrLevel=1");
        Player.Click(1650, 100);
        // In the tutorial only the first instrument, the Needle, is enabled; the other wounds
        // hide, and the camera settles at 650,100 at z -100.
        Player.Press("Wound_Scratch");
        Assert.Equal(new[] { "button Instrument_Needle", "button Instrument_StickRed (off)", "button Instrument_Bondage (off)" },
            Lines().Where(l => l.StartsWith("button Instrument_")));
        Assert.Equal(new[] { "Wound_2" }, Active().Select(w => w.name));
        Player.Wait(1);
        Assert.Equal(new Vector3(650, 100, -100), Camera.main.transform.position);

        Player.Load("hospital", "IsTutor=1", "CurrLevel=1");
        // Wound_28 is reached through its sub-part and pulse point, and its bar offers the
        // syringe.
        Open(Wound(28));
        Assert.Contains("button Instrument_Syringe", Lines());
    }

    [Fact]
    public void OperateAdvancesOnTheNextInstrumentAndCostsALifeOtherwise()
    {
        Random.InitState(3);
        // Each listed instrument starts with a stock of one; the first active wound that is not a
        // burn is used.
        Player.Load("hospital", "hasBondage=1", "hasPatch=1", "hasHandYellow=1", "hasNeedle=1", "hasForceps=1", "hasSyringe=1", "hasHandGreen=1");
        var wound = Active().First(w => w.woundType != WoundType.Burns);
        var steps = HospitalController.instrumentsByWound[wound.woundType];
        Open(wound);
        // The last instrument is wrong for the first step: spent all the same, a life lost, a shake.
        Player.Press("Instrument_" + steps.Last());
        Swipe(wound);
        // A quarter second in, the Instruments container is rotated mid-shake, and two seconds
        // later it is level again.
        Player.Wait(.25f);
        Assert.NotEqual(Vector3.zero, Obj("Instruments").transform.localEulerAngles);
        // The wrong instrument still uses up its single unit and costs one life, and progress
        // stays 0.
        Assert.Equal(new[] { "1", "0" }, new[] { Text("LostLifes"), Text("Count_" + steps.Last()) });
        Assert.Equal(0, wound.GetProgress());
        Player.Wait(2);
        Assert.Equal(Vector3.zero, Obj("Instruments").transform.localEulerAngles);
        // The correct first instrument advances progress to 1 and spends its last unit.
        Use(wound, steps[0]);
        Assert.Equal(1, wound.GetProgress());
        Assert.Equal(0, PlayerPrefs.GetInt("has" + steps[0]));

        // The tutorial: free, only the next instrument enabled, the needle stitches, the syringe plays.
        Player.Load("hospital", "IsTutor=1", "CurrLevel=1");
        Open(Wound(2));
        Use(Wound(2), InstrumentType.Needle);
        // After the needle, Stitch_0 shows and the tutorial enables only the next instrument,
        // StickRed.
        Assert.True(Obj("Stitch_0").activeSelf);
        Assert.Equal(new[] { "button Instrument_Needle (off)", "button Instrument_StickRed", "button Instrument_Bondage (off)" },
            Lines().Where(l => l.StartsWith("button Instrument_")));
        Open(Wound(28));
        // Console output is captured around the syringe use to find the body animator's play
        // trigger.
        var log = new StringWriter();
        var stdout = System.Console.Out;
        System.Console.SetOut(log);
        Use(Wound(28), InstrumentType.Syringe);
        System.Console.SetOut(stdout);
        Assert.Contains("Animator Body_Syringe: trigger play", log.ToString());
        Assert.Equal(1, Wound(28).GetProgress());
    }

    [Fact]
    public void PatchTapHealsAndTheLastHealWins()
    {
        Player.Load("hospital", "IsTutor=1", "CurrLevel=1");
        Open(Wound(2));
        foreach (var instrument in HospitalController.instrumentsByWound[WoundType.Scratch])
        {
            Use(Wound(2), instrument);
        }
        // After all scratch instruments the wound is finalized. A click at 650,500 misses the
        // patch point and places nothing, while 740,100 places Patch_2 and returns to the wound
        // list.
        Assert.True(Wound(2).IsFinalized());
        Player.Click(650, 500);
        Assert.False(Obj("Patch_2").activeSelf);
        Player.Click(740, 100);
        Assert.Equal(new Vector3(740, 100, 0), Obj("Patch_2").transform.position);
        Assert.True(Obj("WoundsPanel").activeSelf);
        Assert.False(Obj("InstrumentsPanel").activeSelf);

        // The level-1 tutorial wins only once wounds 2, 5 and 28 are all healed; it pays "+ 0" and
        // lights StarOn_2.
        Heal(5);
        Assert.False(Obj("PopupWin").activeSelf);
        Heal(28);
        Assert.True(Obj("PopupWin").activeSelf);
        Assert.True(Obj("StarOn_2").activeSelf);
        Assert.Equal("+ 0", Text("PlusMoneyWin"));
    }

    [Fact]
    public void LoseWhenTimeRunsOutOrOnTheThirdMistake()
    {
        Player.Load("hospital");
        // With no arguments, sixty seconds empties the clock, which then reads 0:00.
        Player.Wait(60);
        Assert.True(Obj("PopupLose").activeSelf);
        Assert.Equal("0:00", Text("Time"));

        Player.Load("hospital");
        var wound = Active()[0];
        Open(wound);
        // Out of stock, so a mistake on every step.
        Player.Press("Instrument_" + HospitalController.instrumentsByWound[wound.woundType].Last());
        // Each wrong swipe costs a life, and the one-second wait clears the cooldown so every
        // swipe counts; the popup must stay hidden until the third.
        for (int i = 0; i < 3; i++)
        {
            Assert.False(Obj("PopupLose").activeSelf);
            Swipe(wound);
            Player.Wait(1);
        }
        Assert.True(Obj("PopupLose").activeSelf);
        Assert.Equal("3", Text("LostLifes"));
    }

    [Fact]
    public void BonusAddsTwentySeconds()
    {
        Player.Load("hospital");
        // Pressed straight after loading, so the twenty seconds add to a full clock and the text
        // reads 1:19.
        Player.Press("Bonus");
        Assert.Equal("1:19", Text("Time"));
    }

    [Theory]
    [InlineData("IsTutor=1", InstrumentType.Needle, "", true, 0)]
    [InlineData("hasNeedle=0", InstrumentType.Ice, "", true, 0)]
    [InlineData("hasNeedle=2", InstrumentType.Needle, "", true, 1)]
    [InlineData("hasNeedle=0", InstrumentType.Needle, "", false, 0)]
    [InlineData("hasNeedle=2", InstrumentType.Needle, "unknown", false, 2)]
    [InlineData("hasNeedle=2", InstrumentType.Needle, "no list", true, 2)]
    public void SpentInstrumentIsFreeOrTakesOneFromStock(string pref, InstrumentType instrument, string shop, bool spent, int left)
    {
        // The tutorial is free and spends nothing. Ice is spent with no stock, and Needle with
        // stock 2 takes one. Needle with 0 is refused. If the shop no longer lists Needle the
        // spend fails and stock stays 2, and with no item list the spend succeeds without taking
        // stock.
        Player.Load("hospital", pref);
        if (shop == "unknown")
        {
            ItemManager.Instance.items.RemoveAll(x => x.name == "Needle");
        }
        if (shop == "no list")
        {
            ItemManager.Instance.items = null;
        }
        // ActivateInstrument takes the enum's int value.
        GameGUI.instance.ActivateInstrument((int)instrument);
        Assert.Equal(spent, Object.FindObjectOfType<HospitalController>().SpentInstrument());
        Assert.Equal(left, PlayerPrefs.GetInt("hasNeedle"));
        // Only a real deduction is checked on screen, where Count_Needle shows the new stock.
        if (left == 1)
        {
            Assert.Equal("1", Text("Count_Needle"));
        }
    }

    [Fact]
    public void GangreneStepIsKnownByProgressNotByInstrument()
    {
        Player.Load("hospital", "IsTutor=1", "CurrLevel=2");
        // Wound_27 at tutorial level 2 needs HandGreen, Forceps, HandWhite and Forceps, so forceps
        // appears at two steps.
        var wound = Wound(27);
        Open(wound);
        Use(wound, InstrumentType.HandGreen);
        Use(wound, InstrumentType.Forceps);
        // Forceps again where HandWhite is due (its button is off in the tutorial).
        GameGUI.instance.ActivateInstrument((int)InstrumentType.Forceps);
        Swipe(wound);
        Player.Wait(2);
        // A repeated forceps where HandWhite is due does not count as the later forceps step:
        // progress stays 2, and that mistake is the one lost life asserted at the end.
        Assert.Equal(2, wound.GetProgress());
        Use(wound, InstrumentType.HandWhite);
        Use(wound, InstrumentType.Forceps);
        Assert.Equal(4, wound.GetProgress());
        Assert.Equal("1", Text("LostLifes"));
    }

    [Fact]
    public void SwipeCountsOnlyFastAndOncePerSecond()
    {
        Player.Load("hospital", "IsTutor=1", "CurrLevel=1");
        var wound = Wound(2);
        var start = Obj("Instruments").transform.position;
        Open(wound);
        Player.Press("Instrument_Needle");
        // The second swipe comes straight after the first and is inside the cooldown, so progress
        // stays 1.
        Swipe(wound);
        Player.Press("Instrument_StickRed");
        Swipe(wound);
        Assert.Equal(1, wound.GetProgress());
        Player.Wait(1);
        // After the cooldown, a 10-unit swipe is too short, and the default 40 then counts.
        Swipe(wound, 10);
        Assert.Equal(1, wound.GetProgress());
        Swipe(wound);
        Assert.Equal(2, wound.GetProgress());
        // The second swipe began while the needle's tween held the instruments at the wound.
        Player.Wait(3);
        // Three seconds later the instruments are back where they started.
        Assert.Equal(start, Obj("Instruments").transform.position);
    }

    [Fact]
    public void ColliderFinderTakesTheNearestControlOrTheTag()
    {
        Player.Load("hospital", "IsTutor=1", "CurrLevel=1");
        // A collider without WoundsPoint is passed over in favor of Point_Ankle; once Near, at z
        // -50, has the component, it is returned instead.
        var near = Kit.Obj("Near", null, 1650, 100, -50);
        near.AddComponent<SphereCollider>().radius = 10;
        Assert.Equal("Point_Ankle", Utils.ColliderFinder.FindCollidedControl<WoundsPoint>(new Vector2(1650, 100)).name);
        near.AddComponent<WoundsPoint>();
        Assert.Equal("Near", Utils.ColliderFinder.FindCollidedControl<WoundsPoint>(new Vector2(1650, 100)).name);
        // Nothing at 0,0 yields null.
        Assert.Null(Utils.ColliderFinder.FindCollidedControl<WoundsPoint>(new Vector2(0, 0)));
        // Tag lookup finds the pulse point at 650,100 but no patch point there.
        Assert.Equal("Pulse_2", Utils.ColliderFinder.FindCollidedObjectByTag(new Vector2(650, 100), HospitalController.pulsePointTag).name);
        Assert.Null(Utils.ColliderFinder.FindCollidedObjectByTag(new Vector2(650, 100), HospitalController.patchPointTag));
    }
}
