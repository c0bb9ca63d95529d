/// <summary>
/// See a succession of keys and copy them to fill a gauge faster.
/// </summary>
public class MissionCodeCache : Mission
{
    /// <summary>
    /// Check if the player is doing the side quest.
    /// </summary>
    private ObjectiveCodeComponent objective;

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
        objective = new ObjectiveCodeComponent();
        gauge = new GaugeComponent();
        // Scales the same "Gauge" child that the base class tints.
        this.gaugeTransform = transform.Find("Gauge").GetComponent<UnityEngine.RectTransform>();
    }

    /// <summary>
    /// Init the mission.
    /// </summary>
    public MissionCodeCache Init(MissionAnchors missionAnchor, string pattern, int timer, float gaugeValue)
    {
        base.Init(missionAnchor, timer);
        pattern = pattern.ToUpper();
        // The objective receives the pattern in lowercase, the form Input key names use.
        objective.Pattern = pattern.ToLower();
        gauge.InitialValue = gaugeValue;
        return this;
    }

    /// <summary>
    /// Update color scale of gauge.
    /// Decrease the value of gauge.
    /// Increase it when the side quest is successful.
    /// Check failure and success states.
    /// </summary>
    protected new void Update()
    {
        base.Update();
        // Drains 0.2 per second; a correct key below replaces the value outright, so the drain
        // only shows between keys.
        gauge.DecreaseValue(0.2f * UnityEngine.Time.deltaTime);
        timer.UpdateTimer();

        // Progress is the fraction of the pattern entered: 3 of 6 keys gives 0.5, and the gauge
        // reaches 1.0 when CurrentState equals the pattern length.
        if (objective.UpdateAndCheckInput())
            gauge.SetValue((float)objective.CurrentState / objective.Pattern.Length);


        // Success is checked before timeout, so completing the code on the last frame counts as a
        // win.
        if (gauge.IsFull())
            Success();
        else if (timer.TimerIsOver())
            Failure();
        else
            this.gaugeTransform.localScale = new UnityEngine.Vector3(gauge.Value, gaugeTransform.localScale.y, gaugeTransform.localScale.z);
    }
}
