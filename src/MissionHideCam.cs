/// <summary>
/// Hide from cameras until timer reaches its end or gauge is empty to launch success or failure of the mission.
/// </summary>
public class MissionHideCam : Mission
{
    /// <summary>
    /// To check side quest
    /// </summary>
    private ObjectiveHideCamComponent objective;

    /// <summary>
    /// Gauge value component.
    /// </summary>
    private GaugeComponent gauge;

    /// <summary>
    /// RectTransform of the gauge element.
    /// </summary>
    private UnityEngine.RectTransform gaugeTransform;

    /// <summary>
    /// Get components.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        objective = new ObjectiveHideCamComponent();
        gauge = new GaugeComponent();
        this.gaugeTransform = transform.Find("Gauge").GetComponent<UnityEngine.RectTransform>();
    }

    /// <summary>
    /// Initialize the mission.
    /// </summary>
    public MissionHideCam Init(MissionAnchors missionAnchors, int timer, float gaugeValue)
    {
        base.Init(missionAnchors, timer);
        // Unlike the other missions, this one calls Init on both the objective and the gauge
        // instead of setting InitialValue.
        objective.Init();
        gauge.Init(gaugeValue);
        return this;
    }

    /// <summary>
    /// Color scale update of the gauge.
    /// Decrease the value of gauge.
    /// Check if player is in camera vision.
    /// Check failure and success states.
    /// </summary>
    protected new void Update()
    {
        base.Update();

        // The gauge drains 0.2 per second only on frames where CheckCam returns false, so a full
        // gauge lasts 5 seconds of such frames.
        if (objective.CheckCam() == false)
            gauge.DecreaseValue(0.2f * UnityEngine.Time.deltaTime);
        timer.UpdateTimer();

        // Outcomes are inverted from the other missions: lasting until timeout is success and an
        // empty gauge is failure; if both happen on one frame, timeout wins.
        if (timer.TimerIsOver())
            Success();
        else if (gauge.IsEmpty())
            Failure();
        else
            this.gaugeTransform.localScale = new UnityEngine.Vector3(gauge.Value, gaugeTransform.localScale.y, gaugeTransform.localScale.z);
    }
}
