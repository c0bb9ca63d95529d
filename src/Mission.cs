/// <summary>
/// Generic mission class. Common methods of every mission are here.
/// Launch success or failure of a mission.
/// </summary>
public class Mission : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Count down to launch the Failure of the mission.
    /// </summary>
    protected TimerComponent timer;

    /// <summary>
    /// Anchor to call to set Success or Failure of the mission.
    /// </summary>
    private MissionAnchors missionAnchor;

    /// <summary>
    /// To store the rendering component of visual elements.
    /// </summary>
    protected UnityEngine.CanvasRenderer panelRenderer;
    protected UnityEngine.CanvasRenderer gaugeRenderer;

    /// <summary>
    /// Color scale of visual elements.
    /// </summary>
    private UnityEngine.Color goodColor = new UnityEngine.Color(0, 0, 0);
    private UnityEngine.Color badColor = new UnityEngine.Color(0.34f, 0, 0);

    /// <summary>
    /// Get components.
    /// </summary>
    protected void Awake()
    {
        // Subclass Awake methods hide this one with new and must call base.Awake first, because
        // Init and Update use the timer and both renderers.
        timer = new TimerComponent();
        // Needs children named "Panel" and "Gauge"; Find returns null when one is missing, and the
        // GetComponent call then throws.
        this.panelRenderer = transform.Find("Panel").GetComponent<UnityEngine.CanvasRenderer>();
        this.gaugeRenderer = transform.Find("Gauge").GetComponent<UnityEngine.CanvasRenderer>();

    }

    /// <summary>
    /// Initialize the mission.
    /// Basic elements to connect the derived class to this class generic methods.
    /// </summary>
    protected virtual void Init(MissionAnchors missionAnchor, float timer)
    {
        this.timer.Timeout = timer;
        // Success and Failure call this anchor, so Init must run before the mission can finish.
        this.missionAnchor = missionAnchor;
    }

    /// <summary>
    /// Start success process.
    /// </summary>
    protected void Success()
    {
        // Unity defers Destroy until the end of the frame, so the calling Update still runs to
        // completion after this.
        missionAnchor.Success();
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Start failure process.
    /// </summary>
    protected void Failure()
    {
        missionAnchor.Failure();
        UnityEngine.Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Update color and color scale of visual elements.
    /// </summary>
    protected void Update()
    {
        // Lerp clamps Progression to 0..1; at 0.5 the color is (0.17, 0, 0), halfway from black to
        // the dark red of badColor.
        UnityEngine.Color color = UnityEngine.Color.Lerp(goodColor, badColor, this.timer.Progression);
        panelRenderer.SetColor(color);
        gaugeRenderer.SetColor(color);
    }

}
