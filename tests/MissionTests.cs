/*
 * Plays each kind of mission alone from the example's scene and checks the rule it is won or lost
 * by, through the gauge, the row of key buttons, the sprites and CursorX. A win shows as the
 * mission comparing equal to null, since a destroyed object does, with the cursor at 0.3. A loss
 * from the start leaves the cursor at -0.5. Expected gauges often subtract frames of draining at
 * 0.2 per second, 0.2/60 for each frame of 1/60 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each mission played from the example's scene, then the rules they rest on.
/// </summary>
public class MissionTests : Play
{
    /// <summary>
    /// The gauge's fill is its x scale, from 0 (empty) to 1 (full).
    /// </summary>
    static float GaugeOf(Mission mission) => mission.transform.Find("Gauge").localScale.x;

    /// <summary>A code mission's row: the buttons shown, from left to right.</summary>
    static IOrderedEnumerable<Image> Row(Mission mission) =>
        mission.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("Button")).OrderBy(i => i.transform.localPosition.x);

    /// <summary>The front key of a code mission's row: the leftmost button shown.</summary>
    static string FrontKey(Mission mission) => KeyOf(mission, Row(mission).First().name);

    [Fact]
    public void MashingOneKeyShowsItsSpriteAndFillsTheGauge()
    {
        StartOneAnchor("MissionManqueAir");
        var mission = WaitFor<MissionButtonMashing>();
        var button = mission.transform.Find("Button1").GetComponent<Image>();
        // Holding a key shows its "_KeyPress" sprite, and releasing restores the plain one. One
        // press adds 0.08.
        Assert.Equal("Images/Panel/Touches/A_Key", button.sprite.name);
        Engine.Press("a");
        Engine.RunFrame();
        Assert.Equal("Images/Panel/Touches/A_KeyPress", button.sprite.name);
        Engine.Release("a");
        Engine.RunFrame();
        Assert.Equal("Images/Panel/Touches/A_Key", button.sprite.name);
        Assert.Equal(0.08f, GaugeOf(mission), 3);
        // Thirteen more presses, fourteen in all at 0.08 each (1.12 before draining), fill the
        // gauge and win.
        for (int i = 0; i < 13; i++)
            Do("key a");
        Engine.RunFrame();
        Assert.True(mission == null);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void MashingTwoKeysMustAlternate()
    {
        StartOneAnchor("MissionVissezDroite");
        var mission = WaitFor<MissionButtonMashing>();
        string first = KeyOf(mission, "Button1"), second = KeyOf(mission, "Button2");
        // Button1 and Button2 hold one of two pairs, h then j or x then y.
        Assert.Contains(first + second, new[] { "hj", "xy" });
        // Worked gauge: the first key adds 0.04, and repeating it adds nothing while two frames
        // drain. The other key then adds 0.04 more, with four frames drained in all. Alternating
        // wins within forty pairs.
        Do("key " + first);
        Assert.Equal(0.04f, GaugeOf(mission), 4);
        Do("key " + first);
        Assert.Equal(0.04f - 2 * 0.2f / 60, GaugeOf(mission), 4);
        Do("key " + second);
        Assert.Equal(0.08f - 4 * 0.2f / 60, GaugeOf(mission), 4);
        for (int i = 0; i < 40 && mission != null; i++)
            Do("key " + first, "key " + second);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void TypingTheShownCodeSlidesTheRowAndFillsTheGauge()
    {
        StartOneAnchor("MissionCheckup");
        var mission = WaitFor<MissionEntrerCode>();
        // The four buttons are held as fixed references, so each typed front button can be
        // followed after it moves.
        var buttons = Enumerable.Range(1, 4).Select(i => mission.transform.Find("Button" + i)).ToArray();
        int length = 0;
        for (; mission != null && length < 10; length++)
        {
            var front = buttons.Where(b => b.gameObject.activeSelf).OrderBy(b => b.localPosition.x).First();
            // Each correct key sends the front button to x 170 at alpha 0.3 and leaves the
            // leftmost shown button at -160. It also raises the gauge by about one ninth or more
            // per key. The code runs four to nine keys before the win.
            Do("key " + FrontKey(mission), "wait 0.3");
            if (mission != null)
            {
                Assert.Equal(170, front.localPosition.x);
                Assert.Equal(0.3f, front.GetComponent<CanvasRenderer>().GetAlpha());
                Assert.Equal(-160, buttons.Where(b => b.gameObject.activeSelf).Min(b => b.localPosition.x));
                Assert.InRange(GaugeOf(mission), (length + 1f) / 9 - 0.07f, 1);
            }
        }
        Assert.InRange(length, 4, 9);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void AWrongKeyInACodeChangesNothingAndQuickKeysKeepTheRowInOrder()
    {
        StartOneAnchor("MissionWEF");
        var mission = WaitFor<MissionEntrerCode>();
        // The WEF code is 3, 2, 1 on three buttons, with the fourth hidden. Typing 3 gives a third
        // of the gauge less 19 frames of drain.
        Assert.Equal(new[] { "3", "2", "1" }, new[] { "Button1", "Button2", "Button3" }.Select(b => KeyOf(mission, b)));
        Assert.False(mission.transform.Find("Button4").gameObject.activeSelf);
        Do("key 3", "wait 0.3");
        Assert.Equal(1f / 3 - 19 * 0.2f / 60, GaugeOf(mission), 3);
        // The wrong key 1 leaves the front key at 2, and only 20 more frames drain, 39 in all.
        Do("key 1", "wait 0.3");
        Assert.Equal("2", FrontKey(mission));
        Assert.Equal(1f / 3 - 39 * 0.2f / 60, GaugeOf(mission), 3);
        // A "key 1" straight after "key 2", with no wait between, still finishes the code.
        Do("key 2", "wait 0.3", "key 1");
        Assert.True(mission == null);
        Assert.Equal(0.3f, CursorX, 4);

        StartOneAnchor("MissionVirus");
        mission = WaitFor<MissionEntrerCode>();
        // Two keys with no wait between still leave the Virus row in order, 3 to 6.
        Do("key 1", "key 2", "wait 0.3");
        Assert.Equal(new[] { "3", "4", "5", "6" }, Row(mission).Select(i => KeyOf(mission, i.name)));
    }

    [Fact]
    public void TypingTheHiddenCodeWins()
    {
        StartOneAnchor("MissionDecrypte2");
        var mission = WaitFor<MissionCodeCache>();
        // On MissionDecrypte2, "k" alone does not win even after a second, and "n" after it does.
        Do("key k", "wait 1");
        Assert.True(mission != null);
        Do("key n");
        Assert.True(mission == null);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void RubbingTheOilSplashesAwayWins()
    {
        StartOneAnchor("MissionOil");
        var mission = WaitFor<MissionOil>();
        var splashes = GameObject.Find("CanvasOnScreen/OilSplashes(Clone)").GetComponentsInChildren<CanvasRenderer>();
        // Three splashes are spawned under CanvasOnScreen.
        Assert.Equal(3, splashes.Length);
        // Each splash, at screen x 660, 960 or 1260, is rubbed ten times there and back between
        // points 50 px either side of it, with the button held. The first rub clears only the
        // first splash, and the mission goes on.
        foreach (var x in new[] { 660, 960, 1260 })
        {
            Do($"mouse {x - 50} 490", "down");
            for (int i = 0; i < 10; i++)
                Do($"mouse {x + 50} 590", $"mouse {x - 50} 490");
            Do("up");
            if (x == 660)
            {
                Assert.Equal(0, splashes[0].GetAlpha(), 4);
                Assert.Equal(1, splashes[1].GetAlpha());
                Assert.True(mission != null);
            }
        }
        // Within 0.1 s of the last rub the splashes' object is gone and the mission is won.
        Do("wait 0.1");
        Assert.Equal(0, GameObject.Find("CanvasOnScreen").transform.childCount);
        Assert.True(mission == null);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void DraggingThePlugOntoTheSocketWins()
    {
        StartOneAnchor("MissionPriseElec");
        var mission = WaitFor<MissionDnD>();
        var plug = GameObject.Find("Canvas/Progression/DnDContainer(Clone)/Draggable");
        // The plug and the socket show their sprites, and the socket sits on the mission's
        // DropAnchor.
        Assert.Equal("Images/Panel/Branche_Plug", plug.GetComponent<Image>().sprite.name);
        Assert.Equal("Images/Panel/Branche_Prise", Find<Image>("DnDContainer(Clone)/DropZone").sprite.name);
        Assert.Equal(mission.transform.Find("DropAnchor").position, GameObject.Find("DnDContainer(Clone)/DropZone").transform.position);
        // Pressing at 960, 540, the centre of the 1920 by 1080 screen, and then moving drags the
        // plug so that it follows the pointer in screen pixels.
        Do("mouse 960 540", "down", "mouse 700 600");
        Assert.Equal(700, plug.transform.position.x, 2);
        Assert.Equal(600, plug.transform.position.y, 2);
        // Releasing at 300, 630 destroys the plug and wins the mission.
        Do("mouse 300 630", "up", "wait 0.1");
        Assert.True(plug == null);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void APlugReleasedFarFromTheSocketStaysAndTheMissionTimesOut()
    {
        StartOneAnchor("MissionPriseElec");
        var mission = WaitFor<MissionDnD>();
        var plug = GameObject.Find("DnDContainer(Clone)/Draggable");
        // Released at 500, 500, the plug stays where it was let go although the pointer then moves
        // to 280, 640. Twelve seconds later the mission times out and the plug goes with it, for a
        // loss of 0.5.
        Do("mouse 960 540", "down", "mouse 500 500", "up", "mouse 280 640");
        Assert.Equal(500, plug.transform.position.x, 2);
        Do("wait 12");
        Assert.True(mission == null);
        Assert.True(plug == null);
        Assert.Equal(-0.5f, CursorX, 4);
    }

    [Fact]
    public void TurningTheStickFillsTheGaugeAndSpinsTheStick()
    {
        StartOneAnchor("MissionStick", "gamepad");
        var mission = WaitFor<MissionStick>();
        var stick = mission.transform.Find("Button1");
        // A quarter turn from up to right fills 90/60/60, about 0.025, of the gauge and turns the
        // stick to 8 degrees about z. Turns between down and up then win within thirty.
        Do("stick 0 1", "stick 1 0");
        Assert.Equal(90f / 60 / 60, GaugeOf(mission), 4);
        Assert.Equal(8, stick.eulerAngles.z);
        for (int i = 0; i < 30 && mission != null; i++)
            Do("stick 0 -1", "stick 0 1");
        Assert.True(mission == null);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void HidingInTheDarkForEightSecondsWins()
    {
        StartOneAnchor("MissionHideCam", "webcam");
        // At a grey level of 0.07 the gauge is full by 7.9 s, but the win comes only after eight
        // seconds.
        Do("webcam 0.07");
        var mission = WaitFor<MissionHideCam>();
        Do("wait 7.9");
        Assert.Equal(1, GaugeOf(mission));
        Do("wait 0.2");
        Assert.True(mission == null);
        Assert.Equal(0.3f, CursorX, 4);
    }

    [Fact]
    public void StayingInTheLightEmptiesTheGaugeAndLoses()
    {
        StartOneAnchor("MissionHideCam", "webcam");
        var mission = WaitFor<MissionHideCam>();
        // In the light the gauge stands at about 0.5 after 2.5 s and holds there for a second at
        // level 0. At level 0.08 the mission is then lost within 2.6 s.
        Do("wait 2.5");
        Assert.Equal(0.5f, GaugeOf(mission), 1);
        Do("webcam 0", "wait 1");
        Assert.Equal(0.5f, GaugeOf(mission), 1);
        Do("webcam 0.08", "wait 2.6");
        Assert.True(mission == null);
        Assert.Equal(-0.5f, CursorX, 4);
    }
}
