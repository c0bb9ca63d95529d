/// <summary>
/// Spawns the "Prefabs/OilSplashes" prefab under the scene's "CanvasOnScreen" object and succeeds
/// once that object has no direct children left, failing on timeout instead. The gauge only drains
/// at 0.2 per second as a visual countdown, and Init must run before Update because it finds the
/// canvas.
/// </summary>
public class MissionOil : Mission
{
    private GaugeComponent gauge;

    /// <summary>
    /// RectTransform of gauge.
    /// </summary>
    private UnityEngine.RectTransform gaugeTransform;

    private UnityEngine.GameObject canvasOnScreen;

    /// <summary>
    /// Get components.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        timer = new TimerComponent();
        gauge = new GaugeComponent();
        this.gaugeTransform = transform.Find("Gauge").GetComponent<UnityEngine.RectTransform>();
    }

    public MissionOil Init(MissionAnchors missionAnchors, int timer, float gaugeValue)
    {
        base.Init(missionAnchors, timer);

        gauge.InitialValue = gaugeValue;

        canvasOnScreen = UnityEngine.GameObject.Find("CanvasOnScreen");
        UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/OilSplashes"), canvasOnScreen.transform);
        return this;
    }

    protected new void Update()
    {
        base.Update();
        gauge.DecreaseValue(0.2f * UnityEngine.Time.deltaTime);
        timer.UpdateTimer();

        // childCount counts direct children, so the spawned splash root itself, and anything else
        // on that canvas, must be gone.
        if (canvasOnScreen.transform.childCount == 0)
            Success();
        else if (timer.TimerIsOver())
            Failure();
        else
            this.gaugeTransform.localScale = new UnityEngine.Vector3(gauge.Value, gaugeTransform.localScale.y, gaugeTransform.localScale.z);
    }
}
