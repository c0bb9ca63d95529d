/// <summary>
/// Spins the "Button1" stick image and lets ObjectiveStickComponent turn its rotation into a fill
/// rate for the gauge, against a steady drain of 0.2 per second. Filling the gauge is success and
/// timeout is failure.
/// </summary>
public class MissionStick : Mission
{
    private ObjectiveStickComponent objective;

    /// <summary>
    /// Value of gauge.
    /// </summary>
    private GaugeComponent gauge;

    /// <summary>
    /// RectTransform of gauge.
    /// </summary>
    private UnityEngine.RectTransform gaugeTransform;

    /// <summary>
    /// RectTransform of stick.
    /// </summary>
    private UnityEngine.RectTransform stickTransform;

    /// <summary>
    /// Get components.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        objective = new ObjectiveStickComponent();
        timer = new TimerComponent();
        gauge = new GaugeComponent();
        this.gaugeTransform = transform.Find("Gauge").GetComponent<UnityEngine.RectTransform>();
        this.stickTransform = transform.Find("Button1").GetComponent<UnityEngine.RectTransform>();
    }

    /// <summary>
    /// Initialize the mission.
    /// </summary>
    public MissionStick Init(MissionAnchors missionAnchors, int timer, float gaugeValue)
    {
        base.Init(missionAnchors, timer);
        gauge.InitialValue = gaugeValue;
        return this;
    }

    /// <summary>
    /// Color scale of gauge update.
    /// Decrease the value of gauge.
    /// Its value depend on the joystick position.
    /// </summary>
    protected new void Update()
    {
        base.Update();
        gauge.DecreaseValue(0.2f * UnityEngine.Time.deltaTime);
        timer.UpdateTimer();

        // The returned rate is scaled by deltaTime, so it acts per second: a rate of 0.5 gives a
        // net gain of 0.3 per second and fills an empty gauge in about 3.3 seconds.
        gauge.IncreaseValue(objective.UpdateAndCheckInput(stickTransform) * UnityEngine.Time.deltaTime);

        // Rotation is 4 degrees per frame, not per second, so spin speed follows frame rate: 240
        // degrees per second at 60 fps.
        stickTransform.Rotate(new UnityEngine.Vector3(0, 0, 4.0f));

        if (gauge.IsFull())
            Success();
        else if (timer.TimerIsOver())
            Failure();
        else
            this.gaugeTransform.localScale = new UnityEngine.Vector3(gauge.Value, gaugeTransform.localScale.y, gaugeTransform.localScale.z);
    }
}
