/// <summary>
/// Press buttons like a code to fill a gauge faster.
/// </summary>
public class MissionEntrerCode : Mission
{
    /// <summary>
    /// To check if the player is doing the side quest.
    /// </summary>
    private ObjectiveCodeComponent objective;

    /// <summary>
    /// Gauge value component.
    /// </summary>
    private GaugeComponent gauge;

    /// <summary>
    /// RectTransform of the gauge.
    /// </summary>
    private UnityEngine.RectTransform gaugeTransform;

    /// <summary>
    /// Index of the bottom currently displayed.
    /// </summary>
    private int firstIndex;

    /// <summary>
    /// Array of the five signals used to animate the buttons.
    /// </summary>
    private ProgressionFloat[] signals = new ProgressionFloat[5];

    /// <summary>
    /// Get components.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        objective = new ObjectiveCodeComponent();
        gauge = new GaugeComponent();
        this.gaugeTransform = transform.Find("Gauge").GetComponent<UnityEngine.RectTransform>();
    }

    /// <summary>
    /// Init the mission.
    /// </summary>
    public MissionEntrerCode Init(MissionAnchors missionAnchor, string pattern, int timer, float gaugeValue)
    {
        base.Init(missionAnchor, timer);
        pattern = pattern.ToUpper();
        // Stored lowercase, the form Input key names use; fillButtons reads it next, so this order
        // matters.
        objective.Pattern = pattern.ToLower();
        fillButtons();
        gauge.InitialValue = gaugeValue;
        return this;
    }

    /// <summary>
    /// Update color scale of gauge.
    /// Decrease the value of gauge.
    /// Increase it when the side quest is successfully done.
    /// Check failure and success states.
    /// </summary>
    protected new void Update()
    {
        base.Update();
        gauge.DecreaseValue(0.2f * UnityEngine.Time.deltaTime);
        timer.UpdateTimer();

        // On each accepted key the buttons shift forward and the gauge jumps to the fraction
        // entered; for example, 2 of 8 keys gives 0.25.
        if (objective.UpdateAndCheckInput())
        {
            animButtons();
            gauge.SetValue((float)objective.CurrentState / objective.Pattern.Length);
        }

        // Success is tested before timeout, so finishing on the last frame wins.
        if (gauge.IsFull())
            Success();
        else if (timer.TimerIsOver())
            Failure();
        else
            this.gaugeTransform.localScale = new UnityEngine.Vector3(gauge.Value, gaugeTransform.localScale.y, gaugeTransform.localScale.z);

    }

    /// <summary>
    /// Fill buttons with the first four buttons of the pattern.
    /// </summary>
    private void fillButtons()
    {
        // Set alpha textures for transparency animation
        this.transform.Find("Button1").GetComponent<UnityEngine.CanvasRenderer>().SetAlpha(1.0f);
        this.transform.Find("Button2").GetComponent<UnityEngine.CanvasRenderer>().SetAlpha(1.0f);
        // The four slots start at full, full, 0.7 and 0.3 alpha; animButtons passes these values
        // one slot forward per accepted key.
        this.transform.Find("Button3").GetComponent<UnityEngine.CanvasRenderer>().SetAlpha(0.7f);
        this.transform.Find("Button4").GetComponent<UnityEngine.CanvasRenderer>().SetAlpha(0.3f);

        for (int i = 0; i < 4; i++) // Load textures
        {
            // Slot i shows the character at CurrentState + i; with pattern "abc", Button4 is
            // hidden because index 3 is past the end.
            int currentIndex = objective.CurrentState + i;
            if (currentIndex >= objective.Pattern.Length)
                this.transform.Find("Button" + (i + 1).ToString()).gameObject.SetActive(false);
            else
            {
                string key = objective.Pattern[currentIndex].ToString().ToUpper();
                this.transform.Find("Button" + (i + 1).ToString()).GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Images/Panel/Touches/" + key + "_Key");
            }
        }
    }

    /// <summary>
    /// Play Signal loosing alpha value with a smooth transition.
    /// </summary>
    private void animButtons()
    {
        // Once the whole pattern is entered, running transitions are cancelled and the row is left
        // as it is.
        if (objective.CurrentState >= objective.Pattern.Length)
        {
            for (int i = 0; i < signals.Length; i++)
                signals[i]?.Cancel();
            return;
        }

        // A key typed while the row still slides stops those slides, so none drags a button out of
        // its new slot.
        for (int i = 0; i < 3; i++)
            signals[i]?.Cancel();

        // Buttons 1 to 4 form a ring and firstIndex marks the front one: with firstIndex 0 the
        // order is Button1, 2, 3, 4; with firstIndex 1 it becomes Button2, 3, 4, then Button1 at
        // the back.
        int topIndex = firstIndex + 1;
        int midIndex = (firstIndex + 1) % 4 + 1;
        int midIndex2 = (firstIndex + 2) % 4 + 1;
        int bottomIndex = (firstIndex + 3) % 4 + 1;

        // The front button, just used, jumps straight to x = 170 at the back and drops to 0.3
        // alpha, while the other three slide one slot forward: -50 to -160, 60 to -50 and 170 to
        // 60.
        this.transform.Find("Button" + topIndex).localPosition = new UnityEngine.Vector3(170, this.transform.Find("Button" + topIndex).localPosition.y, 0);
        UnityEngine.Vector3 pos = this.transform.Find("Button" + midIndex).localPosition;
        signals[0] = new ProgressionFloat(-50, -160, 0.25f, delegate (float x)
        {
            pos.x = x;
            transform.Find("Button" + midIndex).localPosition = pos;
        }, null);

        pos = this.transform.Find("Button" + midIndex2).localPosition;
        signals[1] = new ProgressionFloat(60, -50, 0.25f, delegate (float x)
        {
            pos.x = x;
            transform.Find("Button" + midIndex2).localPosition = pos;
        }, null);

        pos = this.transform.Find("Button" + bottomIndex).localPosition;
        signals[2] = new ProgressionFloat(170, 60, 0.25f, delegate (float x)
        {
            pos.x = x;
            transform.Find("Button" + bottomIndex).localPosition = pos;
        }, null);

        this.transform.Find("Button" + topIndex).GetComponent<UnityEngine.CanvasRenderer>().SetAlpha(0.3f);
        // Alphas follow the slide: the new second slot rises from 0.7 to 1.0 and the new third
        // from 0.3 to 0.7, while the new front keeps 1.0.
        signals[3] = new ProgressionFloat(0.7f, 1.0f, 0.25f, delegate (float x)
        {
            this.transform.Find("Button" + midIndex2).GetComponent<UnityEngine.CanvasRenderer>().SetAlpha(x);
        }, null);
        signals[4] = new ProgressionFloat(0.3f, 0.7f, 0.25f, delegate (float x)
        {
            this.transform.Find("Button" + bottomIndex).GetComponent<UnityEngine.CanvasRenderer>().SetAlpha(x);
        }, null);


        // The recycled back button shows the key three places ahead: with CurrentState 1 and
        // pattern "abcde" it shows index 4, 'e'; past the end it is hidden and stays hidden.
        int currentIndex = objective.CurrentState + 3;
        if (currentIndex >= objective.Pattern.Length)
            this.transform.Find("Button" + topIndex).gameObject.SetActive(false);
        else
        {
            string key = objective.Pattern[currentIndex].ToString().ToUpper();
            this.transform.Find("Button" + topIndex).GetComponent<UnityEngine.UI.Image>().sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("Images/Panel/Touches/" + key + "_Key");
        }

        // Advances the ring so the next call treats the button behind this one as the front; the
        // value stays within 0..3.
        firstIndex = (firstIndex + 1) % 4;
    }
}
