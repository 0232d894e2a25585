using System;
using UnityEngine;

/// <summary>
/// Receives the messages that the Android activity sends to this object by name.
/// </summary>
public class MainActivityAdapter : MonoBehaviour
{
    public static event Action OnWinLevel;

    /// <summary>
    /// Called by the native side when it grants the level as won.
    /// </summary>
    public void WinLevel(string message)
    {
        OnWinLevel?.Invoke();
    }
}
