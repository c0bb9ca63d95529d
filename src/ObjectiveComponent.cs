/*
 * Empty MissionComponent subclass that the objective components derive from.
 */
using UnityEngine;

public class ObjectiveComponent : MissionComponent
{
}
