/*
 * Tests that load the game through Play's Start, step simulated time with "wait" commands and
 * assert on what the game's parts did by then: microphone loudness, panel spawn animations,
 * ProgressionFloat and Repeater timing, Spline easing and curve maths, singletons, colour helpers
 * and SimulateMovement. Most tests call Start first so the scene exists, and all timings below are
 * sums of these waits. The curve, easing and colour tests need no scene and call the static
 * helpers directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The parts the game is built from and the Spline easing they rest on; the scene is the example's.
/// </summary>
public class PartsTests : Play
{
    /// <summary>
    /// Each empty nested class gives a singleton base a type argument of its own, so instances
    /// never collide with the game's.
    /// </summary>
    public class Keeper : Singleton_<Keeper> { }

    public class Placed : Singleton_<Placed> { }

    public class PlacedHost : MonoSingleton<PlacedHost> { }

    public class Counter { }

    /// <summary>
    /// Eases between 0 and 10, so each result reads as ten times the eased fraction of t.
    /// </summary>
    static float Value(EasingType type, bool easeIn, bool easeOut, float t) => Spline.ScalarInterp(new[] { 0f, 10f }, t, type, easeIn, easeOut);

    [Fact]
    public void MicInputMeasuresThePeakWhileItRecords()
    {
        Start();
        Engine.PlugMicrophone("Mic");
        var mic = new GameObject().AddComponent<MicInput>();
        var samples = Enumerable.Repeat(0.1f, 300).ToArray();
        samples[250] = -0.5f;
        Engine.FeedMicrophone("Mic", samples);
        Do("wait 0.02");
        Assert.Equal(0.25f, MicInput.MicLoudness, 5);

        // While disabled the component takes no new samples, so the last loudness stays.
        mic.enabled = false;
        Engine.FeedMicrophone("Mic", samples);
        Do("wait 0.02");
        Assert.Equal(0.25f, MicInput.MicLoudness, 5);
        mic.enabled = true;
        // Losing focus must drop the loudness to 0 even with the component enabled.
        Engine.Focus(false);
        Do("wait 0.02");
        Assert.Equal(0, MicInput.MicLoudness);
        Engine.Focus(true);
        Engine.FeedMicrophone("Mic", Enumerable.Repeat(0.2f, 200).ToArray());
        Do("wait 0.02");
        Assert.Equal(0.04f, MicInput.MicLoudness, 5);
        Object.Destroy(mic.gameObject);
        Do("wait 0.02");
        // Destroying the component is expected to leave the default device's position at 0.
        Assert.Equal(0, Microphone.GetPosition(null));
    }

    [Fact]
    public void PanelsSpawnByTheirType()
    {
        Start();
        // All four panels start fully transparent so each check shows what that spawn type does to
        // alpha.
        var panels = new[] { Panel.SpawnTypeEnum.Pop, Panel.SpawnTypeEnum.ScaleDown, Panel.SpawnTypeEnum.SlideDown, Panel.SpawnTypeEnum.SlideDownAndFadeIn }.Select(type =>
        {
            var panel = new GameObject();
            panel.AddComponent<CanvasGroup>().alpha = 0;
            panel.AddComponent<Panel>().Init(type);
            return panel;
        }).ToArray();
        Do("wait 0.1");
        // After 0.1 s ScaleDown is still between 5 and 10 wide, so it shrinks toward 1 from above;
        // SlideDown's height grows up from near 0.
        Assert.InRange(panels[1].transform.localScale.x, 5, 10);
        Assert.InRange(panels[2].transform.localScale.y, 0, 0.1f);
        Do("wait 1");
        // Pop leaves alpha alone, while the two fading types stop at 0.75.
        Assert.Equal(0, panels[0].GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Vector3.one, panels[0].transform.localScale);
        Assert.Equal(1, panels[1].transform.localScale.y);
        Assert.Equal(0.75f, panels[1].GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Vector3.one, panels[2].transform.localScale);
        Assert.Equal(-0.08f, panels[3].transform.localPosition.y, 5);
        Assert.Equal(0.75f, panels[3].GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void ProgressionFloatEasesCallsBackAndCancelsPausesReturnsAndStopsAtGameOver()
    {
        Start();
        float value = 0, sum = 0, cancelled = 0, paused = 0, back = 0;
        bool done = false;
        // Overloads take from, to, duration, then an easing or callbacks; the two-argument
        // callback gets the value and the step since the last call.
        new ProgressionFloat(0, 10, 1, x => value = x, () => done = true);
        new ProgressionFloat(0, 10, 1, EasingType.Linear, (float x, float d) => sum += d);
        new ProgressionFloat(0, 10, 1, x => cancelled = x).Cancel();
        var pause = new ProgressionFloat(0, 10, 0.5f, x => paused = x);
        pause.Pause();
        // The test expects this one to reach 10 at 0.5 s, be on its way down at 1.1 s and be back
        // at 0 by 1.7 s.
        new ProgressionFloat(0, 10, 0.5f, 0.5f, x => back = x);
        Do("wait 0.5");
        Assert.InRange(value, 4.9f, 5.1f);
        Assert.False(done);
        Assert.Equal(10, back);
        Do("wait 0.6");
        Assert.Equal(10, value);
        Assert.True(done);
        // The steps passed to the callback add up to the whole span of 10.
        Assert.Equal(10, sum, 4);
        Assert.Equal(0, cancelled);
        Assert.Equal(0, paused);
        Assert.InRange(back, 5, 9.9f);
        pause.Unpause();
        Do("wait 0.6");
        Assert.Equal(10, paused);
        Assert.Equal(0, back);

        // At game over the progression neither updates nor runs its done callback: value stays 0
        // and done stays true even though this callback would set it false.
        new ProgressionFloat(0, 10, 1, x => value = x, () => done = false);
        GameObject.Find("Canvas/Progression").GetComponent<Progression>().IsGameOver = true;
        Do("wait 1.1");
        Assert.Equal(0, value);
        Assert.True(done);
    }

    [Fact]
    public void ProgressionFloat2LogsItsStartAndEndAndRepeaterRepeatsUntilCancelled()
    {
        Start();
        int calls = 0;
        var repeater = new Repeater(0.5f, () => calls++);
        ProgressionFloat2.Start();
        Assert.Contains("STARTING", Output.ToString());
        Do("wait 1.01");
        // Three calls by 1.01 s means calls near 0, 0.5 and 1.0 s.
        Assert.Equal(3, calls);
        repeater.Pause();
        Do("wait 2");
        Assert.Equal(3, calls);
        repeater.Unpause();
        Do("wait 0.1");
        // The test expects another call within 0.1 s of unpausing.
        Assert.Equal(4, calls);
        repeater.Cancel();
        Do("wait 16.7");
        Assert.Equal(4, calls);
        Assert.DoesNotContain("DONE!", Output.ToString());
        Do("wait 0.3");
        Assert.Contains("DONE!", Output.ToString());
    }

    [Fact]
    public void EveryEasingTypeEasesInOutAndBoth()
    {
        foreach (EasingType type in System.Enum.GetValues(typeof(EasingType)))
        {
            Assert.Equal(0, Value(type, true, true, 0));
            Assert.Equal(10, Value(type, true, true, 1), 4);
        }
        // Step jumps from 0 to 10 at t = 0.5.
        Assert.Equal(0, Value(EasingType.Step, true, false, 0.49f));
        Assert.Equal(10, Value(EasingType.Step, false, false, 0.5f));
        Assert.Equal(3, Value(EasingType.Linear, true, true, 0.3f), 4);
        // Sine with neither end eased is linear, like Linear itself.
        Assert.Equal(3, Value(EasingType.Sine, false, false, 0.3f), 4);
        // Eased in: 10·(1 − cos(π/4)) ≈ 2.929; eased out: 10·sin(π/4) ≈ 7.071.
        Assert.Equal(2.929f, Value(EasingType.Sine, true, false, 0.5f), 3);
        Assert.Equal(7.071f, Value(EasingType.Sine, false, true, 0.5f), 3);
        // Both ends: 10·(1 − cos(πt))/2, giving ≈ 1.464 at 0.25 and ≈ 8.536 at 0.75.
        Assert.Equal(1.464f, Value(EasingType.Sine, true, true, 0.25f), 3);
        Assert.Equal(8.536f, Value(EasingType.Sine, true, true, 0.75f), 3);
        // The power eases give 10·0.5ⁿ for n = 2 to 5.
        Assert.Equal(new[] { 2.5f, 1.25f, 0.625f, 0.3125f }, new[] { EasingType.Quadratic, EasingType.Cubic, EasingType.Quartic, EasingType.Quintic }.Select(t => Value(t, true, false, 0.5f)));
        Assert.Equal(5, Value(EasingType.Quintic, true, true, 0.5f));
        // Three values make two equal segments, so t = 0.75 is halfway from 10 to 30.
        Assert.Equal(20, Spline.ScalarInterp(new[] { 0f, 10f, 30f }, 0.75f, EasingType.Linear, true, true));
    }

    [Fact]
    public void CurvesGiveTheirPointsVelocitiesAndGizmoLines()
    {
        Vector3 a = Vector3.zero, b = new Vector3(2, 0, 0), c = new Vector3(1, 2, 0);
        // Argument order is start, end, control: 0.25·(0,0) + 0.5·(1,2) + 0.25·(2,0) = (1,1).
        Assert.Equal(new Vector3(1, 1, 0), QuadBez.Interp(a, b, c, 0.5f));
        Assert.Equal(new Vector3(2, 0, 0), QuadBez.Velocity(a, b, c, 0.5f));
        Vector3 c1 = new Vector3(0, 1, 0), c2 = new Vector3(1, 1, 0), end = new Vector3(1, 0, 0);
        // The middle of the cubic is 0.375·c1 + 0.375·c2 + 0.125·end = (0.5, 0.75).
        Assert.Equal(new Vector3(0.5f, 0.75f, 0), CubicBez.Interp(a, end, c1, c2, 0.5f));
        Assert.Equal(new Vector3(1.5f, 0, 0), CubicBez.Velocity(a, end, c1, c2, 0.5f));
        var pts = Enumerable.Range(0, 5).Select(i => new Vector3(i * i, 0, 0)).ToArray();
        // With x = 0, 1, 4, 9, 16 the two spans run from 1 to 4 and from 4 to 9; t = 0.25 is the
        // middle of the first, and the velocity is taken per span, not per t.
        Assert.Equal(new Vector3(2.25f, 0, 0), CRSpline.Interp(pts, 0.25f));
        Assert.Equal(new Vector3(3, 0, 0), CRSpline.Velocity(pts, 0.25f));
        Assert.Equal(new Vector3(1, 0, 0), CRSpline.InterpConstantSpeed(pts, 0));
        // Arc length from 1 to 9 is 8, so 3/8 of it lands at x = 4.
        Assert.Equal(4, CRSpline.InterpConstantSpeed(pts, 3f / 8).x, 4);
        Assert.Equal(new Vector3(9, 0, 0), CRSpline.InterpConstantSpeed(pts, 1));
        var bent = new[] { new Vector3(0, 0, 0), new Vector3(0.1f, 0.3f, 0), new Vector3(0.7f, 0.2f, 0), new Vector3(1.3f, 0.9f, 0), new Vector3(2.2f, 0.4f, 0), new Vector3(3, 3, 0) };
        // At 1 the curve ends on the second-to-last point, even when the path bends.
        Assert.Equal(2.2f, CRSpline.InterpConstantSpeed(bent, 1).x, 4);

        Gizmos.lines.Clear();
        QuadBez.GizmoDraw(a, b, c, 0.5f);
        // QuadBez.GizmoDraw draws 2 red, 20 white and 1 blue line; the last runs from the point at
        // 0.5 along its velocity (2,0).
        Assert.Equal(new[] { 2, 20, 1 }, new[] { Color.red, Color.white, Color.blue }.Select(k => Gizmos.lines.Count(l => l.color.Equals(k))));
        Assert.Equal((new Vector3(1, 1, 0), new Vector3(3, 1, 0)), (Gizmos.lines[^1].from, Gizmos.lines[^1].to));
        CubicBez.GizmoDraw(a, end, c1, c2, 0.5f);
        CRSpline.GizmoDraw(pts, 0.5f);
        // Counts add up: 23 lines for each Bézier and 21 for the spline.
        Assert.Equal(23 + 23 + 21, Gizmos.lines.Count);
    }

    [Fact]
    public void SingletonsAreSharedAndKeptAcrossLoads()
    {
        Assert.Same(Singleton<Counter>.Instance, Singleton<Counter>.Instance);
        Start();
        var keeper = Keeper.I;
        var coroutines = _Coroutines.Instance;
        // An instance made on demand sits on a new object named after the type's full name, nested
        // '+' included.
        Assert.Equal("(singleton) PartsTests+Keeper", keeper.name);
        Assert.Equal("Singletons", coroutines.name);
        var placed = new GameObject().AddComponent<Placed>();
        var placedHost = new GameObject().AddComponent<PlacedHost>();
        // A component added by hand becomes the instance itself.
        Assert.Same(placed, Placed.I);
        Assert.Same(placedHost, PlacedHost.Instance);
        // A second Start is a fresh load; the same instances must survive it.
        Start();
        Assert.Same(keeper, Keeper.I);
        Assert.Same(coroutines, _Coroutines.Instance);
        // These use Unity's == so a destroyed object would count as null.
        Assert.True(keeper != null && coroutines != null);
        Assert.True(Placed.I != null && PlacedHost.Instance != null);
    }

    [Fact]
    public void UtilsInvertAndSetSpriteColours()
    {
        var inverted = Utils.invertColor(new Color(0.25f, 0.5f, 1, 0.3f));
        // RGB becomes 1 − x and alpha is forced to 1.
        Assert.Equal(new Color(0.75f, 0.5f, 0, 1), inverted);
        var sprite = new GameObject().AddComponent<SpriteRenderer>();
        Utils.setSpriteAlpha(sprite, 0.4f);
        // Component indices 0, 1 and 2 set red, green and blue.
        Utils.setSpriteColorComp(sprite, 0, 0.1f);
        Utils.setSpriteColorComp(sprite, 1, 0.2f);
        Utils.setSpriteColorComp(sprite, 2, 0.3f);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.4f), sprite.color);
    }

    [Fact]
    public void SimulateMovementSetsItsRigidbodyMoving()
    {
        Start();
        var body = new GameObject().AddComponent<Rigidbody>();
        body.gameObject.AddComponent<SimulateMovement>();
        Do("wait 0.02");
        // One 0.02 s wait is enough for the body to reach its set velocity.
        Assert.Equal(new Vector3(-6, 0, 0), body.velocity);
    }
}
