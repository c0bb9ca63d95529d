/// <summary>
/// Empty base class for the gauge, timer and objective components.
/// </summary>
public class MissionComponent
{
}
