/// <summary>
/// Click a button or two buttons alternatively to fill a gauge. Doing the side quest isn't mandatory but makes the gauge
/// fill faster.
/// </summary>
public class MissionButtonMashing : Mission
{
    /// <summary>
    /// Component to check if the player is doing the side quest correctly.
    /// </summary>
    private ObjectiveMashupComponent objective;

    /// <summary>
    /// Gauge value component.
    /// </summary>
    private GaugeComponent gauge;

    /// <summary>
    /// RectTransform of the gauge.
    /// </summary>
    private UnityEngine.RectTransform gaugeTransform;

    /// <summary>
    /// Get components.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        objective = new ObjectiveMashupComponent();
        gauge = new GaugeComponent();
        this.gaugeTransform = transform.Find("Gauge").GetComponent<UnityEngine.RectTransform>();
    }

    /// <summary>
    /// Initialize the mission.
    /// </summary>
    public MissionButtonMashing Init(MissionAnchors missionAnchor, string pattern, int timer, float gaugeValue)
    {
        base.Init(missionAnchor, timer);
        // Needs at least one character, since pattern[0] throws on an empty string; a key "a"
        // loads the sprite "Images/Panel/Touches/A_Key".
        string key1 = pattern[0].ToString().ToUpper();
        // Only the first two characters get button images; any further characters reach the
        // objective but have no button.
        if (pattern.Length >= 2)
        {
            string key2 = pattern[1].ToString().ToUpper();
            this.transform.Find("Button2").GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Images/Panel/Touches/" + key2 + "_Key");
        }
        this.transform.Find("Button1").GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Images/Panel/Touches/" + key1 + "_Key");
        // Lowercased to match the key names Input.GetKey takes.
        objective.Pattern = pattern.ToLower();
        gauge.InitialValue = gaugeValue;
        return this;
    }

    /// <summary>
    /// Update color scale of gauge.
    /// Decrease the value of gauge.
    /// Increase value of gauge.
    /// Check failure and success states.
    /// </summary>
    protected new void Update()
    {
        base.Update();
        // Drains 0.2 per second regardless of frame rate, so the player must add faster than that
        // to make progress.
        gauge.DecreaseValue(0.2f * UnityEngine.Time.deltaTime);
        timer.UpdateTimer();

        if (UnityEngine.Input.GetKey(objective.GetExpectedKey()))
        {
            // CurrentState is read as the zero-based slot of the expected key, so state 0
            // highlights Button1 and state 1 highlights Button2.
            var btn = this.transform.Find("Button" + (objective.CurrentState + 1)).GetComponent<UnityEngine.UI.Image>();
            btn.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Images/Panel/Touches/" + objective.GetExpectedKey().ToUpper() + "_KeyPress");
        }

        // Both sprite swaps run before UpdateAndCheckInput, so they use the expected key as it
        // stood before this frame's input is applied.
        if (UnityEngine.Input.GetKeyUp(objective.GetExpectedKey()))
        {
            var btn = this.transform.Find("Button" + (objective.CurrentState + 1)).GetComponent<UnityEngine.UI.Image>();
            btn.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Images/Panel/Touches/" + objective.GetExpectedKey().ToUpper() + "_Key");
        }

        if (objective.UpdateAndCheckInput())
        {
            // One-key patterns add 0.08 per accepted press and two-key patterns 0.04, so an empty
            // gauge needs about 13 or 25 presses before the drain is counted.
            if (objective.Pattern.Length == 1)
                gauge.IncreaseValue(0.08f);
            else
                gauge.IncreaseValue(0.04f);
        }

        // Success is tested before timeout, so filling the gauge on the last frame still wins;
        // otherwise the gauge width follows its value through the x scale.
        if (gauge.IsFull())
            Success();
        else if (timer.TimerIsOver())
            Failure();
        else
            this.gaugeTransform.localScale = new UnityEngine.Vector3(gauge.Value, gaugeTransform.localScale.y, gaugeTransform.localScale.z);
    }
}
