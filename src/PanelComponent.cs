/*
 * Base for panel animations; its Run does nothing and returns itself.
 */
using UnityEngine;

public class PanelComponent : MonoBehaviour
{
    public virtual PanelComponent Run() { return this; }
}
