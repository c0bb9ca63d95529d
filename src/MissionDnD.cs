/*
 * Runs a drag-and-drop mission: Init spawns a prefab from Resources under "Canvas/Progression",
 * gives its DropZone and Draggable images their sprites, and moves the drop zone onto this
 * mission's "DropAnchor" child. Each frame Update drains the gauge, ticks the timer and polls the
 * DragNDrop component on the prefab root. A completed drop destroys the prefab and reports
 * success; a timeout destroys it and reports failure. The gauge only drains, acting as a visual
 * countdown, and Init must run before the first Update because it sets prefab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drag and drop an image into its right space to fill a gauge.
/// </summary>
public class MissionDnD : Mission
{
    /// <summary>
    /// Gauge value component.
    /// </summary>
    private GaugeComponent gauge;

    /// <summary>
    /// RectTransform of the gauge element.
    /// </summary>
    private UnityEngine.RectTransform gaugeTransform;

    /// <summary>
    /// Prefab to instanciate.
    /// </summary>
    private GameObject prefab;

    /// <summary>
    /// Transform of Anchor.
    /// </summary>
    private Transform anchor;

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

    /// <summary>
    /// Init mission.
    /// Instanciate the prefab of DnD (called chip here),
    /// change the sprites,
    /// change the position of the drop zone,
    /// move the instance thanks to anchors in Unity (to change the position in the scene).
    /// </summary>
    public MissionDnD Init(MissionAnchors missionAnchors, int timer, float gaugeValue, string prefabName, string dropzoneName, string dragName)
    {
        base.Init(missionAnchors, timer);

        gauge.InitialValue = gaugeValue;

        // The spawned object is parented outside this mission, so it is not destroyed with it; the
        // as cast gives null when the loaded asset is not a GameObject.
        prefab = Instantiate(UnityEngine.Resources.Load(prefabName), UnityEngine.GameObject.Find("Canvas/Progression").transform) as GameObject;

        Sprite dropImg = UnityEngine.Resources.Load<Sprite>("Images/" + dropzoneName);
        prefab.GetComponentInChildren<DropZone>().gameObject.GetComponent<Image>().sprite = dropImg;

        Sprite imgToDrag = UnityEngine.Resources.Load<Sprite>("Images/" + dragName);
        prefab.GetComponentInChildren<Draggable>().gameObject.GetComponent<Image>().sprite = imgToDrag;

        anchor = transform.Find("DropAnchor");
        // Copies the world position, so the drop zone lands on the anchor whatever its parent
        // layout.
        prefab.GetComponentInChildren<DropZone>().gameObject.transform.position = anchor.position;
        return this;
    }

    /// <summary>
    /// Update color scale of gauge.
    /// Decrease the value of gauge.
    /// Check failure and success states.
    /// </summary>
    protected new void Update()
    {
        base.Update();
        gauge.DecreaseValue(0.2f * UnityEngine.Time.deltaTime);
        timer.UpdateTimer();

        // DragNDrop must sit on the prefab root, since GetComponent does not search children.
        if (prefab.GetComponent<DragNDrop>().complete)
        {
            UnityEngine.Object.Destroy(prefab);
            Success();
        }
        else if (timer.TimerIsOver())
        {
            UnityEngine.Object.Destroy(prefab);
            Failure();

        }
        else
            this.gaugeTransform.localScale = new UnityEngine.Vector3(gauge.Value, gaugeTransform.localScale.y, gaugeTransform.localScale.z);
    }
}
