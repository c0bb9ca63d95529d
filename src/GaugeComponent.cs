/// <summary>
/// Holds a gauge value. IncreaseValue and DecreaseValue clamp it to 0..1, so IsFull and IsEmpty can
/// match exactly; SetValue stores any value unclamped.
/// </summary>
public class GaugeComponent : MissionComponent
{
    public float InitialValue;
    public float Value;

    public void Init(float value)
    {
        InitialValue = value;
        Value = value;
    }

    public void IncreaseValue(float value)
    {
        Value = UnityEngine.Mathf.Clamp01(Value + value);
    }

    public void DecreaseValue(float value)
    {
        Value = UnityEngine.Mathf.Clamp01(Value - value);
    }

    public void SetValue(float value)
    {
        Value = value;
    }

    public bool IsFull()
    {
        return Value == 1;
    }

    public bool IsEmpty()
    {
        return Value == 0;
    }
}
