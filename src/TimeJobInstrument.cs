using UnityEngine;

/// <summary>
/// Sits on each tool variant: how long, in seconds, the tool works before the style changes.
/// </summary>
public class TimeJobInstrument : MonoBehaviour
{
    public float timeJob;
}
