/*
 * Plays the game from title to end through the Play helpers. Start takes mission names and device
 * words such as "gamepad" or "webcam", and Do runs steps such as "key space" or "wait 1". Each
 * test then reads positions, scales, colours and the "sound: ..." lines that AudioSource prints. A
 * destroyed object compares equal to null, so "x == null" asserts that it was destroyed.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game from its title to its end, as the example runs it.
/// </summary>
public class GameTests : Play
{
    [Fact]
    public void NothingMovesUntilAKeyThenTheTitleSlidesAndTheShipFliesIn()
    {
        // Before any key, twenty seconds pass with no mission spawned, the ship still at the
        // origin and no sound printed.
        Start("MissionWEF");
        var ship = GameObject.Find("Spaceship").transform;
        Do("wait 20");
        Assert.Null(Object.FindObjectOfType(typeof(Mission)));
        Assert.Equal(Vector3.zero, ship.position);
        Assert.DoesNotContain("sound:", Output.ToString());

        // One second after the key both are midway: the ship's x is bounded, its scale is on the
        // way to 0.8, and the title is sliding towards -1000.
        Do("key space", "wait 1");
        Assert.InRange(ship.position.x, 0.5f, 5.5f);
        Assert.InRange(ship.localScale.x, 0.35f, 0.75f);
        Assert.InRange(TitleScreen.Screen.transform.position.x, -900, -100);
        // By four seconds both have settled exactly, and the main theme and the engine sound have
        // each started once.
        Do("wait 3");
        Assert.Equal(0.8f, ship.localScale.x, 3);
        Assert.Equal(-1000, TitleScreen.Screen.transform.position.x);
        Assert.Equal(1, Count("sound: Sounds/MainTheme"));
        Assert.Equal(1, Count("sound: Sounds/Engine"));
    }

    [Fact]
    public void TheShipJittersAndTheBackgroundScrollsShiftsAndChangesColour()
    {
        // The stars' colour is read before the key so that a later change can be seen.
        Start("MissionWEF");
        var stars = Find<SpriteRenderer>("Background/Stars1");
        var colour = stars.color;
        Do("key space", "wait 15");
        var ship = GameObject.Find("Spaceship").transform;
        var position = ship.position;
        // A wait of 0.02 s is one or two frames of 1/60 s. The ship must move yet stay within 0.05
        // of the origin, so it jitters in place rather than drifting.
        Do("wait 0.02");
        Assert.NotEqual(position, ship.position);
        Assert.InRange(ship.position.magnitude, 0, 0.05f);
        // The reactor sprite is one of three frames, named by its Resources path as placeholders
        // are.
        Assert.Matches("^Images/EpicSpaceship/Reactor0[123]$", Find<SpriteRenderer>("Spaceship/ReactorRight").sprite.name);
        // After fifteen seconds the background sits at x -75, compared to the nearest whole
        // number, while the two star layers keep local offsets of 200 and 100.
        Assert.Equal(-75, GameObject.Find("Background").transform.position.x, 0);
        Assert.Equal(200, stars.transform.localPosition.x);
        Assert.Equal(100, GameObject.Find("Background/Stars2").transform.localPosition.x);
        Assert.NotEqual(colour, stars.color);
    }

    [Fact]
    public void AMissionSpawnsWithShineAlarmArrowAndPanel()
    {
        // The shine and arrow are found before the mission spawns, so their fade-in can be
        // followed from the start.
        StartOneAnchor("MissionWEF");
        var shine = Find<SpriteRenderer>("Spaceship/Damages/EpicSpaceshipFail_1");
        var arrow = Anchor.Find("Arrow");
        var mission = WaitFor<MissionEntrerCode>();
        Assert.Same(Anchor, mission.transform.parent);
        // Times are counted from the spawn. At 0.3 s the shine is partly faded in, and at 0.8 s
        // the arrow is at full scale and the shine is brighter. At 1.1 s the panel has reached
        // alpha 0.75 and local y -0.08.
        Do("wait 0.3");
        Assert.InRange(shine.color.a, 0.3f, 0.7f);
        Do("wait 0.5");
        Assert.Equal(1, arrow.localScale.x, 3);
        Assert.InRange(shine.color.a, 0.6f, 0.9f);
        Do("wait 0.3");
        Assert.Equal(0.75f, mission.GetComponent<CanvasGroup>().alpha, 3);
        Assert.Equal(-0.08f, mission.transform.localPosition.y, 4);
        Do("wait 2");
        // m.Value is the whole "sound: Sounds/AlarmN" text, so Distinct leaves a single entry only
        // if every alarm played was the same one of six. By 3.1 s that alarm has played three
        // times.
        Assert.Single(Regex.Matches(Output.ToString(), "sound: (Sounds/Alarm[1-6])").Select(m => m.Value).Distinct());
        Assert.Equal(3, Regex.Matches(Output.ToString(), "sound: Sounds/Alarm").Count);
    }

    [Fact]
    public void PanelAndGaugeTintTowardsDarkRedAsTheTimerRuns()
    {
        StartOneAnchor("MissionDecrypte1");
        var mission = WaitFor<MissionCodeCache>();
        // After six seconds of the timer the panel and the gauge share one colour, with red at
        // 0.17 to two places and no green.
        Do("wait 6");
        var colour = mission.transform.Find("Panel").GetComponent<CanvasRenderer>().GetColor();
        Assert.Equal(0.17f, colour.r, 2);
        Assert.Equal(0, colour.g);
        Assert.Equal(colour, mission.transform.Find("Gauge").GetComponent<CanvasRenderer>().GetColor());
    }

    [Fact]
    public void SuccessMovesTheCursorOnAndFailureSetsItBackWithAShake()
    {
        StartOneAnchor("MissionDecrypte1");
        var shine = Find<SpriteRenderer>("Spaceship/Damages/EpicSpaceshipFail_1");
        var arrow = Anchor.Find("Arrow");
        WaitFor<MissionCodeCache>();
        // A "key k" one second in wins. The cursor moves from 0 to 0.3, the mission leaves the
        // anchor, and the shine and arrow go back to hidden.
        Do("wait 1", "key k");
        Assert.Equal(0.3f, CursorX, 4);
        Assert.Empty(Anchor.GetComponentsInChildren<Mission>());
        Assert.Equal(0, shine.color.a);
        Assert.Equal(Vector3.zero, arrow.localScale);

        var mission = WaitFor<MissionCodeCache>();
        // The next mission is left to time out. Losing takes 0.5 from the cursor (0.3 - 0.5 =
        // -0.2), plays the damage sound once and shakes the camera, whose orthographicSize is 5 at
        // rest.
        Do("wait 12.1");
        Assert.True(mission == null);
        Assert.Equal(-0.2f, CursorX, 4);
        Assert.Equal(1, Count("sound: Sounds/ShipTakesDamage"));
        Assert.InRange(Camera.main.orthographicSize, 4, 4.9f);
        Assert.Equal(0, shine.color.a);
        // The shine must fade fully in for the new mission before a win hides it again, so single
        // frames run until its alpha reaches 0.995.
        WaitFor<MissionCodeCache>();
        while (shine.color.a < 0.995f)
            Engine.RunFrame();
        Do("key k", "wait 2");
        Assert.Equal(0, shine.color.a);
    }

    [Fact]
    public void AMissionWonDuringTheArrowsScaleInLeavesTheArrowHidden()
    {
        // The win comes at 0.3 s, before the arrow reaches full scale, and the arrow must still
        // end at zero scale.
        StartOneAnchor("MissionDecrypte1");
        WaitFor<MissionCodeCache>();
        Do("wait 0.3", "key k", "wait 1");
        Assert.Equal(0.3f, CursorX, 4);
        Assert.Equal(Vector3.zero, Anchor.Find("Arrow").localScale);
    }

    [Fact]
    public void ALostGameEndsInGameOverAndAKeyBringsTheTitleBack()
    {
        Start("MissionOil");
        Do("key space");
        var gameOver = GameObject.Find("Canvas").transform.Find("GameOver").gameObject;
        var splashes = GameObject.Find("CanvasOnScreen").transform;
        // The loop runs at most 4200 frames, 70 s at 60 frames per second, and keeps in "before"
        // the splash count just ahead of each frame. The frame that shows game over removes one
        // splash.
        int before = 0;
        for (int i = 0; i < 4200 && !gameOver.activeSelf; i++)
        {
            before = splashes.childCount;
            Engine.RunFrame();
        }
        Assert.True(gameOver.activeSelf);
        Assert.True(before > 0);
        Assert.Equal(before - 1, splashes.childCount);
        // Game over plays its sound once, stops the theme and sets every anchor's audio source to
        // volume 0, at which PlayOneShot prints nothing.
        Assert.Equal(1, Count("sound: Sounds/GameOver"));
        Assert.False(Sounds.MainTheme.isPlaying);
        Assert.All(GameObject.Find("MissionAnchors").GetComponentsInChildren<AudioSource>(), s => Assert.Equal(0, s.volume));

        // A key 1.5 s into game over is ignored: the screen stays fully shown and the title does
        // not come back. A key half a second later destroys the screen and brings the title back,
        // and the third key starts play again.
        Do("wait 1.5", "key space");
        Assert.Equal(1, gameOver.GetComponent<CanvasRenderer>().GetAlpha());
        Assert.False(TitleScreen.Screen.IsShown);
        Do("wait 0.5", "key space");
        Assert.True(gameOver == null);
        Assert.True(TitleScreen.Screen.IsShown);
        Do("key space");
        WaitFor<MissionOil>();
    }

    [Fact]
    public void BringingTheShipHomeWinsAndAKeyBringsTheTitleBack()
    {
        Start("MissionDecrypte1");
        var gameOver = GameObject.Find("Canvas").transform.Find("GameOver").gameObject;
        // Winning with "key k", at most 1800 times, pushes the cursor to 1.15 or beyond. That ends
        // the game with the "Images/GAGNÉ" message and the victory sound, and without the
        // game-over sound.
        for (int i = 0; i < 1800 && !gameOver.activeSelf; i++)
            Do("key k");
        Assert.True(gameOver.activeSelf);
        Assert.True(CursorX >= 1.15f);
        Assert.Equal("Images/GAGNÉ", Find<UnityEngine.UI.Image>("GameOver/Message").sprite.name);
        Assert.Equal(1, Count("sound: Sounds/ONEMOARTIME2"));
        Assert.Equal(0, Count("sound: Sounds/GameOver"));
        // After 2.1 s a key brings the title back.
        Do("wait 2.1", "key space");
        Assert.True(TitleScreen.Screen.IsShown);
    }

    [Fact]
    public void AMissingWebcamAndGamepadAreReportedAndTheirMissionsSkipped()
    {
        // A gamepad is plugged under this name, yet both the webcam warning and the gamepad
        // warning are expected.
        Engine.PlugGamepad("vJoy - Virtual Joystick");
        Start("MissionStick", "MissionHideCam", "MissionWEF");
        Assert.Contains("Attention: Webcam inactive, certains jeux seront inaccessibles.", Output.ToString());
        Assert.Contains("Attention: Manette inactive, certains jeux seront inaccessibles.", Output.ToString());
        Do("key space");
        WaitFor<MissionEntrerCode>();
        // For thirty seconds the stick and webcam missions never spawn, though the WEF mission
        // does.
        for (int i = 0; i < 30; i++)
        {
            Do("wait 1");
            Assert.Null(Object.FindObjectOfType(typeof(MissionStick)));
            Assert.Null(Object.FindObjectOfType(typeof(MissionHideCam)));
        }
        // When only the two device missions are offered, twenty seconds pass with no mission at
        // all.
        Start("MissionStick", "MissionHideCam");
        Do("key space", "wait 20");
        Assert.Null(Object.FindObjectOfType(typeof(Mission)));
    }

    [Fact]
    public void APluggedGamepadAndWebcamCountAndTheWebcamStopsOnQuit()
    {
        // With "gamepad" and "webcam" given, no warning is printed. The webcam plays because
        // WebCamTexture.Play needs a grey level from the host, and Engine.Quit stops it.
        Start("gamepad", "webcam");
        Assert.DoesNotContain("Attention", Output.ToString());
        Assert.True(Devices.gamepadDetected);
        Assert.True(Devices.webcam.isPlaying);
        Engine.Quit();
        Assert.False(Devices.webcam.isPlaying);
    }
}
