/*
 * Animates localScale from one vector to another, with its own duration on each axis.
 */
using UnityEngine;

public class ScaleComponent : PanelComponent
{
    public Vector3 InitialValue;
    public Vector3 FinalValue;
    public Vector3 Time;

    /// <summary>
    /// Every Init overload spreads float arguments to all three axes and ends in the Vector3
    /// overload, which stores the values. For example, Init(Vector3.zero, s, .8f) sets Time to
    /// (0.8, 0.8, 0.8).
    /// </summary>
    public ScaleComponent Init(float initialValue, float finalValue, float time)
    {
        return Init(
            new Vector3(initialValue, initialValue, initialValue),
            new Vector3(finalValue, finalValue, finalValue),
            new Vector3(time, time, time));
    }

	public ScaleComponent Init(float initialValue, float finalValue, Vector3 time)
	{
		return Init(
			new Vector3(initialValue, initialValue, initialValue),
			new Vector3(finalValue, finalValue, finalValue),
			time);
	}

	public ScaleComponent Init(Vector3 initialValue, Vector3 finalValue, float time)
	{
		return Init(
			initialValue,
			finalValue,
			new Vector3(time, time, time));
	}

    public ScaleComponent Init(Vector3 initialValue, Vector3 finalValue, Vector3 time)
    {
        InitialValue = initialValue;
        FinalValue = finalValue;
        Time = time;
        return this;
    }

	
	/// <summary>
	/// Runs three independent progressions, one per axis. Each callback rewrites only its own axis
	/// and reads the other two as they are at that moment, so axes with different durations do not
	/// overwrite each other. This Run hides PanelComponent.Run rather than overriding it, so a call
	/// through a PanelComponent reference reaches the base version.
	/// </summary>
	public ScaleComponent Run()
    {
		ProgressionFloat xScale = new ProgressionFloat(InitialValue.x, FinalValue.x, Time.x,
			(float x) => { transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z); }, null);

		ProgressionFloat yScale = new ProgressionFloat(InitialValue.y, FinalValue.y, Time.y,
			(float y) => { transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z); }, null);

		ProgressionFloat zScale = new ProgressionFloat(InitialValue.z, FinalValue.z, Time.z,
			(float z) => { transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z); }, null);


        return this;
    }
}
